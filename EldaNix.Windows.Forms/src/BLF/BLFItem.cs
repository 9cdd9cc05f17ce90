/*
 * A self-painting control shows a glyph from DeviceImage in ImageFont inside a fixed 32×32 box,
 * with optional status images at the box's right corners and up to two text lines beside it.
 * OnPaint then sets its own Width and Height to fit what it drew. Colors are seeded from
 * ColorProfile.ActiveProfile and replaced through ColorProfileChanged. While UseDefaultColor is
 * true, ForeColor is used instead of DeviceColor and TextColor. Most setters store a field and
 * call RefreshItem, which repaints on the UI thread, so every visible change also re-runs the
 * sizing in OnPaint. The payload Devices of type T is only carried along and cloned by reference.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms.BLF
{
    public class BLFItem<T> : Control, IColorProfile, ICloneable
    {
        /// <summary>
        /// Drawn at the image box's top-right corner with no inset.
        /// </summary>
        private Image _deviceStatusUpper;
        /// <summary>
        /// Drawn at the image box's bottom-right corner, inset by _spacing on both axes.
        /// </summary>
        private Image _deviceStatusLower;
        /// <summary>
        /// Margin in pixels around the image box and below the text; defaults to 2.
        /// </summary>
        private int _spacing;
        private Color _hoverBorderColor;
        private Color _deviceColor;
        private Color _textColor;
        private bool _useDefaultColor;
        private string _description;
        private string _statusDescription;
        private bool _hasAppointment;

        public Color GradientBgOne { get; set; } = ColorProfile.ActiveProfile.BlfItemGradientBgOne;

        public Color GradientBgTwo { get; set; } = ColorProfile.ActiveProfile.BlfItemGradientBgTwo;

        public BLFItem(T devices) : base()
        {
            // SupportsTransparentBackColor must be set before BackColor is set to
            // Color.Transparent, or WinForms rejects that value. Double buffering with
            // AllPaintingInWmPaint avoids flicker from the frequent repaints.
            SetStyle(ControlStyles.ResizeRedraw |
                     ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);

            // Set Default Value
            _spacing = 2;
            _hoverBorderColor = ColorProfile.ActiveProfile.BlfItemHoverBorderColor;
            Uid = Guid.NewGuid();
            Devices = devices;
            BackColor = Color.Transparent;
            ForeColor = ColorProfile.ActiveProfile.BlfItemForeColor;
            DeviceColor = ColorProfile.ActiveProfile.BlfItemForeColor;
            TextColor = ColorProfile.ActiveProfile.BlfItemForeColor;
            // The UseDefaultColor setter writes the profile fore color into ForeColor, DeviceColor
            // and TextColor again, replacing the values just assigned.
            UseDefaultColor = true;
            Font = SystemFonts.MessageBoxFont;
            Description = string.Empty;
            TabIdentifier = string.Empty;
            ItemType = BlfItemType.User;
        }

        /// <summary>
        /// Returns the larger of the description's text width and the 12-character minimum, or the
        /// current Width if measuring throws. For example, a description of 15 px with an 80 px
        /// minimum gives 80. The result excludes the image box, the spacing and the appointment
        /// asterisk, so it is smaller than the width OnPaint assigns.
        /// </summary>
        public int GetCalculatedWidth()
        {
            try
            {
                int textWidth = TextRenderer.MeasureText(_description, Font).Width;

                TextFormatFlags flags = TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix;

                return Math.Max(textWidth, GetMinimumTextSize(Font, flags));
            }
            catch
            {
                return Width;
            }
        }

        /// <summary>
        /// Minimum text width is the measured width of a fixed 12-character string in the given
        /// font.
        /// </summary>
        private int GetMinimumTextSize(Font font, TextFormatFlags flags)
        {
            return TextRenderer.MeasureText("XXXXXXXXXXXX", font).Width;
        }

        /// <summary>
        /// Paints the item and then resizes it. Width is the text width plus 32 plus two spacings,
        /// so with spacing 2 and 100 px of text it is 136. Height is the stacked line heights plus
        /// three spacings, with a floor of 36. One 15 px line gives 2+15+4=21, raised to 36. Two
        /// lines give 2+15+15+4=36.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Size textSize = Size.Empty;

            Graphics graphics = e.Graphics;

            Rectangle imageRectangle = new Rectangle(_spacing, _spacing, 32, 32);

            // The device image is a text glyph drawn in ImageFont, centred in the box, using
            // ForeColor while UseDefaultColor is true and DeviceColor otherwise.
            TextRenderer.DrawText(graphics,
                DeviceImage,
                ImageFont,
                imageRectangle,
                UseDefaultColor ? ForeColor : DeviceColor,
                BackColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

            if (_deviceStatusUpper != null)
            {
                Point statusUpperPoint = new Point(imageRectangle.Right - _deviceStatusUpper.Width, imageRectangle.Y);
                Rectangle statusUpperRectangle = new Rectangle(statusUpperPoint, _deviceStatusUpper.Size);

                graphics.DrawImage(_deviceStatusUpper, statusUpperRectangle);
            }

            if (_deviceStatusLower != null)
            {
                Point
                    statusLowerPoint = new Point(imageRectangle.Right - _deviceStatusLower.Width - _spacing,
                        imageRectangle.Bottom - _deviceStatusLower.Height - _spacing);
                Rectangle statusLowerRectangle = new Rectangle(statusLowerPoint, _deviceStatusLower.Size);

                graphics.DrawImage(_deviceStatusLower, statusLowerRectangle);
            }

            // Description positie bepalen
            int textItemX = imageRectangle.Width + _spacing;
            int textItemY = _spacing;
            Color textItemColor = UseDefaultColor ? ForeColor : TextColor;
            TextFormatFlags textItemFlags = TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix;
            int textItemNullWidth = GetMinimumTextSize(Font, textItemFlags);

            // Description Tekenen
            if (!string.IsNullOrEmpty(_description))
            {
                // An asterisk is put in front of the description while HasAppointment is true. The
                // prefixed text is measured, so the asterisk also counts toward the item's width.
                string text = HasAppointment ? $"*{_description}" : _description;

                textSize = TextRenderer.MeasureText(text, Font, Size.Empty, textItemFlags);

                int deviceStatusUpperWidth = (_deviceStatusUpper?.Width ?? 0);
                // Available width is Width minus both margins and the upper status image. For
                // example, 136 − 4 − 10 = 122.
                int actualSizeWidth = Width - _spacing * 2 - deviceStatusUpperWidth;

                Rectangle rect = new Rectangle(textItemX, textItemY, actualSizeWidth, textSize.Height);
                TextRenderer.DrawText(graphics,
                    text,
                    Font,
                    rect,
                    textItemColor,
                    Color.Transparent,
                    textItemFlags);

                // Positie verder op Y as verplaatsen
                textItemY += textSize.Height;
            }

            // StatusDescription Tekenen
            if (!string.IsNullOrEmpty(_statusDescription))
            {
                // The status line adds EndEllipsis, so long status text is shortened with an
                // ellipsis.
                textItemFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix;

                int deviceStatusUpperWidth = (_deviceStatusUpper?.Width ?? 0);
                int actualSizeWidth = Width - _spacing * 2 - deviceStatusUpperWidth;

                // The status row reuses the description's measured height.
                Rectangle rect = new Rectangle(textItemX, textItemY, actualSizeWidth, textSize.Height);

                Font italicFont = new Font(Font, FontStyle.Italic);

                TextRenderer.DrawText(graphics,
                    _statusDescription,
                    italicFont,
                    rect,
                    textItemColor,
                    Color.Transparent,
                    textItemFlags);

                // Positie verder op Y as verplaatsen
                textItemY += textSize.Height;
            }

            // Dit is nodig zodat het totaal minimale aantal pixels gereserveerd wordt voor tekst, vooral in design time zou het anders willekeurig in elkaar klappen
            textSize.Width = Math.Max(textItemNullWidth, textSize.Width);

            int newWidth = textSize.Width + imageRectangle.Width + _spacing * 2;

            // Adds a bottom margin (two spacings) below the last text line.
            textItemY += _spacing * 2;

            int newHeight = textItemY;

            if (newHeight < imageRectangle.Height + _spacing * 2)
            {
                newHeight = imageRectangle.Height + _spacing * 2;
            }

            // When the size changes, ResizeRedraw causes another paint. That paint computes the
            // same size, so the resizing settles.
            Width = newWidth;
            Height = newHeight;
        }

        /// <summary>
        /// Inside a TabControlPanel, adds the panel's scroll offsets to Location and clamps each
        /// axis to at least 0. For example, Location (10, −50) with vertical scroll 120 gives (10,
        /// 70). Other parents, or any exception, yield the plain Location.
        /// </summary>
        public Point GetLocation()
        {
            try
            {
                if (Parent is TabControlPanel)
                {
                    // Check scroll
                    int minX = 0;
                    int hScroll = (Parent as TabControlPanel)?.HorizontalScroll.Value ?? 0;
                    int vScroll = (Parent as TabControlPanel)?.VerticalScroll.Value ?? 0;

                    int x = Location.X;
                    int y = Location.Y;

                    if (hScroll > 0)
                    {
                        x += hScroll;
                    }

                    if (vScroll > 0)
                    {
                        y += vScroll;
                    }

                    return new Point(x >= minX ? x : minX, y >= minX ? y : minX);
                }
                else
                {
                    return Location;
                }
            }
            catch
            {
                return Location;
            }
        }

        /// <summary>
        /// Applies the new profile's gradients, hover border and fore color. DeviceColor follows
        /// only while UseDefaultColor is true, and TextColor is left unchanged. Refresh is called
        /// directly, not through RefreshItem.
        /// </summary>
        public virtual void ColorProfileChanged(ColorProfile newProfile)
        {
            GradientBgOne = newProfile.BlfItemGradientBgOne;
            GradientBgTwo = newProfile.BlfItemGradientBgTwo;
            _hoverBorderColor = newProfile.BlfItemHoverBorderColor;
            ForeColor = newProfile.BlfItemForeColor;

            if (UseDefaultColor)
            {
                DeviceColor = ForeColor;
            }

            Refresh();
        }

        /// <summary>
        /// Fixed at false, so this item never reports that it ignores profile changes.
        /// </summary>
        public bool IgnoreProfileChanges => false;

        public bool IsMoved { get; set; }

        /// <summary>
        /// A new Guid is assigned in the constructor, so a clone gets a different Uid.
        /// </summary>
        public Guid Uid { get; }

        public string TabIdentifier { get; set; }

        public BlfItemType ItemType { get; set; }

        public bool DisplaysContextMenu { get; set; }

        public bool IsLockedToPosition { get; set; }

        public T Devices { get; set; }

        /// <summary>
        /// This and the setters below store the value and repaint through RefreshItem, which also
        /// resizes the item.
        /// </summary>
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RefreshItem();
            }
        }

        public string StatusDescription
        {
            get => _statusDescription;
            set
            {
                _statusDescription = value;
                RefreshItem();
            }
        }

        public bool HasAppointment
        {
            get => _hasAppointment;
            set
            {
                _hasAppointment = value;
                RefreshItem();
            }
        }

        public Image DeviceStatusUpper
        {
            get => _deviceStatusUpper;
            set
            {
                _deviceStatusUpper = value;
                RefreshItem();
            }
        }

        public Image DeviceStatusLower
        {
            // Falls back to the upper image when no lower one is set. OnPaint reads the field, so
            // the fallback does not draw anything. Clone reads this getter, so a clone receives
            // the upper image as its lower one.
            get => _deviceStatusLower ?? _deviceStatusUpper;
            set
            {
                _deviceStatusLower = value;
                RefreshItem();
            }
        }

        public int Spacing
        {
            get => _spacing;
            set
            {
                _spacing = value;
                RefreshItem();
            }
        }

        public Color HoverBorderColor
        {
            get => _hoverBorderColor;
            set
            {
                _hoverBorderColor = value;
                RefreshItem();
            }
        }

        /// <summary>
        /// ImageFont and DeviceImage are plain auto-properties, so changing them does not repaint.
        /// </summary>
        public Font ImageFont { get; set; }

        public string DeviceImage { get; set; }

        public Color DeviceColor
        {
            get => _deviceColor;
            set
            {
                _deviceColor = value;
                RefreshItem();
            }
        }

        public Color TextColor
        {
            get => _textColor;
            set
            {
                _textColor = value;
                RefreshItem();
            }
        }

        /// <summary>
        /// Setting true copies the active profile's fore color into ForeColor, DeviceColor and
        /// TextColor. Setting false keeps the current colors and makes OnPaint use DeviceColor and
        /// TextColor.
        /// </summary>
        public bool UseDefaultColor
        {
            get => _useDefaultColor;
            set
            {
                _useDefaultColor = value;

                if (_useDefaultColor)
                {
                    Color foreColor = ColorProfile.ActiveProfile.BlfItemForeColor;

                    ForeColor = foreColor;
                    DeviceColor = foreColor;
                    TextColor = foreColor;
                }

                RefreshItem();
            }
        }

        /// <summary>
        /// From a non-UI thread, Refresh is marshalled with Invoke. Any exception, such as from
        /// Invoke before a window handle exists, is swallowed, so a failed repaint does not surface
        /// from a setter.
        /// </summary>
        private void RefreshItem()
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new Action(Refresh));
                }
                else
                {
                    Refresh();
                }
            }
            catch
            {
                // ignored
            }
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Builds the copy through the constructor, so it gets a new Uid and the default font and
        /// ForeColor; IsMoved is not copied. UseDefaultColor is assigned last, so when it is true
        /// it overwrites the copied DeviceColor and TextColor with the profile color.
        /// </summary>
        public BLFItem<T> Clone()
        {
            return new BLFItem<T>(Devices)
            {
                Description = Description,
                DeviceColor = DeviceColor,
                DeviceImage = DeviceImage,
                DeviceStatusLower = DeviceStatusLower,
                DisplaysContextMenu = DisplaysContextMenu,
                GradientBgOne = GradientBgOne,
                GradientBgTwo = GradientBgTwo,
                HasAppointment = HasAppointment,
                DeviceStatusUpper = DeviceStatusUpper,
                HoverBorderColor = HoverBorderColor,
                ImageFont = ImageFont,
                IsLockedToPosition = IsLockedToPosition,
                Spacing = Spacing,
                StatusDescription = StatusDescription,
                TabIdentifier = TabIdentifier,
                ItemType = ItemType,
                TextColor = TextColor,
                UseDefaultColor = UseDefaultColor
            };
        }

        /// <summary>
        /// Nested in the generic class, so each T has its own BlfItemType; the constructor sets
        /// User.
        /// </summary>
        public enum BlfItemType
        {
            None,
            User,
            Device,
            TrunkLine,
            TrunkGroup,
            PCX,
            PVX,
            SpearFish
        }
    }
}
