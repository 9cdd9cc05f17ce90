using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EldaNix.Windows.Forms.Interfaces;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms.Lists
{
    public class PhoneList : UserControl, IPage, IColorProfile
    {
        private const int ColumnIndexState  = 0;
        private const int ColumnIndexNumber = 1;
        private const int ColumnIndexName   = 2;
        private const int ColumnIndexEntity = 3;
        private const int ColumnIndexDate   = 4;

        public DateFormatNeeded DateFormatNeededDelegate = null;

        public event EventHandler<PhoneListGroupChangedEventArgs> OnGroupChanged;
        public event EventHandler<PhoneListItemActivatedArgs>     OnItemActivated;
        public event EventHandler<PhoneListItemActivatedArgs>     OnItemDoubleClicked;

        private bool                   _isActive;
        private Image                  _pageIcon;
        private PhoneListGroup         _group;
        private readonly ComponentResourceManager _resources;
        private SortOrder              _sortOrder;
        private int                    _selectedColumnIndex = -1;
        private System.Timers.Timer    _touchTimer;
        private Font                   _applicationFont;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Local UI controls
        private ListView               lstNumbers;
        private ColumnHeader           colPhoneNumber;
        private ColumnHeader           colDate;
        private ColumnHeader           colName;
        private ColumnHeader           colEntity;
        private ColumnHeader           colState;

        public PhoneList(ComponentResourceManager resources)
        {
            SetStyle(ControlStyles.ContainerControl | ControlStyles.OptimizedDoubleBuffer, true);
            _resources = resources;
            InitializeComponent();

            lstNumbers.HeaderStyle = ColumnHeaderStyle.Clickable;

            SetupListViewOwnerDrawing();
            TranslateUi();
        }

        public void TranslateUi()
        {
            if (InvokeRequired) { Invoke(new Action(TranslateUi)); return; }
            Title         = _resources.GetString("PhoneLists.Caption");
            colState.Text  = _resources.GetString("PhoneLists.ColumnStatus.Caption");
            colPhoneNumber.Text  = _resources.GetString("PhoneLists.ColumnNumber.Caption");
            colName.Text = _resources.GetString("PhoneLists.ColumnName.Caption");
            colEntity.Text = _resources.GetString("PhoneLists.ColumnEntity.Caption");
            colDate.Text  = _resources.GetString("PhoneLists.ColumnTimestamp.Caption");
        }
        /// <summary>
        /// List view control custom self drawing.
        /// </summary>
        /// <remarks>
        /// Item context menu must be handled outside of this class. This can be realized by handeling
        /// directly the MouseClick event of the ListViewEx control and calling the related method.
        /// </remarks>
        private void SetupListViewOwnerDrawing()
        {
            // owner drawing
            lstNumbers.OwnerDraw = true;
            // custom headers
            lstNumbers.DrawColumnHeader += (sender, args) =>
            {
                const int arrowSize = 6;
                var halfArrowSize = arrowSize / 2;
                using (var brush = new SolidBrush(ColorProfile.ActiveProfile.CallQueueHeaderBgColor))
                {
                    args.Graphics.FillRectangle(brush, args.Bounds);
                }
                using (var format = new StringFormat())
                {
                    var stringBounds = _selectedColumnIndex < 0 ? new Rectangle(args.Bounds.X , args.Bounds.Y, args.Bounds.Width, args.Bounds.Height) : 
                        new Rectangle(args.Bounds.X, args.Bounds.Y + halfArrowSize, args.Bounds.Width, args.Bounds.Height - halfArrowSize);

                    format.Alignment = StringAlignment.Near;
                    using (var brush = new SolidBrush(ColorProfile.ActiveProfile.CallQueueHeaderForeColor))
                    {
                        args.Graphics.DrawString("   " + args.Header.Text, lstNumbers.Font, brush, stringBounds, format);
                    }
                }
                // draw sorting arrow
                if (_selectedColumnIndex >= 0 && _selectedColumnIndex == args.ColumnIndex && _sortOrder != SortOrder.None)
                {
                    var arrowRectangle = new Rectangle
                    {
                        Size = new Size(arrowSize, arrowSize),
                        Location = new Point(args.Bounds.X + args.Bounds.Width / 2 - halfArrowSize, args.Bounds.Y)
                    };
                    var darkTheme = ColorProfile.ActiveProfile.Name.Contains("Dark");
                    args.Graphics.DrawImage(_sortOrder == SortOrder.Descending ? (darkTheme ? ListViewResources.Down_Light_9x6 : ListViewResources.Down_Dark_9x6) : 
                        (darkTheme ? ListViewResources.Up_Light_9x6 : ListViewResources.Up_Dark_9x6), arrowRectangle);
                }
            };
            // custom rows
            lstNumbers.DrawSubItem += (sender, args) =>
            {
                if (args.ColumnIndex < 0) return;
                var isSelected = args.Item.Selected;
                if (isSelected) // make sure selected rows will be drawn correctly
                {
                    using (var brush = new SolidBrush(ColorProfile.ActiveProfile.CallQueueListBackSelectedColor))
                    {
                        args.Graphics.FillRectangle(brush, args.Bounds);
                    }
                }
                if (args.ColumnIndex == 0) // State
                {
                    if (args.Item.ImageIndex < 0) return; // -1: no image
                    var image = args.Item.ImageList.Images[args.Item.ImageIndex];
                    args.Graphics.DrawImage(image, new Rectangle(new Point(args.Bounds.Location.X + image.Width, args.Bounds.Location.Y + 3), image.Size));
                }
                else // rest of the table
                {
                    if (lstNumbers.View == View.Details)
                    {
                        var color = isSelected ? ColorProfile.ActiveProfile.CallQueueListSelectedForeColor : ColorProfile.ActiveProfile.CallQueueListForeColor;

                        foreach (ListViewItem.ListViewSubItem item in args.Item.SubItems)
                        {
                            if (item.ForeColor != color) item.ForeColor = color; // Mono repaints the list on every set
                        }
                        args.DrawText();
                    }
                }
            };
        }

        /// <summary>
        /// Registers a group to be used by this control.
        /// </summary>
        /// <param name="group"></param>
        public void RegisterGroup(PhoneListGroup group)
        {
            if (group == null) return;

            // register our event handlers
            RemoveGroup(_group);
            group.ItemsChanged += OnGroupItemsChanged;

            // add it to our local group container
            _group = group;
        }

        /// <summary>
        /// Removes a registered group from this control.
        /// </summary>
        /// <param name="group"></param>
        public void RemoveGroup(PhoneListGroup group)
        {
            if (_group != null) _group.ItemsChanged -= OnGroupItemsChanged;
            _group = null;
        }

        /// <summary>
        /// Removes all registered groups from this control.
        /// </summary>
        public void RemoveAllGroups()
        {
            RemoveGroup(null);
        }

        /// <summary>
        /// Removes the currently selected item from the current list (if present)
        /// </summary>
        public void RemoveActiveItem()
        {
            if (_group == null) return;

            var item = ActiveItem;

            if (item == null) return;

            _group.Items.Remove(item);

            ShowGroupData(ref _group);
        }

        /// <summary>
        /// Removes the currently selected items from the current list (if present)
        /// </summary>
        public void RemoveActiveItems()
        {
            if (_group == null) return;

            var items = ActiveItems;
            if (!items.Any()) return;
            foreach (var item in items)
                _group.Items.Remove(item);

            ShowGroupData(ref _group);
        }

        /// <summary>
        /// Removes all items from the active list.
        /// </summary>
        public void ClearActiveList()
        {
            if (_group == null) return;

            lstNumbers.Items.Clear();

            _group.Items.Clear();
        }

        /// <summary>
        /// Clears any existing list view items and shows data included in the given group.
        /// </summary>
        /// <param name="group"></param>
        private void ShowGroupData(ref PhoneListGroup group)
        {
            OnGroupChanged?.Invoke(this, new PhoneListGroupChangedEventArgs(_group));

            lstNumbers.Items.Clear();

            var data = group?.Items;

            if (data == null || !(data.Count > 0)) return;

            // Use the group specific image list
            lstNumbers.SmallImageList = group.ItemImages;

            // No more redraw unneccessarily.
            lstNumbers.SuspendLayout();

            foreach (var item in data)
            {
                lstNumbers.Items.Add(CreateListItem(item));
            }

            // Enable redraw.
            lstNumbers.ResumeLayout(true);
            lstNumbers.Refresh();
        }

        /// <summary>
        /// Creates a listview item which is compatible with our custom comparer class.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private ListViewItem CreateListItem(PhoneListItem item)
        {
            item.PropertiesChanged += OnGroupItemPropertiesChanged;

            var lvi = new ListViewItem
            {
                ImageIndex = item.ImageIndex,
                Tag = item,
                Text = Guid.NewGuid().ToString()   // make sure our OwnerDraw event is fired
            };

            var dateFormat = DateFormatNeededDelegate != null ? DateFormatNeededDelegate(this, item.Date) : item.Date.ToShortDateString();

            lvi.SubItems.AddRange(new[] { item.Number ?? string.Empty, item.Name ?? string.Empty, item.Entity ?? string.Empty,  dateFormat });

            item.ListItem = lvi;

            return lvi;
        }

        protected virtual void OnGroupsChanged()
        {
            OnActiveGroupChanged(_group);

        }
        protected virtual void OnActiveGroupChanged(PhoneListGroup group)
        {
            if (group != null) _group = group;

            UpdateTitleInformation();

            ShowGroupData(ref _group);

            lstNumbers.Focus();
        }

        private void UpdateTitleInformation()
        {
            if (PageContainer != null)
            {
                var title = Text;
                if (_group?.Text.Length > 0)
                {
                    title += " / " + _group.Text;
                }
                PageContainer.SetTitleInformation(title, Icon);
            }
        }

        private void TriggerItemActivated()
        {
            if (OnItemActivated != null && lstNumbers.SelectedItems.Count == 1)
            {
                var item = lstNumbers.SelectedItems[0];
                if (item.Tag == null || !(item.Tag is PhoneListItem)) return;
                var data = (PhoneListItem)item.Tag;
                OnItemActivated(this, new PhoneListItemActivatedArgs(data));
            }
        }


        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            lstNumbers.Focus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            var width = VScroll ? Width - SystemInformation.VerticalScrollBarWidth - colState.Width : Width - colState.Width;
            colPhoneNumber.Width = (int)(width * 0.25);
            colName.Width = (int)(width * 0.25);
            colEntity.Width = (int)(width * 0.25);
            colDate.Width = (int)(width * 0.25);
        }

        public override void Refresh()
        {
            base.Refresh();
            
            UpdateTitleInformation();
        }

        #region Event Handlers

        // Group
        private void OnButtonGroupClicked(object sender, EventArgs e)
        {
            var button = sender as ButtonItem;

            if (!(button?.Tag is PhoneListGroup)) return;

            var group = (PhoneListGroup)button.Tag;

            OnActiveGroupChanged(@group);
        }

        // List
        private void OnListItemKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) return;

            e.Handled           = true;
            e.SuppressKeyPress  = true;

            TriggerItemActivated();
        }
        private void OnListItemActivated(object sender, EventArgs e)
        {
            TriggerItemActivated();
        }
        private void OnListDoubleClick(object sender, EventArgs e)
        {
            if (OnItemDoubleClicked == null) return;

            try
            {
                if (lstNumbers.SelectedItems.Count != 1) return;
                var item = lstNumbers.SelectedItems[0];

                if (!(item.Tag is PhoneListItem)) return;
                var data = (PhoneListItem)item.Tag;
                OnItemDoubleClicked(this, new PhoneListItemActivatedArgs(data));
            }
            catch
            {
                // Hide! Hide!
            }
        }

        private void OnGroupItemPropertiesChanged(object sender, EventArgs e)
        {
            var item = sender as PhoneListItem;

            if (item?.ListItem == null) return;

            // Column 0 is the drawn state; the number and name sit in their own columns.
            if (item.ListItem.SubItems.Count > ColumnIndexName)
            {
                item.ListItem.SubItems[ColumnIndexNumber].Text = item.Number;
                item.ListItem.SubItems[ColumnIndexName].Text = item.Name;
            }
        }
        private void OnGroupItemsChanged(object sender, EventArgs e)
        {
            if (!(sender is PhoneListGroup)) 
                return;

            var group = (PhoneListGroup)sender;
            ShowGroupData(ref group);
        }

        #endregion

        #region Public Properties

        public List<PhoneListGroup> Groups
        {
            get { return new List<PhoneListGroup> { _group }; }
            set
            {
                _group = value.FirstOrDefault();
                OnGroupsChanged();
            }
        }

        public PhoneListGroup ActiveGroup
        {
            get { return _group; }
            set { OnActiveGroupChanged(value); }
        }

        public PhoneListItem ActiveItem
        {
            get
            {
                if (lstNumbers.SelectedItems.Count <= 0) return null;

                var item = lstNumbers.SelectedItems[0];

                return item.Tag as PhoneListItem;
            }
        }

        public List<PhoneListItem> ActiveItems
        {
            get
            {
                var items = new List<PhoneListItem>();

                foreach (ListViewItem item in lstNumbers.SelectedItems)
                {
                    var realItem = item.Tag as PhoneListItem;
                    if (realItem != null)
                    {
                        items.Add(realItem);
                    }
                }

                return items;
            }
        }

        public ContextMenuStrip ContextMenuStrip
        {
            get { return lstNumbers.ContextMenuStrip; }
            set { lstNumbers.ContextMenuStrip = value; }
        }

        public bool ShowDateColumn
        {
            get
            {
                return lstNumbers.Columns.Contains(colDate);
            }
            set
            {
                if (value)
                {
                    if (!lstNumbers.Columns.Contains(colDate))
                        lstNumbers.Columns.Add(colDate);
                }
                else
                    lstNumbers.Columns.Remove(colDate);
            }
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; UpdateTitleInformation(); }
        }

        public Image Icon
        {
            get { return _pageIcon; }
            set { _pageIcon = value; UpdateTitleInformation(); }
        }

        public bool IsActive
        {
            get { return _isActive; }
        }

        public IPageContainer PageContainer { get; set; }

        public void Activated()
        {
            _isActive = true;

            UpdateTitleInformation();

            if (_group == null) return;

            ShowGroupData(ref _group);

            lstNumbers.Focus();
        }

        public void BeginActivate() { }
        public void EndActivate() { }
        public void BeginDeActivate() { }
        public void EndDeActivate() { }

        public void DeActivated()
        {
            _isActive = false;
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ColorProfile profile = newProfile;

            ColorProfile.ApplyProfile(this, ref profile);

            lstNumbers.BackColor = profile.CallQueueListBackColor;
        }

        public bool IgnoreProfileChanges
        {
            get { return false; }
        }

        public Font ApplicationFont
        {
            get { return _applicationFont; }
            set { _applicationFont = value; lstNumbers.Font = value; }
        }
        #endregion

        private void OnListColumnClick(object sender, ColumnClickEventArgs e)
        {
            PhoneListItemComparer.PhoneListColumnType columnType;
            switch (e.Column)
            {
                case ColumnIndexState:
                    columnType = PhoneListItemComparer.PhoneListColumnType.State;
                    break;
                case ColumnIndexDate:
                    columnType = PhoneListItemComparer.PhoneListColumnType.Date;
                    break;
                default:
                    columnType = PhoneListItemComparer.PhoneListColumnType.Text;
                    break;
            }

            if (e.Column == _selectedColumnIndex) // same column => inverting sorting
            {
                switch (_sortOrder)
                {
                    case SortOrder.Ascending:
                        _sortOrder = SortOrder.Descending;
                        break;
                    case SortOrder.Descending:
                        _sortOrder = SortOrder.Ascending;
                        break;
                }
            }
            else // new column clicked
            {
                _sortOrder = SortOrder.Descending;
            }
#if TRACE
            System.Diagnostics.Trace.WriteLine("OnListColumnClick():Col: " + e.Column);
#endif
            _selectedColumnIndex = e.Column;
            lstNumbers.Sorting = _sortOrder;
            lstNumbers.ListViewItemSorter = new PhoneListItemComparer(e.Column, columnType, lstNumbers.Sorting);
            lstNumbers.Sort();
            lstNumbers.Invalidate(true); // redraw headers arrow
        }

        private void OnListColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            var width = colState.Width + colPhoneNumber.Width + colName.Width + colEntity.Width + colDate.Width + Margin.Right;

            if (width < Width) // increasing right column
            {
                colDate.Width += Width - width;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstNumbers = new ListViewEx();
            this.colState = new System.Windows.Forms.ColumnHeader();
            this.colPhoneNumber = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colEntity = new System.Windows.Forms.ColumnHeader();
            this.colDate = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lstNumbers
            // 
            this.lstNumbers.AccessibleName = "PhoneList";
            this.lstNumbers.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.lstNumbers.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.lstNumbers.AutoArrange = false;
            this.lstNumbers.BackColor = System.Drawing.Color.White;
            this.lstNumbers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colState,
            this.colPhoneNumber,
            this.colName,
            this.colEntity,
            this.colDate});
            this.lstNumbers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstNumbers.FullRowSelect = true;
            this.lstNumbers.HideSelection = false;
            this.lstNumbers.LabelWrap = false;
            this.lstNumbers.Location = new System.Drawing.Point(0, 0);
            this.lstNumbers.Name = "lstNumbers";
            this.lstNumbers.Size = new System.Drawing.Size(506, 408);
            this.lstNumbers.Font = new System.Drawing.Font("Segoe UI", 11.0f);
            this.lstNumbers.TabIndex = 0;
            this.lstNumbers.UseCompatibleStateImageBehavior = false;
            this.lstNumbers.View = System.Windows.Forms.View.Details;
            this.lstNumbers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnListColumnClick);
            this.lstNumbers.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.OnListColumnWidthChanged);
            this.lstNumbers.ItemActivate += new System.EventHandler(this.OnListItemActivated);
            this.lstNumbers.DoubleClick += new System.EventHandler(this.OnListDoubleClick);
            this.lstNumbers.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnListItemKeyUp);
            // 
            // colState
            // 
            this.colState.Text = "State";
            // 
            // colPhoneNumber
            // 
            this.colPhoneNumber.Text = "Number";
            this.colPhoneNumber.Width = 150;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 173;
            // 
            // colEntity
            // 
            this.colEntity.Text = "Entity";
            // 
            // colDate
            // 
            this.colDate.Text = "Date";
            this.colDate.Width = 100;
            // 
            // PhoneList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstNumbers);
            this.Name = "PhoneList";
            this.Size = new System.Drawing.Size(506, 408);            
            this.ResumeLayout(false);

        }

        #endregion
    }
}
