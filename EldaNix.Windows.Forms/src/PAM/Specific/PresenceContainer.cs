using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace EldaNix.Windows.Forms.PAM.Specific
{
    /// <summary>
    /// WinForms panel aimed to display a list of elements in the shape of a vertical list. The same shape which is
    /// applied to contact list in most presence and contact manager tools.
    /// </summary>
    /// <example>
    /// This example will declare and initialize two PresenceItems and one separator that "belongs"
    /// to the second item.
    /// <code>
    /// PresenceContainer container = new PresenceContainer();
    /// 
    /// PresenceItem av = new PresenceItem("Available", ItemPresence.Available, null);
    /// PresenceItem bs = new PresenceItem("Busy", ItemPresence.Busy, null);
    /// 
    /// PresenceItemSeparator sep = new PresenceItemSeparator("Logged Out");
    /// 
    /// container.AddItem(av);
    /// container.AddItem(bs); // this line is optional if <see cref="container.AddSeparator"/> has the last parameter to true
    /// container.AddSeparator(sep, bs, true);
    /// </code>
    /// Another usefull <see cref="PresenceContainer">PresenceContainer</see> feature is the ability to order <see cref="PresenceItem"/>
    /// if needed. These methods are <see cref="PresenceContainer.AddItemAfter"/> and <see cref="PresenceContainer.AddItemBefore"/>
    /// </example>
    public partial class PresenceContainer : UserControl
    {
        private List<PresenceItem> items;
        private Dictionary<PresenceItem, PresenceItemSeparator> separators;

        private int itemSpacing = 5;
        private bool isTimerActive = false;

        private System.Timers.Timer itemRedrawWait;

        // this control will always be at the top right corner of the container
        private ButtonX rightPopupButton = null;

        // used to avoid infinite recursion inside the refresh member
        private bool ignoreSizeCalculations = false;

        #region Initialization
        public PresenceContainer()
        {
            InitializeComponent();

            items = new List<PresenceItem>(4);
            separators = new Dictionary<PresenceItem, PresenceItemSeparator>(2);

            this.BackColor = Color.White;

            itemRedrawWait = new System.Timers.Timer(150);
            itemRedrawWait.Elapsed += OnWaitRedrawChildTimerElapsed;
            itemRedrawWait.Enabled = false;

            this.rightPopupButton = new ButtonX();
            this.rightPopupButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rightPopupButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.rightPopupButton.Size = new Size(16, 16);
            this.rightPopupButton.BackColor = Color.Transparent;
            this.rightPopupButton.ColorScheme.ItemBackground = Color.Transparent;
            this.Controls.Add(this.rightPopupButton);
            this.rightPopupButton.BringToFront();
        }
        #endregion

        #region Contact Related
        public void AddItem(PresenceItem item)
        {
            this.Controls.Add(item);
            this.items.Add(item);

            HandleTimer();
        }


        /// <summary>
        /// Adds a <see cref="PresenceItemSeparator"/> that will take place after the specified item.
        /// </summary>
        /// <param name="separator">The <see cref="PresenceItemSeparator"/> to add</param>
        /// <param name="forItem">The <see cref="PresenceItem"/> that the <see cref="PresenceItemSeparator"/> will follow</param>
        public void AddSeparator(PresenceItemSeparator separator,
            PresenceItem forItem)
        {
            AddSeparator(separator, forItem, false);
        }

        /// <summary>
        /// Adds a <see cref="PresenceItemSeparator"/> that will take place after the specified item.
        /// </summary>
        /// <param name="separator">The <see cref="PresenceItemSeparator"/> to add</param>
        /// <param name="forItem">The <see cref="PresenceItem"/> that the <see cref="PresenceItemSeparator"/> will follow</param>
        /// <param name="addItemIfNotInList">Automatically adds the item to the items' list if it doesn't exist</param>
        public void AddSeparator(PresenceItemSeparator separator, 
            PresenceItem forItem, bool addItemIfNotInList)
        {
            // Nothing happens if forItem is not listed and the flag is false. Each item can hold
            // one separator, because Add throws on a second one.
            if (!this.items.Contains(forItem))
            {
                if (!addItemIfNotInList)
                    return;

                AddItem(forItem);
            }

            this.separators.Add(forItem, separator);
            this.Controls.Add(CreateSeparatorButton(ref separator));

            HandleTimer();
        }

        public bool AddItemAfter(PresenceItem toAdd, PresenceItem afterThisItem)
        {
            if (toAdd == null || afterThisItem == null)
                return false;

            // With an empty list, toAdd is added whether or not the reference item is listed.
            if (this.items.Count < 1)
            {
                AddItem(toAdd);
                return true;
            }

            int pos = this.items.IndexOf(afterThisItem);

            // pos is incremented only when the item is found. With [A, B, C], "after A" inserts at
            // index 1. "After C" gives pos == Count and falls through to AddItem, which appends.
            if (pos > -1 && (pos = pos + 1) < items.Count)
            {
                // no need to call AddItem as insert already handles the everything
                // for us
                this.items.Insert(pos, toAdd);
                this.Controls.Add(toAdd);

                HandleTimer();
                return true;
            }
            else if (pos < 1)
                return false; 

            AddItem(toAdd);
            return true;

        }


        public bool AddItemBefore(PresenceItem toAdd, PresenceItem beforeThisItem)
        {
            if (toAdd == null || beforeThisItem == null)
                return false;

            if (this.items.Count < 1)
            {
                AddItem(toAdd);
                return true;
            }

            int pos = this.items.IndexOf(beforeThisItem);

            if (pos < 0)
                return false;

            this.items.Insert(pos, toAdd);
            this.Controls.Add(toAdd);

            HandleTimer();
            return true;
        }

        public void RemoveItem(PresenceItem item)
        {
            if (this.items.Remove(item))
            {
                this.Controls.Remove(item);

                PresenceItemSeparator sep;
                if (this.separators.TryGetValue(item, out sep))
                {
                    if (sep.Button != null)
                        this.Controls.Remove(sep.Button);
                    this.separators.Remove(item);
                }

                HandleTimer();
            }
        }

        public void ClearItems()
        {
            // This also removes the popup button. HandlePopupButton puts it back on the next
            // layout pass.
            this.Controls.Clear();
            this.items.Clear();
            this.separators.Clear();

            this.Refresh();
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// System.Timers.Timer fires on a thread-pool thread, so the layout is marshalled to the UI
        /// thread with Invoke. Any exception from Invoke, for example when the control has no
        /// handle yet or is disposed, is swallowed and that layout pass is skipped.
        /// </summary>
        private void OnWaitRedrawChildTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.isTimerActive = false;
            this.itemRedrawWait.Stop();

            try
            {
                this.Invoke(new Action(OnPerformItemLayout));
            }
            catch { }
        }

        /// <summary>
        /// Debounces layout: each call restarts the 150 ms timer, so a burst of adds or resizes
        /// produces a single layout pass 150 ms after the last one.
        /// </summary>
        private void HandleTimer()
        {
            if (this.isTimerActive)
            {
                this.itemRedrawWait.Stop();
                this.isTimerActive = false;
            }

            this.itemRedrawWait.Start();

            this.isTimerActive = true;
        }
    
        #endregion

        #region Events / Layout
        /// <summary>
        /// Stacks the visible items in list order, each followed by its separator, with itemSpacing
        /// between them. When a vertical scrollbar shows, 25 pixels are kept free for it.
        /// </summary>
        protected virtual void OnPerformItemLayout()
        {
            HandlePopupButton();

            if (items.Count < 1)
                return;

            // This is the hiding SuspendLayout, which also sets ignoreSizeCalculations. Until
            // ResumeLayout, OnSizeChanged and Refresh do not schedule another layout.
            this.SuspendLayout();

            // we must handle the scrollbar movements for correct alignment
            int currentY = -this.VerticalScroll.Value;

            // recalc only the child controls
            foreach (PresenceItem item in this.items)
            {
                if (!item.Visible)
                    continue;

                item.Width = this.Width;

                if (this.VScroll)
                    item.Width -= 25;

                // Centres the item in the width not taken by the scrollbar. With Width 296 and a
                // scrollbar, the item is 271 wide and x = 135 - 135 = 0.
                item.Location = new Point(((this.Width - (this.VScroll ? 25 : 0)) / 2) - (item.Width / 2), currentY);
                currentY += item.Height + this.itemSpacing;

                if (this.separators.ContainsKey(item))
                {
                    PresenceItemSeparator sep = this.separators[item];

                    if (sep.Visible && sep.Button != null)
                    {
                        sep.Button.Width = this.Width - this.itemSpacing;
                        if (this.VScroll) sep.Button.Width -= 25;

                        sep.Button.Location = new Point((((this.Width) - (this.VScroll ? 25 : 0)) / 2) - (sep.Button.Width / 2), currentY);
                        currentY += sep.Button.Height + this.itemSpacing;
                    }
                }

                // Keeps the items below the popup button.
                item.SendToBack();                
            }

            this.ResumeLayout(true);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (!this.Visible)
                return;

            if (this.Controls.Count <= 0)
                return;

            if (this.ignoreSizeCalculations)
                return;

            HandleTimer();
        }

        private void HandlePopupButton()
        {
            if (this.rightPopupButton == null)
                return;

            if (!this.Controls.Contains(this.rightPopupButton))
                this.Controls.Add(this.rightPopupButton);

            if (this.rightPopupButton.Visible)
            {
                int scrollOffset = (this.VScroll ? 25 : 0);
                int presenceOffset = (this.items.Count > 0 ? this.items[0].PresenceBorderSize : 0);

                // Pins the button to the top right. With Width 296, a 16-wide button, a first-item
                // border of 2, no scrollbar and spacing 5, it goes to (273, 5).
                this.rightPopupButton.Location = new Point(this.Width - (this.rightPopupButton.Width + presenceOffset + scrollOffset + this.itemSpacing),
                    this.itemSpacing);

                this.rightPopupButton.BringToFront();
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            // Schedules a layout unless a layout pass is in progress.
            if (!this.ignoreSizeCalculations)
                OnSizeChanged(EventArgs.Empty);
        }

        /// <summary>
        /// These hide the base methods rather than override them. The flag is only set when they
        /// are called through a PresenceContainer reference.
        /// </summary>
        public new void SuspendLayout()
        {
            this.ignoreSizeCalculations = true;
            base.SuspendLayout();
        }

        public new void ResumeLayout()
        {
            ResumeLayout(false);
        }

        public new void ResumeLayout(bool forceUpdate)
        {
            this.ignoreSizeCalculations = false;
            base.ResumeLayout(forceUpdate);
        }
        #endregion

        #region Separator
        private ButtonX CreateSeparatorButton(ref PresenceItemSeparator s)
        {
            ButtonX separator = new ButtonX();

            separator.Image = s.Image;
            separator.Visible = s.Visible;
            
            separator.Click += OnSeparatorButtonClicked;
            separator.Tag = s;

            // The height is the image height plus 2, or 25 with no image. The width is reset on
            // every layout pass.
            separator.Size = new Size(this.Width, s.Image != null ? s.Image.Height + 2 : 25);
            separator.ColorTable = eButtonColor.MagentaWithBackground;

            // Layout finds the button through this back-reference.
            s.Button = separator;

            return separator;
        }

        private void OnSeparatorButtonClicked(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            if (!(sender is ButtonX))
                return;

            ButtonX presenseSeparator = (ButtonX)sender;
            if (presenseSeparator.Tag == null)
                return;

            if (!(presenseSeparator.Tag is PresenceItemSeparator))
                return;

            PresenceItemSeparator tagInstance = (PresenceItemSeparator)presenseSeparator.Tag;
            tagInstance.InvokeClickEvent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// This is the live list. Changing it directly skips Controls and the layout timer.
        /// </summary>
        public List<PresenceItem> Items
        {
            get { return this.items; }
        }

        /// <remarks>An Integer which represents
        /// the spacing between different <see cref="PresenceItem"/></remarks>
        public int ItemSpacing
        {
            get { return this.itemSpacing; }
            set
            {
                this.itemSpacing = value;
                this.Refresh();
            }
        }


        public Image RightPopupActionImage
        {
            get { return this.rightPopupButton.Image; }
            set { this.rightPopupButton.Image = value; }
        }

        public bool RightPopupActionVisible
        {
            get { return this.rightPopupButton.Visible; }
            // Changing only visibility does not reposition the button until the next layout pass.
            set { this.rightPopupButton.Visible = value; }
        }

        public Size RightPopupActionSize
        {
            get { return this.rightPopupButton.Size; }
            set
            {
                this.rightPopupButton.Size = value;
                Refresh();
            }
        }
        #endregion
    }
}
