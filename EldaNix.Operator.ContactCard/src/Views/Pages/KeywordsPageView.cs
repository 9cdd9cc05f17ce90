/*
 * A user control that shows the Keywords page as a scrolling flow of item panels. Assigning Items
 * stores the list and rebuilds the panel's children, and Clear empties them. Both re-invoke
 * themselves on the UI thread when called from another thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using EldaNix.Extensions;
using EldaNix.Operator.Context;
using EldaNix.Operator.ContactCard.Enums;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Windows.Forms.Rendering;
using DevComponents.DotNetBar.Schedule;

namespace EldaNix.Operator.ContactCard.Views.Pages
{
    public class KeywordsPageView : UserControl, IKeywordsPageView
    {
        /// <summary>
        /// Holds the list last assigned through Items. ApplyItems reads it, so it must be set
        /// before ApplyItems runs.
        /// </summary>
        private List<IItemView> _items;
        private FlowLayoutPanel itemPanel;
        private System.ComponentModel.IContainer components = null;

        #region IViewBase Implementation
        public PageType PageType { get; }
        public bool IsDefaultView { get; set; }
        public string Id { get; }
        public Image ToolBarButtonImage { get; set; }
        public Image ToolBarButtonImageInactive { get; set; }
        public bool HasAdminRights { get; set; }
        public bool IsDesignMode { get; set; }
        public void Clear()
        {
            // Invoke blocks until the UI thread has run Clear, so on return the panel is empty
            // whichever thread made the call.
            if (this.InvokeRequired)
                this.Invoke(new Action(Clear));
            else
                itemPanel.Controls.Clear();
        }
        #endregion

        #region IKeywordsPageView Implementation
        public List<IItemView> Items
        {
            get { return _items; }
            set
            {
                // The field is assigned before ApplyItems because a re-invoke on the UI thread
                // passes no arguments and rebuilds from the stored list.
                _items = value;
                ApplyItems();
            }
        }
        #endregion

        #region Controller Support
        public event EventHandler<GenericInfoEventArgs> Log;
        #endregion

        public KeywordsPageView()
        {
            this.InitializeComponent();
            // Establish View identifiers
            this.Id = "6855DFE6-1723-491C-ABEE-6FBC815E012C";
            this.PageType = PageType.Keywords;
        }        

        private void ApplyItems()
        {
            if (this.InvokeRequired)
                this.Invoke(new Action(ApplyItems));
            else
            {
                // Existing children are removed first, so assigning a list replaces the shown
                // items rather than appending to them, and an empty list leaves the panel empty.
                itemPanel.Controls.Clear();
                foreach (IItemView item in _items)
                {
                    // Each item must be an ItemPanelView control, because any other IItemView
                    // makes this cast throw InvalidCastException.
                    itemPanel.Controls.Add((ItemPanelView)item);
                }
            }
        }
        
        private void OnLog(string format, params object[] args)
        {
            var outText = string.Format("KeywordsPageView: {0}", format);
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
            this.itemPanel = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // itemPanel
            // 
            this.itemPanel.AutoScroll = true;
            this.itemPanel.AutoSize = true;
            this.itemPanel.Dock = DockStyle.Fill;
            this.itemPanel.Location = new Point(0, 0);
            this.itemPanel.Name = "itemPanel";
            this.itemPanel.Size = new Size(675, 246);
            this.itemPanel.TabIndex = 0;
            // 
            // KeywordsPageView
            // 
            this.AccessibleDescription = "KeywordsPane";
            this.AccessibleName = "KeywordsPane";
            this.AccessibleRole = AccessibleRole.Pane;
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.itemPanel);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "KeywordsPageView";
            this.Size = new Size(675, 246);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
