using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Timers;
using System.Windows.Forms;
using EldaNix.Extensions;
using EldaNix.Operator.ImportExport.Export;
using EldaNix.Operator.ImportExport.Import;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Branevo.Operator.Controls;
using EldaNix.Branevo.Operator.Dialogs;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Branevo.Operator
{
    /// <summary>
    /// The members the other MainForm pieces call but which had no body.
    /// </summary>
    public partial class MainForm : Form, IOperatorEngine
    {
        #region Start-up states

        /// <summary>
        /// Startup: the feature sets are loaded, so they are validated and the plugins are looked for.
        /// HandlersLoaded: the plugins are known, so they are started.
        /// </summary>
        private void InternalState(OperatorInternalState state)
        {
            WriteToLog("InternalState({0})", state);
            switch (state)
            {
                case OperatorInternalState.Startup:
                    ValidateLoadedFeatures();
                    StartPluginsEngine();
                    break;
                case OperatorInternalState.HandlersLoaded:
                    InitializeStartPlugins();
                    // The started plugins get their saved machine and user settings.
                    foreach (var plugin in plugins.Where(p => p.IsLoaded).ToList())
                        ApplyPluginSettings(plugin);
                    InjectPresenceProviderToAllPresenceHandlers();
                    break;
            }
        }

        private void InitializeUi(UiState state)
        {
            // After a settings migration the migrated user settings are laid out again.
            if (state == UiState.Initialized)
                ApplyUserSettingsGui();
        }

        private void InitializeImportExport()
        {
            exporter = exporter ?? new Exporter(this);
            importer = importer ?? new Importer(this);
        }

        private void InitializePluginForms()
        {
            // Only started plugins with a handler take part in culture and font changes.
            foreach (var plugin in plugins.Where(p => p.IsLoaded && p.BaseHandler != null))
                plugin.HasFormRunning = true;
        }

        private void ApplyFont(OperatorInternalState state)
        {
            if (userSettings != null)
                SetApplicationFont(new Font(ColorProfile.ActiveProfile.DefaultFont.FontFamily, userSettings.FontSize));
        }

        private void SetDefaultView()
        {
            SetTreeViewVisible(navigationTree.Nodes.Count > 0);
        }

        private void OnBeforeShutdown()
        {
            _searchTimer.Stop();
            Cleanup();
        }

        #endregion

        #region Settings

        /// <summary>
        /// Feature sets get their machine and user settings documents by name; the operator's own document
        /// becomes the user settings, the plugin state document the plugins' state.
        /// </summary>
        private void ApplyUserSettings()
        {
            var ownName = UserSettings.CreateSettingsDocument(new UserSettings()).Name;
            var own = userSettingsDocuments.FirstOrDefault(d => d.Name == ownName);
            if (own != null)
                userSettings = UserSettings.FromSettingsDocument(own);
            // The plugins' Disabled/UnInstalled state that StopPluginsEngine saved.
            pluginStateDocument = userSettingsDocuments.FirstOrDefault(d => d.Name == "ab8788d4-2620-4eea-aaf8-5e9e1cb5d3ec") ?? pluginStateDocument;

            foreach (var featureSet in featureSets.Where(f => f.BaseHandler != null))
            {
                ApplyMachineSettings(featureSet.BaseHandler);
                var doc = userSettingsDocuments.FirstOrDefault(d => d.Name == featureSet.BaseHandler.SettingsDocumentName);
                // Also without a document: on a first start the feature set applies its defaults.
                featureSet.BaseHandler.OnReceiveUserSettings(doc);
            }
        }

        /// <summary>
        /// Hands user settings documents to every started plugin by its document name (plugins not
        /// started yet get theirs when they start); a non-empty json (from the PAM) replaces the
        /// given documents.
        /// </summary>
        private void ApplyUserSettings(string json, List<SettingsDocument> documents)
        {
            if (!string.IsNullOrWhiteSpace(json))
                documents = json.FromJson<List<SettingsDocument>>();
            if (documents == null)
                return;

            foreach (var plugin in plugins.Where(p => p.IsLoaded && p.BaseHandler != null))
            {
                var doc = documents.FirstOrDefault(d => d.Name == plugin.BaseHandler.SettingsDocumentName);
                if (doc == null)
                    continue;
                try
                {
                    plugin.BaseHandler.OnReceiveUserSettings(doc);
                }
                catch (Exception ex)
                {
                    WriteToLog(LogLevels.Error, "ApplyUserSettings() : {0}", ex);
                }
            }
        }

        /// <summary>
        /// Hands a started handler its saved machine settings document, found by its document name.
        /// </summary>
        private void ApplyMachineSettings(IEldaNixBase handler)
        {
            var doc = machineSettingsDocuments?.FirstOrDefault(d => d.Name == handler.SettingsDocumentName);
            if (doc == null)
                return;
            try
            {
                handler.OnReceiveMachineSettings(doc);
            }
            catch (Exception ex)
            {
                WriteToLog(LogLevels.Error, "ApplyMachineSettings() : {0}", ex);
            }
        }

        private void ApplyPluginSettings(PluginBase plugin)
        {
            if (plugin?.BaseHandler == null)
                return;

            ApplyMachineSettings(plugin.BaseHandler);
            var userDoc = userSettingsDocuments?.FirstOrDefault(d => d.Name == plugin.BaseHandler.SettingsDocumentName);
            try
            {
                if (userDoc != null)
                    plugin.BaseHandler.OnReceiveUserSettings(userDoc);
            }
            catch (Exception ex)
            {
                WriteToLog(LogLevels.Error, "ApplyPluginSettings() : {0}", ex);
            }
        }

        /// <summary>
        /// Every handler is given the old documents and returns the user documents it migrated.
        /// </summary>
        private List<SettingsDocument> OnProcessLoadUserSettings(List<SettingsDocument> oldSettings, List<SettingsDocument> currentUserSettings)
        {
            var result = currentUserSettings ?? new List<SettingsDocument>();
            var handlers = featureSets.Select(f => f.BaseHandler).Concat(plugins.Select(p => p.BaseHandler)).Where(h => h != null);
            foreach (var handler in handlers)
            {
                try
                {
                    result = handler.OnReceiveSettingsForMigration(oldSettings, result) ?? result;
                }
                catch (Exception ex)
                {
                    WriteToLog(LogLevels.Error, "OnProcessLoadUserSettings() : {0}", ex);
                }
            }
            return result;
        }

        private bool SaveMachineSettings()
        {
            AddMachineSettings(MachineSettingsEx.CreateSettingsDocument(machineSettings));
            return SettingsHelper.SaveMachineSettings(machineSettingsDocuments, false);
        }

        private bool SaveSettings()
        {
            return SaveSettings(SettingsHelper.FeatureSetsSettingsToXML(userSettingsDocuments.ToArray()));
        }

        /// <summary>
        /// Collects the feature sets' user documents (the call handling set is asked by the caller),
        /// then the plugins' documents and their state document.
        /// </summary>
        private void SaveFeatureSetSettings()
        {
            foreach (var featureSet in featureSets.Where(f => f.BaseHandler != null && f != CallhandlingSet))
            {
                var doc = featureSet.BaseHandler.OnRequestUserSettings(true);
                if (!string.IsNullOrEmpty(doc?.Name))
                    userSettingsDocuments.Add(doc);
            }
            StopPluginsEngine();
        }

        private void wm_Settings_SaveMachineSettings()
        {
            OnMachineSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void wm_Settings_SaveUserSettings()
        {
            OnUserSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public List<SettingsDocument> ReadAllMachineSettings()
        {
            return machineSettingsDocuments;
        }

        public List<SettingsDocument> ReadAllUserSettings()
        {
            return userSettingsDocuments;
        }

        public bool WriteAllMachineSettings(List<SettingsDocument> allSettingsDocuments)
        {
            machineSettingsDocuments = allSettingsDocuments;
            return SettingsHelper.SaveMachineSettings(machineSettingsDocuments, false);
        }

        public bool WriteAllUserSettings(List<SettingsDocument> allSettingsDocuments)
        {
            userSettingsDocuments = allSettingsDocuments;
            return SettingsHelper.SaveUserSettings(userSettingsDocuments);
        }

        /// <summary>
        /// Restarts the program; a store that is kept (as written, e.g. by an import) is not saved
        /// over from memory on the way out.
        /// </summary>
        public void RestartApplication(bool keepMachineSettings = false, bool keepUserSettings = false)
        {
            ignoreMachineSettings = keepMachineSettings;
            ignoreSettings = keepUserSettings;
            Application.Restart();
            Close();
        }

        #endregion

        #region Events and handlers

        public bool RegisterCallEventListner(IEldaNixBase reciver, CallArrived callback)
        {
            if (!(reciver is IEldaNixPluginBase plugin) || _callArrivedHandlers.ContainsKey(plugin))
                return false;

            _callArrivedHandlers.Add(plugin, callback);
            return true;
        }

        private void OnGlobalNetworkAvailabilityChanged(bool isAvailable)
        {
            var args = new NetworkConnectivityChangedArgs(isAvailable, DateTime.Now);
            if (HasFeature(LoadedFeatures.CallHandling))
                CallhandlingSet.BaseHandler.OnNetworkConnectivityChanged(this, args);
            foreach (var plugin in plugins)
                plugin.BaseHandler?.OnNetworkConnectivityChanged(this, args);
        }

        /// <summary>
        /// A change of network availability checks the licence again, then tells the handlers.
        /// </summary>
        private void LoadLicenseInformation(object sender, NetworkAvailabilityEventArgs e)
        {
            var log = new List<string>();
            if (!LoadLicenseInformation(ref log))
                log.Add("LoadLicenseInformation() failed after a network change");
            foreach (var line in log)
                WriteToLog(LogLevels.Info, line);
            OnGlobalNetworkAvailabilityChanged(sender, e);
        }

        private void OnWidthChanged(object sender, EventArgs e)
        {
            rightPanel.PerformLayout();
        }

        private void OnApplicationClosed(object sender, ElapsedEventArgs e)
        {
            SystemWindowHandler.InvokeDispatcher(Close);
        }

        private bool OnLicenseConfigureClicked()
        {
            using (var frmLicense = new ManageLicenseDlg())
            {
                if (frmLicense.ShowDialog(this) != DialogResult.OK)
                    return false;
                return SettingsHelper.SaveLicense(File.ReadAllText(frmLicense.ImportPath, System.Text.Encoding.UTF8));
            }
        }

        private bool IsBlfLicensed()
        {
            return IsLicenseValid();
        }

        #endregion

        #region Menus

        private void SetCopyLogButtonState()
        {
            openLogfileLocationToolStripMenuItem.Enabled = Directory.Exists(_appLogPath);
        }

        private void SetConnectionsMenuItem()
        {
            _mnuCheckNetwork = new ToolStripMenuItem("Check network");
            _mnuCheckNetwork.Click += OnMenuItemClicked;
            helpToolStripMenuItem.DropDownItems.Insert(helpToolStripMenuItem.DropDownItems.IndexOf(openLogfileLocationToolStripMenuItem) + 1, _mnuCheckNetwork);
        }

        private void BuildOrganisationMenuItem(bool isReadOnly)
        {
            if (isReadOnly)
                return;
            _mnuLoadDefaultLayout = new ToolStripMenuItem(Properties.Resources.LoadDefaultPlacements);
            _mnuLoadDefaultLayout.Click += OnMenuItemClicked;
            settingsToolStripMenuItem.DropDownItems.Add(_mnuLoadDefaultLayout);
        }

        private int LogLevelString(string x, string y)
        {
            return ((int)Enum.Parse(typeof(LogLevels), x)).CompareTo((int)Enum.Parse(typeof(LogLevels), y));
        }

        #endregion

        #region Theme and search bar

        /// <summary>
        /// Images are looked up by name with the theme suffix first ("SearchBar.Add.Dark"), then
        /// without it, and kept per theme.
        /// </summary>
        private Image GetThemeImage(string name, string theme)
        {
            theme = theme ?? string.Empty;
            if (!themeImages.TryGetValue(theme, out var images))
                themeImages[theme] = images = new Dictionary<string, Image>();
            if (!images.TryGetValue(name, out var image))
            {
                image = (theme.Length > 0 ? (name + "." + theme).GetEmbeddedResource() : null) ?? name.GetEmbeddedResource();
                images[name] = image;
            }
            return image;
        }

        private void ApplyTheme(string theme)
        {
            currentThemeName = theme;
            if (userSettings != null)
                userSettings.Theme = theme;
            var profile = theme == "Light" ? ColorProfile.Light : theme == "Rainbow" ? ColorProfile.Rainbow
                : theme == "RainbowDark" ? ColorProfile.RainbowDark : theme == "HighContrast" ? ColorProfile.HighContrast : ColorProfile.Dark;
            ColorProfile.ApplyProfile(this, ref profile);
            SetUIThemeSelections(theme);
            foreach (ToolStripMenuItem item in miSettingsThemes?.DropDownItems.OfType<ToolStripMenuItem>() ?? Enumerable.Empty<ToolStripMenuItem>())
                item.Checked = item == ThemeMenuItem(theme);
            themeApplied = true;
            OnCurrentThemeChanged?.Invoke(this, EventArgs.Empty);
        }

        private ToolStripMenuItem ThemeMenuItem(string theme)
        {
            switch (theme)
            {
                case "Dark": return miSettingsThemeDark;
                case "Light": return miSettingsThemeLight;
                case "Rainbow": return miSettingsThemeRainbow;
                case "RainbowDark": return miSettingsThemeRainbowDark;
                case "HighContrast": return miSettingsThemeHighContrast;
                default: return null;
            }
        }

        private void SetAddressbarPinButtonState(bool pinned)
        {
            if (btnPinSearchbarSettings == null)
                return;
            btnPinSearchbarSettings.Image = GetThemeImage(pinned ? "SearchBar.Pinned" : "SearchBar.Unpinned", currentThemeName);
            btnPinSearchbarSettings.Tag = pinned;
        }

        private void SetCulture()
        {
            if (userSettings?.ApplicationCulture != null)
                ApplicationCulture_ApplicationCultureChanged(userSettings.ApplicationCulture);
            UpdateCheckedLanguageMenuItem();
        }

        /// <summary>
        /// Phone number entries are searched as numbers, the search-all box as a unified directory search;
        /// other fields keep their type.
        /// </summary>
        private WellKnownSearchType MapInfoTypeToFieldType(WellKnownSearchType type)
        {
            return type == WellKnownSearchType.PhoneNumber ? WellKnownSearchType.Search_Number
                : type == WellKnownSearchType.SearchAll ? WellKnownSearchType.UnifiedDirectorySearch : type;
        }

        #endregion
    }
}
