using EldaNix.Windows.Forms.Rendering;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Validator;

namespace EldaNix.Windows.Forms
{
    /// <summary>
    /// MultiTextboxStrip templated based on the type of Data that will serve as the .Value property data of the SearchBox User Control...
    /// </summary>
    public class MultiTextboxStrip<T> : Control, IColorProfile
    {
        //*** variables of instance to this control...
        private Highlighter _boxHighlighter; //this control handles textbox highlighting...
        private Keys _specialKey = Keys.Down; //by default it's the down arrow key...
        private List<SearchBox<T>> _textboxes; //the list of textboxes this control uses...
        private int _popupOffset; //the amount of pixels offset to use in placing the popup control...
        private int _spacing;
        private SuperTooltip _toolTip; //SuperTooltip, control the textbox hover tooltips as needed...
        private int _minTextboxWidth, //the minimum allowed width of any textbox...
                    _maxTextboxWidth, //the maximum allowed width of any textbox...
                    _selectedTextboxIndex, //the index of the textbox that has focus...
                    _leftMarginSpacing, //the amount of space to use as margin on the left side of the control...
                    _rightMarginSpacing; //the amount of space to use as margin on the right side of the control...
        private bool _alwaysExpandTextboxes;//if this flag is set, then all the textboxes in the set will consume all the space in the container...
        private Font _textBoxFont; //font used for the textboxes...
        private Image _removeBoxImage; //the currently set image used for removing a textbox...
        private eHighlightColor _textboxHighlightColor; //the color to use in highlighting all textboxes when they get focus...
        private PopupControl _popupControl; //the client registered popup control...

        /// <summary>ctor</summary>
        public MultiTextboxStrip() {
            AccessibleName = "SearchBoxList";
            AccessibleRole = AccessibleRole.Grouping;
            _textboxes = new List<SearchBox<T>>(5);
            _spacing = 4;
            _leftMarginSpacing = 22;
            _rightMarginSpacing = 22;
            _minTextboxWidth = 55;
            _maxTextboxWidth = 220;
            _popupOffset = 70;
            _textboxHighlightColor = eHighlightColor.Custom;
            _selectedTextboxIndex = -1;
            _alwaysExpandTextboxes = false;
            _textBoxFont = SystemFonts.MessageBoxFont;
            _removeBoxImage = CallControls.clear_left;
            _toolTip = new SuperTooltip() {
                DefaultTooltipSettings = new SuperTooltipInfo("", "", "", null, null, eTooltipColor.Blue),
                CheckTooltipPosition = true,
                CheckOnScreenPosition = true
            };
            _boxHighlighter = new Highlighter() {
                LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY",
                FocusHighlightColor = _textboxHighlightColor,
                ContainerControl = this,
                CustomHighlightColors = new Color[]{
                                            ColorProfile.ActiveProfile.TextBoxHighlightColor1,
                                            ColorProfile.ActiveProfile.TextBoxHighlightColor2,
                                            ColorProfile.ActiveProfile.TextBoxHighlightColor3
                                        }
            };
        }
        #region public interface...
        //define the event to let clients know about changes on selected index changes...
        public event EventHandler<EventArgs> OnSelectedIndexChanged;
        public event EventHandler<EventArgs> OnTextboxRemoved;
        public event EventHandler<EventArgs> OnPopupControlBecomesVisible;
        public event EventHandler OnTextboxTextChanged;
        public event KeyPressEventHandler OnTextboxKeyPress;
        public event EventHandler OnNavigateToSearchResults;

        /// <summary>Property - SpecialKey</summary>
        /// <remarks>Allows the client to register a different special key for the behaviour of the SearchbarContainer</remarks>
        /// <returns>Key</returns>
        public Keys SpecialKey {
            get { return _specialKey; }
            set { _specialKey = value; }
        }

