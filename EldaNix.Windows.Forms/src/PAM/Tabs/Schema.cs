/*
 * A tab that shows a schema image under a toolbar and beside a colour legend, and keeps one
 * current date in cachedDate. Back and forward step that date a week at a time, the date button
 * opens a month calendar, and a combo box holds drop-down items with a button that selects a
 * default one. Every date change passes through OnDateChanged, which stores only the date part and
 * raises OnSchemaDateChanged. Clicking the image moves the calendar, image, legend and toolbar
 * into a modal borderless form, and a click or the toggle keys there move them back.
 */
namespace EldaNix.Windows.Forms.PAM.Tabs
{
    using DevComponents.DotNetBar;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class Schema<T, Z> : TabBase<T>
        where T : class 
        where Z : class
    {
        /// <summary>
        /// Docked to the top and holding, in this order, the back, forward, date, combo box and
        /// default-item buttons.
        /// </summary>
        Bar actionBar = null;
        ButtonItem btnGoBack = null;
        ButtonItem btnGoForward = null;
        ButtonItem btnGoToDefaultTimezone = null;
        ComboBoxItem drpTimeZones = null;
        ButtonItem btnSelectDate = null;
        /// <summary>
        /// Docked to Fill, so it takes whatever space the toolbar and legend leave.
        /// </summary>
        PictureBox pbSchemaImage = null;
        /// <summary>
        /// Exists only while the date button's pop-up container is open: it is created on load and
        /// disposed and nulled on unload, and OnChangeDate checks for null to pick its path.
        /// </summary>
        MonthCalendar popupCalendar = null;
        /// <summary>
        /// The colour legend, docked to the right. OnSizeChanged resizes it to a quarter of the
        /// tab's width.
        /// </summary>
        ItemPanel schemaItemDetails = null;

        /// <summary>
        /// Parallel to drpTimeZones.Items. Both lists are only changed together, so one index means
        /// the same item in each, and the indexer relies on that.
        /// </summary>
        List<DropDownItem> dropdownItems = null;
        DateTime cachedDate;
        /// <summary>
        /// Set only while the calendar is given its start date, so that setting it does not raise
        /// OnSchemaDateChanged.
        /// </summary>
        bool disableDateChangeEvent = false;
        DropDownItem defaultTimezoneItem = null;
        /// <summary>
        /// The model behind the legend. SyncSchemaItemView rebuilds the panel from this list.
        /// </summary>
        List<SchemaItemInfoItem> schemaInfoItems = new List<SchemaItemInfoItem>();
        /// <summary>
        /// Non-null only while the controls are hosted by the modal pop-up. This is how
        /// ToggleLargeSchemaPopup knows which way to move them.
        /// </summary>
        Form popupForm = null;

        /// <summary>
        /// Ctrl plus the numeric keypad decimal key. It is compared with KeyData exactly, so a
        /// press with an extra modifier does not match.
        /// </summary>
        Keys toggleSchemaPopupKeys = Keys.Decimal | Keys.Control; 

        #region Overrides

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // For example, a width of 800 gives a 200 pixel legend.
            schemaItemDetails.Width = this.Width / 4;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            actionBar.Font = this.Font;
        }

        #endregion

        #region Constructor

        public Schema() : base()
        {
            dropdownItems = new List<DropDownItem>(10);
            cachedDate = DateTime.Now.Date;
            this.Location = new Point(0, 0);
            this.Dock = DockStyle.Fill;
            this.Name = "Schema";
            this.Text = "Schema";

            InitControls();
        }

        #endregion

        #region Events

        public event SchemaDateChanged OnSchemaDateChanged = null;
        public event System.EventHandler<EventArgs> OnDropdownItemChanged = null;

        #endregion

        #region Custom methods

