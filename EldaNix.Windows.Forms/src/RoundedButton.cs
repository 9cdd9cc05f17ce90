/*
 * Draws a flat, borderless button whose clip region rounds only the corners switched on, with the
 * arc size set by Radius. Every property setter and every paint rebuild the region through
 * ApplyRegion, so a changed size or flag shows at the latest on the next paint. Colors follow the
 * calendar entries of the color profile passed to ColorProfileChanged.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms
{
    public class RoundedButton : Button, IColorProfile
    {
        private float _radius;
        private bool _topLeft;
        private bool _topRight;
        private bool _bottomLeft;
        private bool _bottomRight;

        #region Properties
        public float Radius
        {
            get => _radius;
            set { _radius = value; ApplyRegion(); }
        }
        public bool TopLeft
        {
            get => _topLeft;
            set { _topLeft = value; ApplyRegion(); }
        }
        public bool TopRight
        {
            get => _topRight;
            set { _topRight = value; ApplyRegion(); }
        }
        public bool BottomLeft
        {
            get => _bottomLeft;
            set { _bottomLeft = value; ApplyRegion(); }
        }
        public bool BottomRight
        {
            get => _bottomRight;
            set { _bottomRight = value; ApplyRegion(); }
        }
        public RoundedButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            // Setting Radius here already calls ApplyRegion; with all four corner flags still
            // false, that yields a plain rectangular region.
            Radius = 5.0F;
            Padding = Padding.Empty;
        }
        protected override bool ShowFocusCues => false;
        #endregion
        private void ApplyRegion()
        {
            // A zero or negative radius returns early and leaves whatever Region was set before.
            if (Radius <= 0) return;
            Rectangle clientRect = ClientRectangle;
            // Right and bottom arcs are pulled inward by this margin. For example, a 100 by 30
            // client area with Radius 5 (diameter 10) puts the top-right arc box at X 88 and the
            // bottom arc boxes at Y 18.
            int margin = 2;
            float diameter = (Radius * 2.0F);
            SizeF sizeF = new SizeF(diameter, diameter);
            RectangleF rect = new RectangleF(clientRect.Location, sizeF);
            using (GraphicsPath path = new GraphicsPath())
            {
                // Corners are visited clockwise from top-left. Within one open figure each arc or
                // line is joined to the previous end point, and CloseFigure joins the last point
                // back to the start.
                path.StartFigure();
                if (TopLeft)
                {
                    rect.X = clientRect.Left;
                    rect.Y = clientRect.Top;
                    path.AddArc(rect, 180, 90);
                }
                else
                {
                    // With a square top-left corner, the top edge runs from the client origin
                    // either to just short of the top-right arc (Right - Radius - margin, 93 in
                    // the example) or to the right edge.
                    path.AddLine(rect.X, rect.Y, TopRight ? clientRect.Right - Radius - margin : clientRect.Right, clientRect.Top);
                }
                if (TopRight)
                {
                    rect.X = (clientRect.Right - diameter - margin);
                    rect.Y = clientRect.Top;
                    path.AddArc(rect, 270, 90);
                }
                else
                {
                    rect.X = clientRect.Right; rect.Y = clientRect.Top;
                    path.AddLine(rect.X, rect.Y, clientRect.Right, clientRect.Top);
                }
                if (BottomRight)
                {
                    rect.X = (clientRect.Right - diameter - margin - 1);
                    rect.Y = (clientRect.Bottom - diameter - margin);
                    path.AddArc(rect, 0, 90);
                }
                else
                {
                    rect.X = clientRect.Right;
                    rect.Y = clientRect.Bottom;
                    path.AddLine(path.GetLastPoint(), new PointF(clientRect.Right, clientRect.Bottom));
                }
                if (BottomLeft)
                {
                    rect.X = clientRect.Left;
                    rect.Y = (clientRect.Bottom - diameter - margin);
                    path.AddArc(rect, 90, 90);
                }
                else
                {
                    rect.X = clientRect.Left;
                    rect.Y = clientRect.Bottom;
                    path.AddLine(path.GetLastPoint(), new PointF(clientRect.Left, clientRect.Bottom));
                }
                path.CloseFigure();
                Region = new Region(path);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Rebuilt on each paint so the region tracks the current ClientRectangle after a
            // resize.
            ApplyRegion();
        }
        #region Color Profile
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        private void ApplyColorProfile(ColorProfile colorProfile)
        {
            BackColor = colorProfile.CalendarBackground;
            ForeColor = colorProfile.CalendarForeground;
        }

        public bool IgnoreProfileChanges => false;
        #endregion
    }
}
