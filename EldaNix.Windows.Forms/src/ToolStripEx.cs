/*
 * A ToolStrip that takes its colors and renderer from a ColorProfile, first from the active
 * profile at construction and then from each ColorProfileChanged call. It also changes mouse
 * activation, so a click that activates the window is delivered instead of being discarded.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms {
    public class ToolStripEx : ToolStrip, IColorProfile {
        private const uint WM_MOUSEACTIVATE = 0x0021;

        private const uint MA_ACTIVATE = 1;
        private const uint MA_ACTIVATEANDEAT = 2;
        private const uint MA_NOACTIVATE = 3;
        private const uint MA_NOACTIVATEANDEAT = 4;

        public ToolStripEx() {
            ColorProfileChanged(ColorProfile.ActiveProfile);
        }

        protected override void WndProc(ref Message m) {
            try {
                // The base handler runs first so m.Result holds its answer before that answer is
                // inspected.
                base.WndProc(ref m);

                if (m.Msg == WM_MOUSEACTIVATE) {
                    if (m.Result == (IntPtr)MA_ACTIVATEANDEAT) {
                        // Activate-and-eat becomes plain activate, so the activating click still
                        // reaches the strip's items.
                        m.Result = (IntPtr)MA_ACTIVATE;
                    }
                }
            } catch (Exception ex) {
                // Exceptions from message handling are written to trace output and not rethrown.
                Trace.WriteLine(ex);
            }
        }

        public void ColorProfileChanged(ColorProfile newProfile) {
            BackColor = newProfile.ToolStripBgColor;
            ForeColor = newProfile.ToolStripForeColor;
            // A new renderer is built for each profile, since it reads its colors from the profile
            // passed in.
            Renderer = new CustomToolStripRenderer(newProfile);
        }

        #region IColorProfile Members

        /// <summary>
        /// Always false, so profile changes are never skipped for this strip.
        /// </summary>
        public bool IgnoreProfileChanges => false;

        #endregion
    }
}