        /// <summary>
        /// Moves the four controls between this tab and a borderless, top-most form. A control can
        /// have only one parent, so adding them to the form removes them from the tab, and the
        /// first branch adds them back.
        /// </summary>
        public void ToggleLargeSchemaPopup()
        {
            if (popupForm != null)
            {
                // The add order matches InitControls, so the top bar and the right legend are laid
                // out first and the Fill image takes the rest.
                this.Controls.Clear();
                this.Controls.Add(this.popupCalendar);
                this.Controls.Add(this.pbSchemaImage);
                this.Controls.Add(this.schemaItemDetails);
                this.Controls.Add(this.actionBar);

                // ShowDialog below blocks until the form closes, so this branch runs from the
                // form's own click or key handler, or after ShowDialog returns from any other
                // close, and popupForm must be nulled so the next call opens a fresh form.
                popupForm.Close();
                popupForm.Dispose();
                popupForm = null;
                this.ParentForm.BringToFront();
            }
            else
            {
                // The pop-up takes its size from the parent form and is owned by it, so without
                // one nothing opens.
                if (this.ParentForm == null) return;
                if (popupForm == null)
                {
                    popupForm = new Form();
                    popupForm.FormBorderStyle = FormBorderStyle.None;
                    popupForm.BackColor = SystemColors.Window;
                    popupForm.TopMost = true;
                    popupForm.TopLevel = true;
                    popupForm.WindowState = FormWindowState.Normal;
                    popupForm.ShowInTaskbar = false;
                    popupForm.ShowIcon = false;
                    popupForm.Text = "";
                    popupForm.Location = this.PointToScreen(this.ParentForm.Location);
                    // Covers the parent's client area less 20 pixels of height. For example, a
                    // 1024x700 client area gives 1024x680.
                    popupForm.Size = new System.Drawing.Size(this.ParentForm.ClientRectangle.Size.Width, this.ParentForm.ClientRectangle.Size.Height - 20);
                    popupForm.Click += OnPopupCalendarFormClicked;
                    popupForm.StartPosition = FormStartPosition.CenterParent;
                    popupForm.KeyPreview = true;
                    // KeyPreview lets the form see the key before the hosted controls do. The key
                    // handler is attached only to this form, so the keys can close the pop-up but
                    // not open it.
                    popupForm.KeyUp += OnPopupSchemaFormKeyUpEvent;
                }
                popupForm.Controls.Add(this.popupCalendar);
                popupForm.Controls.Add(this.pbSchemaImage);
                popupForm.Controls.Add(this.schemaItemDetails);
                popupForm.Controls.Add(this.actionBar);
                // Lays the legend out again for its new, larger parent.
                this.schemaItemDetails.RecalcLayout();
                // Modal: this call does not return until the pop-up is closed, by a click, the
                // toggle keys or the system close.
                popupForm.ShowDialog(this.ParentForm);
                // A null here means a click or key handler already restored the controls inside
                // the modal loop. Otherwise the form was closed some other way, and this call
                // takes the first branch to move the controls back and dispose the form.
                if (popupForm != null) ToggleLargeSchemaPopup();
            }
        }

        /// <summary>
        /// A null item is ignored. Passing false lets a caller add several items and rebuild once.
        /// The rebuild is private and runs only from these two methods, so the last add must pass
        /// true or the new items stay unshown.
        /// </summary>
        public void AddSchemaInfoItem(SchemaItemInfoItem item, bool syncView)
        {
            if (item == null) return;
            schemaInfoItems.Add(item);
            if (syncView) SyncSchemaItemView();
        }

        public void AddSchemaInfoItem(SchemaItemInfoItem[] itemArray, bool syncView)
        {
            // Returns before the sync check, so an empty or null array never rebuilds the view,
            // even with syncView true.
            if (itemArray == null || itemArray.Length == 0) return;
            schemaInfoItems.AddRange(itemArray);
            if (syncView) SyncSchemaItemView();
        }

        public void ClearSchemaInfoItems()
        {
            // Clears both the model and the panel right away, so the two stay in step without a
            // sync.
            schemaInfoItems.Clear();
            schemaItemDetails.Items.Clear();
        }

