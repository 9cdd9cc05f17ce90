using System;
using System.Drawing;
using System.Windows.Forms;

namespace EldaNix.Branevo.Operator.Dialogs
{
    /// <summary>
    /// Shown for an unhandled exception: the error, its details to copy, and a Close button.
    /// </summary>
    public class ApplicationCrashReport : Form
    {
        public ApplicationCrashReport(MainForm owner, Exception exception)
        {
            Text = "4059EE - Application error";
            Size = new Size(640, 420);
            // The owner may be missing or already disposed when the crash is reported. The dialog
            // is then centred on the screen.
            StartPosition = owner != null && !owner.IsDisposed ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            TopMost = true;
            // A null exception gives a generic message and empty details.
            var message = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(8), Text = exception?.Message ?? "Unknown error" };
            var details = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Text = exception?.ToString() ?? string.Empty };
            var copy = new Button { Text = "Copy", AutoSize = true };
            // Copies the message instead when the details are empty.
            copy.Click += (s, e) => Clipboard.SetText(details.Text.Length > 0 ? details.Text : message.Text);
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            // With right-to-left flow, Close is added first and sits at the right edge.
            buttons.Controls.Add(close);
            buttons.Controls.Add(copy);
            // Docking runs from the last control added: the buttons take the bottom, the message
            // the top, and the details fill the rest.
            Controls.Add(details);
            Controls.Add(message);
            Controls.Add(buttons);
            AcceptButton = close;
        }
    }
}
