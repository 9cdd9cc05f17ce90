using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace EldaNix.Windows.Forms
{
    /// <summary>
    /// Holds only static helpers; the class is abstract so it is never instantiated.
    /// </summary>
    public abstract class ImageReflector
    {
        //! Reflects the specified Image downwards for the specified
        //!    target background color, the target background color 
        //!    is the overwrite color at 50% so it needs to be the 
        //!    same color as the container your using this on
        //!    NOTE: mirroropacity accepts only values between 0
        //!      and 100
        public static Image GenerateReflection(Image image, Color targetBackground, float mirrorOpacity)
        {
            // A null image yields null instead of a canvas.
            if (image == null)
                return null;

            // The canvas is twice the source height so the mirrored copy fits below the original,
            // e.g. 100x40 gives 100x80.
            var erg = new Bitmap(image.Width, image.Height * 2);
            var g = Graphics.FromImage(erg);
            // Set rendering so it is smooth
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Fill the canvas with the target color
            g.Clear(targetBackground);
            // Create a new matrix with transparency level
            var transp = new ColorMatrix();
            // Create a new ImageAttributes object for the reflection
            // effect
            var imgAttrMirror = new ImageAttributes();
            // The matrix 3 3 element lets you control the 
            // transparency of the image being drawn.
            transp.Matrix33 = mirrorOpacity / 100;
            // Let the color matrix info dictate where the color changes
            imgAttrMirror.SetColorMatrix(transp);

            // Store the canvas
            var gState = g.Save();

            // Make a copy the image you are going to mirror
            g.ScaleTransform(1, -1, MatrixOrder.Prepend);
            // The copy is faded before mirroring, so after the flip its faded half sits farthest
            // from the original.
            var mirrorImage = FadeImageToColor(image, targetBackground, -90);

            // Draw the reflected version of the image using the image attributes
            g.DrawImage(mirrorImage,
                           new Rectangle(0, -(int)(image.Height * 2.25f), image.Width, image.Height),
                           0,
                           0,
                           mirrorImage.Width,
                           mirrorImage.Height,
                           GraphicsUnit.Pixel,
                           imgAttrMirror);
            // restore the canvas back to normal before you mirrored it
            g.Restore(gState);
            // The original is drawn after Restore so it uses the unflipped transform and lands in
            // the top half.
            g.DrawImage(image, 0, 0);
            // Release the object
            g.Dispose();
            // The faded copy is a new bitmap owned here; the caller owns the returned canvas.
            mirrorImage.Dispose();
            return erg;
        }

        // This will just fade the image at the specified angle using LinearGradientBrush.
        public static Image FadeImageToColor(Image image, Color targetBackgroundColor, float angle)
        {
            // The result matches the source size and is owned by the caller.
            var erg = new Bitmap(image.Width, image.Height);
            var g = Graphics.FromImage(erg);
            g.Clear(targetBackgroundColor);
            g.DrawImage(image, 0, 0);
            // The gradient covers only the lower half, starting at Height / 2, so the top half
            // stays unfaded.
            var lgBounds = new Rectangle(0, erg.Height / 2, erg.Width, erg.Height);
            using (var br = new LinearGradientBrush(lgBounds, Color.Transparent, targetBackgroundColor, angle, true))
            {
                g.FillRectangle(br, lgBounds);
            }
            g.Dispose();

            return erg;
        }
    }
}
