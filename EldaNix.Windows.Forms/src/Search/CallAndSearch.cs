/*
 * A panel holding a DropDownItem combo box and a search text box side by side, placed by
 * LayoutControls whenever size, font, visible controls or combo width change. Items are added both
 * to a private list and to the combo. The list drives value lookup through the ItemCompare
 * delegate and width measurement, while the combo drives display and ordering. Paste and key-down
 * events from the text box are relayed to the panel's own events. Owners can cancel a key through
 * SearchInputEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using EldaNix.Windows.Forms;
using System.Drawing;

namespace EldaNix.Windows.Forms.Search {
    /// <summary>
    /// Contains event arguements for the <c>OnPreKeyDown</c> event.
    /// </summary>
    public class SearchInputEventArgs : EventArgs {
        /// <summary>
        /// Filled from KeyEventArgs.KeyData, so it carries modifier flags such as Control or Shift
        /// along with the key code.
        /// </summary>
        public Keys Keys;   // Simple.
        public bool Cancel; // Determines if the keydown event should be ignored.

        public SearchInputEventArgs() : this(Keys.None, false) { }

        public SearchInputEventArgs(Keys keys, bool cancel) {
            Keys = keys;
            Cancel = cancel;
        }
    }

    /// <summary>
    /// A panel that contains two boxes, a drop down and a search box. This control is specialized
    /// for event handling and the public interface.
    /// </summary>
    public class CallAndSearch<T> : FadedPanel where T : class {
        #region Data Members

        /// <summary>
        /// Only a return value of zero is treated as a match; the sign of any other value is
        /// ignored.
        /// </summary>
        public delegate int ItemCompare(T baseItem, T currentItem);

        /// <summary>
        /// The constructor overwrites this with both PAM and CallNSearchBox.
        /// </summary>
        private CallAndSearchControls visibleControls           = CallAndSearchControls.CallNSearchBox;

        // Internal controls
        private ComboBoxEx searchCombo                          = null;
        private TextBoxEx searchBox                             = null;

        // internal datamembers
        private int comboWidth                                  = 200;
        /// <summary>
        /// Keeps insertion order: SortDropdownItems reorders only the combo's items, not this list.
        /// </summary>
        private List<DropDownItem> dropdownItems                = null;

        /// <summary>
        /// Invoked directly in SelectItemByItemValue, so it must be non-null before that runs
        /// against a non-empty list.
        /// </summary>
        private ItemCompare ItemComparer                        = null; // Used to determine CallType to display.

        #endregion

        #region Events

        public event PrePasteEvent OnPrePasteEvent              = null;
        public event PostPastEvent OnPostPastEvent              = null;
        /// <summary>
        /// Raised before the text box acts on a key; a subscriber that sets Cancel suppresses the
        /// key.
        /// </summary>
        public event EventHandler<SearchInputEventArgs>
                                OnPreKeyDown                    = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="itemComparer">Delegate method that takes to objects and returns a value that
        /// indicates if those item are "equal". Used to selected call type specific call type instances.</param>
        public CallAndSearch(ItemCompare itemComparer) {
            ItemComparer = itemComparer;
            dropdownItems = new List<DropDownItem>(20);
            // Setting Width here raises OnSizeChanged before the sub-controls exist, and
            // LayoutControls returns early because both are still null.
            Width = 200;
            Height = 30;
            Padding = new Padding(2);
            BorderSize = 1.0f;
            visibleControls = CallAndSearchControls.CallNSearchBox | CallAndSearchControls.PAM;

            // Initialize sub-controls
            searchCombo = new ComboBoxEx();
            searchBox = new TextBoxEx();
            searchBox.OnPrePasteEvent += OnBoxPrePasteEvent;
            searchBox.OnPostPastEvent += OnBoxPostPastEvent;
            searchBox.KeyDown += OnSearchBoxKeyDown;
            searchBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            searchCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            searchBox.TabIndex = 1;
            searchBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            searchBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            // An empty custom source is assigned so Suggest mode has a collection to read from
            // until SearchBoxCompleteSource replaces it.
            searchBox.AutoCompleteCustomSource = new AutoCompleteStringCollection();

            // Commit Searchbox and search combobox onto the panel
            searchCombo.Parent = searchBox.Parent = this;
            searchCombo.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            searchCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            searchCombo.FlatStyle = FlatStyle.Standard;
            searchCombo.DrawMode = DrawMode.OwnerDrawFixed;
            searchCombo.ItemHeight = 16;
            searchCombo.WatermarkText = "Search type";
            searchCombo.WatermarkEnabled = true;
            searchCombo.TabIndex = 0;
            searchCombo.MaxDropDownItems = 8;
            // The first real layout, run only after both controls are created and parented to the
            // panel.
            LayoutControls();
        }
        #endregion
        #region Event Callbacks

        // Relays post-paste events to owners.
        private void OnBoxPostPastEvent(object sender, EventArgs e) {
            // The text box, not this panel, is passed on as sender.
            if (OnPostPastEvent != null) OnPostPastEvent.Invoke(sender, e);
        }

        // Relays pre-paste events to owners.
        private void OnBoxPrePasteEvent(object sender, EventArgs e) {
            if (OnPrePasteEvent != null) OnPrePasteEvent.Invoke(sender, e);
        }

        // Relays keydown events to owners who can respond by setting the Cancel flag in the SearchInputEventArgs.
        private void OnSearchBoxKeyDown(object sender, KeyEventArgs e) {
            // With no subscriber, the key passes through untouched.
            if (OnPreKeyDown == null) return;

            var searchInputEventArgs = new SearchInputEventArgs(e.KeyData, false);
            OnPreKeyDown(this, searchInputEventArgs);
            if (searchInputEventArgs.Cancel) {
                // SuppressKeyPress also stops the KeyPress for this key from reaching the text
                // box.
                e.SuppressKeyPress = e.Handled = true;
            }
        }

        #endregion

    #region Abstraction Methods

        /// <summary>
        /// Focuses the SearchCombo or the Searchbox
        /// </summary>
        /// <param name="toDropDown">true to focus on SearchCombo, otherwise, false.</param>
        public void SetFocus(bool toDropDown) {
            if (toDropDown) {
                searchCombo.Focus();
            } else {
                searchBox.Focus();
                // Places the caret before the last character. For "abc", Select(2, 0) puts it
                // between 'b' and 'c'.
                if (searchBox.Text.Length > 0) searchBox.Select(searchBox.Text.Length - 1, 0);
            }
        }

        public void AddDropdownItem(DropDownItem item) {
            dropdownItems.Add(item);
            searchCombo.Items.Add(item);
        }

        public void RemoveDropdownItem(DropDownItem item) {
            // The selection is cleared before removal if it is the item being removed, so the
            // combo is not left pointing at a removed entry.
            if (searchCombo.SelectedItem == item)
                searchCombo.SelectedIndex = -1;
            dropdownItems.Remove(item);
            searchCombo.Items.Remove(item);
            searchCombo.Refresh();
        }

        public void RemoveAllDropdownItems() {
            searchCombo.SelectedIndex = -1;
            dropdownItems.Clear();
            searchCombo.Items.Clear();
        }

        public void AddDropdownItemRange(DropDownItem[] items) {
            dropdownItems.AddRange(items);
            searchCombo.Items.AddRange(items);
        }

        /// <summary>
        /// Linear search in insertion order, so the first entry whose comparer returns zero wins.
        /// Each Value is cast to T, so a Value of another type throws. Returns false and leaves the
        /// selection unchanged when nothing matches.
        /// </summary>
        public bool SelectItemByItemValue(T itemValue) {
            for (int i = 0; i < dropdownItems.Count; i++) {
                if (ItemComparer(itemValue, (T)dropdownItems[i].Value) == 0) {
                    searchCombo.SelectedItem = dropdownItems[i];
                    return true;
                }
            }
            return false; // Indicate specified item was not found.
        }

        public void SortDropdownItems() {
            int selectedIndex = searchCombo.SelectedIndex;
            DropDownItem selectedItem = null;

            // The selected item is remembered by reference so the selection can be restored after
            // the items are rebuilt.
            if(searchCombo.SelectedItem != null && searchCombo.SelectedItem is DropDownItem)
                selectedItem = (DropDownItem) searchCombo.SelectedItem;
            // Selection is cleared before the item collection is emptied and refilled.
            searchCombo.SelectedIndex = -1;
            var collection = new List<DropDownItem>(searchCombo.Items.Count + 1);
            foreach (var item in searchCombo.Items) {
                if (!(item is DropDownItem)) continue;
                collection.Add((DropDownItem) item);
            }
            searchCombo.Items.Clear();
            // Null entries sort first. Others are ordered by Text using culture-aware string
            // comparison, so "beta" and "Alpha" come out as Alpha, beta.
            collection.Sort(delegate (DropDownItem x, DropDownItem y) {
                if (x == null) return -1;
                if (y == null) return 1;
                return x.Text.CompareTo(y.Text);
            });
            searchCombo.Items.AddRange(collection.ToArray());
            // Restores the earlier selection by reference; if nothing was selected, the combo
            // stays unselected.
            if (selectedItem != null) searchCombo.SelectedItem = selectedItem;
        }

        private void LayoutControls() {
            // Also guards the calls that size changes raise during construction, before the
            // sub-controls exist.
            if (searchCombo == null || searchBox == null) return;

            int xPad    = Padding.Left * 2;
            int yPad    = Padding.Top;
            int height  = Height - (Padding.Top + Padding.Bottom);
            int width   = Width - Padding.Right;

            // Each control's visibility comes from its own flag bit in visibleControls.
            searchCombo.Visible  = (visibleControls & CallAndSearchControls.PAM) > 0;
            searchBox.Visible    = (visibleControls & CallAndSearchControls.CallNSearchBox) > 0;
            // The text box's mode is reset to Suggest on every layout.
            searchBox.AutoCompleteMode = AutoCompleteMode.Suggest;

            if (searchCombo.Visible) {
                searchCombo.Location    = new Point(xPad, yPad);
                searchCombo.Size        = new Size(comboWidth, height);
                // The combo is placed once so it can be sized, then re-centered vertically using
                // the height it reports after sizing.
                searchCombo.Location    = new Point(xPad, (Height/2) - (searchCombo.Height/2));
                xPad += comboWidth + Padding.Left;
            }

            if (searchBox.Visible) {
                // Account for paddding, and setting 0, 0.
                int boxWidth = width - ((Padding.Right*3) + Padding.Left) - (searchCombo.Visible ? searchCombo.Width : 0);
                searchBox.Size = new Size(boxWidth, height);
                searchBox.Location = new Point(xPad, (Height / 2) - (searchBox.Height / 2));
            }
        }

        #endregion

        #region Event Overrides

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            LayoutControls();
        }

        protected override void OnFontChanged(EventArgs e) {
            base.OnFontChanged(e);
            // The combo width is re-measured before layout because item text width depends on the
            // new font. This replaces any width set through SearchComboWidth.
            UpdateComboWidth();
            LayoutControls();
        }

        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
            // Focus given to the panel is forwarded to the text box, and its whole text is
            // selected.
            searchBox.Focus();
            searchBox.SelectAll();
        }
        #endregion

        #region Other Methods

        private void UpdateComboWidth() {
            int max = 0;
            for (int i = 0; i < dropdownItems.Count; i++) {
                // Each item's text is measured with "MW" appended in the panel's Font, and the
                // widest result is kept.
                int width = TextRenderer.MeasureText(dropdownItems[i].Text + "MW", Font).Width;
                if (width >= max)
                    max = width;
            }
            // Below 10 px, which includes the 0 from an empty list, the width falls back to 200.
            comboWidth = max < 10 ? 200 : max;
        }

        #endregion

        #region Properties

        #region Abstraction Properites

        /// <summary>
        /// The AutoCompleteStringCollection used to show possible suggested entries in the search box.
        /// </summary>
        public AutoCompleteStringCollection SearchBoxCompleteSource {
            get { return searchBox.AutoCompleteCustomSource; }
            set { searchBox.AutoCompleteCustomSource = value; }
        }

        public CallAndSearchControls VisibleControls {
            get { return visibleControls; }
            set {
                visibleControls = value;
                // Layout is redone right away so the change in visibility takes effect.
                LayoutControls();
            }
        }

        public string PAMWatermarkText {
            get { return searchCombo.WatermarkText; }
            set { searchCombo.WatermarkText = value; }
        }

        public int SearchComboWidth {
            get { return comboWidth; }
            set {
                comboWidth = value;
                LayoutControls();
            }
        }

        public Point SearchBoxLocation {
            get { return searchBox.Location; }
        }

        public Size SearchBoxSize {
            get { return searchBox.Size; }
        }

        public override string Text {
            get { return searchBox.Text; }
            set {
                searchBox.Text = value;
                // Same caret placement as SetFocus: before the last character.
                if (searchBox.Text.Length > 0) searchBox.Select(searchBox.Text.Length - 1, 0);
            }
        }

        public DropDownItem SelectedItem {
            get {
                if (searchCombo.SelectedItem != null) return (DropDownItem)searchCombo.SelectedItem;
                else return null;
            }
            set {
                // Selects by matching value.Value through ItemComparer rather than by reference.
                // value must be non-null, and if nothing matches the current selection stays as it
                // was.
                SelectItemByItemValue((T) value.Value);
            }
        }

        public DropDownItem[] DropDownItems {
            get {
                // Built from the combo's items, so it follows display order, including any order
                // set by SortDropdownItems.
                var collection = new List<DropDownItem>(searchCombo.Items.Count + 1);
                foreach (var item in searchCombo.Items) {
                    if (!(item is DropDownItem)) continue;
                    collection.Add((DropDownItem)item);
                }
                return collection.ToArray();
            }
        }

        public int SelectedIndex {
            get { return searchCombo.SelectedIndex; }
            set { searchCombo.SelectedIndex = value; }
        }

        public AutoCompleteMode AutoCompleteMode {
            // Reads and writes the combo's mode. The text box's mode is set separately, in
            // LayoutControls.
            get { return searchCombo.AutoCompleteMode; }
            set { searchCombo.AutoCompleteMode = value; }
        }

        public event KeyPressEventHandler OnSearchBoxKeyPress {
            // Handlers attach directly to the text box, so they receive it as the sender.
            add { searchBox.KeyPress += value; }
            remove { searchBox.KeyPress -= value; }
        }

        public event EventHandler OnSearchBoxTextChanged {
            add { searchBox.TextChanged += value; }
            remove { searchBox.TextChanged -= value; }
        }

        #endregion

        #region Extensions of Abstraction Properites

        public TextBoxEx SearchBox => searchBox;

        public ComboBoxEx SearchCombo => searchCombo;

        #endregion

        #endregion
    }
}