        /// <summary>Adds textbox</summary>
        /// <remarks>Adds a textbox to the collections based on the template type
        /// of the class.  See the SearchBox class to see allowed template types...</remarks>
        /// <param name="value">The type value that is instantied for this topic...</param>
        /// <param name="watermarkText">Watermark text used if the default property is used...</param>
        public void AddTextbox(T value, String watermarkText) {
            AddTextbox(value, false, watermarkText);
        }

        /// <summary>Adds textbot</summary>
        /// <remarks>Adds a textbox to the collections based on the template type
        /// of the class.  See the SearchBox class to see allowed template types.</remarks>
        /// <remarks>Adds a textbox, but allows you to optionally lock the textbox</remarks>
        /// <param name="value">The type value that is instantied for this topic...</param>
        /// <param name="watermarkText">Watermark text used if the default property is used...</param>
        public void AddTextbox(T value, String watermarkText, Boolean locked) {
            AddTextbox(value, locked, watermarkText);
        }

        public void AddTextbox(T value, String watermarkText, Boolean locked, Boolean tabStop) {
            AddTextbox(value, locked, watermarkText, tabStop);
        }

        /// <summary>Property - NumberOfTextboxes</summary>
        /// <remarks>Returns the total count the textboxes currently used by this control...</remarks>
        /// <returns>Int32</returns>
        public Int32 NumberOfTextboxes { get { return _textboxes.Count; } }

        /// <summary>Property - ActiveTextbox</summary>
        /// <remarks>Returns the textbox that is considered the current "hot" textbox...</remarks>
        /// <returns>SearchBox</returns>
        public SearchBox<T> ActiveTextbox {
            get {
                //update the selected textbox index so that it does not go out of bounds first...
                if (_selectedTextboxIndex < 0 && _textboxes.Count > 0)
                    _selectedTextboxIndex = 0;

                // Returns null when there are no boxes or the stored index no longer fits the
                // list.
                if (_selectedTextboxIndex >= 0 && _selectedTextboxIndex < _textboxes.Count)
                    return _textboxes[_selectedTextboxIndex];
                else
                    return null;
            }
        }

        /// <summary>The index of the current textbox that has focus...</summary>
        public Int32 ActiveTextboxIndex {
            get { return _selectedTextboxIndex; }
            set {
                // Valid range is 0..Count-1; with no boxes every value throws.
                if (value < 0 || value > _textboxes.Count - 1) //textbox index is off, so do not change the textbox index...
                    throw (new IndexOutOfRangeException("Invalid textbox index. Index is out of range!"));

                // Focus is given first, which raises Enter and sets the index through
                // OnTextboxActivatedEvent as well.
                _textboxes[value].Focus(); //give the selected textbox focus...
                _selectedTextboxIndex = value;
            }
        }

        public int Spacing {
            get => _spacing;
            set { _spacing = value; OnSizeChanged(EventArgs.Empty); }
        }

        /// <summary>Sets the left margin for this control...</summary>
        public int LeftMarginSpacing {
            get { return _leftMarginSpacing; }
            set { _leftMarginSpacing = value; OnSizeChanged(EventArgs.Empty); }
        }

        /// <summary>Sets the right margin for this control...</summary>
        public int RightMarginSpacing {
            get { return _rightMarginSpacing; }
            set { _rightMarginSpacing = value; OnSizeChanged(EventArgs.Empty); }
        }

        /// <summary>Sets minimum width allowed for all textboxes...</summary>
        public int MinTextboxWidth {
            get { return _minTextboxWidth; }
            set { _minTextboxWidth = value; OnSizeChanged(EventArgs.Empty); }
        }

        /// <summary>Sets the maximum width allowed for all textboxes...</summary>
        public int MaxTextboxWidth {
            get { return _maxTextboxWidth; }
            set { _maxTextboxWidth = value; OnSizeChanged(EventArgs.Empty); }
        }

