using System;
using System.Drawing;
using DevComponents.DotNetBar.Controls;

namespace EldaNix.Windows.Forms
{
    /// <summary>
    /// Image box that shows a base image with an overlay image of OverlaySize in one corner. The
    /// overlay hangs HangMargin pixels past the base image, so the merged image is that much
    /// wider and higher.
    /// </summary>
    public class CombinedImage : ReflectionImage
    {
        public Size OverlaySize { get; set; } = new Size(32, 32);

        public int HangMargin { get; set; }

        /// <summary>
        /// The image built by the last Combine, which is also the one shown.
        /// </summary>
        public Image MergedImage { get; set; }

        public void Combine(Image image, Image overlayImage, CombinedImageStyle style)
        {
            // With only one of the two images there is nothing to merge, so that image is shown.
            if (image == null || overlayImage == null)
            {
                Image = MergedImage = image ?? overlayImage;
                return;
            }

            int hang = Math.Max(0, HangMargin);
            bool left = style == CombinedImageStyle.OverlayTopLeft || style == CombinedImageStyle.OverlayBottomLeft;
            bool top = style == CombinedImageStyle.OverlayTopLeft || style == CombinedImageStyle.OverlayTopRight;
            var merged = new Bitmap(image.Width + hang, image.Height + hang);
            using (Graphics g = Graphics.FromImage(merged))
            {
                // The base image moves away from the overlay's corner by the hang margin.
                g.DrawImage(image, left ? hang : 0, top ? hang : 0, image.Width, image.Height);
                g.DrawImage(overlayImage, left ? 0 : merged.Width - OverlaySize.Width,
                    top ? 0 : merged.Height - OverlaySize.Height, OverlaySize.Width, OverlaySize.Height);
            }
            Image = MergedImage = merged;
        }
    }
}
