/*
 * Paints tool strips using a ColorProfile as the color table and turns rounded edges off by
 * default. With rounded edges off, the border is a single line across the top edge and nothing
 * else; if RoundedEdges is later set to true, no border is drawn at all.
 */
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms;

namespace EldaNix.Windows.Forms.Rendering {
    public class CustomToolStripRenderer : ToolStripProfessionalRenderer {
        private readonly ColorProfile _colorProfile;

        public CustomToolStripRenderer(ColorProfile colorProfile) : base(colorProfile) {
            _colorProfile = colorProfile;
            RoundedEdges = false;
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e) {
            using (Pen p = new Pen(_colorProfile.ToolStripBorder)) {
                Rectangle bounds = new Rectangle(Point.Empty, e.ToolStrip.Size);
                if (RoundedEdges == false) {
                    // The line runs from x = Left to x = Right at y = 0, so the sides and bottom
                    // get no border.
                    e.Graphics.DrawLine(p, bounds.Left, 0, bounds.Right, 0);
                }
            }
        }
    }
}
