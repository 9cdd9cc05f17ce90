using System.Windows.Forms;

namespace EldaNix.Integration.ICS.OT.Ui.Views
{
    /// <summary>
    /// The OT settings page as its presenter sees it.
    /// </summary>
    public interface IIcsSettingsView
    {
        Control This { get; }

        string HostnameLabelText { get; set; }
        string UseHttpsLabelText { get; set; }
        string AdminLoginGroupTitle { get; set; }
        string AdminUserLabelText { get; set; }
        string AdminPasswordLabelText { get; set; }
        string TestCredentialsButtonText { get; set; }
        string NotificationPortLabelText { get; set; }
        string NotificationPublicUrlLabelText { get; set; }

        string Hostname { get; set; }
        bool UseHttps { get; set; }
        bool UseHttpsForNotification { get; set; }
        string AdminUser { get; set; }
        string AdminPassword { get; set; }
        int NotificationPort { get; set; }
        string NotificationPublicUrl { get; set; }

        /// <summary>
        /// Shows the outcome of a credential test; may be called from any thread.
        /// </summary>
        void ApplyTestResults(string message, bool isError);

        event IcsSettingsView.CredentialTestHandler OnTestIcsCredentials;
    }
}
