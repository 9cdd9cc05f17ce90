using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.SystemLicense;

namespace EldaNix.Branevo.Operator.Dialogs
{
    /// <summary>
    /// Shows the active licence. "Configure" closes it with DialogResult.Abort, which asks the
    /// caller to enter another licence.
    /// </summary>
    public class LicenseInformationDlg : Form
    {
        public LicenseInformationDlg(License license)
        {
            Text = "License";
            Size = new Size(480, 360);
            StartPosition = FormStartPosition.CenterParent;
            var info = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            // A null licence shows only a notice. Otherwise a missing customer leaves those lines
            // blank after the label, but Features and Plugins are enumerated without a null check.
            if (license == null)
                info.Text = "No license";
            else
                info.Lines = new[]
                {
                    "Customer: " + license.Customer?.Name,
                    "Customer id: " + license.Customer?.ID,
                    "Demo: " + license.IsDemo,
                    "Expires: " + license.ExpirationDate,
                    "State: " + license.State(),
                    "Features: " + string.Join(", ", license.Features.Select(f => f.Name)),
                    "Plugins: " + string.Join(", ", license.Plugins.Select(p => p.Name))
                };
            var configure = new Button { Text = "Configure...", DialogResult = DialogResult.Abort, AutoSize = true };
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(close);
            buttons.Controls.Add(configure);
            Controls.Add(info);
            Controls.Add(buttons);
            // Esc acts as Close, so it returns OK, not Cancel or Abort.
            CancelButton = close;
        }
    }
}
