using System;
using System.Resources;
using System.Threading;
using EldaNix.Integration.ICS.OT.Settings;
using EldaNix.Integration.ICS.OT.Ui.Views;

namespace EldaNix.Integration.ICS.OT.Ui.Presenters
{
    /// <summary>
    /// Fills the view from the settings and its texts from Translations.SettingsView, and runs
    /// the view's credential test against the SOAP framework off the UI thread.
    /// </summary>
    public class IcsSettingsPresenter : IIcsSettingsPresenter
    {
        /// <summary>
        /// Written only by Save; the constructor reads the settings once, so later changes to them
        /// are not shown in the view.
        /// </summary>
        private readonly IMutableIcsSettings _settings;

        public IcsSettingsPresenter(IIcsSettingsView view, IMutableIcsSettings settings)
        {
            View = view;
            _settings = settings;

            // The resource base name comes from the type's full name. GetString returns null for a
            // missing key, so a label can end up empty.
            var resources = new ResourceManager(typeof(Translations.SettingsView));
            view.HostnameLabelText = resources.GetString("HostnameLabel.Text");
            view.UseHttpsLabelText = resources.GetString("UseHttpsCheckbox.Text");
            view.AdminLoginGroupTitle = resources.GetString("AdminLoginGroupBox.Text");
            view.AdminUserLabelText = resources.GetString("AdminUserLabel.Text");
            view.AdminPasswordLabelText = resources.GetString("AdminPasswordLabel.Text");
            view.TestCredentialsButtonText = resources.GetString("btnTestCreds.Text");
            view.NotificationPortLabelText = resources.GetString("NotificationPortLabel.Text");
            view.NotificationPublicUrlLabelText = resources.GetString("NotificationPublicUrlLabel.Text");

            view.Hostname = settings.LocatorHostname;
            view.UseHttps = settings.LocatorUseHttps;
            view.UseHttpsForNotification = settings.UseHttpsForNotification;
            view.AdminUser = settings.AdminUsername;
            view.AdminPassword = settings.AdminPassword;
            view.NotificationPort = settings.NotificationPort;
            view.NotificationPublicUrl = settings.NotificationPublicUrl;

            // The SOAP call runs on a pool thread to keep the UI responsive. TestCredentials then
            // calls the view from that pool thread.
            view.OnTestIcsCredentials += (sender, creds) => ThreadPool.QueueUserWorkItem(_ => TestCredentials(creds));
        }

        public IIcsSettingsView View { get; }

        /// <summary>
        /// Copies every field back as entered; nothing is checked here.
        /// </summary>
        public void Save()
        {
            _settings.LocatorHostname = View.Hostname;
            _settings.LocatorUseHttps = View.UseHttps;
            _settings.UseHttpsForNotification = View.UseHttpsForNotification;
            _settings.AdminUsername = View.AdminUser;
            _settings.AdminPassword = View.AdminPassword;
            _settings.NotificationPort = View.NotificationPort;
            _settings.NotificationPublicUrl = View.NotificationPublicUrl;
        }

        private void TestCredentials(IcsSettingsView.IcsCredentials creds)
        {
            string message;
            bool success;
            try
            {
                // Any exception, including one from building the framework, becomes a failed
                // result, so the view always gets an answer.
                var framework = new Api.Framework.IcsFramework(new IcsApiFramework.IcsApiFrameworkService(), _settings);
                success = framework.TestCredentials(creds.LocatorUrl, creds.ApiVersion, creds.UserName, creds.Password, out message);
            }
            catch (Exception e)
            {
                message = e.Message;
                success = false;
            }
            // The second argument is true on failure.
            View.ApplyTestResults(message, !success);
        }
    }
}
