/*
 * Shows messages in a three-column details ListView of timestamp, subject and body, with header
 * and row colours taken from the active colour profile. Assigning Messages moves to the UI thread,
 * stores the list, clears the rows and adds one row per message. Clear on its own empties the rows
 * but keeps the stored list. Whenever the list resizes, the columns are set to fixed shares of the
 * width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using EldaNix.Operator.Context;
using EldaNix.Operator.ContactCard.Enums;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Views.Pages
{
    public class MessagesPageView : UserControl, IMessagePageView
    {
        /// <summary>
        /// Holds the last list passed to Messages. The getter returns it as given, and Clear does
        /// not reset it.
        /// </summary>
        private List<IMessageItem> _messages;
        private ListView itemView;
        private ColumnHeader columnHeaderSubject;
        private ColumnHeader columnHeaderTimeStamp;
        private ColumnHeader columnHeaderBody;
        private System.ComponentModel.IContainer components = null;

        #region IMessagePageView Implementation
        public List<IMessageItem> Messages
        {
            get => _messages;
            set => ApplyMessages(value);
        }
        #endregion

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
            if (this.InvokeRequired)
                this.Invoke(new Action(Clear));
            else
                itemView.Items.Clear();
        }
        #endregion

        #region Controller Support
        public event EventHandler<GenericInfoEventArgs> Log;
        #endregion

        public MessagesPageView()
        {
            this.InitializeComponent();
            // Establish View identifiers
            this.Id = "5A9E109C-4C3A-42EA-8442-62C1917A5B75";
            this.PageType = PageType.Messages;
            // Custom rendering here ...
            SetupOwnerDraw();
        }        

        /// <summary>
        /// With owner drawing on, every header and cell is painted by the two handlers below
        /// instead of the default look.
        /// </summary>
        private void SetupOwnerDraw()
        {
            itemView.OwnerDraw = true;
            itemView.DrawColumnHeader += (sender, args) => {

                // The header background is filled with the profile's header colour first, and the
                // text is then drawn over it, left-aligned in this control's font.
                using (var backgroundBrush = new SolidBrush(ColorProfile.ActiveProfile.CallQueueHeaderBgColor))
                {
                    args.Graphics.FillRectangle(backgroundBrush, args.Bounds);
                }
 
                using (var textBrush = new SolidBrush(ColorProfile.ActiveProfile.CallQueueHeaderForeColor))
                {
                    using (var sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Near;
                        args.Graphics.DrawString(args.Header.Text, this.Font, textBrush, args.Bounds, sf);
                    }
                }
            };

            itemView.DrawSubItem += (sender, args) => {
                // FullRowSelect is on, so the selected state comes from the row and every cell of
                // a selected row gets the same highlight.
                bool selected = args.Item.Selected;
                Color backColor = SelectedItemColor(selected);

                using (var backgroundBrush = new SolidBrush(backColor))
                {
                    args.Graphics.FillRectangle(backgroundBrush, args.Bounds);
                }

                // Selected rows use the profile's selected foreground colour, and all other rows
                // use the normal list colour.
                args.Item.ForeColor = SelectedForeColor(selected);

                // In views other than Details only the background is painted and no text is drawn.
                if (itemView.View == View.Details)
                    args.DrawText(); //! The DrawText assumes the row (ListViewItem) and
                                     //! the listview are nothing more than standard Details.
            };

            Color SelectedItemColor(bool isSelected)
            {
                // The color defined used when a row is selected
                var backColor = ColorProfile.ActiveProfile.CallQueueListBackSelectedColor;
                // Unselected cells take this control's BackColor, so plain rows match the control
                // background.
                return (isSelected) ? backColor : this.BackColor;
            }

            Color SelectedForeColor(bool isSelected)
            {
                var foreColor = ColorProfile.ActiveProfile.CallQueueListForeColor;
                return (isSelected) ? ColorProfile.ActiveProfile.CallQueueListSelectedForeColor : foreColor;
            }
        }

        private void ApplyMessages(List<IMessageItem> messages)
        {
            // Invoke blocks until the UI thread has rebuilt the list, so the rows are in place
            // when the setter returns.
            if (this.InvokeRequired)
                this.Invoke(new Action<List<IMessageItem>>(ApplyMessages), messages);
            else
            {
                _messages = messages;
                // Clear runs directly here because this branch is already on the UI thread, and it
                // removes the old rows so the new list replaces them.
                Clear();
                foreach (var message in _messages)
                {
                    itemView.Items.Add(ToListViewItem(message));
                }
            }
        }

        private ListViewItem ToListViewItem(IMessageItem message)
        {
            // The timestamp goes in the item Text, which fills the first column, followed by
            // subject and body as sub-items, matching the column order set in InitializeComponent.
            var lvi = new ListViewItem { Text = FormatTimeStamp(message.TimeStamp) };
            // Carriage returns and line feeds become spaces so a multi-line body stays on one row;
            // for example "a\r\nb" becomes "a  b" with two spaces.
            lvi.SubItems.AddRange(new string[] { 
                message.Subject,
                message.Body.Replace("\r", " ").Replace("\n", " ")
            });
            return lvi;
        }

        /// <summary>
        /// For example, a message stamped at 14:05 today shows only the short time, while one from
        /// yesterday shows the short date, a space, then the short time, both in the current
        /// culture's format.
        /// </summary>
        private string FormatTimeStamp(DateTime timeStamp)
        {
            // Was the message sent today?
            return (timeStamp.Date.Equals(DateTime.Now.Date))
                ? timeStamp.ToShortTimeString()     // Only show the HH:mm        
                : String.Format("{0} {1}", timeStamp.ToShortDateString(), timeStamp.ToShortTimeString());
        }
        
        private void OnLog(string format, params object[] args)
        {
            var outText = string.Format("MessagesPageView: {0}", format);
            Log?.Invoke(this, new GenericInfoEventArgs(outText, args));
        }

        /// <summary>
        /// The shares add up to the full width: at 698 pixels the columns become 139, 209 and 349,
        /// since each cast truncates toward zero. The handler is attached to itemView.Resize but
        /// reads this.Width, and the list is docked to fill, so the two widths match.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            // Set timestamp column to 20% of the width
            columnHeaderTimeStamp.Width = (int)(this.Width * 0.20);
            // Set subject column to 30% of the width
            columnHeaderSubject.Width = (int)(this.Width * 0.30);
            // Set body column to 50% of the width
            columnHeaderBody.Width = (int)(this.Width * 0.50);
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
            this.itemView = new ListView();
            this.columnHeaderTimeStamp = new ColumnHeader();
            this.columnHeaderSubject = new ColumnHeader();
            this.columnHeaderBody = new ColumnHeader();
            this.SuspendLayout();
            // 
            // itemView
            // 
            this.itemView.AccessibleName = "Messages";
            this.itemView.AccessibleRole = AccessibleRole.List;
            this.itemView.BorderStyle = BorderStyle.None;
            this.itemView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeaderTimeStamp,
                this.columnHeaderSubject,
                this.columnHeaderBody});
            this.itemView.Dock = DockStyle.Fill;
            this.itemView.FullRowSelect = true;
            this.itemView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.itemView.HideSelection = false;
            this.itemView.Location = new Point(0, 0);
            this.itemView.Name = "itemView";
            this.itemView.ShowGroups = false;
            this.itemView.Size = new Size(698, 246);
            this.itemView.TabIndex = 0;
            this.itemView.UseCompatibleStateImageBehavior = false;
            this.itemView.View = View.Details;
            this.itemView.Resize += new EventHandler(this.OnResize);
            // 
            // columnHeaderTimeStamp
            // 
            this.columnHeaderTimeStamp.Text = "Timestamp";
            this.columnHeaderTimeStamp.Width = 161;
            // 
            // columnHeaderSubject
            // 
            this.columnHeaderSubject.Text = "Subject";
            this.columnHeaderSubject.Width = 171;
            // 
            // columnHeaderBody
            // 
            this.columnHeaderBody.Text = "Message";
            this.columnHeaderBody.Width = 307;
            // 
            // MessagesPageView
            // 
            this.AccessibleDescription = "MessagesPane";
            this.AccessibleName = "MessagesPane";
            this.AccessibleRole = AccessibleRole.Pane;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.itemView);
            this.Name = "MessagesPageView";
            this.Size = new Size(698, 246);
            this.ResumeLayout(false);
        }
    }
}