        /// <summary>Set font for all children textboxes...</summary>
        public Font TextboxFont {
            get { return _textBoxFont; }
            set {
                _textBoxFont = value;
                foreach (var box in Textboxes) {
                    box.Font = value;
                }

                // Strip height follows the new font with 2 pixels above and below the active box.
                if (ActiveTextbox != null)
                    Height = ActiveTextbox.Height + 4;
            }
        }

        /// <summary>Highlight color used when any of the textboxes get focus...</summary>
        public eHighlightColor TextboxHighlightColor {
            get { return _textboxHighlightColor; }
            set {
                // The highlighter is only updated when the color actually changes.
                var hasChanged = value != _textboxHighlightColor;
                _textboxHighlightColor = value;
                if (hasChanged) {
                    foreach (var box in _textboxes)
                        _boxHighlighter.SetHighlightColor(box, _textboxHighlightColor);
                    _boxHighlighter.UpdateHighlights();
                }
            }
        }

        /// <summary>Set the popup/balloon control that gets popup whenever use presses special key...</summary>
        public PopupControl PopupControl {
            get { return _popupControl; }
            set { _popupControl = value; }
        }

        /// <summary>Property - Textboxes</summary>
        /// <remarks>Gets the child controls for this class - The Textboxes...</remarks>
        /// <returns>List of Textbox</returns>
        public List<SearchBox<T>> Textboxes { get { return _textboxes; } }

        /// <summary>Removes the last textbox that was added by the client...</summary>
        public void RemoveLastTextbox() {
            if (_textboxes.Count < 1) return; //there is nothing left to remove...
            var box = _textboxes[_textboxes.Count - 1]; //get the last textbox found in the collections
            RemoveTextbox(box); //remove it...
        }

        /// <summary>Removes a textbox from the collection
        /// at the 0 based <paramref name="index"></paramref></summary>
        public void RemoveTextbox(int index) {
            if (index < 0 || index > _textboxes.Count - 1)
                throw new IndexOutOfRangeException("The textboxIndex is not within the correct Range!");
            var box = _textboxes[index];
            RemoveTextbox(box);
        }

        /// <summary>
        /// Clears out the textboxes that exist in this class and then rebuilds
        /// the textboxes using the list of key-value pairs passed in the <paramref name="newBoxes"/>
        /// </summary>
        /// <param name="newBoxes">Collection of key value pairs whose key is textbox watermark text and the value it treated as the initial value passed in the constructor</param>
        public void ReplaceTextboxes(List<KeyValuePair<string, T>> newBoxes) {
            // An empty or null list leaves the current boxes untouched, so the strip is never
            // cleared to zero boxes here.
            if (newBoxes == null || newBoxes.Count < 1) return;
            //clears out all the textboxes that might exist...
            foreach (var box in _textboxes) {
                // Turn off focus highlighting before disposing so the highlighter stops tracking
                // the box.
                _boxHighlighter.SetHighlightOnFocus(box, false);
                Controls.Remove(box);
                box.Dispose();
            }
            _textboxes.Clear();
            // Reset before re-adding so AddTextbox sets index 0 when the first box goes in.
            _selectedTextboxIndex = -1;
            var isFirst = true;
            foreach (var kp in newBoxes) {
                // Only the first new box is locked; the rest can be removed with their X button.
                AddTextbox(kp.Value, kp.Key, isFirst);
                isFirst = false;
            }
            _selectedTextboxIndex = 0; //the first textbox becomes the active one...
            OnSizeChanged(EventArgs.Empty); //causes this MultiTextboxStrip to resize all textboxes and reset their positions...
        }

        /// <summary>
        /// Sets the .Value property for the textbox.  See property Textboxes for getting a reference to underlying textboxes and extract
        /// the currently assigned value for each one
        /// </summary>
        /// <param name="textboxIndex">The textbox's 0 based index.  Cannot be out of range</param>
        /// <param name="value">The value to assign to the textbox</param>
        public void UpdateTextboxData(Int32 textboxIndex, T value, String watermarkText) {
            if (textboxIndex < 0 || textboxIndex > _textboxes.Count - 1)
                throw new IndexOutOfRangeException("The textboxIndex is not within the correct Range!");
            var box = _textboxes[textboxIndex];
            SetValueForTextbox(box, value);
            SetWatermarkForTextbox(box, watermarkText);
        }