        /// <summary>
        /// Discards every row and builds one horizontal row per info item, in list order. Each row
        /// has a 22x22 colour swatch followed by a stretched text label, and the row's Tag holds
        /// the source item.
        /// </summary>
        void SyncSchemaItemView()
        {
            schemaItemDetails.Items.Clear();
            schemaItemDetails.SuspendLayout();

            ItemContainer itemsHostContainer;
            LabelItem itemsHostText;
            foreach (var i in schemaInfoItems)
            {
                itemsHostContainer = new ItemContainer();

                itemsHostContainer.VerticalItemAlignment = eVerticalItemsAlignment.Top;
                itemsHostContainer.HorizontalItemAlignment = eHorizontalItemsAlignment.Left;
                itemsHostContainer.AutoExpand = true;
                itemsHostContainer.Stretch = true;
                itemsHostContainer.Orientation = eOrientation.Horizontal;
                itemsHostContainer.LayoutOrientation = eOrientation.Horizontal;
                itemsHostContainer.ItemSpacing = 4;
                itemsHostContainer.MultiLine = false;

                itemsHostContainer.Tag = i;
                itemsHostContainer.ShowSubItems = true;
                itemsHostContainer.Size = new Size(200, 25);

                itemsHostText = new LabelItem();
                itemsHostText.Text = "";
                itemsHostText.Stretch = false;
                // An item with no colour gets black at alpha 150 out of 255, a translucent dark
                // swatch.
                itemsHostText.BackColor = i.Color.IsEmpty ? Color.FromArgb(150, Color.Black) : i.Color;
                itemsHostText.Stretch = false;
                itemsHostText.TextAlignment = StringAlignment.Near;
                itemsHostText.TextLineAlignment = StringAlignment.Center;
                itemsHostText.ForeColor = Color.Black;
                itemsHostText.BorderSide = eBorderSide.All;
                itemsHostText.BorderType = eBorderType.RaisedInner;
                itemsHostText.Width = 22;
                itemsHostText.Height = 22;
                itemsHostContainer.SubItems.Add(itemsHostText);

                itemsHostText = new LabelItem();
                itemsHostText.Text = i.Text;
                itemsHostText.ForeColor = Color.Black;
                itemsHostText.TextAlignment = StringAlignment.Near;
                itemsHostText.TextLineAlignment = StringAlignment.Center;
                // Uses the tab's font face and size but forces the regular style.
                itemsHostText.Font = new Font(this.Font, FontStyle.Regular);
                itemsHostText.Stretch = true;
                itemsHostContainer.SubItems.Add(itemsHostText);

                schemaItemDetails.Items.Add(itemsHostContainer);
            }
            schemaItemDetails.ResumeLayout(true);
            schemaItemDetails.RecalcLayout();
        }
        public void AddDropdownItem(DropDownItem item)
        {
            // Adds to both lists so their indexes stay aligned.
            dropdownItems.Add(item);
            drpTimeZones.Items.Add(item);
        }

        public void GoToDate(DateTime newDate)
        {
            SelectedDate = newDate;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Getting reads the backing list, so an out-of-range index throws. Setting an out-of-range
        /// index appends instead of failing. For example, with three items, this[5] = x adds x at
        /// index 3, and this[-1] = x also appends.
        /// </summary>
        public DropDownItem this[int index]
        {
            get { return dropdownItems[index]; }
            set 
            {
                if (index < 0 || index >= dropdownItems.Count) AddDropdownItem(value);
                else
                {
                    dropdownItems[index] = value;
                    drpTimeZones.Items[index] = value;
                }
            }
        }
        public DropDownItem SelectedItem
        {
            // Drop-down items are cast back from the combo box, so anything added to it must be a
            // DropDownItem.
            get { return (drpTimeZones.SelectedItem != null) ? (DropDownItem)drpTimeZones.SelectedItem : null; }
            set { drpTimeZones.SelectedItem = value; }
        }

        /// <summary>
        /// Only stored here. OnGoToDefaultTimezone reads it and selects the first combo entry whose
        /// Value is the same object as this item's Value.
        /// </summary>
        public DropDownItem DefaultTimezoneItem
        {
            get { return defaultTimezoneItem; }
            set { defaultTimezoneItem = value; }
        }

        public object SelectedValue
        {
            get { return (drpTimeZones.SelectedItem != null) ? ((DropDownItem)drpTimeZones.SelectedItem).Value : null; }
            set 
            {
                // Values are compared as object references, so the argument must be the same
                // instance held by an item's Value. The first match wins, and with no match the
                // selection is left as it was.
                int i = 0;
                foreach (var ddi in drpTimeZones.Items)
                {
                    if (((DropDownItem)ddi).Value == value)
                    {
                        drpTimeZones.SelectedIndex = i;
                        break;
                    }
                    i++;
                }
            }
        }

        public int SelectedIndex
        {
            get { return drpTimeZones.SelectedIndex; }
            set { drpTimeZones.SelectedIndex = value; }
        }

        /// <summary>
        /// Setting goes through OnDateChanged with a null sender. The stored date therefore loses
        /// its time part and OnSchemaDateChanged is raised, unless the calendar is being
        /// initialised.
        /// </summary>
        public DateTime SelectedDate
        {
            get { return cachedDate; }
            set
            {
                cachedDate = value;
                OnDateChanged(null, new DateRangeEventArgs(cachedDate, cachedDate));
            }
        }

        public Image GoBackImage
        {
            get { return btnGoBack.Image; }
            set { btnGoBack.Image = value; }
        }

        public Image GoForwardImage
        {
            get { return btnGoForward.Image; }
            set { btnGoForward.Image = value; }
        }

        public Image DateSelectorImage
        {
            get { return btnSelectDate.Image; }
            set { btnSelectDate.Image = value; }
        }

        public Image SchemaImage
        {
            get { return pbSchemaImage.Image; }
            set { pbSchemaImage.Image = value; }
        }

        /// <summary>
        /// The picture box's current size. Callers can use it to render the schema image to fit,
        /// together with OnSchemaImageSizeChanged.
        /// </summary>
        public Size SchemaImageTargetSize
        {
            get { return pbSchemaImage.Size; }
        }
        /// <summary>
        /// Subscriptions are forwarded to the picture box, so handlers receive pbSchemaImage as
        /// sender, not this tab.
        /// </summary>
        public event System.EventHandler OnSchemaImageSizeChanged
        {
            add { pbSchemaImage.SizeChanged += value; }
            remove { pbSchemaImage.SizeChanged -= value; }
        }
        public Keys ToggleSchemaPopupKeys
        {
            get { return toggleSchemaPopupKeys; }
            set { toggleSchemaPopupKeys = value; }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Attached only to the pop-up form, so the keys only close it.
        /// </summary>
        void OnPopupSchemaFormKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyData == toggleSchemaPopupKeys)
                ToggleLargeSchemaPopup();
        }

