/*
 * Wraps a Bitmap's icon handle as an Icon; other image types fail the cast.
 */
using System.Drawing;

namespace EldaNix.Windows.Forms.Imaging
{
    public abstract class IconConverter
    {
        public static Icon ImageToIcon(Image theImage)
        {
            return Icon.FromHandle(((Bitmap) theImage).GetHicon());
        }
    }
}
