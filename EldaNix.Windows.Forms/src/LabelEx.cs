using System.Drawing;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    /// <summary>
    /// <para>Defines a lightweight windows forms control for displaying a read-only text line.</para>
    /// <para>
    /// The user can not edit the content of the string. Methods and properties are provided to access
    /// the string in the control and also to modify the look of the control.
    /// </para>
    /// </summary>
    public class LabelEx : Label
    {
        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The brush follows ForeColor on every paint, so color changes need no cached state.
            using (var brFor = new SolidBrush(ForeColor))
            {
                // GenericTypographic drops the default padding, so text starts flush with the
                // client area.
                var sf = new StringFormat(StringFormat.GenericTypographic)
                {
                    // we want ellipsis for trimmed text
                    Trimming = StringTrimming.EllipsisCharacter,
                    // one line of text should not be wrapped
                    FormatFlags = StringFormatFlags.NoWrap
                };

                // Any exception from DrawString is swallowed, so a failed draw leaves the label
                // blank rather than throwing during paint.
                try
                {
                    e.Graphics.DrawString(Text, Font, brFor, ClientRectangle, sf);
                }
                catch { }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelEx"/> class.
        /// </summary>
        public LabelEx()
        {}
}
}
