/*
 * A Panel with resize redraw and double buffering turned on, whose support for a transparent back
 * color can be switched at run time.
 */
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.ContainerControl |
                     ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;
        }

        public bool SupportsTransparency
        {
            get
            {
                return GetStyle(ControlStyles.SupportsTransparentBackColor);
            }
            set
            {
                // WinForms rejects a transparent BackColor unless this style is on.
                SetStyle(ControlStyles.SupportsTransparentBackColor, value);
            }
        }
    }
}
