/*
 * Composites images with GDI+. CombineImages draws one image onto another in place, by default at
 * the origin and at its own size. MergeImages builds a new bitmap that places two images side by
 * side, with an optional overlap.
 */
using System.Drawing;

namespace EldaNix.Windows.Forms.Imaging
{
    public abstract class ImageUtilities
    {
        public static Image CombineImages(Image baseImage, Image layeredImage)
        {
            if (baseImage == null || layeredImage == null) return null;
            var rect = new Point(0, 0);
            var size = layeredImage.Size;
            return CombineImages(baseImage, layeredImage, new Rectangle(rect, size));
        }

        public static Image CombineImages(Image baseImage, Image layeredImage, Rectangle rect)
        {
            if (baseImage == null || layeredImage == null) return null;
            using (Graphics graphicsImage = Graphics.FromImage(baseImage))
            {
                graphicsImage.DrawImageUnscaled(layeredImage, rect);
            }
            // The base image itself is drawn on and returned, not copied; a null on either input
            // returns null.
            return baseImage;
        }

        public static Image MergeImages(Image leftImage, Image rightImage, int overlap)
        {
            if (leftImage == null || rightImage == null) return null;
            // An overlap that is negative or wider than the left image becomes 0; e.g. widths 40
            // and 30 with overlap 10 give a 60-pixel-wide bitmap.
            if (overlap > leftImage.Width || overlap < 0) overlap = 0;

            var bitmap = new Bitmap(leftImage.Width + rightImage.Width - overlap, leftImage.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.DrawImage(leftImage,
                    new Rectangle(0, 0, leftImage.Width, leftImage.Height));
                // The right image starts at x = left width minus overlap and is stretched to the
                // left image's height.
                g.DrawImage(rightImage,
                    new Rectangle(leftImage.Width - overlap, 0,
                        rightImage.Width, leftImage.Height));
            }
            return bitmap;
        }
    }
}
