using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Branevo.Operator.Dialogs
{
    /// <summary>A dialog that takes settings pages.</summary>
    public interface IApplicationSettingsDialog
    {
        void AddSettingsControls(IEnumerable<SettingsControlInfo> settingsControls);
    }

    /// <summary>
    /// The settings dialog: a tree of pages under a system and a user node, the chosen page on the
    /// right, OK and Cancel below. System pages are read-only when the caller says so (without admin rights).
    /// </summary>
    public class ApplicationSettingsDlg : Form, IApplicationSettingsDialog
    {
        private readonly bool systemReadOnly;
        private readonly List<SettingsControlInfo> pages = new List<SettingsControlInfo>();
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 200, HideSelection = false };
        private readonly Panel pagePanel = new Panel { Dock = DockStyle.Fill };
        private readonly Label readOnlyLabel = new Label { Dock = DockStyle.Top, Visible = false, ForeColor = Color.DarkRed };
        private readonly TreeNode systemNode = new TreeNode();
        private readonly TreeNode userNode = new TreeNode();

        public event EventHandler ValidateSettingsHandler;

        /// <summary>
        /// isStart only decides whether the dialog shows in the taskbar.
        /// </summary>
        public ApplicationSettingsDlg(bool systemReadOnly, bool isStart)
        {
            this.systemReadOnly = systemReadOnly;
            Size = new Size(820, 560);
            ShowInTaskbar = isStart;
            ButtonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            ButtonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            // Right-to-left flow puts Cancel at the right edge and OK to its left.
            buttons.Controls.Add(ButtonCancel);
            buttons.Controls.Add(ButtonOk);
            // The last control added docks first, so the page panel is added first and fills what
            // the buttons, tree and label leave.
            Controls.Add(pagePanel);
            Controls.Add(readOnlyLabel);
            Controls.Add(tree);
            Controls.Add(buttons);
            AcceptButton = ButtonOk;
            CancelButton = ButtonCancel;
            tree.Nodes.Add(systemNode);
            tree.Nodes.Add(userNode);
            tree.AfterSelect += (s, e) => ShowPage(e.Node.Tag as SettingsControlInfo);
            // The OK button's DialogResult closes the dialog after this event. A handler can set
            // DialogResult to None to keep it open.
            ButtonOk.Click += (s, e) => ValidateSettingsHandler?.Invoke(this, EventArgs.Empty);
        }

        public string CaptionDialog { get => Text; set => Text = value; }
        public string CaptionUserItems { get => userNode.Text; set => userNode.Text = value; }
        public string CaptionSystemItems { get => systemNode.Text; set => systemNode.Text = value; }
        public string ReadOnlyMessage { get => readOnlyLabel.Text; set => readOnlyLabel.Text = value; }
        public Button ButtonOk { get; }
        public Button ButtonCancel { get; }

        public bool HasChanges => ControlsWithChanges.Count > 0;

        /// <summary>
        /// Recomputed on every read from the pages' own HasChanges flags.
        /// </summary>
        public List<SettingsControlInfo> ControlsWithChanges => pages.Where(p => p.Control != null && p.Control.HasChanges).ToList();

        public void AddSettingsControls(IEnumerable<SettingsControlInfo> settingsControls)
        {
            // A null list, null entries and entries without a control are skipped.
            if (settingsControls == null)
                return;
            foreach (var info in settingsControls.Where(i => i?.Control != null))
            {
                pages.Add(info);
                var parent = info.Scope == SettingsScope.User ? userNode : systemNode;
                var node = new TreeNode(info.Title) { Tag = info };
                parent.Nodes.Add(node);
                info.Control.Dock = DockStyle.Fill;
                // Read-only system pages are disabled rather than set to ReadOnly, and ShowPage
                // shows the notice for any disabled page.
                if (info.Scope != SettingsScope.User && systemReadOnly)
                    info.Control.Enabled = false;
                // The first page is selected unless a later one asks for preselection; the last
                // such page wins. Selecting raises AfterSelect, which shows the page.
                if (info.PreSelectNode || tree.SelectedNode == null)
                    tree.SelectedNode = node;
            }
            tree.ExpandAll();
        }

        private void ShowPage(SettingsControlInfo info)
        {
            if (info == null)
                return;
            // Clear removes the previous page without disposing it, so the page can be shown
            // again.
            pagePanel.Controls.Clear();
            pagePanel.Controls.Add(info.Control);
            // The notice appears only for a disabled page and only when a message has been set.
            readOnlyLabel.Visible = !info.Control.Enabled && !string.IsNullOrEmpty(readOnlyLabel.Text);
        }
    }
}
