/*
 * Wraps an RtfEditor to show and edit operator information text on its own page. Reads go straight
 * to the editor, while writes to the text and the read-only flag first move to the UI thread. The
 * editor starts hidden and stays hidden until ShowContent is called; Clear empties the text, turns
 * editing off and hides it again. The editor's text-changed and edit-mode events are raised again
 * with this page as sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using EldaNix.Operator.Context;
using EldaNix.Operator.ContactCard.Enums;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Controls;
using EldaNix.Operator.ContactCard.Interfaces;

namespace EldaNix.Operator.ContactCard.Views.Pages
{
    public class OperatorInfoPageView : UserControl, IOperatorInfoPageView
    {
        private RtfEditor rtfEditor;
        private System.ComponentModel.IContainer components = null;

        #region IOperatorInfoPageView Implementation
        public string OperatorInformation
        {
            get => rtfEditor.RtfText;
            set => ApplyInfo(value);
        }

        public bool ReadOnly
        {
            get => rtfEditor.ReadOnly;
            set => SetReadonly(value);
        }

        /// <summary>
        /// Counterpart of Clear: it only makes the editor visible again and leaves the text and
        /// editing mode as they are.
        /// </summary>
        public void ShowContent()
        {
            if (this.InvokeRequired)
                this.Invoke(new Action(ShowContent));
            else
                rtfEditor.Visible = true;
        }
        #endregion

        #region IViewBase Implementation
        public PageType PageType { get; }
        public bool IsDefaultView { get; set; }
        public string Id {get;}
        public Image ToolBarButtonImage { get; set; }
        public Image ToolBarButtonImageInactive { get; set; }
        public bool HasAdminRights { get; set; }
        public bool IsDesignMode { get; set; }
        public void Clear()
        {
            if (this.InvokeRequired)
                this.Invoke(new Action(Clear));
            else
            {
                // This goes through the property setter and ApplyInfo, which writes to the editor
                // directly because this branch already runs on the UI thread.
                OperatorInformation = string.Empty;
                // Turn off editing
                rtfEditor.EditingMode = false;
                // Hide the editor
                rtfEditor.Visible = false;
            }
        }
        #endregion

        #region Controller Support
        public event EventHandler<GenericInfoEventArgs> Log;
        #endregion

        /// <summary>
        /// Raised with this page as sender whenever the inner editor raises its own RtfTextChanged.
        /// </summary>
        public event EventHandler RtfTextChanged;
        /// <summary>
        /// Passes on the editor's BoolEventArgs unchanged.
        /// </summary>
        public event EventHandler<BoolEventArgs> EditMode;

        public OperatorInfoPageView()
        {
            this.InitializeComponent();
            // Establish View identifiers
            this.Id = "36D18FCD-8A6E-4E0D-B20A-F7390D8F74E1";
            this.PageType = PageType.OperatorInfo;

            // Setup events
            HandleRtfEvents();
            // Initialize properties
            rtfEditor.Visible = false;
        }      

        // Allow the controller to know when the RTF text changes.
        private void HandleRtfEvents()
        {
            // These handlers are attached once in the constructor and stay attached for the
            // control's lifetime. Each logs and then forwards the editor's args as they are, but
            // with this view as sender, so listeners see the page rather than the inner editor.
            rtfEditor.RtfTextChanged += delegate (object sender, EventArgs args) {
                OnLog("Fiering RtfTextChanged...");
                RtfTextChanged?.Invoke(this, args);
            };

            rtfEditor.EditMode += delegate (object sender, BoolEventArgs args) {
                OnLog("Fiering EditMode...");
                EditMode?.Invoke(this, args);
            };
        }

        private void ApplyInfo(string info)
        {
            // Invoke blocks until the UI thread has assigned the text, so the editor holds the new
            // value when the setter returns.
            if (this.InvokeRequired)
                this.Invoke(new Action<string>(ApplyInfo), info);
            else
                rtfEditor.RtfText = info;
        }
        
        private void SetReadonly(bool isReadonly)
        {
            // Invoke blocks in the same way, so the read-only state has changed by the time the
            // property setter returns.
            if (this.InvokeRequired)
                this.Invoke(new Action<bool>(SetReadonly), isReadonly);
            else
                rtfEditor.ReadOnly = isReadonly;
        }        

        private void OnLog(string format, params object[] args)
        {
            var outText = string.Format("OperatorInfoPageView: {0}", format);
            Log?.Invoke(this, new GenericInfoEventArgs(outText, args));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rtfEditor = new RtfEditor();
            this.SuspendLayout();
            // 
            // rtfEditor
            // 
            this.rtfEditor.AccessibleDescription = "OperatorInformation";
            this.rtfEditor.AccessibleName = "OperatorInformation";
            this.rtfEditor.AccessibleRole = AccessibleRole.Text;
            this.rtfEditor.BackColor = SystemColors.Window;
            this.rtfEditor.Dock = DockStyle.Fill;
            this.rtfEditor.Location = new Point(0, 0);
            this.rtfEditor.Name = "rtfEditor";
            this.rtfEditor.ReadOnly = false;
            this.rtfEditor.RtfBackColor = SystemColors.Window;
            this.rtfEditor.RtfText = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1053{\\fonttbl{\\f0\\fnil\\fcharset0 Segoe UI;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            this.rtfEditor.Size = new Size(603, 226);
            this.rtfEditor.TabIndex = 0;
            // 
            // OperatorInfoPageView
            // 
            this.AccessibleDescription = "OperatorInfoPane";
            this.AccessibleName = "OperatorInfoPane";
            this.AccessibleRole = AccessibleRole.Pane;
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rtfEditor);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "OperatorInfoPageView";
            this.Size = new Size(603, 226);
            this.ResumeLayout(false);
        }
    }
}
