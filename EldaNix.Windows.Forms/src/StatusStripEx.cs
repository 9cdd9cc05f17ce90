/*
 * A StatusStrip colored from the active color profile and drawn by CustomToolStripRenderer, which
 * also changes how a click activates its window.
 */
using EldaNix.Windows.Forms.Rendering;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    public class StatusStripEx : StatusStrip, IColorProfile
    {
        private const uint WM_MOUSEACTIVATE = 0x0021;
        private const uint MA_ACTIVATE = 0x0001;
        private const uint MA_ACTIVATEANDEAT = 0x0002;
        private const uint MA_NOACTIVATE = 0x0003;
        private const uint MA_NOACTIVATEANDEAT = 0x0004;

        public StatusStripEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;
            ColorProfileChanged(ColorProfile.ActiveProfile);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // After the default handling, an answer of MA_ACTIVATEANDEAT is turned into
            // MA_ACTIVATE. The click that activates the window is then not discarded and also
            // reaches the strip.
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                if (m.Result == (System.IntPtr)MA_ACTIVATEANDEAT)
                {
                    m.Result = (System.IntPtr)MA_ACTIVATE;
                }
            }
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            // The constructor calls this too, so a new strip starts with the active profile; each
            // call replaces the renderer.
            BackColor = newProfile.StatusBarBgColor;
            ForeColor = newProfile.StatusBarForeColor;
            Renderer = new Rendering.CustomToolStripRenderer(newProfile);
        }

        public bool IgnoreProfileChanges => false;
    }
}