        /// <summary>
        /// Sets the .Value property for the textbox.  See property Textboxes for getting a reference to underlying textboxes and extract
        /// the currently assigned value for each one
        /// </summary>
        /// <param name="textboxIndex">The textbox's 0 based index.  Cannot be out of range</param>
        /// <param name="value">The value to assign to the textbox</param>
        public void SetValueForTextbox(int textboxIndex, T value) {
            if (textboxIndex < 0 || textboxIndex > _textboxes.Count - 1)
                throw new IndexOutOfRangeException("The textboxIndex is not within the correct Range!");
            var box = _textboxes[textboxIndex];
            SetValueForTextbox(box, value);
        }

        public void SetValueForTextbox(SearchBox<T> txt, T value) {
            if (txt == null) return;
            txt.Value = value;
        }

        /// <summary>
        /// Sets the watermark text for the textbox at the <paramref name="textboxIndex"/>
        /// in the collection of SearchBoxes
        /// </summary>
        /// <param name="textboxIndex">The textbox's 0 based index.  Cannot be out of range</param>
        /// <param name="newWatermarkText">New Watermark Text</param>
        public void SetWatermarkForTextbox(Int32 textboxIndex, String newWatermarkText) {
            if (textboxIndex < 0 || textboxIndex > _textboxes.Count - 1)
                throw new IndexOutOfRangeException("The textboxIndex is not within the correct Range!");
            var box = _textboxes[textboxIndex];
            SetWatermarkForTextbox(box, newWatermarkText);
        }

        public void SetWatermarkForTextbox(SearchBox<T> txt, string newText) {
            if (txt == null) return;
            txt.WatermarkText = newText;
        }


        /// <summary>
        /// Sets the .Text of the underlying textbox at the <paramref name="textboxIndex"/> in the collection or SearchBoxes
        /// </summary>
        /// <param name="textboxIndex">The textbox's 0 based index.  Cannot be out of range</param>
        /// <param name="newText">New text to set</param>
        public void SetText(Int32 textboxIndex, String newText) {
            if (textboxIndex < 0 || textboxIndex > _textboxes.Count - 1)
                throw new IndexOutOfRangeException("The textboxIndex is not within the correct Range!");
            try {
                var box = _textboxes[textboxIndex];
                // Caret goes to the end so typing continues after the set text.
                box.Text = newText;
                if (box.TextLength > 0)
                    box.SelectionStart = box.TextLength;
            }
            catch {
            }
        }

        public void ClearTextboxesInput() {
            // Textbox changes must happen on the UI thread, so calls from other threads are
            // marshalled.
            if (InvokeRequired)
                Invoke(new Action(() => ClearTextboxesInput()));
            else {
                foreach (var box in _textboxes)
                    box.Text = string.Empty;
            }
        }
        #endregion

        #region instance members...

        /// <summary>When the size of the control is changed we have to then re-allocate the space between all the textboxes...</summary>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            if (_textboxes.Count < 1) return;
            // Width left for each box after both margins and one gap per box plus one: e.g. Width
            // 600, margins 22+22, spacing 4, 3 boxes gives (600-44-16)/3 = 180.
            var newWidth = (Width - (_rightMarginSpacing + _leftMarginSpacing) - (_spacing * (_textboxes.Count + 1))) / _textboxes.Count;
            // The min width wins over the available space, so many boxes can run past the right
            // edge rather than shrink further.
            if (newWidth < _minTextboxWidth) {
                newWidth = _minTextboxWidth;
            }
            else if (newWidth > _maxTextboxWidth) {
                // The max width cap only applies to one or two boxes; with three or more, or when
                // AlwaysExpandTextboxes is set, boxes grow past it to fill the strip.
                if (!_alwaysExpandTextboxes && _textboxes.Count < 3)
                    newWidth = _maxTextboxWidth;
            }
            foreach (var txt in _textboxes) txt.Width = newWidth;
            PositionBoxes();
        }

