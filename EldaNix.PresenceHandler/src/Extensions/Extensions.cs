using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace EldaNix.PresenceHandler.Extensions
{
    public static class Extensions
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        /// <summary>
        /// A single address such as "jane@example.com"; null or empty is not one.
        /// </summary>
        public static bool IsEmail(this string value)
        {
            return !string.IsNullOrEmpty(value) && EmailPattern.IsMatch(value);
        }

        /// <summary>
        /// True when both width and height reach the other size.
        /// </summary>
        public static bool IsBiggerOrEqualTo(this Size size, Size other)
        {
            return size.Width >= other.Width && size.Height >= other.Height;
        }

        /// <summary>
        /// Horizontal resolution of the screen the form is drawn on, in dots per inch.
        /// </summary>
        public static int Dpi(this Form form)
        {
            using (var graphics = form.CreateGraphics())
            {
                return (int)graphics.DpiX;
            }
        }
    }
}