        void InitControls()
        {
            this.actionBar = new Bar();
            this.drpTimeZones = new ComboBoxItem();
            this.btnGoBack = new ButtonItem();
            this.btnGoForward = new ButtonItem();
            this.btnGoToDefaultTimezone = new ButtonItem();
            this.btnSelectDate = new ButtonItem();
            this.pbSchemaImage = new PictureBox();
            this.SuspendLayout();

            // Overwritten below by ItemHeight * 10, which is 17 * 10 = 170 pixels, or ten rows.
            drpTimeZones.DropDownHeight = 106;
            drpTimeZones.ItemHeight = 17;
            drpTimeZones.Name = "drpTimeZones";
            drpTimeZones.Stretch = true;
            drpTimeZones.DropDownHeight = drpTimeZones.ItemHeight * 10;
            drpTimeZones.SelectedIndexChanged += OnSelectedIndexChanged;

            btnGoBack.Cursor = Cursors.Hand;
            btnGoBack.Image = CallControls.back;
            btnGoBack.ImagePaddingHorizontal = 8;
            btnGoBack.Name = "btnGoBack";
            btnGoBack.Click += OnChangeDate;

            btnGoForward.Cursor = Cursors.Hand;
            btnGoForward.Image = CallControls.forward;
            btnGoForward.ImagePaddingHorizontal = 8;
            btnGoForward.Name = "btnGoForward";
            btnGoForward.Click += OnChangeDate;

            btnSelectDate.Cursor = Cursors.Hand;
            btnSelectDate.Image = CallControls.today;
            btnSelectDate.ImagePaddingHorizontal = 8;
            btnSelectDate.Name = "btnSelectDate";
            btnSelectDate.PopupAnimation = ePopupAnimation.Slide;
            btnSelectDate.PopupSide = ePopupSide.Bottom;
            btnSelectDate.PopupType = ePopupType.Container;
            btnSelectDate.PopupContainerLoad += OnLoadPopupCalendar;
            btnSelectDate.PopupContainerUnload += OnUnloadPopupCalendar;
            // Its Click resets the date to today, while PopupType Container makes it also open the
            // calendar through the load and unload handlers.
            btnSelectDate.Click += OnChangeDate;

            btnGoToDefaultTimezone.Cursor = Cursors.Hand;
            btnGoToDefaultTimezone.Image = CallControls.player_time;
            btnGoToDefaultTimezone.ImagePaddingHorizontal = 8;
            btnGoToDefaultTimezone.Name = "btnGoToDefaultTimezone";
            btnGoToDefaultTimezone.Click += OnGoToDefaultTimezone;

            pbSchemaImage.Dock = DockStyle.Fill;
            pbSchemaImage.Location = new System.Drawing.Point(0, 0);
            pbSchemaImage.Name = "pbSchemaImage";
            pbSchemaImage.Size = new System.Drawing.Size(300, 300);
            pbSchemaImage.SizeMode = PictureBoxSizeMode.Zoom;
            pbSchemaImage.TabIndex = 1;
            pbSchemaImage.TabStop = false;
            pbSchemaImage.Click += OnSchemaImageClicked;

            schemaItemDetails = new ItemPanel();
            // schemaItemDetails
            schemaItemDetails.Dock = System.Windows.Forms.DockStyle.Right;
            schemaItemDetails.AntiAlias = false;
            schemaItemDetails.AutoScroll = true;
            schemaItemDetails.AutoScrollMargin = new System.Drawing.Size(0, 0);
            schemaItemDetails.AutoScrollOffset = new System.Drawing.Point(0, 0);
            schemaItemDetails.BackgroundStyle.BackColor = System.Drawing.Color.White;
            schemaItemDetails.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.None;
            schemaItemDetails.BackgroundStyle.BorderBottomWidth = 0;
            schemaItemDetails.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(127, 157, 185);
            schemaItemDetails.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            schemaItemDetails.BackgroundStyle.BorderLeftWidth = 1;
            schemaItemDetails.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.None;
            schemaItemDetails.BackgroundStyle.BorderRightWidth = 0;
            schemaItemDetails.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.None;
            schemaItemDetails.BackgroundStyle.BorderTopWidth = 0;
            schemaItemDetails.BackgroundStyle.PaddingBottom = 1;
            schemaItemDetails.BackgroundStyle.PaddingLeft = 1;
            schemaItemDetails.BackgroundStyle.PaddingRight = 1;
            schemaItemDetails.BackgroundStyle.PaddingTop = 1;
            schemaItemDetails.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Left;
            schemaItemDetails.ItemSpacing = 4;
            schemaItemDetails.ItemTemplate = new LabelItem();
            schemaItemDetails.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            schemaItemDetails.MultiLine = true; 
            schemaItemDetails.Size = new System.Drawing.Size(350, 300);
            schemaItemDetails.ResizeItemsToFit = true;
            schemaItemDetails.ShowToolTips = true;
            schemaItemDetails.Style = eDotNetBarStyle.Office2007;
            schemaItemDetails.TabIndex = 2;
            schemaItemDetails.TabStop = true;

            // actionBar
            actionBar.Location = new System.Drawing.Point(0, 0);
            actionBar.Name = "actionBar";
            actionBar.RoundCorners = false;
            actionBar.Size = new System.Drawing.Size(200, 30);
            actionBar.Stretch = true;
            actionBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            actionBar.TabIndex = 0;
            actionBar.TabStop = true;
            actionBar.Text = "";
            actionBar.WrapItemsDock = true;
            actionBar.Dock = System.Windows.Forms.DockStyle.Top;
            actionBar.DockedBorderStyle = DevComponents.DotNetBar.eBorderType.Sunken;
            actionBar.Items.AddRange(new BaseItem[]{
            this.btnGoBack,
            this.btnGoForward,
            this.btnSelectDate,
            this.drpTimeZones,
            this.btnGoToDefaultTimezone});

            // Added before the image, legend and toolbar, and in the same order that
            // ToggleLargeSchemaPopup uses when it restores them.
            this.Controls.Add(this.popupCalendar);
            this.Controls.Add(this.pbSchemaImage);
            this.Controls.Add(this.schemaItemDetails);
            this.Controls.Add(this.actionBar);
            this.ResumeLayout(true);
        }

