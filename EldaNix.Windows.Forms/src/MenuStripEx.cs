/*
 * A MenuStrip whose items are drawn by a CustomMenuStripRenderer built from a color profile, and
 * whose background is painted from the active profile's two menu strip colors. A new renderer is
 * created at construction and on every ColorProfileChanged call.
 */
using EldaNix.Windows.Forms.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    public class MenuStripEx : MenuStrip, IColorProfile
    {
        public MenuStripEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;
            ApplyColorProfile(ColorProfile.ActiveProfile);
        }

        private void ApplyColorProfile(ColorProfile profile)
        {
            RenderMode = ToolStripRenderMode.Professional;
            Renderer = new CustomMenuStripRenderer(profile);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Reads ColorProfile.ActiveProfile at paint time rather than the profile passed to
            // ColorProfileChanged. Equal colors get a solid fill; different colors get a vertical
            // gradient from top to bottom.
            if (ColorProfile.ActiveProfile.MenuStripBgColor.Equals(ColorProfile.ActiveProfile.MenuStripBgColor2))
            {
                using (SolidBrush b = new SolidBrush(ColorProfile.ActiveProfile.MenuStripBgColor))
                {
                    e.Graphics.FillRectangle(b, ClientRectangle);
                }
            }
            else
            {
                using (LinearGradientBrush bgBrush = new LinearGradientBrush(ClientRectangle, ColorProfile.ActiveProfile.MenuStripBgColor, ColorProfile.ActiveProfile.MenuStripBgColor2, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(bgBrush, ClientRectangle);
                }
            }
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        /// <summary>
        /// Profile changes are never ignored.
        /// </summary>
        public bool IgnoreProfileChanges => false;
    }
}
