using System.Windows.Forms;

namespace EldaNix.Branevo.Operator.Dialogs
{
    public enum MessageDialogButtons { Abort, YesNo }

    public enum MessageDialogDefaultButton { Button1, Button2 }

    public enum MessageDialogImage { Exclamation, Question }

    /// <summary>
    /// A message box that can close itself: after the timeout it returns the default button's
    /// result.
    /// </summary>
    public static class MessageDialog
    {
        /// <summary>
        /// A timeout of zero or less means the dialog never closes by itself. Closing it from the
        /// title bar also returns the default button's result.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageDialogButtons buttons, MessageDialogDefaultButton defaultButton,
            MessageDialogImage image, bool topMost, int timeoutMilliseconds)
        {
            var results = buttons == MessageDialogButtons.YesNo ? new[] { DialogResult.Yes, DialogResult.No } : new[] { DialogResult.Abort };
            // Button2 counts only when there are two buttons. YesNo with Button2 gives No; Abort
            // with Button2 gives Abort.
            var fallback = results[defaultButton == MessageDialogDefaultButton.Button2 && results.Length > 1 ? 1 : 0];
            using (var form = new Form { Text = caption, TopMost = topMost, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
                StartPosition = FormStartPosition.CenterScreen, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, ShowInTaskbar = false })
            using (var timer = new Timer { Interval = timeoutMilliseconds > 0 ? timeoutMilliseconds : 1 })
            {
                var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(10) };
                var icon = new PictureBox { Image = (image == MessageDialogImage.Question ? System.Drawing.SystemIcons.Question : System.Drawing.SystemIcons.Exclamation).ToBitmap(), Size = new System.Drawing.Size(32, 32) };
                layout.Controls.Add(icon);
                layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new System.Drawing.Size(400, 0) });
                var row = new FlowLayoutPanel { AutoSize = true };
                foreach (var result in results)
                {
                    var button = new Button { Text = result.ToString(), DialogResult = result };
                    row.Controls.Add(button);
                    if (result == fallback)
                        form.AcceptButton = button;
                }
                layout.Controls.Add(row);
                form.Controls.Add(layout);
                // Preset so that any close which sets no result of its own ends with the default.
                form.DialogResult = fallback;
                // The timer is stopped first so it cannot tick again while the form is closing.
                timer.Tick += (s, e) => { timer.Stop(); form.DialogResult = fallback; form.Close(); };
                if (timeoutMilliseconds > 0)
                    timer.Start();
                var answer = form.ShowDialog();
                // The form has no Cancel button, so Cancel can only come from closing the window,
                // and it becomes the default result.
                return answer == DialogResult.Cancel ? fallback : answer;
            }
        }
    }
}