        #endregion

        #region Event handlers

        void OnPopupCalendarFormClicked(object sender, EventArgs e)
        {
            ToggleLargeSchemaPopup();
        }

        void OnSchemaImageClicked(object sender, EventArgs e)
        {
            ToggleLargeSchemaPopup();
        }

        void OnGoToDefaultTimezone(object sender, EventArgs e)
        {
            // With no default item, or one without a Value, nothing changes.
            if (defaultTimezoneItem == null || defaultTimezoneItem.Value == null) return;
            SelectedValue = defaultTimezoneItem.Value;
        }
        void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Forwards every combo box selection change as OnDropdownItemChanged, with this tab as
            // sender.
            if (OnDropdownItemChanged == null) return;
            OnDropdownItemChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds a new calendar each time the date button's container opens, and hooks its
        /// DateChanged so that picking a day updates cachedDate and raises the event. Docking to
        /// Fill after it is added overrides the Location values set here.
        /// </summary>
        void OnLoadPopupCalendar(object sender, EventArgs e)
        {
            btnSelectDate.PopupContainerControl.SuspendLayout();
            popupCalendar = new MonthCalendar();
            popupCalendar.Parent = this;
            popupCalendar.Location = btnSelectDate.PopupContainerControl.ClientRectangle.Location;
            popupCalendar.FirstDayOfWeek = Day.Monday;
            popupCalendar.Location = new System.Drawing.Point(0, 0);
            popupCalendar.MaxSelectionCount = 1;
            popupCalendar.Name = "popupCalendar";
            popupCalendar.ShowWeekNumbers = true;
            popupCalendar.TabIndex = 2;
            popupCalendar.ShowTodayCircle = true;
            popupCalendar.DateChanged += OnDateChanged;
            popupCalendar.Visible = false;
            popupCalendar.Location = btnSelectDate.PopupContainerControl.ClientRectangle.Location; ;
            popupCalendar.Size = new System.Drawing.Size(100, 100);
            popupCalendar.Visible = true;
            popupCalendar.Font = this.Font;

            // The flag makes OnDateChanged ignore any DateChanged raised while the calendar is set
            // to the current date, so opening the calendar never counts as a date change.
            disableDateChangeEvent = true;
            popupCalendar.SetDate(cachedDate);
                btnSelectDate.PopupContainerControl.Size = popupCalendar.Size;
            disableDateChangeEvent = false;

            btnSelectDate.PopupContainerControl.Controls.Add(popupCalendar);
            popupCalendar.Dock = DockStyle.Fill;
            btnSelectDate.PopupContainerControl.RecalcSize();
            btnSelectDate.PopupContainerControl.ResumeLayout(true);
        }

