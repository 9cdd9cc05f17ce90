/*
 * A WinForms user control that shows one call as up to nine stacked text rows, with top, center
 * and bottom status images to their left, or swaps to an alternate panel that shows only an
 * information image. Every SetCallInfo overload ends in the four-argument form, which moves to the
 * UI thread, locks, sets the row's text, image and visibility, shrinks the font to fit, and places
 * the row just below the nearest shown row above it. ClearAll resets the call identity and hides
 * every row, and ColorProfileChanged recolors the panels, rows and images. A dropped string that
 * reduces to digits and '+' is raised through OnDroppedText, and hovering the bottom image asks
 * subscribers for tooltip text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms.CallWindow
{
    public class CallWindowEx<T> : UserControl, IColorProfile
    {
        #region public type

        /// <summary>
        /// The numeric values matter: None is 0 and Row1 to Row9 are 1 to 9, so the int overloads
        /// cast straight to this enum and SetCallInfo indexes _rows with value minus one.
        /// </summary>
        public enum CallInfoRow
        {
            None,
            Row1,
            Row2,
            Row3,
            Row4,
            Row5,
            Row6,
            Row7,
            Row8,
            Row9
        }

        /// <summary>
        /// Names the rows by what they show; the user name is the looked-up name in Row6.
        /// </summary>
        public enum TCallInfoTexts
        {
            ctUserName = CallInfoRow.Row6
        }

        public enum WindowPosition
        {
            None,
            Left,
            Right
        }

        /// <summary>
        /// Set to -1 by ClearAll.
        /// </summary>
        public int CallId { get; set; }

        public T CallObject { get; set; }

        public bool IsFakeCall { get; set; }

        /// <summary>
        /// Setting this rebuilds every row font at once, at the sizes ApplyFonts derives from it.
        /// </summary>
        public int BaseFontSize
        {
            get { return _fontBaseSize; }
            set
            {
                _fontBaseSize = value;
                ApplyFonts();
            }
        }

        /// <summary>
        /// Only the alpha changes: 255 when active, 170 when not, applied with lblRow1's current
        /// RGB to all nine rows, so they all take on lblRow1's color.
        /// </summary>
        public bool IsActive
        {
            set
            {
                Color fg = Color.FromArgb(value ? 255 : 170, lblRow1.ForeColor);
                lblRow1.ForeColor = lblRow2.ForeColor = lblRow3.ForeColor = lblRow4.ForeColor = lblRow5.ForeColor = lblRow6.ForeColor = lblRow7.ForeColor = lblRow8.ForeColor = lblRow9.ForeColor = fg;
            }
        }

        public Image StatusImage
        {
            get { return _imageTop.Image; }
            set { _imageTop.Image = value; }
        }

        /// <summary>
        /// Holds the top image from the last SetStatusImage call; assigning StatusImage changes the
        /// shown image but not this value.
        /// </summary>
        public Image DeviceTypeImage
        {
            get { return _imgDeviceType; }
        }

        public WindowPosition WindowPos
        {
            get { return _wndPos; }
            // Any assignment, whatever the position, resets GradientAngle to 270. The constructor
            // writes _wndPos directly, so GradientAngle stays 0 until this setter or
            // SetDefaultGradientAngle runs.
            set
            {
                _wndPos = value;
                SetDefaultGradientAngle();
            }
        }

        public int GradientAngle { get; set; }

        #endregion

        #region delegates

        /// <summary>
        /// Subscribers fill all three parts; if they leave all of them empty, no tooltip is set up
        /// or changed.
        /// </summary>
        public delegate void NeedsTooltipInformation(object sender, out string header, out string body, out string footer);

        public delegate void DragDropInfo(object sender, string droppedText);

        /// <summary>
        /// Signals that the tooltip for a command needs information
        /// </summary>
        public event NeedsTooltipInformation OnNeedsTooltipInformation;

        /// <summary>
        /// Raised on drop with the already reduced text, such as "+15551234567".
        /// </summary>
        public event DragDropInfo OnDroppedText;

        #endregion

        #region private & protected fields

        /// <summary>
        /// Vertical gap in pixels between a row and the shown row above it.
        /// </summary>
        private const int RowMargin = 2;

        private WindowPosition _wndPos = WindowPosition.None;
        private Image _imgDeviceType;

        private int _fontBaseSize;

        /// <summary>
        /// Label for CallInfoRow n sits at index n - 1; SetCallInfo, GetLocationForLabel and
        /// ColorProfileChanged rely on this order.
        /// </summary>
        private readonly List<Label> _rows;
        /// <summary>
        /// Serializes SetCallInfo and SetStatusImage; both take it after moving to the UI thread.
        /// </summary>
        private readonly object _locker;
        private SuperTooltip _callHandlingToolTip;
        private bool _informationMode;
        private System.ComponentModel.IContainer components = null;
        private Panel panelBackGround;
        private Panel panelBackGroundAlt;
        private LabelEx lblRow1;
        private CombinedImage _imageTop;
        private PictureBox _imageBottom;
        private CombinedImage _imageCenter;
        private PictureBox pictureBoxInfo;
        private LabelEx lblRow6;
        private LabelEx lblRow5;
        private LabelEx lblRow4;
        private LabelEx lblRow3;
        private LabelEx lblRow2;
        private LabelEx lblRow7;
        private LabelEx lblRow8;
        private LabelEx lblRow9;

        #endregion

        #region Constructor

        public CallWindowEx()
            : this(WindowPosition.None)
        {
        }

        /// <summary>
        /// The order matters: the labels must exist before _rows is built, and _rows must be filled
        /// before ColorProfileChanged walks it. InitializeComponent replaces the Font set just
        /// above with Segoe UI 9, so that family is what ApplyFonts uses. ClearAll at the end hides
        /// every row, so a new window shows no text until SetCallInfo is called.
        /// </summary>
        public CallWindowEx(WindowPosition pos)
        {
            Font = SystemFonts.MessageBoxFont;
            InitializeComponent();

            _locker = new object();

            _rows = new List<Label>(8);
            _rows.AddRange(new[] { lblRow1, lblRow2, lblRow3, lblRow4, lblRow5, lblRow6, lblRow7, lblRow8, lblRow9 });

            ApplyAccessibles();

            _wndPos = pos;

            _fontBaseSize = 8;

            ColorProfileChanged(Rendering.ColorProfile.ActiveProfile);
            SetupToolTip();
            ApplyInformationMode(false);

            ClearAll();
        }

        /// <summary>
        /// Built once; repeated calls keep the existing tooltip manager, which is reused for each
        /// hover over the bottom image.
        /// </summary>
        private void SetupToolTip()
        {
            if (_callHandlingToolTip == null)
            {
                _callHandlingToolTip = new SuperTooltip
                {
                    LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY",
                    ShowTooltipImmediately = false,
                    HoverDelayMultiplier = 2,
                    IgnoreFormActiveState = true,
                    TooltipDuration = 0,
                    PositionBelowControl = true
                };
            }
        }

        private void ApplyAccessibles()
        {
            lblRow1.AccessibleRole = AccessibleRole.StaticText;
            lblRow2.AccessibleRole = AccessibleRole.StaticText;
            lblRow3.AccessibleRole = AccessibleRole.StaticText;
            lblRow4.AccessibleRole = AccessibleRole.StaticText;
            lblRow5.AccessibleRole = AccessibleRole.StaticText;
            lblRow6.AccessibleRole = AccessibleRole.StaticText;
            lblRow7.AccessibleRole = AccessibleRole.StaticText;
            lblRow8.AccessibleRole = AccessibleRole.StaticText;
            lblRow9.AccessibleRole = AccessibleRole.StaticText;

            _imageTop.AccessibleName = "AccImage";
            _imageTop.AccessibleRole = AccessibleRole.Graphic;
            _imageBottom.AccessibleName = "AccImage2";
            _imageBottom.AccessibleRole = AccessibleRole.Graphic;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Sizes are offsets from the base: with the default base of 8, Row1 is 12 pt bold, Row2 is
        /// 11 pt bold, Rows 3 to 5 are 10 pt regular and Rows 6 to 9 are 10 pt italic. Each call
        /// replaces all nine fonts, undoing any shrinking AdjustFont did earlier.
        /// </summary>
        private void ApplyFonts()
        {
            lblRow1.Font = new Font(Font.FontFamily, _fontBaseSize + 4.0f, FontStyle.Bold);
            lblRow2.Font = new Font(Font.FontFamily, _fontBaseSize + 3.0f, FontStyle.Bold);
            lblRow3.Font = new Font(Font.FontFamily, _fontBaseSize + 2.0f, FontStyle.Regular);
            lblRow4.Font = new Font(Font.FontFamily, _fontBaseSize + 2.0f, FontStyle.Regular);
            lblRow5.Font = new Font(Font.FontFamily, _fontBaseSize + 2.0f, FontStyle.Regular);
            lblRow6.Font = new Font(Font.FontFamily, _fontBaseSize + 2.0f, FontStyle.Italic);
            lblRow7.Font = new Font(Font.FontFamily, _fontBaseSize + 2.0f, FontStyle.Italic);
            lblRow8.Font = new Font(Font.FontFamily, _fontBaseSize + 2.0f, FontStyle.Italic);
            lblRow9.Font = new Font(Font.FontFamily, _fontBaseSize + 2.0f, FontStyle.Italic);
        }

        /// <summary>
        /// Fit is checked against the label width minus this control's own horizontal Margin (4 +
        /// 4), less the image width and another margin when an image is set. For example, 612 - 8 =
        /// 604 pixels, or 580 with a 16-pixel image. The font shrinks in 0.5 pt steps but never
        /// below 10 pt, so Row1 at 12 pt can shrink at most four times while rows at 10 pt keep
        /// their size. Any exception is swallowed, leaving the row at whatever font and height it
        /// had reached.
        /// </summary>
        private void AdjustFont(ref Label row, string text)
        {
            try
            {
                Size textSize = TextRenderer.MeasureText(text, row.Font);

                int usableWidth = row.Width - Margin.Horizontal;
                if (row.Image != null) usableWidth -= row.Image.Width + Margin.Horizontal;

                while (textSize.Width > usableWidth && row.Font.Size > 10.0f)
                {
                    row.Font = new Font(row.Font.FontFamily, row.Font.Size - 0.5f, row.Font.Style);
                    textSize = TextRenderer.MeasureText(text, row.Font);
                }

                // Height follows the image plus 4 when one is set, otherwise the measured text
                // height plus 4.
                row.Height = row.Image?.Height + 4 ?? textSize.Height + 4;
            }
            catch
            {
            }
        }

        private void ApplyBordersAndColorsForDebug()
        {
            foreach (Label label in _rows)
            {
                label.BorderStyle = BorderStyle.FixedSingle;
            }
            lblRow1.BackColor = Color.AntiqueWhite;
            lblRow2.BackColor = Color.Bisque;
            lblRow3.BackColor = Color.BlanchedAlmond;
            lblRow4.BackColor = Color.BurlyWood;
            lblRow5.BackColor = Color.DarkSalmon;
            lblRow6.BackColor = Color.LightGreen;
            lblRow7.BackColor = Color.Green;
            lblRow8.BackColor = Color.DarkOliveGreen;
            lblRow9.BackColor = Color.GreenYellow;
        }

        #endregion

        #region public methods

        /// <summary>
        /// The field changes before the panels are swapped, so the getter reports the requested
        /// mode.
        /// </summary>
        public bool InformationMode
        {
            get { return _informationMode; }
            set
            {
                _informationMode = value;
                ApplyInformationMode(value);
            }
        }

        public Image InformationImage
        {
            set { ApplyInformationImage(value); }
        }

        /// <summary>
        /// Replaced with null whenever information mode is turned off, so set the image after
        /// turning the mode on.
        /// </summary>
        public void ApplyInformationImage(Image image)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Image>(ApplyInformationImage), image);
            }
            else
                pictureBoxInfo.Image = image;
        }

        /// <summary>
        /// Exactly one of the two panels is docked to fill and visible at a time; the other is
        /// undocked and hidden.
        /// </summary>
        private void ApplyInformationMode(bool value)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(ApplyInformationMode), value);
            }
            else
            {
                if (value)
                {
                    panelBackGround.Dock = DockStyle.None;
                    panelBackGround.Visible = false;
                    panelBackGroundAlt.Dock = DockStyle.Fill;
                    panelBackGroundAlt.Visible = true;
                }
                else
                {
                    panelBackGroundAlt.Dock = DockStyle.None;
                    panelBackGroundAlt.Visible = false;
                    panelBackGround.Dock = DockStyle.Fill;
                    panelBackGround.Visible = true;
                    pictureBoxInfo.Image = null;
                }
            }
        }

        /// <summary>
        /// The int overloads cast without a range check; valid values are 1 to 9.
        /// </summary>
        public void SetCallInfo(int row, string text) => SetCallInfo((CallInfoRow)row, text);

        public void SetCallInfo(int row, string text, Image image) => SetCallInfo((CallInfoRow)row, text, image);

        public string GetCallInfoText(int row) => GetCallInfoText((CallInfoRow)row);

        public string GetCallInfoText(TCallInfoTexts text) => GetCallInfoText((CallInfoRow)text);

        public void SetCallInfo(CallInfoRow row, string text)
        {
            SetCallInfo(row, text, null);
        }

        public void SetCallInfo(CallInfoRow row, string text, Image image)
        {
            // An empty or null text hides the row, so passing string.Empty is how a row is
            // cleared.
            SetCallInfo(row, text, image, !string.IsNullOrEmpty(text));
        }

        /// <summary>
        /// The row must be Row1 to Row9: None gives index -1, and the List indexer throws on it.
        /// Setting Row1 first calls ApplyFonts, which resets every row's font, so Row1 should be
        /// filled before the others. Enabled mirrors Visible because GetLocationForLabel treats an
        /// enabled row as a shown one. Row1 is never moved and keeps its designer position.
        /// </summary>
        public void SetCallInfo(CallInfoRow row, string text, Image image, bool visible)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<CallInfoRow, string, Image, bool>(SetCallInfo), row, text, image, visible);
            }
            else
            {
                lock (_locker)
                {
                    if (row == CallInfoRow.Row1)
                    {
                        ApplyFonts();
                    }

                    Label target = _rows[(int)row - 1];
                    target.Visible = visible;
                    target.Enabled = visible;

                    target.Image = image;
                    target.Text = text;

                    if (visible)
                    {
                        AdjustFont(ref target, text);

                        if (row != CallInfoRow.Row1)
                        {
                            target.Location = GetLocationForLabel(row, RowMargin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Index r - 2 is the label of the row above row r. Example for Row4 with Row3 hidden and
        /// Row2 shown at (91,34) with height 22: r=4 checks lblRow3 and skips it, then r=3 finds
        /// lblRow2 and returns (91, 34+22+2) = (91,58). At r=1 the index is -1; the exception is
        /// swallowed, and the method falls back to placing the row just below Row1.
        /// </summary>
        private Point GetLocationForLabel(CallInfoRow forRow, int margin)
        {
            for (int r = (int)forRow; r >= 1; r--)
            {
                try
                {
                    Label lb = _rows[r - 2];
                    if (lb.Enabled)
                    {
                        return new Point(lb.Location.X, lb.Location.Y + lb.Height + margin);
                    }
                }
                catch
                {
                }
            }

            return new Point(_rows[0].Location.X, _rows[0].Location.Y + _rows[0].Height + margin);
        }

        /// <summary>
        /// None or any value outside Row1 to Row9 returns an empty string.
        /// </summary>
        public string GetCallInfoText(CallInfoRow row)
        {
            switch (row)
            {
                case CallInfoRow.Row1:
                    return lblRow1.Text;
                case CallInfoRow.Row2:
                    return lblRow2.Text;
                case CallInfoRow.Row3:
                    return lblRow3.Text;
                case CallInfoRow.Row4:
                    return lblRow4.Text;
                case CallInfoRow.Row5:
                    return lblRow5.Text;
                case CallInfoRow.Row6:
                    return lblRow6.Text;
                case CallInfoRow.Row7:
                    return lblRow7.Text;
                case CallInfoRow.Row8:
                    return lblRow8.Text;
                case CallInfoRow.Row9:
                    return lblRow9.Text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Row1 is cleared first, so its ApplyFonts call also resets the fonts of the rows cleared
        /// after it.
        /// </summary>
        public void ClearAll()
        {
            CallId = -1;
            CallObject = default(T);
            IsFakeCall = false;

            SetStatusImage(null, null, null);
            SetCallInfo(CallInfoRow.Row1, string.Empty);
            SetCallInfo(CallInfoRow.Row2, string.Empty);
            SetCallInfo(CallInfoRow.Row3, string.Empty);
            SetCallInfo(CallInfoRow.Row4, string.Empty);
            SetCallInfo(CallInfoRow.Row5, string.Empty);
            SetCallInfo(CallInfoRow.Row6, string.Empty);
            SetCallInfo(CallInfoRow.Row7, string.Empty);
            SetCallInfo(CallInfoRow.Row8, string.Empty);
            SetCallInfo(CallInfoRow.Row9, string.Empty);
        }

        public void SetDefaultGradientAngle()
        {
            GradientAngle = 270;
        }

        /// <summary>
        /// Passing all nulls, as ClearAll does, empties all three image slots.
        /// </summary>
        public void SetStatusImage(Image imageTop, Image imageCenter, Image imageBottom)
        {
            SetStatusImage(imageTop, imageCenter, imageBottom, CombinedImageStyle.OverlayBottomLeft);
        }

        /// <summary>
        /// The bottom image box takes the height of a non-null bottom image; with null, the box
        /// keeps its previous height.
        /// </summary>
        public void SetStatusImage(Image imageTop, Image imageCenter, Image imageBottom, CombinedImageStyle combinedPosition)
        {
            if (_imageTop.InvokeRequired)
            {
                _imageTop.Invoke(new Action<Image, Image, Image, CombinedImageStyle>(SetStatusImage), imageTop, imageCenter, imageBottom, combinedPosition);
            }
            else
            {
                lock (_locker)
                {
                    if (imageBottom != null) _imageBottom.Height = imageBottom.Height;

                    _imgDeviceType = imageTop;
                    _imageTop.Image = imageTop;
                    _imageCenter.Image = imageCenter;
                    _imageBottom.Image = imageBottom;
                    _imageBottom.SizeMode = PictureBoxSizeMode.CenterImage;

                    _imageTop.Refresh();
                }
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Nothing happens without a bottom image or a subscriber. The tooltip info is created on
        /// the first hover and then updated in place, and an empty header or footer is hidden
        /// instead of shown blank.
        /// </summary>
        private void OnImageBottomMouseEnter(object sender, EventArgs e)
        {
            if (_imageBottom.Image == null) return;

            if (OnNeedsTooltipInformation != null)
            {
                string header = string.Empty, footer = string.Empty, body = string.Empty;
                OnNeedsTooltipInformation(this, out header, out body, out footer);

                if (string.IsNullOrEmpty(header) && string.IsNullOrEmpty(body) && string.IsNullOrEmpty(footer)) return;

                SuperTooltipInfo toolTip = _callHandlingToolTip.GetSuperTooltip(_imageBottom);
                if (toolTip == null)
                {
                    toolTip = new SuperTooltipInfo(header, footer, body, null, null, eTooltipColor.System);
                    _callHandlingToolTip.SetSuperTooltip(_imageBottom, toolTip);
                }
                else
                {
                    toolTip.HeaderText = header;
                    toolTip.HeaderVisible = !string.IsNullOrEmpty(header);
                    toolTip.BodyImage = null;
                    toolTip.BodyText = body;
                    toolTip.FooterText = footer;
                    toolTip.FooterVisible = !string.IsNullOrEmpty(footer);
                }
            }
        }

        /// <summary>
        /// The null check covers a hover ending before SetupToolTip has created the tooltip.
        /// </summary>
        private void OnImageBottomMouseLeave(object sender, EventArgs e)
        {
            _callHandlingToolTip?.HideTooltip();
        }

        #endregion

        #region IColorProfile

        /// <summary>
        /// Foreground and background come from the profile for both panels, all nine rows and all
        /// image boxes. This replaces any alpha that IsActive set on the rows.
        /// </summary>
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            panelBackGround.ForeColor = newProfile.CallWindowForeColor;
            panelBackGround.BackColor = newProfile.CallWindowBgColor;

            panelBackGroundAlt.ForeColor = newProfile.CallWindowForeColor;
            panelBackGroundAlt.BackColor = newProfile.CallWindowBgColor;

            foreach (Label label in _rows)
            {
                label.ForeColor = newProfile.CallWindowForeColor;
                label.BackColor = newProfile.CallWindowBgColor;
            }

            _imageTop.BackColor = newProfile.CallWindowBgColor;
            _imageCenter.BackColor = newProfile.CallWindowBgColor;
            _imageBottom.BackColor = newProfile.CallWindowBgColor;
            pictureBoxInfo.BackColor = newProfile.CallWindowBgColor;
        }

        /// <summary>
        /// Always false, so this control accepts every profile change.
        /// </summary>
        public bool IgnoreProfileChanges
        {
            get { return false; }
        }

        #endregion

        #region Drag Drop

        /// <summary>
        /// Enter and over use the same test, so the cursor shows Copy only while the dragged text
        /// would be accepted on drop.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            string data;
            e.Effect = ValidateDraggedData(e, out data) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// The data is checked again on drop, and the event gets the reduced text, not the raw drag
        /// data.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            string data;
            if (ValidateDraggedData(e, out data))
            {
                OnDroppedText?.Invoke(this, data);
            }
        }
        
        private void OnDragOver(object sender, DragEventArgs e)
        {
            string data;
            e.Effect = ValidateDraggedData(e, out data) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Three conditions must hold: the source allows Copy, a string format is present, and the
        /// reduced string passes IsPhoneNumber. On failure, data may still hold the reduced text,
        /// so callers look only at the return value.
        /// </summary>
        private bool ValidateDraggedData(DragEventArgs e, out string data)
        {
            data = string.Empty;

            if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                if (e.Data.GetDataPresent(typeof(string)))
                {
                    data = FormatData((string)e.Data.GetData(typeof(string)));
                    if (IsPhoneNumber(data))
                    {
                        // Valid
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only spaces, parentheses and hyphens are removed; for example, "+1 (555) 123-4567"
        /// becomes "+15551234567". Dots, slashes and letters remain, and IsPhoneNumber then rejects
        /// the string.
        /// </summary>
        private string FormatData(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }
            return data.Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace("-", string.Empty);
        }

        /// <summary>
        /// Accepts 1 to 50 characters made only of digits and '+'. A '+' is allowed anywhere and in
        /// any count, so "12+3" passes.
        /// </summary>
        private bool IsPhoneNumber(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return false;
            }

            if (data.Length > 50)
            {
                return false;
            }

            foreach (char c in data)
            {
                switch (c)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                    case '+':
                        break;

                    default:
                        return false;
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Disposes the designer container when disposing; the base class then disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        /// <summary>
        /// Images sit in an 81-pixel column at x=4. The labels start at x=91, 612 pixels wide and
        /// anchored left and right, so they stretch with the control. panelBackGroundAlt starts
        /// hidden, and ApplyInformationMode then decides which panel fills the control. This method
        /// also wires the drag and bottom-image hover handlers and turns on AllowDrop.
        /// </summary>
        private void InitializeComponent()
        {
            panelBackGround = new Panel();
            lblRow9 = new LabelEx();
            _imageCenter = new CombinedImage();
            _imageBottom = new PictureBox();
            lblRow1 = new LabelEx();
            lblRow2 = new LabelEx();
            lblRow3 = new LabelEx();
            lblRow4 = new LabelEx();
            lblRow5 = new LabelEx();
            lblRow6 = new LabelEx();
            lblRow7 = new LabelEx();
            lblRow8 = new LabelEx();
            _imageTop = new CombinedImage();
            panelBackGroundAlt = new Panel();
            pictureBoxInfo = new PictureBox();
            panelBackGround.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_imageBottom).BeginInit();
            panelBackGroundAlt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxInfo).BeginInit();
            SuspendLayout();
            // 
            // panelBackGround
            // 
            panelBackGround.Controls.Add(lblRow9);
            panelBackGround.Controls.Add(_imageCenter);
            panelBackGround.Controls.Add(_imageBottom);
            panelBackGround.Controls.Add(lblRow1);
            panelBackGround.Controls.Add(lblRow2);
            panelBackGround.Controls.Add(lblRow3);
            panelBackGround.Controls.Add(lblRow4);
            panelBackGround.Controls.Add(lblRow5);
            panelBackGround.Controls.Add(lblRow6);
            panelBackGround.Controls.Add(lblRow7);
            panelBackGround.Controls.Add(lblRow8);
            panelBackGround.Controls.Add(_imageTop);
            panelBackGround.Location = new Point(0, 0);
            panelBackGround.Margin = new Padding(4);
            panelBackGround.Name = "panelBackGround";
            panelBackGround.Padding = new Padding(4);
            panelBackGround.Size = new Size(706, 274);
            panelBackGround.TabIndex = 0;
            panelBackGround.TabStop = true;
            // 
            // lblRow9
            // 
            lblRow9.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblRow9.AutoEllipsis = true;
            lblRow9.Font = new Font("Segoe UI", 9F, FontStyle.Italic);
            lblRow9.Location = new Point(91, 240);
            lblRow9.Margin = new Padding(0);
            lblRow9.Name = "lblRow9";
            lblRow9.Size = new Size(612, 22);
            lblRow9.TabIndex = 13;
            lblRow9.Text = "Row 9 - Other info";
            // 
            // _imageCenter
            // 
            _imageCenter.BackColor = Color.Transparent;
            _imageCenter.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            _imageCenter.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            _imageCenter.BackgroundStyle.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            _imageCenter.HangMargin = 10;
            _imageCenter.Location = new Point(4, 94);
            _imageCenter.Margin = new Padding(6);
            _imageCenter.MergedImage = null;
            _imageCenter.Name = "_imageCenter";
            _imageCenter.OverlaySize = new Size(32, 32);
            _imageCenter.ReflectionEnabled = false;
            _imageCenter.Size = new Size(81, 58);
            _imageCenter.TabIndex = 12;
            // 
            // _imageBottom
            // 
            _imageBottom.BackColor = Color.Transparent;
            _imageBottom.Location = new Point(4, 163);
            _imageBottom.Margin = new Padding(6);
            _imageBottom.Name = "_imageBottom";
            _imageBottom.Size = new Size(81, 58);
            _imageBottom.TabIndex = 11;
            _imageBottom.TabStop = false;
            _imageBottom.MouseEnter += OnImageBottomMouseEnter;
            _imageBottom.MouseLeave += OnImageBottomMouseLeave;
            // 
            // lblRow1
            // 
            lblRow1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblRow1.AutoEllipsis = true;
            lblRow1.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblRow1.Location = new Point(91, 4);
            lblRow1.Margin = new Padding(0);
            lblRow1.Name = "lblRow1";
            lblRow1.Size = new Size(612, 24);
            lblRow1.TabIndex = 2;
            lblRow1.Text = "Row 1 - Name && Number";
            // 
            // lblRow2
            // 
            lblRow2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblRow2.AutoEllipsis = true;
            lblRow2.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblRow2.Location = new Point(91, 34);
            lblRow2.Margin = new Padding(0);
            lblRow2.Name = "lblRow2";
            lblRow2.Size = new Size(612, 22);
            lblRow2.TabIndex = 3;
            lblRow2.Text = "Row 2 - Entity";
            // 
            // lblRow3
            // 
            lblRow3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblRow3.AutoEllipsis = true;
            lblRow3.Font = new Font("Segoe UI", 9F);
            lblRow3.Location = new Point(91, 64);
            lblRow3.Margin = new Padding(0);
            lblRow3.Name = "lblRow3";
            lblRow3.Size = new Size(612, 22);
            lblRow3.TabIndex = 4;
            lblRow3.Text = "Row 3 - Device state";
            // 
            // lblRow4
            // 
            lblRow4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblRow4.AutoEllipsis = true;
            lblRow4.Font = new Font("Segoe UI", 9F);
            lblRow4.Location = new Point(91, 94);
            lblRow4.Margin = new Padding(0);
            lblRow4.Name = "lblRow4";
            lblRow4.Size = new Size(612, 22);
            lblRow4.TabIndex = 5;
            lblRow4.Text = "Row 4 - Call state";
            // 
            // lblRow5
            // 
            lblRow5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblRow5.AutoEllipsis = true;
            lblRow5.Font = new Font("Segoe UI", 9F);
            lblRow5.Location = new Point(91, 124);
            lblRow5.Margin = new Padding(0);
            lblRow5.Name = "lblRow5";
            lblRow5.Size = new Size(612, 22);
            lblRow5.TabIndex = 6;
            lblRow5.Text = "Row 5 - Call chrstics";
            // 
            // lblRow6
            // 
            lblRow6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblRow6.AutoEllipsis = true;
            lblRow6.Font = new Font("Segoe UI", 9F, FontStyle.Italic);
            lblRow6.Location = new Point(91, 152);
            lblRow6.Margin = new Padding(0);
            lblRow6.Name = "lblRow6";
            lblRow6.Size = new Size(612, 22);
            lblRow6.TabIndex = 7;
            lblRow6.Text = "Row 6 - Other info";
            // 
            // lblRow7
            // 
            lblRow7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblRow7.AutoEllipsis = true;
            lblRow7.Font = new Font("Segoe UI", 9F, FontStyle.Italic);
            lblRow7.Location = new Point(91, 182);
            lblRow7.Margin = new Padding(0);
            lblRow7.Name = "lblRow7";
            lblRow7.Size = new Size(612, 22);
            lblRow7.TabIndex = 9;
            lblRow7.Text = "Row 7 - Other info";
            // 
            // lblRow8
            // 
            lblRow8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblRow8.AutoEllipsis = true;
            lblRow8.Font = new Font("Segoe UI", 9F, FontStyle.Italic);
            lblRow8.Location = new Point(91, 210);
            lblRow8.Margin = new Padding(0);
            lblRow8.Name = "lblRow8";
            lblRow8.Size = new Size(612, 22);
            lblRow8.TabIndex = 10;
            lblRow8.Text = "Row 8 - Other info";
            // 
            // _imageTop
            // 
            _imageTop.BackColor = Color.Transparent;
            _imageTop.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            _imageTop.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            _imageTop.BackgroundStyle.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            _imageTop.HangMargin = 10;
            _imageTop.Location = new Point(4, 9);
            _imageTop.Margin = new Padding(6);
            _imageTop.MergedImage = null;
            _imageTop.Name = "_imageTop";
            _imageTop.OverlaySize = new Size(32, 32);
            _imageTop.ReflectionEnabled = false;
            _imageTop.Size = new Size(81, 81);
            _imageTop.TabIndex = 8;
            // 
            // panelBackGroundAlt
            // 
            panelBackGroundAlt.Controls.Add(pictureBoxInfo);
            panelBackGroundAlt.Location = new Point(0, 292);
            panelBackGroundAlt.Margin = new Padding(4);
            panelBackGroundAlt.Name = "panelBackGroundAlt";
            panelBackGroundAlt.Size = new Size(706, 90);
            panelBackGroundAlt.TabIndex = 1;
            panelBackGroundAlt.Visible = false;
            // 
            // pictureBoxInfo
            // 
            pictureBoxInfo.Dock = DockStyle.Fill;
            pictureBoxInfo.Image = CallControls.Information_64;
            pictureBoxInfo.Location = new Point(0, 0);
            pictureBoxInfo.Margin = new Padding(3, 2, 3, 2);
            pictureBoxInfo.Name = "pictureBoxInfo";
            pictureBoxInfo.Size = new Size(706, 90);
            pictureBoxInfo.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxInfo.TabIndex = 0;
            pictureBoxInfo.TabStop = false;
            // 
            // CallWindowEx
            // 
            AllowDrop = true;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelBackGround);
            Controls.Add(panelBackGroundAlt);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margin = new Padding(4);
            Name = "CallWindowEx";
            Size = new Size(706, 410);
            DragDrop += OnDragDrop;
            DragEnter += OnDragEnter;
            DragOver += OnDragOver;
            panelBackGround.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_imageBottom).EndInit();
            panelBackGroundAlt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBoxInfo).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
