/*
 * Draws the base ReflectionImage rendering into an off-screen bitmap that is the control's width
 * and half its height, then copies that bitmap to the top-left of the real surface, so only the
 * upper half of the base drawing appears.
 */
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Controls;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    public class ReflectedImageEx : ReflectionImage
    {
        public ReflectedImageEx()
        {
            this.BackgroundImageLayout = ImageLayout.None;
            this.BackColor = Color.White;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap image = new Bitmap(Width, Height / 2);

            using (Graphics g = Graphics.FromImage(image))
            {
                var p = new PaintEventArgs(g, e.ClipRectangle);
                base.OnPaint(p);

                Graphics graphics = e.Graphics;
                graphics.DrawImage(image, new Point(0, 0));
            }

            image.Dispose();
            image = null;
        }
    };
}