        /// <summary>
        /// Lets the client set focus to this container... the control delegates focus to the ActiveTextbox first..
        /// </summary>
        public void SetFocus() {
            if (InvokeRequired)
                Invoke(new Action(() => SetFocus()));
            else {
                if (ActiveTextbox != null) {
                    // Falls back to the first box, then the strip itself, when a box cannot take
                    // focus.
                    if (ActiveTextbox.Focus()) return;
                }
                if (_textboxes.Count > 0) {
                    if (_textboxes[0].Focus()) return;
                }
                base.Focus();
            }
        }

        /// <summary>
        /// Based on width of textboxes lay them out in one line with spacing margins are specified...
        /// </summary>
        private void PositionBoxes() {
            if (_textboxes.Count < 1) return;
            SuspendLayout();
            // The first box starts one spacing past the left margin, matching the (Count + 1) gaps
            // counted in OnSizeChanged.
            var left_X = _leftMarginSpacing + _spacing;
            // All boxes share the first box's height for vertical centring; e.g. Height 30 and box
            // height 20 gives top 5.
            var top_Y = (Height / 2) - (_textboxes[0].Height / 2);
            foreach (var tb in _textboxes) {
                tb.Location = new Point(left_X, top_Y);
                left_X += (tb.Width + _spacing);
            }
            ResumeLayout();
            _boxHighlighter.UpdateHighlights();
        }

