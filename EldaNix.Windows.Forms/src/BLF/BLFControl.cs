/*
 * Hosts draggable BLFItem<T> controls on the tabs of a DotNetBar TabControl whose first tab is a
 * fixed default tab that can be neither closed nor moved. Items passed to this control's
 * Controls.Add are caught in OnControlAdded, which sizes them, moves them onto a tab panel, wires
 * their mouse handlers and records them in BlfItems. Each tab panel's ControlRemoved handler takes
 * them out of that list again. Dragging is shared state across the item MouseDown, MouseMove and
 * MouseUp handlers, and positions are rounded to a grid by SnapToGrid. Whether an item holds a
 * given device is left to OnBLFCompare subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Windows.Forms.Rendering;
using Keys = System.Windows.Forms.Keys;
using Timer = System.Timers.Timer;

namespace EldaNix.Windows.Forms.BLF
{
    /// <summary>
    /// Implements IColorProfile so that a profile change is reapplied to this control through
    /// ColorProfile.ApplyProfile.
    /// </summary>
    public class BLFControl<T> : PanelEx, IColorProfile
    {
        #region Constants

        /// <summary>
        /// Each added item gets this height, and its Size height becomes ItemHeight + Spacing (32 +
        /// 4 = 36 with the default Spacing).
        /// </summary>
        private const int ItemHeight = 32;

        #endregion

        #region Private Variables

        /// <summary>
        /// Item under a left-button drag. It stays null when no drag is active or when the pressed
        /// item is locked, and the removal animation does nothing while it is set.
        /// </summary>
        private BLFItem<T> _activeDraggingItem;

        /// <summary>
        /// Horizontal press point inside the dragged item. Each MouseMove shifts the item by the
        /// pointer's offset from this point.
        /// </summary>
        private int _lastX;

        /// <summary>
        /// Vertical counterpart of _lastX, used the same way.
        /// </summary>
        private int _lastY;

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a pool thread, so its handler marshals to the UI
        /// thread before touching controls.
        /// </summary>
        private readonly Timer _moveItemsTimer;

        /// <summary>
        /// The rubber band is drawn in OnTabContainer_MouseMove only while this is true, and a left
        /// mouse up clears it.
        /// </summary>
        private bool _isSelecting;

        /// <summary>
        /// Panel-relative point where the left button went down on an empty part of a tab panel.
        /// </summary>
        private Point _selectionStart;

        private Point _selectionEnd;

        /// <summary>
        /// Normalised rectangle drawn last. It is kept so the next mouse move can erase it, and
        /// mouse up checks it against Rectangle.Empty.
        /// </summary>
        private Rectangle _selection;

        /// <summary>
        /// Location of the last item passed to RemoveDevice. The animation pulls unlocked items at
        /// or below this Y upward and advances the Y as it places them. Point.Empty means nothing
        /// is pending.
        /// </summary>
        private Point _timerMoveToLocation = Point.Empty;

        /// <summary>
        /// While true, OnControlAdded moves each new item onto the selected tab.
        /// AddDeviceToTab(item, tabID) clears it around its own Controls.Add so that it can pick
        /// the panel itself.
        /// </summary>
        private bool _attachNewControlToActiveTab = true;

        #endregion

        /// <summary>
        /// Raised with the tab being closed as sender. Setting Cancel on the FormClosingEventArgs
        /// keeps the tab open.
        /// </summary>
        public event FormClosingEventHandler OnTabClosing;

        /// <summary>
        /// Decides whether a device matches an item's Devices. With no subscriber,
        /// ActiveTabContainsDevice, UpdateDeviceInfo and BLFItemContainsT all report no match.
        /// </summary>
        public event BLFCompare<T> OnBLFCompare;

        public event BLFItemClicked<T> OnBLFItemClicked;

        public event BLFItemClicked<T> OnBLFItemDoubleClicked;

        #region Public Events

        public event BLFItemDeviceUpdate<T> OnBLFItemDeviceUpdate;

        #endregion

        #region Dispose

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.TabControl tcTabs;
        private TabControlPanel tabDefaultContainer;
        private TabItem tabDefault;

        /// <summary>
        /// Disposes the designer container, which owns tabDefault, before the base panel disposes
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Public Constants

        /// <summary>
        /// Tag of the default tab, so lookups by ID such as GetTab, ContainsTab and SetTabText
        /// treat it like any other tab.
        /// </summary>
        public string DefaultTabID { get; } = "80D05969-42E2-449b-99AA-DDD6EB56F99E";

        #endregion

        #region Public Constructor

        public BLFControl()
        {
            Font = SystemFonts.MessageBoxFont;
            Spacing = 4;
            // The list must exist before InitializeComponent, because setting Font there runs
            // OnFontChanged, which walks BlfItems once tcTabs exists.
            BlfItems = new List<BLFItem<T>>();
            ShowChangeStateItem = true;
            SetStyle(ControlStyles.ContainerControl | ControlStyles.UserMouse | ControlStyles.OptimizedDoubleBuffer,
                true);
            InitializeComponent();
            tabDefaultContainer.AutoScroll = true;
            tabDefault.Tag = DefaultTabID;
            // The same handler is attached to every panel CreateTab builds, so removing an item
            // from any tab also drops it from BlfItems.
            tabDefaultContainer.ControlRemoved += TabDefaultContainer_ControlRemoved;

            _moveItemsTimer = new Timer
            {
                Interval = 25,
                Enabled = false
            };
            _moveItemsTimer.Elapsed += MoveItemsTimer_Tick;
            // Starts hidden because the default tab is selected first. OnTabItemChanged shows it
            // for other tabs.
            tcTabs.CloseButtonVisible = false;
            tcTabs.TabItemClose += OnTabItemClose;
            tcTabs.SelectedTabChanged += OnTabItemChanged;
            tcTabs.TabMoved += OnTabMoved;
            GridSize = 10;
            AutoAlign = false;
            // With GridSize 10, items start at (10, 10) until a right click on a panel sets a new
            // point.
            ItemDefaultLocation = new Point(GridSize, GridSize);
        }

        /// <summary>
        /// Cancels any move to or from index 0, which keeps the default tab first. For example,
        /// dragging tab 2 to position 0 is refused.
        /// </summary>
        private void OnTabMoved(object sender, TabStripTabMovedEventArgs e)
        {
            if (e.NewIndex < 1 || e.OldIndex < 1)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Shows the close button only while a tab other than the default is selected. Exceptions
        /// from the tab control are swallowed.
        /// </summary>
        private void OnTabItemChanged(object sender, TabStripTabChangedEventArgs e)
        {
            try
            {
                tcTabs.CloseButtonVisible = !ReferenceEquals(e.NewTab, tabDefault);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The default tab never closes. For other tabs, OnTabClosing subscribers may veto through
        /// Cancel, and with no subscriber the close goes ahead.
        /// </summary>
        private void OnTabItemClose(object sender, TabStripActionEventArgs e)
        {
            if (ReferenceEquals(tcTabs.SelectedTab, tabDefault))
            {
                e.Cancel = true;
                return;
            }

            e.Cancel = false;
            if (OnTabClosing == null) return;
            var args = new FormClosingEventArgs(CloseReason.UserClosing, false);
            OnTabClosing(tcTabs.SelectedTab, args);
            e.Cancel = args.Cancel;
        }

        /// <summary>
        /// Keeps BlfItems in step when an item leaves any tab panel, whether by removal or by
        /// reparenting.
        /// </summary>
        private void TabDefaultContainer_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (e.Control is BLFItem<T>)
            {
                BlfItems.Remove((BLFItem<T>) e.Control);
            }
        }

        #endregion

        #region Tab Management

        /// <summary>
        /// Creates an unselected tab with a fresh GUID string as its ID. Both overloads always
        /// return true.
        /// </summary>
        public bool AddNewTab(string tabTitle)
        {
            CreateTab(tabTitle, Guid.NewGuid().ToString(), false);
            return true;
        }

        public bool AddNewTab(string tabTitle, string uniqueId, bool selected)
        {
            CreateTab(tabTitle, uniqueId, selected);
            return true;
        }

        /// <summary>
        /// Only the first tab whose Tag text equals tabId is renamed. "&amp;" is doubled so it
        /// shows literally instead of as a mnemonic, e.g. "R&amp;D" is stored as "R&amp;&amp;D".
        /// GetTabText undoes this.
        /// </summary>
        public void SetTabText(string tabId, string tabText)
        {
            foreach (TabItem tab in tcTabs.Tabs)
            {
                if (tab.Tag != null && tab.Tag.ToString() == tabId)
                {
                    tab.Text = tabText.Replace("&", "&&");
                    break;
                }
            }
        }

        public string GetTabText(string tabId)
        {
            foreach (TabItem tab in tcTabs.Tabs)
            {
                if (tab.Tag != null && tab.Tag.ToString() == tabId)
                {
                    return tab.Text.Replace("&&", "&");
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The strip height is the control's height minus its panel's height, e.g. 318 − 293 = 25.
        /// When the panel is not smaller, the full control height is returned.
        /// </summary>
        public int GetTabHeight()
        {
            if (tcTabs == null || tabDefaultContainer == null) return 0;
            if (tcTabs.Height > tabDefaultContainer.Height) return tcTabs.Height - tabDefaultContainer.Height;
            return tcTabs.Height;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns one entry per tab in tab order: its ID, its unescaped title and the BLFItem
        /// children in the panel's Controls order. Every tab needs a non-null Tag here.
        /// </summary>
        public TabDeviceMapping<T>[] GetTabsData()
        {
            var data = new TabDeviceMapping<T>[tcTabs.Tabs.Count];
            for (var index = 0; index < tcTabs.Tabs.Count; index++)
            {
                var devices = new List<BLFItem<T>>(tcTabs.Tabs[index].AttachedControl.Controls.Count);
                devices.AddRange(from Control control in tcTabs.Tabs[index].AttachedControl.Controls
                    where control is BLFItem<T>
                    select control as BLFItem<T>);
                data[index] =
                    new TabDeviceMapping<T>(tcTabs.Tabs[index].Tag.ToString(), tcTabs.Tabs[index].Text.Replace("&&", "&"),
                        devices.ToArray());
            }
            return data;
        }

        /// <summary>
        /// Checks only the selected tab's panel and stops at the first item the OnBLFCompare
        /// subscriber accepts.
        /// </summary>
        public bool ActiveTabContainsDevice(T t)
        {
            if (OnBLFCompare == null) return false;
            return tcTabs.SelectedTab.AttachedControl.Controls.OfType<BLFItem<T>>()
                .Any(it => OnBLFCompare(t, it.Devices));
        }

        public Form ParentForm => FindForm();

        /// <summary>
        /// Tags are read through a string cast, which all tags set by this class satisfy.
        /// </summary>
        public bool ContainsTab(string uniqueId)
        {
            return tcTabs.Tabs.Cast<TabItem>().Any(tab => tab.Tag != null && (string) tab.Tag == uniqueId);
        }

        /// <summary>
        /// Snaps the unlocked items of the selected tab, or of all tabs, and resets their size.
        /// </summary>
        public void AlignDevicesToGrid(bool applyToAllTabs = false)
        {
            if (!applyToAllTabs)
            {
                AlignDevices(tcTabs.SelectedTab);
            }
            else
            {
                foreach (TabItem tab in tcTabs.Tabs)
                {
                    AlignDevices(tab);
                }
            }
        }

        /// <summary>
        /// Does nothing when no tab is selected.
        /// </summary>
        public void SortAndAlignDevicesToGrid()
        {
            if (tcTabs.SelectedTab == null) return;
            SortAndAlignItems(tcTabs.SelectedTab);
        }

        public void SetSingleLineTab(bool singleLine)
        {
            // Single-line layout shows one row of tabs with navigation arrows. Otherwise tabs wrap
            // onto several rows.
            tcTabs.TabLayoutType = singleLine ? eTabLayoutType.FixedWithNavigationBox : eTabLayoutType.MultiLine;
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///     Sorts the items by description and aligns them to the grid in columns.
        /// </summary>
        /// <param name="tab">The tab whose items are arranged.</param>
        private void SortAndAlignItems(TabItem tab)
        {
            try
            {
                SuspendLayout();
                var sortedList =
                    tab.AttachedControl.Controls.OfType<BLFItem<T>>().OrderBy(x => x.Description).ToList();
                // An empty tab returns at once, and the finally block still resumes layout.
                if (sortedList.Count == 0) return;
                var location = new Point(GridSize, GridSize);
                var maxWidth = 0;
                var tabHeight = tab.AttachedControl.Height;
                // Every row step uses the first item's height, so all items are assumed equally
                // tall.
                var routineHeight = sortedList[0].Height;
                foreach (var item in sortedList)
                {
                    // Column width is the widest item so far plus two grid cells. maxWidth never
                    // shrinks, so later columns are at least as wide, e.g. widths 80 then 120 give
                    // 100 then 140.
                    var calWidth = item.GetCalculatedWidth() + (GridSize*2);
                    if (maxWidth < calWidth)
                    {
                        maxWidth = calWidth;
                    }
                    // lookForward rounds X up to the next grid line, so a new column never starts
                    // left of the computed X.
                    item.Location = SnapToGrid(location, tab, true);
                    var nextHeight = item.Location.Y + routineHeight + Spacing;
                    // Starts a new column when another item would not fit. With tab height 293,
                    // item height 36, Spacing 4 and GridSize 10, Y runs 10, 50, … 250; at 250 the
                    // next Y of 290 plus 36 reaches 293, so the eighth item goes to a new column.
                    if (nextHeight + routineHeight < tabHeight)
                    {
                        location.Y = nextHeight;
                    }
                    else
                    {
                        location.X += maxWidth;
                        location.Y = GridSize;
                    }
                }
            }
            catch
            {
                // ignored
            }
            finally
            {
                ResumeLayout();
            }
        }

        private void AlignDevices(TabItem tab)
        {
            AlignDevices(tab, null);
        }

        /// <summary>
        /// A null item processes every BLFItem on the tab, and otherwise only that item. Locked
        /// items keep their place and size. Widths follow this control's width minus two Spacings.
        /// </summary>
        private void AlignDevices(TabItem tab, BLFItem<T> item)
        {
            tab.AttachedControl.SuspendLayout();
            for (var i = tab.AttachedControl.Controls.Count - 1; i >= 0; i--)
            {
                if (!(tab.AttachedControl.Controls[i] is BLFItem<T>)) continue;
                var it = (BLFItem<T>) tab.AttachedControl.Controls[i];
                if (item != null && !ReferenceEquals(item, it)) continue;
                if (it.IsLockedToPosition) continue;
                it.Location = SnapToGrid(it.Location, tab);
                it.Size = new Size(Width - Spacing * 2, ItemHeight + Spacing);
            }
            tab.AttachedControl.ResumeLayout(true);
        }

        /// <summary>
        /// The yFlag variable holds X and xFlag holds Y. Each axis walks grid lines below the
        /// panel's extent to the first line strictly past the coordinate and picks the nearer of it
        /// and the line before, with ties going to the lower one. On X, lookForward always takes
        /// the upper line. With GridSize 10, X=23 gives 20, X=25 gives 20, and X=23 with
        /// lookForward gives 30. A coordinate already on a line is kept, and if neither axis
        /// changed the original point is returned.
        /// </summary>
        private Point SnapToGrid(Point location, TabItem tab, bool lookForward = false)
        {
            var yFlag = location.X;
            var xFlag = location.Y;
            var flag = false;
            for (var i = GridSize; i < tab.AttachedControl.Width; i += GridSize)
            {
                if (i == yFlag)
                {
                    break;
                }
                if (i <= yFlag) continue;
                if (lookForward || (i - yFlag < yFlag - ((i - GridSize))))
                    yFlag = i;
                else
                    yFlag = (i - GridSize);
                flag = true;
                break;
            }
            for (var i = GridSize; i < tab.AttachedControl.Height; i += GridSize)
            {
                if (i == xFlag)
                {
                    break;
                }
                if (i <= xFlag) continue;
                if (i - xFlag < xFlag - ((i - GridSize)))
                    xFlag = i;
                else
                    xFlag = i - GridSize;
                flag = true;
                break;
            }
            return flag ? new Point(yFlag, xFlag) : location;
        }

        /// <summary>
        /// Updates every matching item on any tab. A null descr keeps the text. The icons apply
        /// only when exactly two are given: [0] upper and [1] lower. Returns whether anything
        /// matched.
        /// </summary>
        public bool UpdateDeviceInfo(T t, Image[] icons, string identifier, string descr)
        {
            var found = 0;
            foreach (var item in
                        from item in BlfItems
                        where OnBLFCompare != null && OnBLFCompare(t, item.Devices)
                        select item)
            {
                if (descr != null)
                {
                    item.Description = descr;
                }
                if (icons != null && icons.Length == 2)
                {
                    item.DeviceStatusUpper = icons[0];
                    item.DeviceStatusLower = icons[1];
                }
                item.Refresh();
                found++;
            }
            return found > 0;
        }

        /// <summary>
        /// Refuses null and the default tab, returning false.
        /// </summary>
        public bool RemoveTab(TabItem tab)
        {
            if (!IsTabDeletable(tab))
            {
                return false;
            }
            tcTabs.Tabs.Remove(tab);
            return true;
        }

        public bool IsTabDeletable(TabItem tab)
        {
            return tab != null && !ReferenceEquals(tab, tabDefault);
        }

        /// <summary>
        /// Records the item's position for the removal animation. Removal goes through the selected
        /// tab's panel so its ControlRemoved handler updates BlfItems. The list is edited directly
        /// only when no tab is selected. Any non-null item returns true.
        /// </summary>
        public bool RemoveDevice(BLFItem<T> blfItem)
        {
            if (blfItem == null) return false;
            _timerMoveToLocation = blfItem.Location;
            if (tcTabs.SelectedTab != null)
            {
                tcTabs.SelectedTab.AttachedControl.Controls.Remove(blfItem);
            }
            else
            {
                BlfItems.Remove(blfItem);
            }
            return true;
        }

        /// <summary>
        /// Adding to this control routes the item through OnControlAdded, which moves it onto the
        /// selected tab. It needs non-null Devices and a selected tab.
        /// </summary>
        public bool AddDeviceToTab(BLFItem<T> item)
        {
            if (item == null || item.Devices == null) return false;
            if (tcTabs == null || tcTabs.SelectedTab == null) return false;
            Controls.Add(item);
            return true;
        }

        /// <summary>
        /// Places the item on the tab whose Tag text equals tabID. Returns false if that tab
        /// already holds it or no tab matches. With the flag cleared, OnControlAdded leaves the
        /// parent alone, and this method then sets the parent and copies that panel's colours over
        /// the ones OnControlAdded took from the selected tab.
        /// </summary>
        public bool AddDeviceToTab(BLFItem<T> item, string tabID)
        {
            foreach (TabItem tab in tcTabs.Tabs)
            {
                var tId = tab.Tag.ToString();
                if (string.IsNullOrEmpty(tId))
                    continue;
                if (tId != tabID) continue;
                if (tab.AttachedControl.Controls.Contains(item))
                {
                    return false;
                }
                _attachNewControlToActiveTab = false;
                var container = (TabControlPanel) tab.AttachedControl;
                Controls.Add(item);
                item.Parent = tab.AttachedControl;
                item.TabIdentifier = tId;
                item.GradientBgOne = container.Style.BackColor1.Color;
                item.GradientBgTwo = container.Style.BackColor2.Color;
                item.HoverBorderColor = container.Style.BorderColor.Color;
                _attachNewControlToActiveTab = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a panel styled like the default one and wires the same removal and selection
        /// handlers. Name is the tab's 1-based position at creation. The panel is added before its
        /// tab item.
        /// </summary>
        private TabItem CreateTab(string name, string uniqueID, bool selected)
        {
            var tab = new TabItem();
            var container = new TabControlPanel();
            tab.Text = name.Replace("&", "&&");
            tab.Name = (tcTabs.Tabs.Count + 1).ToString(CultureInfo.InvariantCulture);
            tab.Tag = uniqueID;
            tab.AttachedControl = container;
            container.TabItem = tab;
            container.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            container.AutoScroll = true;
            container.AllowDrop = true;
            container.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            container.Dock = System.Windows.Forms.DockStyle.Fill;
            container.Size = new System.Drawing.Size(242, 295);
            container.Padding = new System.Windows.Forms.Padding(1);
            container.Style.BackColor1.Color = ColorProfile.ActiveProfile.BlfControlBackGroundColor;
            container.Style.BackColor2.Color = ColorProfile.ActiveProfile.BlfControlBackGroundColor;
            container.Style.Border = eBorderType.None;
            container.Style.BorderWidth = 0;
            container.Style.GradientAngle = 90;

            container.ControlRemoved += TabDefaultContainer_ControlRemoved;
            container.MouseDown += OnTabContainer_MouseDown;
            container.MouseUp += OnTabContainer_MouseUp;
            container.MouseMove += OnTabContainer_MouseMove;

            tcTabs.Controls.Add(container);
            tcTabs.Tabs.Add(tab);
            if (selected)
            {
                tcTabs.SelectedTab = tab;
            }
            tcTabs.Refresh();
            return tab;
        }

        /// <summary>
        /// Forwards an item click to OnBLFItemClicked subscribers, with this control as sender.
        /// </summary>
        private void OnItemClicked(object sender, System.EventArgs e)
        {
            if (OnBLFItemClicked == null) return;
            if (!(sender is BLFItem<T>)) return;
            OnBLFItemClicked(this, (BLFItem<T>) sender);
        }

        private void OnItemDoubleClicked(object sender, System.EventArgs e)
        {
            if (OnBLFItemDoubleClicked == null) return;
            if (!(sender is BLFItem<T>)) return;
            OnBLFItemDoubleClicked(this, (BLFItem<T>) sender);
        }

        /// <summary>
        /// Handles every BLFItem added to this control: it is sized, coloured like the selected
        /// tab, usually moved onto that tab's panel, wired to the mouse handlers and listed in
        /// BlfItems once. Other controls are ignored.
        /// </summary>
        protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
        {
            if (!(e.Control is BLFItem<T>)) return;
            var item = (BLFItem<T>) e.Control;
            item.Height = ItemHeight;
            item.Size = new Size(Width - (Spacing * 2), ItemHeight + Spacing);

            if (tcTabs.SelectedTab != null)
            {
                var container = (TabControlPanel) tcTabs.SelectedTab.AttachedControl;
                if (container != null)
                {
                    item.GradientBgOne = container.Style.BackColor1.Color;
                    item.GradientBgTwo = container.Style.BackColor2.Color;
                    item.HoverBorderColor = container.Style.BorderColor.Color;
                }
                if (_attachNewControlToActiveTab)
                {
                    item.Parent = tcTabs.SelectedTab.AttachedControl;
                    // A tab without a Tag gets a new GUID here, so that every item carries a
                    // usable TabIdentifier.
                    if (tcTabs.SelectedTab.Tag == null)
                    {
                        tcTabs.SelectedTab.Tag = Guid.NewGuid().ToString();
                    }
                    item.TabIdentifier = tcTabs.SelectedTab.Tag.ToString();
                }
            }

            // Handlers are attached only when IsMoved is false. Otherwise the item keeps whatever
            // handlers it already has.
            if (!item.IsMoved)
            {
                item.MouseDown += BLFItem_MouseDown;
                item.MouseEnter += BLFItem_MouseEnter;
                item.MouseLeave += BLFItem_MouseLeave;
                item.MouseDown += BLFItem_MouseDown;
                item.MouseMove += BLFItem_MouseMove;
                item.MouseUp += BLFItem_MouseUp;
                item.Click += OnItemClicked;
                item.DoubleClick += OnItemDoubleClicked;
            }
            if (tcTabs.SelectedTab != null)
            {
                item.BringToFront();
            }
            // The Contains check keeps an item from being listed twice when it is added again.
            if (!BlfItems.Contains(item))
            {
                BlfItems.Add(item);
            }
        }

        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            // Setting Font in the constructor runs this before InitializeComponent creates tcTabs,
            // hence the early return.
            if (tcTabs == null) return;
            tcTabs.Font = Font;
            tcTabs.SelectedTabFont = new Font(Font, FontStyle.Bold);
            // Each item gets its own regular-style copy of the font, and the selected tab gets a
            // bold copy.
            foreach (var item in BlfItems) item.Font = new Font(Font, FontStyle.Regular);
            Refresh();
        }

        /// <summary>
        /// Empties the list first, then every tab panel. The tabs themselves are kept.
        /// </summary>
        public void ClearBLFItems()
        {
            BlfItems.Clear();
            foreach (TabItem tab in tcTabs.Tabs)
            {
                tab.AttachedControl.Controls.Clear();
            }
        }

        /// <summary>
        /// A right click records the panel-relative point as ItemDefaultLocation. A left press
        /// records where a rubber band would start.
        /// </summary>
        private void OnTabContainer_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ItemDefaultLocation = e.Location;
            }
            else if (e.Button == MouseButtons.Left)
            {
                _selectionStart = e.Location;
            }
        }

        /// <summary>
        /// Refreshing the panel repaints over the rubber band drawn straight onto its window. If a
        /// band was drawn, Select is called on every item in BlfItems.
        /// </summary>
        private void OnTabContainer_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _isSelecting = false;
                _selectionEnd = e.Location;
                if (!(sender is TabControlPanel)) return;
                var container = (TabControlPanel) sender;
                container.Refresh();
                if (_selection == Rectangle.Empty) return;
                foreach (var blfItem in BlfItems)
                {
                    blfItem.Select();
                }
            }
        }

        /// <summary>
        /// Draws straight onto the panel's window: the previous band is erased by redrawing it in
        /// the background colour, then the new one is drawn. For example, start (50,40) and end
        /// (20,70) give x=20, y=40, width 30, height 30.
        /// </summary>
        private void OnTabContainer_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isSelecting && e.Button == MouseButtons.Left)
            {
                _selectionEnd = e.Location;
                if (!(sender is TabControlPanel)) return;
                var container = (TabControlPanel) sender;
                using (var gphx = Graphics.FromHwnd(container.Handle))
                {
                    // Clear old box
                    if (_selection != Rectangle.Empty)
                    {
                        gphx.DrawRectangle(new Pen(ColorProfile.ActiveProfile.BlfControlBackGroundColor), _selection);
                    }

                    var x = Math.Min(_selectionStart.X, _selectionEnd.X);
                    var y = Math.Min(_selectionStart.Y, _selectionEnd.Y);
                    var width = _selectionEnd.X > x ? _selectionEnd.X - x : _selectionStart.X - x;
                    var height = _selectionEnd.Y > y ? _selectionEnd.Y - y : _selectionStart.Y - y;
                    _selection = new Rectangle(x, y, width, height);
                    gphx.DrawRectangle(new Pen(ColorProfile.ActiveProfile.BlfItemForeColor), _selection);
                    var selectedItems = GetSelectedItems();
                    foreach (var item in selectedItems)
                    {
                        Trace.WriteLine("Selected: " + item.Description);
                        item.Capture = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns items from any tab whose Bounds lie wholly inside the band, comparing
        /// parent-relative coordinates.
        /// </summary>
        private List<BLFItem<T>> GetSelectedItems()
        {
            return BlfItems.Where(x => _selection.Contains(x.Bounds)).ToList();
        }

        /// <summary>
        /// The left button starts a drag unless the item is locked, bringing it to the front and
        /// storing the press point. The right button makes it SelectedItem.
        /// </summary>
        private void BLFItem_MouseDown(object sender, MouseEventArgs e)
        {
            if (!(sender is BLFItem<T>)) return;

            if (e.Button == MouseButtons.Left)
            {
                _activeDraggingItem = (BLFItem<T>) sender;
                if (_activeDraggingItem.IsLockedToPosition)
                {
                    _activeDraggingItem = null;
                }
                else
                {
                    _activeDraggingItem?.BringToFront();
                    _lastX = e.X;
                    _lastY = e.Y;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                SelectedItem = (BLFItem<T>) sender;
            }
        }

        /// <summary>
        /// Ends a left-button drag by restoring a transparent background and, when AutoAlign is on,
        /// snapping only that item. The drag is cleared after any button.
        /// </summary>
        private void BLFItem_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (_activeDraggingItem != null && tcTabs != null && tcTabs.SelectedTab != null)
                {
                    Trace.WriteLine(
                        $"BLFItem_MouseUp:Button:{e.Button}, Item:{_activeDraggingItem.Description}, Tab:{tcTabs.SelectedTab}, Align:{AutoAlign}");
                    _activeDraggingItem.BackColor = Color.Transparent;
                    if (AutoAlign) AlignDevices(tcTabs.SelectedTab, _activeDraggingItem);
                }
            }
            _activeDraggingItem = null;
        }

        /// <summary>
        /// e.X and e.Y are relative to the item, which moves with the pointer, so the offset from
        /// the press point is the shift. A press at (5,5) and a move event at (12,3) move the item
        /// by (+7, −2).
        /// </summary>
        private void BLFItem_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (_activeDraggingItem == null) return;
            if (_activeDraggingItem.IsLockedToPosition) return;
            _activeDraggingItem.BackColor = ColorProfile.ActiveProfile.BlfControlBackGroundColor;
            var location = new Point(_activeDraggingItem.Location.X + (e.X - _lastX),
                _activeDraggingItem.Location.Y + (e.Y - _lastY));
            _activeDraggingItem.Location = location;
        }

        private void BLFItem_MouseLeave(object sender, System.EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// A move cursor signals that the item can be dragged. Locked items keep the default
        /// cursor.
        /// </summary>
        private void BLFItem_MouseEnter(object sender, System.EventArgs e)
        {
            if (!(sender is BLFItem<T>)) return;
            var it = (BLFItem<T>) sender;
            Cursor = it.IsLockedToPosition ? Cursors.Default : Cursors.SizeAll;
        }

        /// <summary>
        /// Compares the given item's devices with those of each listed item whose TabIdentifier
        /// equals the selected tab's ID.
        /// </summary>
        private bool BLFItemContainsT(ref BLFItem<T> it)
        {
            if (OnBLFCompare == null) return false;
            foreach (var item in BlfItems)
                if (item.TabIdentifier == tcTabs.SelectedTab.Tag.ToString())
                    if (OnBLFCompare(it.Devices, item.Devices)) return true;
            return false;
        }

        #endregion

        #region Events

        /// <summary>
        /// Invoke blocks the timer thread until the animation step has run on the UI thread.
        /// </summary>
        private void MoveItemsTimer_Tick(object sender, System.EventArgs e)
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(InvokeItemRemoveAnimation));
            else
                InvokeItemRemoveAnimation();
        }

        /// <summary>
        /// Collects unlocked items on the selected tab at or below the target Y, in BlfItems order.
        /// An item exactly at the target pushes the target down by its height plus two Spacings.
        /// Each item is raised by a step that starts at max(15, 2 × count) and shrinks by 7 per
        /// item, so three items move 15, 8 and 1 before the loop stops. An item passing the target
        /// is clamped to it, and the target advances by the item's height plus Spacing.
        /// </summary>
        private void InvokeItemRemoveAnimation()
        {
            if (_activeDraggingItem != null) return;
            tcTabs.SelectedTab.AttachedControl.SuspendLayout();
            var itemsList = new List<BLFItem<T>>();
            foreach (var item in BlfItems)
            {
                if (item.IsLockedToPosition) continue;
                if (!ReferenceEquals(item.Parent, tcTabs.SelectedTab.AttachedControl)) continue;
                if (item.Location.Y < _timerMoveToLocation.Y) continue;
                itemsList.Add(item);
                if (item.Location.Y <= _timerMoveToLocation.Y)
                    _timerMoveToLocation.Y = (item.Location.Y + item.Height + (Spacing*2));
            }
            // When nothing is left to move, the target is reset and the timer stopped.
            if (itemsList.Count <= 0)
            {
                _timerMoveToLocation = Point.Empty;
                _moveItemsTimer.Enabled = false;
            }

            var range = itemsList.Count*2;
            if (range < 15)
                range = 15;

            foreach (var item in itemsList)
            {
                if (item.IsLockedToPosition) continue;
                item.Location = new Point(item.Location.X, item.Location.Y - range);
                range -= 7;
                if (item.Location.Y <= _timerMoveToLocation.Y)
                {
                    item.Location = new Point(item.Location.X, _timerMoveToLocation.Y);
                    _timerMoveToLocation.Y = item.Location.Y + item.Height + Spacing;
                }
                if (range <= 0)
                {
                    break;
                }
            }
            tcTabs.SelectedTab.AttachedControl.ResumeLayout(true);
        }
        #endregion

        #region Load and Save

        /// <summary>
        /// Takes every item off the tab panel its TabIdentifier names. Items whose ID matches no
        /// tab stay on their panel and stay in BlfItems.
        /// </summary>
        public void ReloadBLFItems()
        {
            foreach (var blfItem in BlfItems.ToList())
            {
                foreach (TabItem tItem in tcTabs.Tabs)
                {
                    // For each item, only the first tab whose ID matches has the item removed, and
                    // that removal also takes it out of BlfItems. The loop runs over a copy of
                    // BlfItems, so changing the list here does not disturb the enumeration.
                    if (blfItem.TabIdentifier != tItem.Tag.ToString()) continue;
                    tItem.AttachedControl.Controls.Remove(blfItem);
                    break;
                }
            }
        }
        #endregion

        #region IColorProfile Implementation

        /// <summary>
        /// ApplyProfile takes its profile by ref, so a local copy is passed and the caller's
        /// argument is left as it was.
        /// </summary>
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            var colorProfile = newProfile;
            ColorProfile.ApplyProfile(this, ref colorProfile);
        }

        /// <summary>
        /// Always false, so this control always follows profile changes.
        /// </summary>
        public bool IgnoreProfileChanges
        {
            get { return false; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Builds the tab control with the default tab and its panel. The default panel's mouse
        /// handlers are wired here, and the constructor then adds its Tag and ControlRemoved
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tcTabs = new DevComponents.DotNetBar.TabControl();
            this.tabDefaultContainer = new DevComponents.DotNetBar.TabControlPanel();
            this.tabDefault = new DevComponents.DotNetBar.TabItem(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tcTabs)).BeginInit();
            this.tcTabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcTabs
            // 
            this.tcTabs.AutoCloseTabs = true;
            this.tcTabs.AutoHideSystemBox = false;
            this.tcTabs.CanReorderTabs = true;
            this.tcTabs.CloseButtonVisible = true;
            this.tcTabs.Controls.Add(this.tabDefaultContainer);
            this.tcTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcTabs.Location = new System.Drawing.Point(0, 0);
            this.tcTabs.Name = "tcTabs";
            this.tcTabs.SelectedTabFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.tcTabs.SelectedTabIndex = 0;
            this.tcTabs.Size = new System.Drawing.Size(242, 318);
            this.tcTabs.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
            this.tcTabs.ColorScheme = EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile.TabColorSchemeForBlf;
            this.tcTabs.TabIndex = 0;
            this.tcTabs.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tcTabs.Tabs.Add(this.tabDefault);
            // 
            // tabDefaultContainer
            // 
            this.tabDefaultContainer.AllowDrop = true;
            this.tabDefaultContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabDefaultContainer.Location = new System.Drawing.Point(0, 25);
            this.tabDefaultContainer.Name = "tabDefaultContainer";
            this.tabDefaultContainer.Padding = new System.Windows.Forms.Padding(1);
            this.tabDefaultContainer.Size = new System.Drawing.Size(242, 293);
            this.tabDefaultContainer.Style.BackColor1.Color = EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile.BlfControlBackGroundColor;
            this.tabDefaultContainer.Style.BackColor2.Color = EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile.BlfControlBackGroundColor;
            this.tabDefaultContainer.Style.Border = DevComponents.DotNetBar.eBorderType.None;
            this.tabDefaultContainer.Style.BorderWidth = 0;
            this.tabDefaultContainer.Style.GradientAngle = 90;
            this.tabDefaultContainer.TabIndex = 1;
            this.tabDefaultContainer.TabItem = this.tabDefault;
            this.tabDefaultContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTabContainer_MouseDown);
            this.tabDefaultContainer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnTabContainer_MouseMove);
            this.tabDefaultContainer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnTabContainer_MouseUp);
            // 
            // tabDefault
            // 
            this.tabDefault.AttachedControl = this.tabDefaultContainer;
            this.tabDefault.Name = "tabDefault";
            this.tabDefault.Text = "BLF";
            // 
            // BLFControl
            // 
            this.Controls.Add(this.tcTabs);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Size = new System.Drawing.Size(242, 318);
            ((System.ComponentModel.ISupportInitialize)(this.tcTabs)).EndInit();
            this.tcTabs.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Grid spacing in pixels for SnapToGrid and SortAndAlignItems. It must be positive: with
        /// zero the SnapToGrid loops never advance.
        /// </summary>
        public int GridSize
        {
            get;
            set;
        }

        /// <summary>
        /// When true, an item is snapped to the grid as soon as it is dropped.
        /// </summary>
        public bool AutoAlign
        {
            get;
            set;
        }

        /// <summary>
        /// Last right-clicked point on a tab panel, relative to that panel.
        /// </summary>
        public Point ItemDefaultLocation
        {
            get;
            private set;
        }

        /// <summary>
        /// Last item right-clicked. It is not cleared when that item is removed.
        /// </summary>
        public BLFItem<T> SelectedItem
        {
            get;
            set;
        }

        /// <summary>
        /// Margin in pixels used in item sizes, in the stacking gap of SortAndAlignItems and in the
        /// removal animation.
        /// </summary>
        public int Spacing
        {
            get;
            set;
        }

        /// <summary>
        /// All items on all tabs. OnControlAdded adds to it and the panels' ControlRemoved handlers
        /// remove from it.
        /// </summary>
        public List<BLFItem<T>> BlfItems
        {
            get;
            private set;
        }

        public bool ShowChangeStateItem
        {
            get;
            set;
        }

        public TabItem ActiveTab => tcTabs.SelectedTab;

        /// <summary>
        /// Reads the selected tab's Tag as a string, which tabs created by this class always have.
        /// </summary>
        public string ActiveTabId => (string) ActiveTab.Tag;

        /// <summary>
        /// Returns null when no tab's Tag equals tabId.
        /// </summary>
        public TabItem GetTab(string tabId)
        {
            return tcTabs.Tabs.Cast<TabItem>().FirstOrDefault(tab => (string) tab.Tag == tabId);
        }

        public int TabCount => tcTabs.Tabs.Count;

        /// <summary>
        /// Uses the raw text, unlike SetTabText and GetTabText: an "&amp;" set here stays
        /// unescaped. The setter re-lays out the strip so the new width shows.
        /// </summary>
        public string SelectedTabText
        {
            get { return tcTabs.SelectedTab.Text; }
            set
            {
                tcTabs.SelectedTab.Text = value;
                tcTabs.RecalcLayout();
            }
        }

        /// <summary>
        /// Maps between the two enums by member name, ignoring case. A name with no counterpart in
        /// the other enum makes Enum.Parse throw.
        /// </summary>
        public BLFTabAlignment TabAlignment
        {
            get
            {
                return (BLFTabAlignment) Enum.Parse(typeof(BLFTabAlignment), tcTabs.TabAlignment.ToString(), true);
            }
            set
            {
                tcTabs.TabAlignment =
                    (eTabStripAlignment) Enum.Parse(typeof(eTabStripAlignment), value.ToString(), true);
                tcTabs.RecalcLayout();
            }
        }

        #endregion
    }
}
