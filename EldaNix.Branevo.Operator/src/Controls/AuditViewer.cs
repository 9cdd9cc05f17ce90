using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EldaNix.Branevo.Operator.Controls
{
    /// <summary>Read-only list of the audit log entries.</summary>
    public class AuditViewer : Form
    {
        /// <summary>
        /// The messages are copied into the list box once; later changes to the list are not shown,
        /// and a null list throws.
        /// </summary>
        public AuditViewer(List<string> messages)
        {
            Text = "Audit";
            Size = new Size(700, 450);
            StartPosition = FormStartPosition.CenterParent;
            var box = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
            box.Items.AddRange(messages.ToArray());
            var close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(box);
            Controls.Add(close);
            // Esc closes the form through the Close button.
            CancelButton = close;
        }
    }
}
