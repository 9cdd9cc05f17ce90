using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Dialogs
{
    /// <summary>
    /// Small borderless window with one line of information, shown at its Location. With AutoClose
    /// it closes as soon as it loses focus; a click on it always closes it.
    /// </summary>
    public class PopupDialog : Form
    {
        private readonly Label _label;

        public PopupDialog()
        {
            // UseMnemonic is off, so an "&" in the text shows as written.
            _label = new Label { AutoSize = true, Location = new Point(8, 6), Name = "labelInformation", UseMnemonic = false };
            // The label covers part of the form and takes its own clicks, so it closes the popup
            // too.
            _label.Click += (sender, args) => Close();
            Controls.Add(_label);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // The right and bottom padding match the label's offset of 8 and 6, so the auto-sized
            // window has even margins.
            Padding = new Padding(0, 0, 8, 6);
            var profile = ColorProfile.ActiveProfile;
            BackColor = profile.ContactCardItemBackColor;
            ForeColor = profile.ContactCardItemForeColor;
            // Keeps the form's font when the profile has none.
            Font = profile.DefaultFont ?? Font;
        }

        public string PopupInformation
        {
            get => _label.Text;
            set => _label.Text = value;
        }

        public bool ShowBorder { get; set; }

        public bool AutoClose { get; set; }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (AutoClose) Close();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!ShowBorder) return;
            using (var pen = new Pen(ForeColor))
            {
                // The sizes are one less because DrawRectangle covers width + 1 by height + 1
                // pixels. Without that, the right and bottom edges would fall outside.
                e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }
}