        /// <summary>
        /// Removes a textbox from the collection...
        /// </summary>
        /// <param name="textbox">An instance of the textbox to remove from the container's collection</param>
        /// <returns>boolean</returns>
        public bool RemoveTextbox(SearchBox<T> textbox) {
            if (textbox == null) return false;
            var index = _textboxes.IndexOf(textbox);
            // The first box can never be removed, so there is always a box at index-1 to take
            // focus below and the strip is only left empty by ReplaceTextboxes.
            if (index == 0) //eel free to remove any textbox except the first one...
                return false;
            if (_textboxes.Remove(textbox)) {
                _boxHighlighter.SetHighlightColor(textbox, eHighlightColor.None);
                Controls.Remove(textbox);
                // Resize before moving focus so the remaining boxes are laid out for the new
                // count.
                OnSizeChanged(EventArgs.Empty);
                // Focus moves to the box just before the removed one; index is at least 1 here, so
                // this is never negative.
                --index;
                _textboxes[index].Focus();
                OnTextboxRemoved?.Invoke(this, EventArgs.Empty);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a new textbox to the container...
        /// </summary>
        /// <param name="value">The value of template type to use when instantiating new instance of textbox</param>
        /// <param name="isLocked">Allows client to specify if the textbox should be "locked" (will not be removed after X is clicked)</param>
        private void AddTextbox(T value, bool isLocked, String watermarkText, Boolean tabStop = true, Boolean supportsPopup = true, Boolean supportNavigateToSearchResults = false) {
            var box = new SearchBox<T>() {
                Value = value,
                Locked = isLocked,
                SupportsPopup = supportsPopup,
                SupportsNavigateToSearchResults = supportNavigateToSearchResults,
                AccessibleName = nameof(SearchBox<T>) + "_" + _textboxes.Count.ToString(),
                AccessibleRole = AccessibleRole.Text
            };
            box.Border.Class = "TextBoxBorder";
            box.Font = _textBoxFont;
            box.MaxLength = 128; //default max length for textboxes...
            box.WatermarkBehavior = eWatermarkBehavior.HideNonEmpty;
            box.WatermarkText = watermarkText;
            box.TextAlign = HorizontalAlignment.Left;
            box.WordWrap = false;
            //assign listners...
            box.Enter += new EventHandler(OnTextboxActivatedEvent);
            box.MouseUp += new MouseEventHandler(OnTextboxMouseUpEvent);
            box.MouseEnter += new EventHandler(OnTextboxMouseEnterEvent);
            box.MouseLeave += new EventHandler(OnTextboxMouseLeavesEvent);
            box.LostFocus += new EventHandler(OnTextboxMouseLeavesEvent);
            box.KeyUp += new KeyEventHandler(OnTextboxKeyUpEvent);
            box.KeyPress += new KeyPressEventHandler(OnTextboxKeyPressEvent);
            box.TextChanged += new EventHandler(OnTextboxTextChangedEvent);
            //don't forget to increase and read the textbox tab index...
            box.TabIndex = _textboxes.Count;
            box.TabStop = tabStop;
            box.ButtonCustom.Image = _removeBoxImage;
            box.ButtonCustomClick += new EventHandler(OnTextboxRemoveButtonClicked);
            _textboxes.Add(box);
            Controls.Add(box);
            // The first box added becomes active so ActiveTextbox has a target right away.
            if (_textboxes.Count == 1)
                _selectedTextboxIndex = 0; //set the first textbox to the textbox that has focus...
            _boxHighlighter.SetHighlightOnFocus(box, true);
            OnSizeChanged(EventArgs.Empty); //do any repositiong and resizing...
        }

        /// <summary>
        /// Shows the balloon popup control wherever it has been placed by the client...
        /// </summary>
        /// <param name="parent"></param>
        private void ShowPopup(Control parent) {
            // Assumes _popupControl is set; callers check it for null first.
            if (parent == null || !_popupControl.Enabled) return;
            // The popup appears below the box, shifted right by _popupOffset pixels (70 by
            // default), in screen coordinates.
            _popupControl.Show(new Rectangle(PointToScreen(new Point(parent.Location.X + _popupOffset,
                (parent.Location.Y + parent.Height))), new Size()), true);
        }
        #endregion

        #region event handling

        private void OnTextboxKeyPressEvent(Object sender, KeyPressEventArgs e) {
            // Enter and Escape are marked handled so the box does not act on them, yet subscribers
            // still get the event.
            if (e.KeyChar == '\r' || e.KeyChar == 27)
                e.Handled = true;
            OnTextboxKeyPress?.Invoke(sender, e);
        }

        private void OnTextboxTextChangedEvent(Object sender, EventArgs e) {
            var txt = (SearchBox<T>)sender;
            OnTextboxTextChanged?.Invoke(sender, e);
            // The watermark is hidden once text is typed, so it is shown as a tooltip instead;
            // empty text or watermark clears the tooltip.
            if (!String.IsNullOrEmpty(txt.Text) && !String.IsNullOrEmpty(txt.WatermarkText))
                _toolTip.SetSuperTooltip(txt, new SuperTooltipInfo(txt.WatermarkText, "", "", null, null,
                    eTooltipColor.System));
            else
                _toolTip.SetSuperTooltip(txt, null);
        }

        private void OnTextboxKeyUpEvent(Object sender, KeyEventArgs e) {
            // Navigation to results also needs a popup control that exists and is enabled.
            if (_popupControl == null || !_popupControl.Enabled) return;
            var txt = ActiveTextbox;
            if (txt == null) return;
            // KeyData must match exactly, so a modifier held with the key does not count.
            if (e.KeyData == _specialKey) {
                if (txt.SupportsPopup) {
                    // The popup opens only from an empty box; with text the key is left to the
                    // box.
                    if (txt.TextLength == 0) {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        OnPopupControlBecomesVisible?.Invoke(this, e);
                        ShowPopup(txt);
                    }
                }
                else if (txt.SupportsNavigateToSearchResults) {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    OnNavigateToSearchResults?.Invoke(this, e);
                }
            }
        }

        private void OnTextboxActivatedEvent(Object sender, EventArgs e) {
            _selectedTextboxIndex = _textboxes.IndexOf((SearchBox<T>)sender);
            OnSelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnTextboxRemoveButtonClicked(Object sender, EventArgs e) {
            var tb = (SearchBox<T>)sender;
            if (tb == null) return;
            // Locked boxes ignore the X button, but RemoveTextbox itself does not check Locked.
            if (tb.Locked) return;
            var index = _textboxes.IndexOf(tb);
            // RemoveTextbox already focuses the previous box; this repeats that and also covers
            // the index below zero case.
            if (RemoveTextbox(tb)) {
                index--;
                if (index < 0) {
                    if (_textboxes.Count > 0)
                        _textboxes[0].Focus();
                }
                else
                    _textboxes[index].Focus();
            }
        }

        private void OnTextboxMouseLeavesEvent(Object sender, EventArgs e) {
            var tb = (SearchBox<T>)sender;
            if (tb == null) return;
            tb.ButtonCustom.Visible = false;
            _boxHighlighter.UpdateHighlights();
        }

        private void OnTextboxMouseEnterEvent(Object sender, EventArgs e) {
            // Hovering any box closes an open popup.
            if (_popupControl != null && _popupControl.Visible)
                _popupControl.Hide();
            var tb = (SearchBox<T>)sender;
            if (tb == null) return;
            // The X button only shows when another box would remain and the box is not locked; the
            // first box still refuses removal in RemoveTextbox.
            tb.ButtonCustom.Visible = _textboxes.Count > 1 && !tb.Locked;
            _boxHighlighter.UpdateHighlights(); //updates sets the current textbox highlight...
        }

        private void OnTextboxMouseUpEvent(Object sender, MouseEventArgs e) {
            var currentBox = (SearchBox<T>)sender;
            currentBox?.Focus();
            // Gives -1 if the sender is not in the list, which ActiveTextbox then turns into 0.
            _selectedTextboxIndex = _textboxes.IndexOf(currentBox);
            //if the right mouse button was clicked pop our balloon provider control...
            if (e.Button == MouseButtons.Right) {
                if (_popupControl == null || _popupControl.IsDisposed) return;
                var txt = ActiveTextbox; //the currently active textbox will be the only on eto watch for this special key pattern...
                if (txt == null) return;
                if (txt.SupportsPopup && _popupControl != null && _popupControl.Enabled) {
                    OnPopupControlBecomesVisible?.Invoke(this, e);
                    ShowPopup(txt);
                }
            }
        }
        #endregion

        #region properties
        /// <summary>Gets or sets the image used on the remove button of each child textbox...</summary>
        public Image RemoveBoxImage {
            get { return _removeBoxImage; }
            set {
                var hasChanged = value != _removeBoxImage;
                _removeBoxImage = value;
                if (hasChanged && _textboxes.Count > 0) {
                    foreach (var box in _textboxes) {
                        box.ButtonCustom.Image = _removeBoxImage;
                    }
                }
            }
        }

        /// <summary>Allows client to turn on|off always expanding textboxes...</summary>
        public bool AlwaysExpandTextboxes {
            get { return _alwaysExpandTextboxes; }
            set { _alwaysExpandTextboxes = value; OnSizeChanged(EventArgs.Empty); }
        }
        #endregion

        #region IColorProfile Implementation
        public void ColorProfileChanged(ColorProfile newProfile) {
            BackColor = newProfile.CallAndSearchBarBackColor;
            ForeColor = newProfile.CallAndSearchBarForeColor;
            // Colors are read from ColorProfile.ActiveProfile rather than newProfile.
            _boxHighlighter.CustomHighlightColors = new Color[]{
                ColorProfile.ActiveProfile.TextBoxHighlightColor1,
                ColorProfile.ActiveProfile.TextBoxHighlightColor2,
                ColorProfile.ActiveProfile.TextBoxHighlightColor3
            };
        }

        public bool IgnoreProfileChanges => false;
        #endregion
    }
}
