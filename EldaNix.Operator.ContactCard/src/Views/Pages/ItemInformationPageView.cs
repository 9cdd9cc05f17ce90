/*
 * Lays out three item view containers side by side and hosts an edit toolbar on the left. Admin
 * rights decide whether the toolbar shows. The design mode flag then picks which of its buttons
 * appear: the edit button outside design mode, save and cancel inside it. Button clicks are passed
 * on as the SetDesignMode, Save and Cancel events, and a color profile recolors the toolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using System.Linq;
using EldaNix.Operator.ContactCard.Enums;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Views.Pages
{
    public partial class ItemInformationPageView : UserControl, IItemInformationPageView, IColorProfile
    {
        public event EventHandler<GenericInfoEventArgs> Log;
        public event EventHandler SetDesignMode;
        public event EventHandler Cancel;
        public event EventHandler Save;

        public ItemInformationPageView()
        {
            InitializeComponent();

            Id = "56ACCB8F-7088-48E2-B1C6-56C399AF60C7";
            PageType = PageType.ItemInformation;

            // The list is filled before ArrangeViews runs, because ArrangeViews reads its first
            // three entries.
            ItemViewsContainers = new List<IItemViewContainer>();
            ItemViewsContainers.AddRange(new[]
            {
                new ItemViewContainer
                {
                    Name = "ItemViewContainer_2",
                    AccessibleName = "AccItemViewContainer_2",
                    Dock = DockStyle.Fill,
                    ColumnIndex = 2
                },
                new ItemViewContainer
                {
                    Name = "ItemViewContainer_3",
                    AccessibleName = "AccItemViewContainer_3",
                    Dock = DockStyle.Fill,
                    ColumnIndex = 3
                },
                new ItemViewContainer
                {
                    Name =  "ItemViewContainer_4",
                    AccessibleName= "AccItemViewContainer_4",
                    Dock = DockStyle.Fill,
                    ColumnIndex=4
                }
            });

            ArrangeViews();

            // This goes through SetToolBarOptionDesignMode, which changes nothing unless ToolBar
            // reads true at that moment.
            IsDesignMode = false;
        }
        private void ArrangeViews()
        {
            try
            {
                // With fewer than three containers nothing is placed. With three, entries 0, 1 and
                // 2 go into columns 0, 1 and 2 of the single row.
                if (
                    ItemViewsContainers == null ||
                    ItemViewsContainers.Count < 3
                    ) return;

                mainLayoutPanel.Controls.Add((ItemViewContainer)ItemViewsContainers[0], 0, 0);
                mainLayoutPanel.Controls.Add((ItemViewContainer)ItemViewsContainers[1], 1, 0);
                mainLayoutPanel.Controls.Add((ItemViewContainer)ItemViewsContainers[2], 2, 0);
            }
            catch (Exception)
            {
            }
        }
        #region IItemInformationPage implementation

        #region IItemPage implementation

        public PageType PageType { get; }

        public bool IsDefaultView { get; set; }

        public string Id { get; }

        public Image ToolBarButtonImage { get; set; }

        public Image ToolBarButtonImageInactive { get; set; }

        private bool _hasAdminRights = false;
        public bool HasAdminRights
        {
            get => _hasAdminRights;
            set
            {
                _hasAdminRights = value;
                // Admin rights and toolbar visibility are tied: true shows the toolbar and false
                // hides it, with no separate switch.
                ToolBar = _hasAdminRights;
            }
        }

        public bool IsDesignMode
        {
            // The flag is not stored; it only updates button visibility, so there is no getter,
            // and a later HasAdminRights change does not reapply it.
            set => SetToolBarOptionDesignMode(value);
        }

        public void Clear()
        {
            // Empties each container's items but leaves the containers themselves in the layout.
            foreach (var itemViewsContainer in ItemViewsContainers)
            {
                itemViewsContainer.ClearItems();
            }
        }
        public List<IItemView> Items { get; set; }

        public List<IItemSelector> ItemSelectors { get; set; }

        public List<IItemViewContainer> ItemViewsContainers { get; }

        public bool ToolBar
        {
            get => panelToolbar.Visible;
            set => SetToolBarVisibility(value);
        }

        private void SetToolBarOptionDesignMode(bool designMode)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(SetToolBarOptionDesignMode), designMode);
                return;
            }

            // While the toolbar reads hidden, the call returns without touching the buttons and
            // the value is not kept, so the buttons keep their earlier visibility.
            if (!ToolBar) return;

            // The edit and save buttons occupy the same spot at the top of the toolbar, so only
            // one of them shows at a time. False shows edit alone; true shows save with cancel
            // below it.
            buttonDesignMode.Visible = !designMode;
            buttonSave.Visible = designMode;
            buttonCancel.Visible = designMode;
        }

        private void SetToolBarVisibility(bool visible)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(SetToolBarVisibility), visible);
                return;
            }

            panelToolbar.Visible = visible;
        }
        #endregion

        private void OnDesignModeClicked(object sender, EventArgs e)
        {
            // The sender passed on is the clicked button, not this page.
            SetDesignMode?.Invoke(sender, e);
        }

        private void OnSaveClicked(object sender, EventArgs e)
        {
            Save?.Invoke(sender, e);
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            Cancel?.Invoke(sender, e);
        }
        #endregion
        #region Log handler

        private void OnLog(string format, params object[] args)
        {
            Log?.Invoke(this, new GenericInfoEventArgs("ItemInformationPageView: " + format, args));
        }
        #endregion
        #region IColorProfile Members
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }
        private void ApplyColorProfile(ColorProfile colorProfile)
        {
            // All four get the same back color so the flat, borderless buttons blend into the
            // toolbar strip.
            panelToolbar.BackColor = colorProfile.ContactCardEditToolBarBackColor;
            buttonCancel.BackColor = colorProfile.ContactCardEditToolBarBackColor;
            buttonDesignMode.BackColor = colorProfile.ContactCardEditToolBarBackColor;
            buttonSave.BackColor = colorProfile.ContactCardEditToolBarBackColor;
        }

        /// <summary>
        /// Always false, so profile changes are never skipped for this page.
        /// </summary>
        public bool IgnoreProfileChanges { get { return false; } }
        #endregion
    }
}
