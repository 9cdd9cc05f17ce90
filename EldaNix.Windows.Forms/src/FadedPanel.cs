/*
 * A panel that paints a three-color vertical gradient and an optional border in place of the
 * default background. Its colors come from ColorProfile.ActiveProfile at construction and are
 * replaced whenever ColorProfileChanged is called, unless IgnoreProfileChanges is set. Each color
 * and border setter calls Refresh, so a change shows at once. OnPaint reads the fields fresh on
 * every paint, and OnScroll repaints because the gradient follows the scrolled DisplayRectangle.
 */
using EldaNix.Windows.Forms.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    public class FadedPanel : PanelEx, IColorProfile
    {
        #region Data Members

        /// <summary>
        /// Holds the brush only while one OnPaint call runs; it is created and disposed there every
        /// time.
        /// </summary>
        private LinearGradientBrush bgBrush;
        protected Color backColor2;
        protected Color backColor3;
        /// <summary>
        /// Middle stop of the gradient as a fraction of the height. With 0.5, backColor2 sits
        /// halfway between BackColor at the top and backColor3 at the bottom.
        /// </summary>
        protected float backColor2Position;
        /// <summary>
        /// Pen width in pixels; zero turns the border off.
        /// </summary>
        protected float borderSize;
        protected Color borderColor;
        protected float topBorderOffset;
        /// <summary>
        /// Flags that choose which edges get a border: All draws a full rectangle, and any other
        /// combination draws individual lines.
        /// </summary>
        private Border3DSide borderSide;
        private bool ignoreProfileChanges = false;

        #endregion

        public FadedPanel()
        {
            SetStyle(ControlStyles.ContainerControl |
                     ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw |
                     ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);

            //set some defaults
            BackColor = ColorProfile.ActiveProfile.PanelBackgroundColor1;
            ForeColor = ColorProfile.ActiveProfile.PanelForeColor;
            backColor2 = ColorProfile.ActiveProfile.PanelBackgroundColor2;
            backColor3 = ColorProfile.ActiveProfile.PanelBackgroundColor3;
            backColor2Position = ColorProfile.ActiveProfile.FadedPanelColor2Position;
            borderColor = ColorProfile.ActiveProfile.PanelBorderColor;
            borderSize = 4;
            topBorderOffset = 0;
            borderSide = Border3DSide.All;

            Padding = new Padding(5);
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Painting is skipped when either rectangle is empty, because a gradient brush cannot
            // be built over a zero-size area.
            if (DisplayRectangle.Width <= 0 || ClientRectangle.Width <= 0) return;
            if (DisplayRectangle.Height <= 0 || ClientRectangle.Height <= 0) return;

            Graphics g = e.Graphics;
            // The state is saved so the antialiasing settings below are undone before any other
            // painting uses the same Graphics.
            GraphicsState state = g.Save();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            //draw the background
            using (bgBrush = new LinearGradientBrush(DisplayRectangle, BackColor, backColor2, LinearGradientMode.Vertical))
            {
                // The gradient is laid out over DisplayRectangle, which moves when the panel
                // scrolls, while the whole ClientRectangle is filled. The blend maps positions 0,
                // backColor2Position and 1 to the three colors.
                ColorBlend blend = new ColorBlend(3);
                blend.Colors = new Color[] { BackColor, backColor2, backColor3 };
                blend.Positions = new float[] { 0.0f, backColor2Position, 1.0f };

                bgBrush.InterpolationColors = blend;

                g.FillRectangle(bgBrush, ClientRectangle);
            }

            //draw the border
            if (borderSize > 0 && borderColor != Color.Empty && borderColor != Color.Transparent)
            {
                using (Pen borderPen = new Pen(borderColor, borderSize))
                {
                    // Full-rectangle case. For borderSize 4 on a 100x50 client area at the origin,
                    // this draws (4, 4, 92, 42) with the pen centred on that outline.
                    if (borderSide == (Border3DSide.All))
                    {
                        g.DrawRectangle(borderPen, new Rectangle((int)borderSize, ClientRectangle.Y + (int)borderSize, ClientRectangle.Right - (int)(borderSize * 2), ClientRectangle.Bottom - (int)(borderSize * 2)));
                    }
                    else
                    {
                        // Each flag is tested on its own, so Top | Bottom draws two horizontal
                        // lines.
                        if ((borderSide & Border3DSide.Top) > 0)
                        {
                            g.DrawLine(borderPen, DisplayRectangle.X, ClientRectangle.Y + borderSize, ClientRectangle.Right - borderSize, ClientRectangle.Y + borderSize);
                        }

                        if ((borderSide & Border3DSide.Right) > 0)
                        {
                            g.DrawLine(borderPen, ClientRectangle.Right - borderSize, ClientRectangle.Y + borderSize, ClientRectangle.Right - borderSize, ClientRectangle.Bottom - borderSize);
                        }

                        if ((borderSide & Border3DSide.Left) > 0)
                        {
                            g.DrawLine(borderPen, ClientRectangle.X, ClientRectangle.Y + borderSize, ClientRectangle.X, ClientRectangle.Bottom - borderSize);
                        }

                        if ((borderSide & Border3DSide.Bottom) > 0)
                        {
                            g.DrawLine(borderPen, ClientRectangle.X, ClientRectangle.Bottom - borderSize, ClientRectangle.Right - borderSize, ClientRectangle.Bottom - borderSize);
                        }
                    }
                }
            }

            g.Restore(state);
        }
        
        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Refresh();
        }

        public virtual void ColorProfileChanged(ColorProfile newProfile)
        {
            // Returning early keeps colors that were set in code or in the designer when the
            // profile changes.
            if (ignoreProfileChanges)
                return;

            ForeColor = newProfile.PanelForeColor;
            BackColor = newProfile.PanelBackgroundColor1;
            backColor2 = newProfile.PanelBackgroundColor2;
            backColor3 = newProfile.PanelBackgroundColor3;
            backColor2Position = newProfile.FadedPanelColor2Position;
            borderColor = newProfile.PanelBorderColor;
            // Refresh repaints synchronously rather than only queuing an invalidation.
            Refresh();
        }

        /// <summary>
        /// When true, ColorProfileChanged leaves every color as it is.
        /// </summary>
        public bool IgnoreProfileChanges
        {
            get
            {
                return ignoreProfileChanges;
            }
            set
            {
                ignoreProfileChanges = value;
            }
        }

        #region Class Properties
        public Color BackColor2
        {
            get
            {
                return backColor2;
            }
            set
            {
                backColor2 = value;
                Refresh();
            }
        }

        public Color BackColor3
        {
            get
            {
                return backColor3;
            }
            set
            {
                backColor3 = value;
                Refresh();
            }
        }

        public float BackColor2Position
        {
            get
            {
                return backColor2Position;
            }
            set
            {
                backColor2Position = value;
                Refresh();
            }
        }

        public float BorderSize
        {
            get
            {
                return borderSize;
            }
            set
            {
                borderSize = value;
                Refresh();
            }
        }

        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                Refresh();
            }
        }

        public float TopBorderOffset
        {
            get
            {
                return topBorderOffset;
            }
            set
            {
                topBorderOffset = value;
            }
        }

        public Border3DSide BorderSide
        {
            get
            {
                return borderSide;
            }
            set
            {
                borderSide = value;
                Refresh();
            }
        }
        #endregion
    }
}