        /// <summary>
        /// Releases the calendar when the container closes. The null lets OnChangeDate know the
        /// calendar is gone.
        /// </summary>
        void OnUnloadPopupCalendar(object sender, EventArgs e)
        {
            popupCalendar.Dispose();
            popupCalendar = null;
        }

        void OnChangeDate(object sender, EventArgs e)
        {
            var tmp = (ButtonItem)sender;
            if (tmp == null) return;
         // The date button jumps to now, and forward and back move exactly seven days. For
         // example, a Wednesday the 10th goes forward to Wednesday the 17th. The time part of now
         // is dropped later in OnDateChanged.
         if (tmp == btnSelectDate) cachedDate = DateTime.Now;
         else if (tmp == btnGoForward) cachedDate = cachedDate.AddDays(7.0);
         else if (tmp == btnGoBack)  cachedDate = cachedDate.AddDays(-7.0);
            // With the calendar open, SetDate lets the calendar's DateChanged handler store the
            // date and raise the event. With it closed, OnDateChanged is called directly with a
            // one-day range.
            if (popupCalendar != null) popupCalendar.SetDate(cachedDate);
            else OnDateChanged(sender, new DateRangeEventArgs(cachedDate, cachedDate));
        }

        /// <summary>
        /// Shared by the calendar, the buttons and SelectedDate. It stores only the start date's
        /// day and raises OnSchemaDateChanged with empty arguments, so handlers read the new date
        /// from SelectedDate.
        /// </summary>
        void OnDateChanged(object sender, DateRangeEventArgs e)
        {
            if (disableDateChangeEvent) return;
            cachedDate = e.Start.Date;
            if (OnSchemaDateChanged != null) OnSchemaDateChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Overrides

        /// <summary>
        /// After the base handling, gives keyboard focus to the back button, the first item on the
        /// toolbar.
        /// </summary>
        public override void BecomesActive()
        {
            base.BecomesActive();
            btnGoBack.Focus();
        }
        #endregion
    }
}
