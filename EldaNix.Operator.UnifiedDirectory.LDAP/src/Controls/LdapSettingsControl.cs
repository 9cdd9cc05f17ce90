/*
 * Edits LDAP connection settings: server, credentials, encryption, authentication, size and time
 * limits, base DN, and a grid of per-search-type flags and filters. Assigning Settings stores the
 * object and works on its Clone(); a thread-pool thread then fills the form through Invoke and
 * asks an LdapHelper to bind. The helper's events return vendor info, errors, certificate messages
 * and the schema to the UI thread. User edits go straight into the working settings and raise
 * HasChanges, while handlers check Focused so programmatic loads don't count as edits. Import and
 * export move the settings through XML files.
 */
namespace EldaNix.Operator.UnifiedDirectory.LDAP.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.DirectoryServices.Protocols;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using EldaNix.Operator.Interfaces.Enums;
    using EldaNix.Operator.UnifiedDirectory.LDAP.Dialogs;
    using EldaNix.Windows.Forms.Dialogs;
    using EldaNix.Windows.Forms.Rendering;

    /// <summary>
    /// Controls are filled from a settings object on a background thread and then edited in place.
    /// Every cross-thread UI update goes through InvokeRequired/Invoke.
    /// </summary>
    public class LdapSettingsControl : EldaNix.Operator.Interfaces.Controls.SettingsControl
    {
        /// <summary>
        /// Default file name offered by both the import and export file dialogs.
        /// </summary>
        private const string LmapFilename = "4059EE Ldap Settings.lmap";

        /// <summary>
        /// Filter string shared by the open and save dialogs; FilterIndex 1 selects its single
        /// entry.
        /// </summary>
        private const string LmapFilter = "4059EE ldap settings files(*.lmap)|*lmap";

        private const int ActionMappings = 0;
        private const int ActionSetupDn = 1;
        private const int ActionImport = 2;
        private const int ActionExport = 3;
        private const int ActionFetchBase = 4;

        /// <summary>
        /// Acts as a busy flag for fetching the base. It is set when a bind completes or the fetch
        /// button is pressed, and cleared by the schema, info and error callbacks. While it is
        /// true, further fetch clicks are ignored.
        /// </summary>
        private bool tryFetchBaseOnSettingsSet;
        /// <summary>
        /// Holds the object last passed to the Settings setter; the form edits `settings`, which
        /// starts as its Clone().
        /// </summary>
        private LdapSettings defaultSettings;

        /// <summary>
        /// Working settings that every edit handler, dialog and import writes into, and that the
        /// Settings getter and export return.
        /// </summary>
        private LdapSettings settings;
        /// <summary>
        /// Object classes delivered by the schema callback. The mappings dialog is only shown, and
        /// its button only enabled, when this holds at least one entry.
        /// </summary>
        private Dictionary<string, LdapObjectClass> ldapObjectClasses;
        private LdapHelper ldapHelper;
        private ComponentResourceManager settingsResources;
        private ComponentResourceManager contactCardResources;

        /// <summary>
        /// Maps each SearchFilter except None to its localized display text. RefreshSearchables
        /// reads it to fill the grid's Filter combo items, and the cell-edit handler
        /// reverse-looks-up the chosen text to get the enum back.
        /// </summary>
        private readonly Dictionary<SearchFilter, string> searchFilterText;

        /// <summary>
        /// Recorded by the ReadOnly setter. Later enable decisions for the fetch, user, password
        /// and mappings controls also test it.
        /// </summary>
        private bool readOnly;

        /// <summary>
        /// Must be set before the grid is filled, because GetLocalizedSearchTypeText calls
        /// GetString on it without a null check.
        /// </summary>
        public ComponentResourceManager ContactCardResources { set => contactCardResources = value; }

        public ComponentResourceManager SettingsResources
        {
            set
            {
                // The filter texts are rebuilt first so they use the new resources; then the
                // labels, watermarks and grid headers are relocalized.
                settingsResources = value;
                InitializeSearchablesFilterText();
                SetFormControlProperty();
            }
        }

        /// <summary>
        /// InitializeComponent must run first, since the combo box filling, color profile and extra
        /// event wiring all touch the controls it creates.
        /// </summary>
        public LdapSettingsControl()
        {
            InitializeComponent();

            settings = new LdapSettings();
            defaultSettings = new LdapSettings();
            ldapObjectClasses = new Dictionary<string, LdapObjectClass>();

            searchFilterText = new Dictionary<SearchFilter, string>();

            PopulateComboBoxes();
            ApplyColorProfile();

            PostInitComponent();
        }

        /// <summary>
        /// Hooks TextChanged on both numeric boxes in addition to the ValueChanged wiring in
        /// InitializeComponent. The same handler runs on either event and each run just writes the
        /// current Value into settings again.
        /// </summary>
        private void PostInitComponent() { numericSizeLimit.TextChanged += OnNumericSizeLimitValueChanged; numericTimeLimit.TextChanged += OnNumericTimeLimitValueChanged; }

        /// <summary>
        /// Switches both combo boxes to custom back colors, then applies the active profile to the
        /// whole control tree. The base DN box is then given the profile's text box colors
        /// explicitly.
        /// </summary>
        private void ApplyColorProfile()
        {
            cboAuthTypes.UseCustomBackColor = true;
            cboEncryptionTypes.UseCustomBackColor = true;
            var profile = ColorProfile.ActiveProfile;
            ColorProfile.ApplyProfile(this, ref profile);
            textBoxBaseDn.BackColor = profile.TextBoxBackGround;
            textBoxBaseDn.ForeColor = profile.TextBoxForeGround;
        }

        /// <summary>
        /// Setting true walks every nested control and locks it. Setting false only records the
        /// flag and leaves controls as they are.
        /// </summary>
        public override bool ReadOnly
        {
            set
            {
                readOnly = value;
                if (!readOnly)
                    return;
                SetReadOnly(this);
            }
        }

        /// <summary>
        /// Recurses depth-first through all child controls. Check boxes stop toggling, text boxes
        /// become read-only, and the listed numeric, button, combo and picture types are disabled.
        /// Other types are left alone but their children are still visited.
        /// </summary>
        private void SetReadOnly(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is CheckBox checkBox)
                    checkBox.AutoCheck = false;
                else if (control is DevComponents.DotNetBar.Controls.CheckBoxX checkBoxX)
                    checkBoxX.AutoCheck = false;
                else if (control is EldaNix.Windows.Forms.TextBoxEx textBoxEx)
                    textBoxEx.ReadOnly = true;
                else if (control is TextBox textBox)
                    textBox.ReadOnly = true;
                else if (control is DevComponents.Editors.IntegerInput
                         || control is NumericUpDown
                         || control is DevComponents.DotNetBar.ButtonX
                         || control is Button
                         || control is DevComponents.DotNetBar.Controls.ComboBoxEx
                         || control is PictureBox)
                    control.Enabled = false;

                SetReadOnly(control);
            }
        }

        /// <summary>
        /// Rebuilds searchFilterText from every name of the SearchFilter enum except None. If two
        /// names parse to the same value, the second Add throws and the empty catch skips it, so
        /// each value keeps only its first text.
        /// </summary>
        private void InitializeSearchablesFilterText()
        {
            searchFilterText.Clear();
            var names = Enum.GetNames(typeof(SearchFilter));
            foreach (var name in names)
            {
                if (name.Equals("None", StringComparison.CurrentCultureIgnoreCase))
                    continue;
                try
                {
                    var e = (SearchFilter)Enum.Parse(typeof(SearchFilter), name);
                    searchFilterText.Add(e, GetLocalizedSearchFilterText(e));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Without resources this does nothing, and the designer's English texts stay. The grid
        /// headers are addressed by column index 0–4, which matches the AddRange order in
        /// InitializeComponent.
        /// </summary>
        private void SetFormControlProperty()
        {
            if (settingsResources == null)
                return;
            Text = settingsResources.GetString("SettingsDialog.Text");
            // Buttons
            buttonFetchBase.Text = settingsResources.GetString("ButtonFetchBase.Text");
            buttonAttributeMappings.Text = settingsResources.GetString("ButtonMappings.Text");
            buttonDefineBaseDn.Text = settingsResources.GetString("ButtonDefineBaseDn.Text");
            buttonImport.Text = settingsResources.GetString("ButtonImport.Text");
            buttonExport.Text = settingsResources.GetString("ButtonExport.Text");
            // Connection labels
            lblLdapServer.Text = settingsResources.GetString("HostLabel.Text");
            txtLdapServer.WatermarkText = settingsResources.GetString("HostText.Watermark");
            lblSizeLimit.Text = settingsResources.GetString("SizeLimitLabel.Text");
            lblTimelimit.Text = settingsResources.GetString("TimeLimitLabel.Text");
            lblUsername.Text = settingsResources.GetString("UsernameLabel.Text");
            lblPassword.Text = settingsResources.GetString("PasswordLabel.Text");
            txtLdapServer.WatermarkText = settingsResources.GetString("HostText.Watermark");
            txtUser.WatermarkText = settingsResources.GetString("UsernameText.Watermark");
            txtPassword.WatermarkText = settingsResources.GetString("PasswordText.Watermark");
            // Attributes grid headers
            ldapSearchableGrid.Columns[0].HeaderText = settingsResources.GetString("SearchType");
            ldapSearchableGrid.Columns[1].HeaderText = settingsResources.GetString("IsSearchable");
            ldapSearchableGrid.Columns[2].HeaderText = settingsResources.GetString("IsSelectable");
            ldapSearchableGrid.Columns[3].HeaderText = settingsResources.GetString("Approximate");
            ldapSearchableGrid.Columns[4].HeaderText = settingsResources.GetString("SearchFilter");
        }

        private void PopulateComboBoxes()
        {
            PopulateAuthTypesComboBox();
            PopulateEncryptionTypesComboBox();
        }

        /// <summary>
        /// The item order here fixes the indexes that SetupEncryptionTypesComboBox selects: None 0,
        /// Ldaps 1, Tls 2.
        /// </summary>
        private void PopulateEncryptionTypesComboBox()
        {
            cboEncryptionTypes.Items.AddRange(
                new object[]
                    {
                        LdapSettings.LdapEncryption.None,
                        LdapSettings.LdapEncryption.Ldaps,
                        LdapSettings.LdapEncryption.Tls
                    });
        }

        /// <summary>
        /// Only these two authentication types can be chosen: Anonymous at index 0 and Basic at
        /// index 1.
        /// </summary>
        private void PopulateAuthTypesComboBox()
        {
            cboAuthTypes.Items.AddRange(new object[] { AuthType.Anonymous, AuthType.Basic });
        }

        public ImageList ItemImages { get; set; }

        /// <summary>
        /// The getter returns the working copy, so callers read back every edit made in the form.
        /// </summary>
        public LdapSettings Settings
        {
            get => settings;

            set
            {
                // The server info label is cleared and then, on a pool thread, the form is filled
                // and a bind is started. The caller's UI culture is passed along so localized
                // lookups on that thread match.
                defaultSettings = value;
                settings = defaultSettings.Clone();
                lblServerInfo.Text = string.Empty;
                ThreadPool.QueueUserWorkItem(SetupLdapHelper, Thread.CurrentThread.CurrentUICulture);
            }
        }

        public LdapUserSettings UserSettings { get; set; }

        /// <summary>
        /// Runs on a thread-pool thread. It adopts the caller's UI culture and fills the form;
        /// SetServerForm marshals to the UI thread itself. It then starts the helper's bind.
        /// </summary>
        void SetupLdapHelper(object culture)
        {
            var thread = Thread.CurrentThread;

            var cultureInfo = (CultureInfo)culture;

            thread.CurrentUICulture = cultureInfo;
            SetServerForm();

            FetchLdapSettingsAsync();
        }

        /// <summary>Fetches the settings from server async</summary>
        private void FetchLdapSettingsAsync()
        {
            if (ldapHelper == null)
            {
                ldapHelper = new LdapHelper(settings, UserSettings);
                ldapHelper.OnLdapFetchSchemaComplete += OnFetchLdapSchemaComplete;
                ldapHelper.OnLdapException += OnLdapException;
                ldapHelper.OnLdapInvalidCert += OnLdapInvalidCert;
                ldapHelper.OnLdapVendorInfo += OnLdapVendorInfo;

                ldapHelper.OnBoundToServer += OnBoundToServer;
            }
            else
            {
                ldapHelper.Settings = settings;
            }

            ldapHelper.BindToServerAsync(false);
        }

        /// <summary>
        /// Marks a fetch as in progress and asks for the base once binding has completed. The flag
        /// is cleared again by the schema, info or error callback.
        /// </summary>
        void OnBoundToServer(object sender, EventArgs e)
        {
            tryFetchBaseOnSettingsSet = true;
            ldapHelper.FetchLdapBase(false);
        }

        /// <summary>
        /// The server's own detail is appended when the exception carries a directory response. For
        /// example, message "X" with ErrorMessage "Y" and result code NoSuchObject gives "X Y
        /// (NoSuchObject)".
        /// </summary>
        private void OnLdapException(object sender, Exception e)
        {
            var msg = e.Message;
            if (e is DirectoryOperationException ex)
            {
                var dirResp = ex.Response;
                if (dirResp != null)
                {
                    msg += $" {dirResp.ErrorMessage} ({dirResp.ResultCode})";
                }
            }

            ReportError(msg);
        }

        /// <summary>
        /// Writes "&lt;ServerInfo label&gt; &lt;vendor text&gt;" to the info label, using "n/a"
        /// when the vendor info's ToString() is null or empty.
        /// </summary>
        private void OnLdapVendorInfo(object o, LdapHelper.LdapVendorInfo vendorInfo)
        {
            var label = settingsResources.GetString("ServerInfo.Text");
            var info = vendorInfo.ToString();
            ReportInfo($"{label} {(string.IsNullOrEmpty(info) ? "n/a" : info)}");
        }

        private void OnLdapInvalidCert(object o, string s) { ReportError(s); }

        private void OnFetchLdapSchemaComplete(object o, Dictionary<string, LdapObjectClass> dictionary) { FhOnFetchLdapSchemaComplete(dictionary); }

        /// <summary>
        /// Re-invokes itself on the UI thread when called from the helper's thread. It then
        /// restores the cursor, ends the busy state and stores the schema. Mappings becomes
        /// available only with at least one object class and not read-only.
        /// </summary>
        private void FhOnFetchLdapSchemaComplete(Dictionary<string, LdapObjectClass> dictionary)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Dictionary<string, LdapObjectClass>>(FhOnFetchLdapSchemaComplete), dictionary);
                return;
            }

            Cursor = Cursors.Default;
            tryFetchBaseOnSettingsSet = false;
            ldapObjectClasses = dictionary;
            buttonAttributeMappings.Enabled = (ldapObjectClasses.Count > 0) && (!readOnly);
        }

        /// <summary>
        /// Copies `settings` into the controls on the UI thread. Any exception is traced rather
        /// than thrown, which matters because this is first reached from a thread-pool thread. The
        /// controls are set while unfocused, so their change handlers don't write back or raise
        /// HasChanges.
        /// </summary>
        private void SetServerForm()
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new Action(SetServerForm));
                    return;
                }

                txtLdapServer.Text = settings.LdapServer;
                textBoxBaseDn.Text = settings.LdapBaseDn;
                txtUser.Text = settings.Credentials.UserName;
                txtPassword.Text = settings.Credentials.Password;

                SetupEncryptionTypesComboBox();
                SetupAuthComboBox();

                // Values outside the box's range fall back to zero. For example, SizeLimit 5000
                // against the designer maximum of 1000 shows 0.
                if (settings.SizeLimit >= numericSizeLimit.Minimum && settings.SizeLimit <= numericSizeLimit.Maximum)
                    numericSizeLimit.Value = settings.SizeLimit;
                else numericSizeLimit.Value = decimal.Zero;

                // The time limit is shown in whole seconds. 12.7 s shows 12, and 45 s exceeds the
                // maximum of 30 and shows 0.
                if (settings.TimeLimit.TotalSeconds >= (int)numericTimeLimit.Minimum && settings.TimeLimit.TotalSeconds <= (int)numericTimeLimit.Maximum)
                    numericTimeLimit.Value = (decimal)(int)settings.TimeLimit.TotalSeconds;
                else numericTimeLimit.Value = decimal.Zero;

                // Fetching requires a server name, and the credential fields need a non-anonymous
                // auth type. Both also require the control not to be read-only.
                buttonFetchBase.Enabled = (!string.IsNullOrEmpty(settings.LdapServer)) && (!readOnly);
                txtUser.Enabled = txtPassword.Enabled = (settings.AuthenticationType != AuthType.Anonymous) && (!readOnly); // Basic auth only
                RefreshSearchables();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// First rebuilds the Filter column's combo items from searchFilterText, so every text
        /// later written into column 4 is a valid item. Then one row is created per non-system
        /// searchable, tagged with that object, and the rows are sorted by type text. The Tag
        /// travels with its row, so sorting doesn't break the link.
        /// </summary>
        private void RefreshSearchables()
        {
            var cbc = Filter.Items;
            cbc.Clear();
            foreach (var kvp in searchFilterText) cbc.Add(GetLocalizedSearchFilterText(kvp.Key));

            // Now update the grid
            ldapSearchableGrid.Rows.Clear();
            // No searchables leaves the grid empty, although the filter item list was still
            // rebuilt above.
            if (settings.Searchables == null || settings.Searchables.Count <= 0) return;

            // We don't add the system search types
            var tmpSearchables = settings.Searchables.Where(s => !Searchable.IsSystemSearchType(s.SearchType)).ToList();
            var maxAttributes = tmpSearchables.Count;
            ldapSearchableGrid.RowCount = maxAttributes;
            var i = 0;
            foreach (var searchable in tmpSearchables)
            {
                ldapSearchableGrid[0, i].Value = GetLocalizedSearchTypeText(searchable.SearchType);
                ldapSearchableGrid[1, i].Value = searchable.IsSearchable;
                // Selectable is displayed as checked only when the entry is also searchable,
                // whatever its stored IsSelectable value.
                ldapSearchableGrid[2, i].Value = searchable.IsSelectable && searchable.IsSearchable;
                ldapSearchableGrid[3, i].Value = searchable.IsApproximate;
                ldapSearchableGrid[4, i].Value = GetLocalizedSearchFilterText(searchable.Filter);
                // Can't choose approximate with a phone number
                ldapSearchableGrid[3, i].ReadOnly = Searchable.IsPhone(searchable.SearchType);
                // Selectable only when searchable
                ldapSearchableGrid[2, i].ReadOnly = !searchable.IsSearchable;
                // Reference search type
                ldapSearchableGrid.Rows[i].Tag = searchable;
                i++;
            }

            ldapSearchableGrid.Sort(ldapSearchableGrid.Columns[0], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Looks up "WellKnownSearchType.&lt;name&gt;" in the contact card resources and falls back
        /// to the enum name when the string is missing or empty.
        /// </summary>
        private string GetLocalizedSearchTypeText(WellKnownSearchType wellKnownSearchType)
        {
            string s = contactCardResources.GetString("WellKnownSearchType." + wellKnownSearchType);
            if (!string.IsNullOrEmpty(s))
            {
                return s;
            }
            return wellKnownSearchType.ToString();
        }

        /// <summary>
        /// None is displayed as Approximate, and that text is in the combo item list, so such rows
        /// never show an invalid choice. With no settings resources the enum name is returned; for
        /// example, None becomes "Approximate".
        /// </summary>
        private string GetLocalizedSearchFilterText(SearchFilter searchFilter)
        {
            if (searchFilter == SearchFilter.None)
                searchFilter = SearchFilter.Approximate;
            string filter = settingsResources?.GetString($"SearchFilter.{searchFilter}");
            if (!string.IsNullOrEmpty(filter))
            {
                return filter;
            }
            return searchFilter.ToString();
        }

        /// <summary>
        /// Selects the item equal to settings.EncryptionType; Tls gives index 2. If no item
        /// matches, j stays 0 and None is selected.
        /// </summary>
        private void SetupEncryptionTypesComboBox()
        {
            if (cboEncryptionTypes.InvokeRequired)
            {
                cboEncryptionTypes.Invoke(new Action(SetupEncryptionTypesComboBox));
                return;
            }

            var i = 0;
            var j = 0;
            foreach (var encryption in cboEncryptionTypes.Items)
            {
                if ((LdapSettings.LdapEncryption)encryption == settings.EncryptionType)
                {
                    j = i;
                    break;
                }

                i++;
            }

            cboEncryptionTypes.SelectedIndex = j;
        }

        /// <summary>
        /// Same search over the auth types: Basic selects index 1, and an unmatched type falls back
        /// to index 0, Anonymous.
        /// </summary>
        private void SetupAuthComboBox()
        {
            if (cboAuthTypes.InvokeRequired)
            {
                cboAuthTypes.Invoke(new Action(SetupAuthComboBox));
                return;
            }

            var i = 0; var j = 0;
            foreach (var o in cboAuthTypes.Items)
            {
                if ((AuthType)o == settings.AuthenticationType)
                {
                    j = i;
                    break;
                }

                i++;
            }

            cboAuthTypes.SelectedIndex = j;
        }
        #region Button handling

        private void OnButtonAttributeMappings_Click(object sender, EventArgs e) { ShowMappings(); }

        /// <summary>
        /// Nothing happens until a schema with object classes has arrived. On OK the dialog's
        /// Settings replace the working copy and the grid is redrawn from them.
        /// </summary>
        private void ShowMappings()
        {
            if (ldapObjectClasses.Count == 0)
            {
                return;
            }

            using (var dialog = new LdapSettingsMappingsDialog(ldapObjectClasses, ref settingsResources, ref contactCardResources))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.Settings = settings;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    settings = dialog.Settings;
                    RefreshSearchables();
                    HasChanges = true;
                }
            }
        }

        private void OnButtonSetupDn_Click(object sender, EventArgs e) { ShowSetupDn(); }

        /// <summary>
        /// The base DN button is disabled while the dialog is open and re-enabled afterwards. The
        /// dialog works on the same settings object. A blank or whitespace result leaves the DN
        /// unchanged and raises no HasChanges.
        /// </summary>
        private void ShowSetupDn()
        {
            var button = buttonDefineBaseDn;
            button.Enabled = false;
            using (var basic = new LdapSettingsDnSetupDialog(ref settingsResources))
            {
                basic.StartPosition = FormStartPosition.CenterParent;
                basic.Settings = settings;
                basic.Init();

                if (basic.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(basic.DistinguishedName))
                    {
                        SetBaseDn(basic.DistinguishedName);
                        HasChanges = true;
                    }
                }
            }

            buttonDefineBaseDn.Enabled = true;
        }

        /// <summary>
        /// Can be called from any thread. It updates the text box and settings together. The text
        /// box's TextChanged handler only acts when the box is focused, so this assignment doesn't
        /// call back into DoValidateBaseDn.
        /// </summary>
        private void SetBaseDn(string dn)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(SetBaseDn), dn);
                return;
            }

            textBoxBaseDn.Text = dn;
            settings.LdapBaseDn = dn;
        }

        /// <summary>
        /// Clicks made while a fetch is in progress return at once. Otherwise the busy state and
        /// wait cursor are set, the info label is cleared, a bind is requested, and the base fetch
        /// is requested directly. OnBoundToServer asks for the base again when the bind completes.
        /// </summary>
        private void OnButtonFetchBase_Click(object sender, EventArgs e)
        {
            if (tryFetchBaseOnSettingsSet)
            {
                return;
            }

            tryFetchBaseOnSettingsSet = true;
            Cursor = Cursors.WaitCursor;
            lblServerInfo.Text = string.Empty;
            FetchLdapSettingsAsync();
            ldapHelper.FetchLdapBase(false);
        }

        private void OnButtonImport_Click(object sender, EventArgs e) { ShowImportDialog(); }

        private void OnButtonExport_Click(object sender, EventArgs e) { ShowExportDialog(); }

        /// <summary>
        /// Runs only while the import button has focus, so a PerformClick while another control
        /// holds focus does nothing. Exceptions other than InvalidOperationException from parsing
        /// are swallowed by the outer catch, and the stream is closed in finally.
        /// </summary>
        private void ShowImportDialog()
        {
            if (!buttonImport.Focused)
                return;
            Stream fileStream = null;

            try
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.ShowHelp = true;
                    openFileDialog.Multiselect = false;
                    openFileDialog.FileName = LmapFilename;
                    openFileDialog.Filter = LmapFilter;
                    openFileDialog.FilterIndex = 1;
                    openFileDialog.RestoreDirectory = true;
                    openFileDialog.InitialDirectory
                        = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        fileStream = openFileDialog.OpenFile();
                        // The whole file is read in chunks of at most 1024 bytes, stopping early
                        // if Read returns 0. A 2500-byte file reads 1024, 1024, then 452.
                        var bytes = new byte[fileStream.Length];
                        var numBytesToRead = bytes.Length;
                        var numBytesRead = 0;
                        var blockSize = 1024 > numBytesToRead ? numBytesToRead : 1024;
                        while (numBytesToRead > 0)
                        {
                            var n = fileStream.Read(bytes, numBytesRead, blockSize < numBytesToRead ? blockSize : numBytesToRead);

                            if (n <= 0)
                            {
                                break;
                            }

                            numBytesRead += n;
                            numBytesToRead -= n;
                        }

                        var stringData = Encoding.UTF8.GetString(bytes);

                        if (!string.IsNullOrEmpty(stringData))
                        {
                            try
                            {
                                // A non-null result replaces the working settings and refills the
                                // form. The active host is then taken from the imported server
                                // string; the helper receives the new object on its next fetch.
                                var xmlSettings = Settings.FromXml(stringData);
                                if (xmlSettings != null)
                                {
                                    settings = xmlSettings;
                                    SetServerForm();
                                    UserSettings.ActiveHost = LdapPlugin.GetPrimaryHost(Settings.LdapServer);
                                    HasChanges = true;
                                }
                            }
                            catch (InvalidOperationException ioEx)
                            {
                                MsgBox.Show(ioEx.Message, "Error");
                            }
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
            finally
            {
                fileStream?.Close();
            }
        }

        /// <summary>
        /// Like import, it acts only while its button has focus. It writes the working settings'
        /// XML as UTF-8 bytes, and any failure is shown in a message box.
        /// </summary>
        private void ShowExportDialog()
        {
            if (!buttonExport.Focused)
                return;
            Stream fileStream = null;

            try
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.FileName = LmapFilename;
                    saveFileDialog.Filter = LmapFilter;
                    saveFileDialog.FilterIndex = 1;
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.InitialDirectory
                        = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        fileStream = saveFileDialog.OpenFile();
                        var data = Encoding.UTF8.GetBytes(Settings.ToXml());
                        fileStream.Write(data, 0, data.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                MsgBox.Show(
                    ex.Message,
                    "!!Error!!",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand,
                    MessageBoxDefaultButton.Button1);
            }
            finally
            {
                fileStream?.Close();
            }
        }
        #endregion

        /// <summary>
        /// Marshals to the UI thread, ends the busy state and replaces the label text in the normal
        /// text color.
        /// </summary>
        private void ReportInfo(string message)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(ReportInfo), message);
                return;
            }

            Cursor = Cursors.Default;
            tryFetchBaseOnSettingsSet = false;
            lblServerInfo.ForeColor = SystemColors.ControlText;
            lblServerInfo.Text = message;
        }

        /// <summary>
        /// An empty message still resets the cursor and busy flag. Other messages are traced and
        /// appended in red, each followed by a newline, so several errors pile up until the label
        /// is cleared by the Settings setter or the fetch button.
        /// </summary>
        private void ReportError(string message)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(ReportError), message);
                return;
            }

            Cursor = Cursors.Default;
            tryFetchBaseOnSettingsSet = false;
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            System.Diagnostics.Trace.WriteLine("LdapSettingsDialog::ReportError()::" + message);
            lblServerInfo.ForeColor = Color.Red;
            lblServerInfo.Text += message + Environment.NewLine;
        }

        #region Form Action Listeners

        private void OnTextBoxLdapServer_TextChanged(object sender, EventArgs e)
        {
            if (txtLdapServer.Focused)
                DoValidateServer();
        }

        /// <summary>
        /// Stores the trimmed server text. The user settings' active host is updated from its
        /// primary host, and fetching is enabled whenever the text is non-empty.
        /// </summary>
        private void DoValidateServer()
        {
            settings.LdapServer = txtLdapServer.Text.Trim();
            var hostname = LdapPlugin.GetPrimaryHost(txtLdapServer.Text.Trim());
            UserSettings.ActiveHost = hostname;
            buttonFetchBase.Enabled = (!string.IsNullOrEmpty(settings.LdapServer));
            HasChanges = true;
        }

        /// <summary>
        /// Wired to the user box's TextChanged, so it runs on each keystroke while the box has
        /// focus.
        /// </summary>
        private void OnTxtUserLeave(object sender, EventArgs e)
        {
            if (txtUser.Focused)
                DoValidateUser();
        }

        /// <summary>
        /// Both the user and password handlers rebuild the credential from both boxes, so the pair
        /// stays consistent whichever box changed. Both values are trimmed, so surrounding spaces
        /// are not stored.
        /// </summary>
        private void DoValidateUser()
        {
            settings.Credentials = new NetworkCredential(txtUser.Text.Trim(), txtPassword.Text.Trim());
            HasChanges = true;
        }

        private void OnTxtPasswordLeave(object sender, EventArgs e)
        {
            if (txtPassword.Focused)
                DoValidatePassword();
        }

        private void DoValidatePassword()
        {
            settings.Credentials = new NetworkCredential(txtUser.Text.Trim(), txtPassword.Text.Trim());
            HasChanges = true;
        }

        private void OnCboEncryptionTypesSelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboEncryptionTypes.Focused)
                DoValidateEncryptionType();
        }

        /// <summary>
        /// Writes the choice only when the selected item is an encryption value; a null selection
        /// is ignored.
        /// </summary>
        private void DoValidateEncryptionType()
        {
            if (cboEncryptionTypes.SelectedItem is LdapSettings.LdapEncryption encryption)
            {
                settings.EncryptionType = encryption;
                HasChanges = true;
            }
        }

        private void OnCboAuthTypesSelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboAuthTypes.Focused)
                DoValidateAuthType();
        }

        /// <summary>
        /// Changing the auth type immediately enables or disables the user and password boxes.
        /// Anonymous disables them.
        /// </summary>
        private void DoValidateAuthType()
        {
            if (cboAuthTypes.SelectedItem is AuthType authType)
            {
                settings.AuthenticationType = authType;
                txtUser.Enabled = txtPassword.Enabled = (settings.AuthenticationType != AuthType.Anonymous);
                HasChanges = true;
            }
        }

        private void OnNumericTimeLimitValueChanged(object sender, EventArgs e)
        {
            if (numericTimeLimit.Focused)
                DoValidateTimeLimit();
        }

        /// <summary>
        /// The box value becomes whole seconds; for example, 15 gives a TimeSpan of 00:00:15.
        /// </summary>
        private void DoValidateTimeLimit()
        {
            settings.TimeLimit = new TimeSpan(0, 0, 0, (int)numericTimeLimit.Value);
            HasChanges = true;
        }

        private void OnNumericSizeLimitValueChanged(object sender, EventArgs e)
        {
            if (numericSizeLimit.Focused)
                DoValidateSizeLimit();
        }

        /// <summary>
        /// The decimal value is truncated to an int; the designer range is 0–1000 in steps of 10.
        /// </summary>
        private void DoValidateSizeLimit()
        {
            settings.SizeLimit = (int)numericSizeLimit.Value;
            HasChanges = true;
        }
        #endregion

        #region Grid Edit Listeners

        /// <summary>
        /// Swallows every key press. The designer also wires it to both combo boxes, so typing
        /// there is ignored and items can only be picked from the list.
        /// </summary>
        private void OnLdapSearchableGridKeyPress(object sender, KeyPressEventArgs e) { e.Handled = true; }

        /// <summary>
        /// The loop body runs at most once: it either returns when the row has no LdapSearchable
        /// tag or breaks after the switch. A negative row index only steps x down to zero without
        /// doing anything. Edits go into the tagged object, which is the instance held in
        /// settings.Searchables.
        /// </summary>
        private void OnLdapSearchableGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var columnStart = e.ColumnIndex;
            var columnEnd = 0;
            for (var x = columnStart; x >= columnEnd; x--)
            {
                if (e.RowIndex < 0)
                {
                    continue;
                }

                var searchable = ldapSearchableGrid.Rows[e.RowIndex].Tag as LdapSearchable;
                if (searchable == null)
                {
                    return;
                }

                // Get the current cell value
                var cellValue = ldapSearchableGrid[e.ColumnIndex, e.RowIndex].Value.ToString();

                // Determine which item in the grid changed
                switch (e.ColumnIndex)
                {
                    // Searchable
                    case 1:
                        // Unchecking searchable also clears selectable. The selectable cell is set
                        // to "False" and locked, which keeps the "selectable only when searchable"
                        // rule from RefreshSearchables.
                        searchable.IsSearchable = Convert.ToBoolean(cellValue);
                        if (!searchable.IsSearchable)
                        {
                            searchable.IsSelectable = false;
                            ldapSearchableGrid[2, e.RowIndex].Value
                                = Convert.ToString(searchable.IsSelectable);
                        }

                        ldapSearchableGrid[2, e.RowIndex].ReadOnly = !searchable.IsSearchable;
                        HasChanges = true;
                        break;

                    // Selectable
                    case 2:
                        searchable.IsSelectable = Convert.ToBoolean(cellValue);
                        HasChanges = true;
                        break;

                    // Approximate
                    case 3:
                        searchable.IsApproximate = Convert.ToBoolean(cellValue);
                        HasChanges = true;
                        break;

                    // SearchFilter
                    case 4:
                        // The displayed text is mapped back to its enum through searchFilterText.
                        // Text not found there leaves the filter unchanged and raises no
                        // HasChanges.
                        if (searchFilterText.ContainsValue(cellValue))
                        {
                            searchable.Filter = searchFilterText.First(kvp => kvp.Value == cellValue).Key;
                            HasChanges = true;
                        }
                        break;

                    default:
                        // SearchType
                        break;
                }
                break;
            }
        }

        /// <summary>
        /// Handling this event keeps the grid from showing its default error dialog; the failing
        /// cell and exception are only traced.
        /// </summary>
        private void OnLdapSearchableGridDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("OnLdapSearchableGridDataError::" + e.ColumnIndex + "/" + e.RowIndex);
            System.Diagnostics.Trace.WriteLine("OnLdapSearchableGridDataError::" + e.Exception);
        }

        private void OnTextBoxBaseDnTextChanged(object sender, EventArgs e)
        {
            if (textBoxBaseDn.Focused)
                DoValidateBaseDn();
        }

        /// <summary>
        /// Raises HasChanges for every focused keystroke in the base DN box; SetBaseDn keeps the
        /// text box and settings in step.
        /// </summary>
        private void DoValidateBaseDn()
        {
            var newDn = textBoxBaseDn.Text;
            SetBaseDn(newDn);
            HasChanges = true;
        }
        #endregion

        /// <summary>
        /// Disposes the designer container when disposing; child controls are released by the base
        /// Control.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewAlternatingRowCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            lblServerInfo = new DevComponents.DotNetBar.LabelX();
            cboEncryptionTypes = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            cboAuthTypes = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            txtPassword = new DevComponents.DotNetBar.Controls.TextBoxX();
            lblPassword = new DevComponents.DotNetBar.LabelX();
            txtUser = new DevComponents.DotNetBar.Controls.TextBoxX();
            lblUsername = new DevComponents.DotNetBar.LabelX();
            lblSizeLimit = new DevComponents.DotNetBar.LabelX();
            lblTimelimit = new DevComponents.DotNetBar.LabelX();
            txtLdapServer = new DevComponents.DotNetBar.Controls.TextBoxX();
            lblLdapServer = new DevComponents.DotNetBar.LabelX();
            buttonFetchBase = new System.Windows.Forms.Button();
            buttonDefineBaseDn = new System.Windows.Forms.Button();
            buttonAttributeMappings = new System.Windows.Forms.Button();
            buttonImport = new System.Windows.Forms.Button();
            buttonExport = new System.Windows.Forms.Button();
            numericTimeLimit = new System.Windows.Forms.NumericUpDown();
            numericSizeLimit = new System.Windows.Forms.NumericUpDown();
            ldapSearchableGrid = new EldaNix.Windows.Forms.PAM.TellusPAMGrid();
            LdapSearchType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            IsSearchable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            IsSelectable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            IsApproximate = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            Filter = new System.Windows.Forms.DataGridViewComboBoxColumn();
            textBoxBaseDn = new DevComponents.DotNetBar.Controls.TextBoxX();
            ((System.ComponentModel.ISupportInitialize)(numericTimeLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericSizeLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ldapSearchableGrid)).BeginInit();
            SuspendLayout();
            // 
            // lblServerInfo
            // 
            lblServerInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            // 
            // 
            // 
            this.lblServerInfo.BackgroundStyle.BorderBottomWidth = 1;
            this.lblServerInfo.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorder;
            this.lblServerInfo.BackgroundStyle.BorderLeftWidth = 1;
            this.lblServerInfo.BackgroundStyle.BorderRightWidth = 1;
            this.lblServerInfo.BackgroundStyle.BorderTopWidth = 1;
            this.lblServerInfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lblServerInfo.BackColor = System.Drawing.SystemColors.Window;
            lblServerInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            lblServerInfo.Font = new System.Drawing.Font("Segoe UI", 9F);
            lblServerInfo.ForeColor = System.Drawing.Color.Red;
            lblServerInfo.Location = new System.Drawing.Point(7, 119);
            lblServerInfo.Name = "lblServerInfo";
            lblServerInfo.SingleLineColor = System.Drawing.SystemColors.GradientActiveCaption;
            lblServerInfo.Size = new System.Drawing.Size(272, 76);
            lblServerInfo.TabIndex = 51;
            lblServerInfo.TextLineAlignment = System.Drawing.StringAlignment.Near;
            lblServerInfo.WordWrap = true;
            // 
            // cboEncryptionTypes
            // 
            cboEncryptionTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            cboEncryptionTypes.DisplayMember = "Text";
            cboEncryptionTypes.FormattingEnabled = true;
            cboEncryptionTypes.ItemHeight = 13;
            cboEncryptionTypes.Location = new System.Drawing.Point(285, 12);
            cboEncryptionTypes.Name = "cboEncryptionTypes";
            cboEncryptionTypes.Size = new System.Drawing.Size(156, 21);
            cboEncryptionTypes.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            cboEncryptionTypes.TabIndex = 3;
            cboEncryptionTypes.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            cboEncryptionTypes.WatermarkText = "Encryption";
            cboEncryptionTypes.SelectedIndexChanged += OnCboEncryptionTypesSelectedIndexChanged;
            cboEncryptionTypes.KeyPress += OnLdapSearchableGridKeyPress;
            // 
            // cboAuthTypes
            // 
            cboAuthTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            cboAuthTypes.DisplayMember = "Text";
            cboAuthTypes.FormattingEnabled = true;
            cboAuthTypes.ItemHeight = 13;
            cboAuthTypes.Location = new System.Drawing.Point(285, 38);
            cboAuthTypes.Name = "cboAuthTypes";
            cboAuthTypes.Size = new System.Drawing.Size(156, 21);
            cboAuthTypes.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            cboAuthTypes.TabIndex = 4;
            cboAuthTypes.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            cboAuthTypes.WatermarkText = "Authentication";
            cboAuthTypes.SelectedIndexChanged += OnCboAuthTypesSelectedIndexChanged;
            cboAuthTypes.KeyPress += OnLdapSearchableGridKeyPress;
            // 
            // txtPassword
            // 
            txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txtPassword.Border.Class = "TextBoxBorder";
            this.txtPassword.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            txtPassword.Location = new System.Drawing.Point(127, 64);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '●';
            txtPassword.Size = new System.Drawing.Size(152, 20);
            txtPassword.TabIndex = 2;
            txtPassword.UseSystemPasswordChar = true;
            txtPassword.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            txtPassword.WatermarkText = "Enter password";
            txtPassword.TextChanged += OnTxtPasswordLeave;
            // 
            // lblPassword
            // 
            lblPassword.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblPassword.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lblPassword.Location = new System.Drawing.Point(7, 61);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(117, 23);
            lblPassword.TabIndex = 49;
            lblPassword.Text = "Password";
            // 
            // txtUser
            // 
            txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txtUser.Border.Class = "TextBoxBorder";
            this.txtUser.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            txtUser.Location = new System.Drawing.Point(127, 38);
            txtUser.Name = "txtUser";
            txtUser.Size = new System.Drawing.Size(152, 20);
            txtUser.TabIndex = 1;
            txtUser.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            txtUser.WatermarkText = "Enter user";
            txtUser.TextChanged += OnTxtUserLeave;
            // 
            // lblUsername
            // 
            lblUsername.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblUsername.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lblUsername.Location = new System.Drawing.Point(7, 35);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new System.Drawing.Size(117, 23);
            lblUsername.TabIndex = 48;
            lblUsername.Text = "Username";
            // 
            // lblSizeLimit
            // 
            lblSizeLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            lblSizeLimit.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblSizeLimit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lblSizeLimit.Location = new System.Drawing.Point(285, 90);
            lblSizeLimit.Name = "lblSizeLimit";
            lblSizeLimit.Size = new System.Drawing.Size(69, 23);
            lblSizeLimit.TabIndex = 47;
            lblSizeLimit.Text = "Size limit";
            // 
            // numericSizeLimit
            // 
            numericSizeLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            numericSizeLimit.Location = new System.Drawing.Point(360, 93);
            numericSizeLimit.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            
            numericSizeLimit.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            numericSizeLimit.Name = "numericSizeLimit";
            numericSizeLimit.Size = new System.Drawing.Size(80, 20);
            numericSizeLimit.TabIndex = 6;
            numericSizeLimit.ValueChanged += OnNumericSizeLimitValueChanged;
            // 
            // lblTimelimit
            // 
            lblTimelimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            lblTimelimit.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblTimelimit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lblTimelimit.Location = new System.Drawing.Point(285, 64);
            lblTimelimit.Name = "lblTimelimit";
            lblTimelimit.Size = new System.Drawing.Size(69, 23);
            lblTimelimit.TabIndex = 46;
            lblTimelimit.Text = "Time limit";
            // 
            // numericTimeLimit
            // 
            numericTimeLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            numericTimeLimit.Location = new System.Drawing.Point(360, 67);
            numericTimeLimit.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            
            numericTimeLimit.Name = "numericTimeLimit";
            numericTimeLimit.Size = new System.Drawing.Size(80, 20);
            numericTimeLimit.TabIndex = 5;

            numericTimeLimit.ValueChanged += OnNumericTimeLimitValueChanged;
            // 
            // txtLdapServer
            // 
            txtLdapServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txtLdapServer.Border.Class = "TextBoxBorder";
            this.txtLdapServer.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            txtLdapServer.Location = new System.Drawing.Point(127, 12);
            txtLdapServer.Name = "txtLdapServer";
            txtLdapServer.Size = new System.Drawing.Size(152, 20);
            txtLdapServer.TabIndex = 0;
            txtLdapServer.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            txtLdapServer.WatermarkText = "Enter LDAP server hostname";
            txtLdapServer.TextChanged += OnTextBoxLdapServer_TextChanged;
            // 
            // lblLdapServer
            // 
            lblLdapServer.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblLdapServer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lblLdapServer.Location = new System.Drawing.Point(7, 9);
            lblLdapServer.Name = "lblLdapServer";
            lblLdapServer.Size = new System.Drawing.Size(117, 23);
            lblLdapServer.TabIndex = 45;
            lblLdapServer.Text = "Host";
            // 
            // buttonFetchBase
            // 
            buttonFetchBase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            buttonFetchBase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonFetchBase.Location = new System.Drawing.Point(286, 119);
            buttonFetchBase.Margin = new System.Windows.Forms.Padding(2);
            buttonFetchBase.Name = "buttonConnect";
            buttonFetchBase.Size = new System.Drawing.Size(154, 23);
            buttonFetchBase.TabIndex = 7;
            buttonFetchBase.Text = "Fetch base";
            buttonFetchBase.UseVisualStyleBackColor = true;
            buttonFetchBase.Click += OnButtonFetchBase_Click;
            // 
            // buttonDefineBaseDn
            // 
            buttonDefineBaseDn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            buttonDefineBaseDn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonDefineBaseDn.Location = new System.Drawing.Point(286, 146);
            buttonDefineBaseDn.Margin = new System.Windows.Forms.Padding(2);
            buttonDefineBaseDn.Name = "buttonBaseDn";
            buttonDefineBaseDn.Size = new System.Drawing.Size(154, 23);
            buttonDefineBaseDn.TabIndex = 8;
            buttonDefineBaseDn.Text = "Base Dn";
            buttonDefineBaseDn.UseVisualStyleBackColor = true;
            buttonDefineBaseDn.Click += OnButtonSetupDn_Click;
            // 
            // buttonAttributeMappings
            // 
            buttonAttributeMappings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            buttonAttributeMappings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonAttributeMappings.Location = new System.Drawing.Point(286, 172);
            buttonAttributeMappings.Margin = new System.Windows.Forms.Padding(2);
            buttonAttributeMappings.Name = "buttonAttributeMappings";
            buttonAttributeMappings.Size = new System.Drawing.Size(154, 23);
            buttonAttributeMappings.TabIndex = 9;
            buttonAttributeMappings.Text = "Mappings";
            buttonAttributeMappings.UseVisualStyleBackColor = true;
            buttonAttributeMappings.Click += OnButtonAttributeMappings_Click;
            // 
            // buttonImport
            // 
            buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonImport.Location = new System.Drawing.Point(285, 309);
            buttonImport.Margin = new System.Windows.Forms.Padding(2);
            buttonImport.Name = "buttonImport";
            buttonImport.Size = new System.Drawing.Size(76, 23);
            buttonImport.TabIndex = 10;
            buttonImport.Text = "Import";
            buttonImport.UseVisualStyleBackColor = true;
            buttonImport.Click += OnButtonImport_Click;
            // 
            // buttonExport
            // 
            buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonExport.Location = new System.Drawing.Point(365, 309);
            buttonExport.Margin = new System.Windows.Forms.Padding(2);
            buttonExport.Name = "buttonExport";
            buttonExport.Size = new System.Drawing.Size(76, 23);
            buttonExport.TabIndex = 11;
            buttonExport.Text = "Export";
            buttonExport.UseVisualStyleBackColor = true;
            buttonExport.Click += OnButtonExport_Click;
            // 
            // ldapSearchableGrid
            // 
            ldapSearchableGrid.AllowUserToAddRows = false;
            ldapSearchableGrid.AllowUserToDeleteRows = false;
            ldapSearchableGrid.AllowUserToResizeRows = false;
            dataGridViewAlternatingRowCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            dataGridViewAlternatingRowCellStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            dataGridViewAlternatingRowCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            dataGridViewAlternatingRowCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            ldapSearchableGrid.AlternatingRowsDefaultCellStyle = dataGridViewAlternatingRowCellStyle;
            ldapSearchableGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            ldapSearchableGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            ldapSearchableGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            ldapSearchableGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            ldapSearchableGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            ldapSearchableGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                LdapSearchType,
                IsSearchable,
                IsSelectable,
                IsApproximate,
                Filter});
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            dataGridViewCellStyle.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            ldapSearchableGrid.DefaultCellStyle = dataGridViewCellStyle;
            ldapSearchableGrid.EnableHeadersVisualStyles = false;
            ldapSearchableGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            ldapSearchableGrid.Location = new System.Drawing.Point(7, 203);
            ldapSearchableGrid.MultiSelect = false;
            ldapSearchableGrid.Name = "ldapSearchableGrid";
            ldapSearchableGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            ldapSearchableGrid.RowHeadersVisible = false;
            ldapSearchableGrid.ShowCellErrors = false;
            ldapSearchableGrid.ShowRowErrors = false;
            ldapSearchableGrid.Size = new System.Drawing.Size(433, 98);
            ldapSearchableGrid.TabIndex = 52;
            ldapSearchableGrid.CellEndEdit += OnLdapSearchableGridCellEndEdit;
            ldapSearchableGrid.DataError += OnLdapSearchableGridDataError;
            // 
            // LdapSearchType
            // 
            LdapSearchType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            LdapSearchType.HeaderText = "Type";
            LdapSearchType.MinimumWidth = 100;
            LdapSearchType.Name = "SearchType";
            LdapSearchType.ReadOnly = true;
            // 
            // IsSearchable
            // 
            IsSearchable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            IsSearchable.HeaderText = "Searchable";
            IsSearchable.Name = "IsSearchable";
            IsSearchable.Width = 65;
            // 
            // IsSelectable
            // 
            IsSelectable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            IsSelectable.HeaderText = "Selectable";
            IsSelectable.Name = "IsSelectable";
            IsSelectable.Width = 61;
            // 
            // IsApproximate
            // 
            IsApproximate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            IsApproximate.HeaderText = "Approximate";
            IsApproximate.Name = "IsApproximate";
            IsApproximate.Width = 69;
            // 
            // Filter
            // 
            Filter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            Filter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            Filter.HeaderText = "Filter";
            Filter.Name = "Filter";
            Filter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // textBoxBaseDn
            // 
            textBoxBaseDn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.textBoxBaseDn.Border.Class = "TextBoxBorder";
            this.textBoxBaseDn.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            textBoxBaseDn.Location = new System.Drawing.Point(7, 90);
            textBoxBaseDn.Name = "textBoxBaseDn";
            textBoxBaseDn.Size = new System.Drawing.Size(272, 20);
            textBoxBaseDn.TabIndex = 53;
            textBoxBaseDn.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            textBoxBaseDn.WatermarkText = "Enter Base Distingushed Name";
            textBoxBaseDn.TextChanged += OnTextBoxBaseDnTextChanged;
            // 
            // LdapSettingsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(textBoxBaseDn);
            Controls.Add(ldapSearchableGrid);
            Controls.Add(numericSizeLimit);
            Controls.Add(numericTimeLimit);
            Controls.Add(buttonExport);
            Controls.Add(buttonImport);
            Controls.Add(buttonAttributeMappings);
            Controls.Add(buttonDefineBaseDn);
            Controls.Add(buttonFetchBase);
            Controls.Add(lblServerInfo);
            Controls.Add(lblLdapServer);
            Controls.Add(lblPassword);
            Controls.Add(txtUser);
            Controls.Add(txtLdapServer);
            Controls.Add(txtPassword);
            Controls.Add(lblUsername);
            Controls.Add(cboAuthTypes);
            Controls.Add(lblTimelimit);
            Controls.Add(lblSizeLimit);
            Controls.Add(cboEncryptionTypes);
            MinimumSize = new System.Drawing.Size(444, 335);
            Name = "LdapSettingsControl";
            Size = new System.Drawing.Size(444, 335);
            ((System.ComponentModel.ISupportInitialize)(numericTimeLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericSizeLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ldapSearchableGrid)).EndInit();
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Designer component container; Dispose releases it when it is not null.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Doubles as the status output. ReportInfo replaces its text, and ReportError appends red
        /// lines to it.
        /// </summary>
        private DevComponents.DotNetBar.LabelX lblServerInfo;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cboEncryptionTypes;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cboAuthTypes;
        private DevComponents.DotNetBar.Controls.TextBoxX txtPassword;
        private DevComponents.DotNetBar.LabelX lblPassword;
        private DevComponents.DotNetBar.Controls.TextBoxX txtUser;
        private DevComponents.DotNetBar.LabelX lblUsername;
        private DevComponents.DotNetBar.LabelX lblSizeLimit;
        private DevComponents.DotNetBar.LabelX lblTimelimit;
        private DevComponents.DotNetBar.Controls.TextBoxX txtLdapServer;
        private DevComponents.DotNetBar.LabelX lblLdapServer;
        private System.Windows.Forms.Button buttonFetchBase;
        private System.Windows.Forms.Button buttonDefineBaseDn;
        private System.Windows.Forms.Button buttonAttributeMappings;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonExport;
        /// <summary>
        /// Time limit in seconds, range 0–30; SetServerForm and DoValidateTimeLimit convert between
        /// it and a TimeSpan.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericTimeLimit;
        /// <summary>
        /// Size limit, range 0–1000 in steps of 10; out-of-range stored values are shown as 0.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericSizeLimit;
        /// <summary>
        /// The column order set in InitializeComponent gives the indexes the code relies on: 0
        /// type, 1 searchable, 2 selectable, 3 approximate, 4 filter.
        /// </summary>
        private EldaNix.Windows.Forms.PAM.TellusPAMGrid ldapSearchableGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn LdapSearchType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsSearchable;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsSelectable;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsApproximate;
        /// <summary>
        /// Its item list is rebuilt by RefreshSearchables from searchFilterText before any row
        /// values are written.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn Filter;
        /// <summary>
        /// Edits here write through SetBaseDn; programmatic updates come from SetServerForm, the
        /// base DN dialog and imports.
        /// </summary>
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxBaseDn;
    }
}
