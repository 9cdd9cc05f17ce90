/*
 * Pairs a directory phone entry with an image, both as settable properties.
 */
using System.Drawing;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.UnifiedDirectoryImpl
{
    public class UnifiedDirectoryPhoneInfo
    {
        public UnifiedDirectoryPhone Phone { get; set; }
        public System.Drawing.Image Image { get; set; }
    }
}
