/*
 * Panel that paints double-buffered and, when no built-in border style is set, draws its own
 * border in a chosen color and width.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EldaNix.Operator.ContactCard.Controls
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class ContactCardPanel : Panel
    {
        public ContactCardPanel()
        {
            // double buffered without pain
            SetStyle(
              ControlStyles.UserPaint |
              ControlStyles.ResizeRedraw |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer, true
              );
            // declare accessiblity
            AccessibleDescription = "ContactCardPanel";
            AccessibleName = "ContactCardPanel";
            AccessibleRole = AccessibleRole.Pane;
            // default font
            Font = SystemFonts.MessageBoxFont;
        }

        public Color BorderColor { get; set; }

        /// <summary>
        /// Defaults to zero, so no custom border is painted until a positive width is set.
        /// </summary>
        public int BorderWidth { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Skipped while a built-in BorderStyle is active, so the two borders never overlap.
            if (BorderStyle == BorderStyle.None && BorderWidth > 0)
            {
                // Subtracting one keeps the right and bottom edges inside the client area; a 100
                // by 50 panel gets a rectangle reaching 99 and 49.
                e.Graphics.DrawRectangle(
                    new Pen(BorderColor, BorderWidth), 0, 0, ClientSize.Width - 1, ClientSize.Height - 1
                    );
            }
        }
    }
}
