/*
 * A settings control whose properties read and write its designer-built inputs: hostname, HTTPS
 * choice, admin user and password, and notification port and URL. Pressing the test button builds
 * a locator URL from the hostname and HTTPS flag, packs it with the login and port into an
 * IcsCredentials object, and raises OnTestIcsCredentials while a wait cursor shows. The subscriber
 * reports back through ApplyTestResults, which can be called from any thread and restores the
 * cursor. Editing the hostname or admin user box colours that box green or red, depending on
 * whether it holds non-blank text.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace EldaNix.Integration.ICS.OT.Ui.Views
{
    /// <summary>
    /// Form that users will submit ICS UCPaaS connection parameters into for login and connecting
    /// to the Unified Communications system
    /// </summary>
    public partial class IcsSettingsView : UserControl, IIcsSettingsView
    {   
        /// <summary>
        /// Simple argument object that can be assigned to the test credentials event handler
        /// </summary>
        public class IcsCredentials
        {
            public string LocatorUrl { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string ApiVersion { get; set; }
            public int NotificationPort { get; set; }
            public bool NotificationHttps { get; set; }

            /// <summary>
            /// The default instance uses empty strings, notification port 80 and no HTTPS, matching
            /// the port input's designer default.
            /// </summary>
            public IcsCredentials():this(string.Empty,string.Empty,string.Empty,string.Empty,80,false) {}

            /// <summary>
            /// The API version is the second parameter and comes before the user name, unlike the
            /// property order.
            /// </summary>
            public IcsCredentials(string locatorUrl,string apiVersion ,string user, string pwd, int notificationPort, bool notificationHttps)
            { 
                 LocatorUrl = locatorUrl;
                 ApiVersion = apiVersion;
                 UserName = user;
                 Password =  pwd;
                 NotificationPort =notificationPort;
                 NotificationHttps = notificationHttps;
            }
        }

        /// <summary>
        /// Callback for testing the entered ICS admin login
        /// </summary>
        public delegate void CredentialTestHandler(object sender, IcsCredentials creds);
        /// <summary>
        /// Raised only by the test button; with no handler attached, a click just clears the result
        /// label.
        /// </summary>
        public event CredentialTestHandler OnTestIcsCredentials;

        /// <summary>
        /// Constructor
        /// </summary>
        public IcsSettingsView()
        {
            InitializeComponent();
            // Clears the designer placeholder text so the result area starts blank.
            lblTestCredsResult.Text = string.Empty;
        }

        // INPUTS
        public Control This => this;
        public string HostnameLabelText { get { return HostnameLabel.Text; } set { HostnameLabel.Text = value; } }
        public string Hostname { get { return HostnameTextbox.Text; } set { HostnameTextbox.Text = value;} }
        public string UseHttpsLabelText { get { return UseHttpsCheckbox.Text; } set { UseHttpsCheckbox.Text = value; } }
        public bool UseHttps { get { return UseHttpsCheckbox.Checked; } set { UseHttpsCheckbox.Checked = value; } }
        [Obsolete("Currently not supported, need cert handling of some sort to get it running")]
        public bool UseHttpsForNotification { get { return false; } set { UseHttpsForNotifCheckbox.Checked = false; ApplyHttpsFormatting(); } }
        public string AdminLoginGroupTitle { get { return AdminLoginGroupBox.Text; } set { AdminLoginGroupBox.Text = value; } }
        public string AdminUserLabelText { get { return AdminUserLabel.Text; } set { AdminUserLabel.Text = value; } }
        public string AdminUser { get { return AdminUserTextbox.Text; } set { AdminUserTextbox.Text = value; } }
        public string AdminPasswordLabelText { get { return AdminPasswordLabel.Text; } set { AdminPasswordLabel.Text = value; } }
        public string AdminPassword { get { return AdminPasswordTextbox.Text; } set { AdminPasswordTextbox.Text = value; } }
        public string TestCredentialsButtonText { get { return btnTestCreds.Text; } set { btnTestCreds.Text = value; } }
        /// <summary>
        /// Values outside the input's designer range of 1 to 65534 are dropped without error:
        /// setting 0 or 70000 leaves the previous value, 80 by default, in place.
        /// </summary>
        public int NotificationPort { get { return NotificationPortInput.Value; } set { var checkVal = value; if (checkVal >= NotificationPortInput.MinValue && checkVal <= NotificationPortInput.MaxValue) { NotificationPortInput.Value = checkVal; } } }
        public string NotificationPublicUrl { get { return NotificationPublicUrlTextBox.Text; } set { NotificationPublicUrlTextBox.Text = value; ApplyHttpsFormatting();} }
        public string NotificationPublicUrlLabelText { get { return NotificationPublicLabel.Text; } set { NotificationPublicLabel.Text = value; } }
        public string NotificationPortLabelText { get { return NotificationPortLabel.Text; } set { NotificationPortLabel.Text = value; } }

        /// <summary>
        /// Apply encapsulated callback styling, the error state impacts colors, responds to updates
        /// </summary>
        /// <param name="message">Result text to show</param>
        /// <param name="isError">True for error states, false for nominal states</param>
        public void ApplyTestResults(string message, bool isError)
        {
            // Handlers may answer from a worker thread, so the call is marshalled to the UI
            // thread; Invoke blocks until the update has run.
            if (InvokeRequired)
            {
                Invoke(new Action<string,bool>(ApplyTestResults), message,isError);
            }
            else
            {
                // Undoes the wait cursor set in OnTestCredentials, so a test only looks finished
                // once a subscriber calls this method.
                Cursor = Cursors.Default;
                lblTestCredsResult.ForeColor = (isError) ? System.Drawing.Color.MediumVioletRed : System.Drawing.Color.DarkBlue;
                lblTestCredsResult.Text = message;
                lblTestCredsResult.Invalidate();
            }
        }

        /// <summary>
        /// Action to test the entered credentials
        /// </summary>
        private void OnTestCredentials(object sender, EventArgs e)
        {
            // Clears any earlier result and resets the cursor before a new test starts.
            ApplyTestResults(string.Empty,false);
            if (OnTestIcsCredentials != null)
            {
                Cursor = Cursors.WaitCursor;
                // The scheme is https when the Https box is checked and http otherwise, followed
                // by the hostname and the fixed locator path; a blank hostname yields an empty URL
                // rather than one with no host.
                var locatorUrl = (string.IsNullOrEmpty(Hostname)) ? string.Empty : $"http{((UseHttps) ? "s" : string.Empty)}://{Hostname}/api/services/IcsLocator";
                // The API version is fixed at "7.0", and notification HTTPS is always passed as
                // false, whatever the checkboxes show.
                OnTestIcsCredentials(this, new IcsCredentials(locatorUrl, "7.0", AdminUser, AdminPassword, NotificationPort, false));
            }
        }

        /// <summary>
        /// Only TextBoxX controls are judged: whitespace-only text turns the box salmon and any
        /// other text turns it light green; other control types return true unchanged.
        /// </summary>
        bool ValidateControlContent(Control control)
        {
            bool contentOk = true;
            control.SuspendLayout();
            if (control is TextBoxX)
            {
                contentOk = !string.IsNullOrEmpty(control.Text.Trim());
                control.BackColor = (contentOk) ? System.Drawing.Color.LightGreen : System.Drawing.Color.Salmon;
            }
            control.ResumeLayout(true);
            return contentOk;
        }

        /// <summary>
        /// Action to validation of the settings input
        /// </summary>
        private void OnTextContentChanged(object sender, EventArgs e)
        {
            try
            {
                // The sender is the box whose TextChanged fired; the designer wires this handler
                // only to the hostname and admin user boxes.
                ValidateControlContent((Control)sender);
            }
            catch
            {
                // ** IGNORE, MOST LIKELY HAPPENING RESIZING THE CONTROL
            }
        }

        private void ApplyHttpsFormatting()
        {
            NotificationPublicUrlTextBox.Text = (UseHttpsForNotifCheckbox.Checked) ? NotificationPublicUrlTextBox.Text.Replace("http://", "https://") : NotificationPublicUrlTextBox.Text.Replace("https://", "http://");
        }

        /// <summary>
        /// Switches the notification url scheme when the user toggles the https option
        /// </summary>
        private void OnNotificationHttpsCheckedChanged(object sender, EventArgs e)
        {
            // Reacts only to a user click on the focused checkbox; programmatic changes go through
            // the property setters, which call ApplyHttpsFormatting themselves.
            if (UseHttpsForNotifCheckbox.Focused)
            {
                ApplyHttpsFormatting();
            }
        }

        /// <summary>
        /// Handle destroy event from parent container and destroy all the child objects appropriately
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container stays null unless assigned, so it is checked before being
            // disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
