using EldaNix.Windows.Forms.Rendering;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    /// <summary>
    /// Context menu drawn with the colours of the active profile, like MenuStripEx.
    /// </summary>
    public class ContextMenuStripEx : ContextMenuStrip, IColorProfile
    {
        public ContextMenuStripEx()
        {
            ColorProfileChanged(ColorProfile.ActiveProfile);
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            RenderMode = ToolStripRenderMode.Professional;
            Renderer = new CustomMenuStripRenderer(newProfile);
        }

        public bool IgnoreProfileChanges => false;
    }
}
