using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Objects;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Windows.Forms.Interfaces;
using Dependency = EldaNix.Operator.Interfaces.Dependency;

namespace EldaNix.Operator.PersonalDirectory
{
    /// <summary>
    /// Plugin implementation for the Personal Directory
    /// </summary>
    public class PersonalDirectoryPlugin : IEldaNixPlugin, ISearchableDirectory, IPersonalDirectoryProposalHandler, INameNumberLookupProvider
    {
        #region Members

        /// <summary>
        /// The context to use in audit infos
        /// </summary>
        public const string AuditContext = "PersonalDirectory";

        private IOperatorEngine _operatorEngine;
        private bool _isInitialized;

        private readonly ComponentResourceManager _menuResources = new ComponentResourceManager(typeof(Translations.Menus.Menus));

        private ToolStripMenuItem _mnuPersonalDirectory;
        private ToolStripMenuItem _mnuPersonalDirectoryAdd;
        private ToolStripMenuItem _mnuPersonalDirectoryEdit;
        #endregion

        /// <summary>
        /// The priority for the search dialog results are listed
        /// </summary>
        public int Priority => 0;

        /// <summary>
        /// A value indication whether the first name of a contact should be searched first
        /// </summary>
        public bool SearchByFirstnameFirst
        {
            get { return PersonalDirectoryFactory.Instance.SearchHandler.SearchByFirstnameFirst; }
            set { PersonalDirectoryFactory.Instance.SearchHandler.SearchByFirstnameFirst = value; }
        }

        /// <summary>
        ///     Should the directory be included in the search based on this property!
        /// </summary>
        public bool SearchEnabled
        {
            get { return PersonalDirectoryFactory.Instance.UserSettings.SearchEnabled; }
            set
            {
                PersonalDirectoryFactory.Instance.UserSettings.SearchEnabled = value;
                PersonalDirectoryFactory.Instance.SearchHandler.SearchEnabled = value;
            }
        }

        /// <summary>
        /// Get the Type of the Directory
        /// </summary>
        public UnifiedDirectoryType DirectoryType => UnifiedDirectoryType.Personal;

        /// <summary>
        /// Single Search Execution
        /// </summary>
        /// <param name="query">the search query</param>
        /// <returns></returns>
        public UnifiedDirectoryResult Search(UnifiedDirectorySearchQuery query)
        {
            // Until initialization or while the directory is excluded from search, an empty result
            // is returned that still carries the query, so callers can match the reply to their
            // request instead of getting null.
            if (! _isInitialized || ! SearchEnabled)
            {
                return new UnifiedDirectoryResult
                {
                    SearchQuery = query
                };
            }

            // Exclusion is checked here and again in the search handler, because the setter keeps
            // both flags in step; the number lookup below bypasses this check.
            return PersonalDirectoryFactory.Instance.SearchHandler.Search(query);
        }

        #region IEldaNixPlugin Implementation

        /// <summary>
        /// Initialize the plugin. If an owner form is passed, the parent for all modal dialogs must be the given form
        /// </summary>
        /// <param name="runningMode"></param>
        /// <param name="owningForm">the owner for all modal dialogs or null</param>
        /// <param name="operatorEngine"></param>
        /// <returns></returns>
        public bool Initialize(RunningMode runningMode, Form owningForm, IOperatorEngine operatorEngine)
        {
            // The engine must be set on the factory before Init, since the factory builds its
            // handlers from it.
            PersonalDirectoryFactory.Instance.OperatorEngine = operatorEngine;
            PersonalDirectoryFactory.Instance.Init();
            _isInitialized = true;

            _operatorEngine = operatorEngine;
            // The handler is never removed in Unload, so a reloaded plugin would subscribe again
            // and sync twice per change.
            _operatorEngine.OnMachineSettingsChanged += (sender, e) => SyncNameSearchProperties();
            // Menus are built only here, so TranslateMenus must not run before Initialize or its
            // menu fields are still null.
            RegisterMenus();

            return true;
        }

        public void PerformNumberLookup(NumberLookup lookupInfo)
        {
            // Number lookups can arrive before settings or initialization; they are ignored until
            // then.
            if (!_isInitialized)
            {
                return;
            }
                
            _operatorEngine.WriteToLog("PD: PerformNumberLookup:{0}", lookupInfo.PhoneNumber);

            // An empty or null number is skipped rather than searched, and the callback is then
            // never invoked.
            if (!string.IsNullOrEmpty(lookupInfo.PhoneNumber))
            {
                // This calls the search handler directly, so a number lookup runs even when
                // SearchEnabled is false.
                var searchResult = PersonalDirectoryFactory.Instance.SearchHandler.Search(
                    new UnifiedDirectorySearchQuery(lookupInfo.PhoneNumber,UnifiedSearchType.Number));

                // Notes are attached only for a single unambiguous match; zero or several matches
                // attach nothing.
                if (searchResult != null && searchResult.Count == 1)
                {
                    var blacklistedResult = searchResult.FirstOrDefault();

                    // An entry without notes produces no callback, so the caller sees no reply for
                    // that number.
                    if (!string.IsNullOrEmpty(blacklistedResult.Notes))
                    {
                        // Append asks the receiver to add the notes to any existing caller
                        // information rather than replace it, and the provider info is left blank.
                        var lookupInfoList = new NumberLookupInfo(
                                lookupInfo.PhoneNumber,
                                blacklistedResult.Notes,
                                new ProviderInfo(string.Empty, string.Empty, null))
                            { Append = true };

                        // The reply carries an empty number, while the original callback and call
                        // id route it back to the right call.
                        lookupInfo.NameLookupCallback.Invoke(
                            new NumberLookup(string.Empty, lookupInfo.NameLookupCallback, lookupInfo.CallId, lookupInfoList));
                    }
                }
            }
        }

        /// <summary>
        /// Plugin Unique UUID
        /// </summary>
        public string UniqueUUID => "4D03EFF2-5C76-475B-9E45-DC610B09CF9E";

        /// <summary>
        /// Indicates whether a license is required from the license manager.
        /// </summary>
        public bool RequireLicenseFromLicenseEngine => false;

        /// <summary>
        /// Localized name of the plugin
        /// </summary>
        public string Name => _menuResources.GetString("MenuPersonalDirectory");

        /// <summary>
        ///  Localized description of the plugin
        /// </summary>
        public string Description => _menuResources.GetString("MenuPersonalDirectory");

        /// <summary>
        ///  Small version of an icon representing the plugin
        /// </summary>
        public Image ImageSmall => Properties.Resources.Directory_icons_22x22_Personal_Directory;

        /// <summary>
        ///  Large version of an icon representing the plugin
        /// </summary>
        public Image ImageLarge => Properties.Resources.Directory_icons_32x32_Personal_Directory;

        /// <summary>
        /// URI to the plugins documentation or website
        /// </summary>
        public Uri ExternalURL => new Uri("https://www.vendor.example/");

        /// <summary>
        /// Get the assembly version of the plugin
        /// </summary>
        public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Get the type of feature the plugin represents: phone, backup or navigation
        /// </summary>
        public LoadedFeatures Feature => LoadedFeatures.NumberPhoneSearch;

        /// <summary>
        /// Dependencies to other plugins. If a plugin depends on other plugins the 
        /// other plugins will be loaded first.
        /// </summary>
        public Dependency[] Dependencies => null;

        /// <summary>
        /// Get the name for document containing the settings stored by the plugin
        /// </summary>
        public string SettingsDocumentName => UniqueUUID;

        /// <summary>
        /// Gets or sets the list of keyboard actions which are registered by the plugin.
        /// </summary>
        /// <value>The keyboard actions.</value>
        public System.Collections.Generic.List<ShortcutAction> KeyboardActions
        {
            // No keyboard actions are offered, and assignments are discarded.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Defines which cultures of IEldaNixBase are supported
        /// </summary>
        public string[] SupportedCultures => new[] { "en-US" };

        /// <summary>
        /// Tells the default page of the plugin to the <see cref="Windows.Forms.Container.PageViewContainer"/> to integrate
        /// the pages to the appropriate parent.
        /// If a plugin doesn't want to have a default page, it should return null.
        /// The PageViewContainer doesn't know about the type of the IPage and could successfully integrate a different page.
        /// </summary>
        public IPage DefaultPage => null;

        /// <summary>
        /// Notify the plugin that the units startup has finished 
        /// </summary>
        public void OnApplicationFinishedLoading()
        {
        }

        /// <summary>
        /// User changed language
        /// </summary>
        /// <param name="newCulture">new culture</param>
        public void OnApplicationCultureChanged(CultureInfo newCulture)
        {
            TranslateMenus();
            PersonalDirectoryFactory.Instance.SearchDialogPresenter.Translate();
        }

        /// <summary>
        /// User changed font
        /// </summary>
        /// <param name="font">new font</param>
        public void OnApplicationFontChanged(Font font)
        {
        }

        public void OnNetworkConnectivityChanged(IOperatorEngine engine, NetworkConnectivityChangedArgs args)
        {
        }

        public void OnNetworkAddressChanged(IOperatorEngine engine, EventArgs e)
        {
        }

        /// <summary>
        /// Deinitializes the plugin
        /// </summary>
        public bool Unload()
        {
            // The flag is cleared first so searches and lookups arriving during teardown return
            // early.
            _isInitialized = false;
            UnRegisterMenus();

            return true;
        }

        /// <summary>
        /// Asks the sub module for it's settingsControls.
        /// This can return null for those sub modules without any settings controls.
        /// The settings control must consider the visibility constraints of IEldaNixBase.
        /// </summary>
        /// <returns><c>true</c> if this plugin provides a settings field; <c>false</c> otherwise.</returns>
        /// <param name="settingsControls">the list of ISettingsControls</param>
        public bool GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControls)
        {
            // The plugin has no settings controls, so false signals that nothing is provided.
            settingsControls = null;
            return false;
        }

        /// <summary>
        /// This event is raised, whenever the captions or visibilities of the sub modules settings controls changed.
        /// </summary>
        public void OnSettingsControlsChanged(IEnumerable<SettingsControlInfo> settingsControls)
        {
        }

        /// <summary>
        /// Returns the settings container to integrate your settings pages.
        /// </summary>
        /// <param name="title">Title which is presented in the list of settings containers</param>
        /// <param name="settingsContainerControl">The settings container control to integrate your settings control</param>
        /// <returns></returns>
        public bool RegisterSettingsContainer(out string title, out Control settingsContainerControl)
        {
            settingsContainerControl = null;
            title = "";

            return false;
        }

        /// <summary>
        /// occours when the container is closing, if you need to reject closing the container return false, true to accept closing the container
        /// </summary>
        /// <param name="settingsContainerControl"></param>
        /// <returns>true to allow container closing, false overwise</returns>
        public bool SettingsContainerClosing(Control settingsContainerControl)
        {
            // Always refuses to close; since no container is registered, this is not expected to
            // be called.
            return false;
        }

        /// <summary>
        /// The last saved user settings are delivered via this method
        /// </summary>
        /// <param name="savedSettings"></param>
        public void OnReceiveUserSettings(SettingsDocument savedSettings)
        {
            // Settings replace the factory's copy and the factory is initialized again, so
            // handlers pick up the restored path; this may come after Initialize and runs Init a
            // second time.
            PersonalDirectoryFactory.Instance.UserSettings = UserSettings.FromSettingsDocument(savedSettings);
            PersonalDirectoryFactory.Instance.Init();
            _isInitialized = true;
            // Assigning through the property pushes the restored value into the search handler as
            // well as the settings.
            SearchEnabled = PersonalDirectoryFactory.Instance.UserSettings.SearchEnabled;
            // Name order comes from the engine's user settings, not from this plugin's own
            // document.
            SyncNameSearchProperties();
            DumpSettings();
        }

        /// <summary>
        /// Writes the restored settings to the trace output for diagnostics only.
        /// </summary>
        private void DumpSettings()
        {
            var builder = new StringBuilder();
            builder.AppendLine("--- Personal Directory Setting ----");
            builder.AppendFormat("Include in search: {0}", PersonalDirectoryFactory.Instance.UserSettings.SearchEnabled).AppendLine();
            builder.AppendFormat("Path: {0}", PersonalDirectoryFactory.Instance.UserSettings.Path).AppendLine();
            Trace.WriteLine(builder.ToString());
        }

        /// <summary>
        /// The last saved machine settings are delivered via this method
        /// </summary>
        /// <param name="savedSettings"></param>
        public void OnReceiveMachineSettings(SettingsDocument savedSettings)
        {
            return;
        }

        /// <summary>
        /// This methods is called when the unit is about to store its machine independent settings
        /// </summary>
        /// <param name="isClosing">if the application is closing sub modules may want to store other settings now</param>
        /// <returns>the settings in XML format as XDocument</returns>
        public SettingsDocument OnRequestUserSettings(bool isClosing)
        {
            // Copies the current flag back before serializing, though the setter already keeps it
            // in step.
            PersonalDirectoryFactory.Instance.UserSettings.SearchEnabled = SearchEnabled;
            // The document is named by the plugin's UUID, matching SettingsDocumentName, so it
            // comes back on the next start.
            return UserSettings.CreateSettingsDocument(UniqueUUID, PersonalDirectoryFactory.Instance.UserSettings);
        }

        /// <summary>
        /// This methods is called when the unit is about to store its machine specific settings
        /// </summary>
        /// <param name="isClosing">if the application is closing sub modules may want to store other settings now</param>
        /// <returns>the settings in XML format as XDocument</returns>
        public SettingsDocument OnRequestMachineSettings(bool isClosing)
        {
            // There are no machine settings; null means nothing is stored.
            return null;

        }

        /// <summary>
        /// Gets the requested settings for migration
        /// </summary>
        /// <param name="machineSettings">The machine settings which were formerly provided by <see cref="OnRequestMachineSettings"/>.</param>
        /// <param name="userSettings">The user settings which were formerly provided by <see cref="OnRequestUserSettings"/>.</param>
        public List<SettingsDocument> OnReceiveSettingsForMigration(List<SettingsDocument> machineSettings, List<SettingsDocument> userSettings)
        {
            // User settings pass through unchanged during migration, and machine settings are
            // dropped.
            return userSettings;
        }

        /// <summary>
        /// Is called before the settings source will be saved. If its returns false, the saving is interrupted
        /// </summary>
        /// <returns></returns>
        public bool ValidateSettings()
        {
            // Always false; per the interface contract this would interrupt saving whenever it is
            // consulted.
            return false;
        }

        /// <summary>
        /// Is called when the user double clicks the node in search directory or on pressing return
        /// The plugin can return true to interrupt further action processing
        /// </summary>
        /// <param name="activatedNode">the node affected</param>
        /// <returns>true if the plugin handles the action, false otherwise</returns>
        public bool OnActionNodeActivated(TreeNode activatedNode)
        {
            return false;
        }

        /// <summary>
        /// Called when a shortcut is triggered
        /// </summary>
        /// <param name="sender">the control which triggered theis event</param>
        /// <param name="callbackID">the callback identifier to pick the shortcut from the plugins KeyboardActions list</param>
        /// <returns>true if the plugins handles further action, false otherwise</returns>
        public bool OnShortcutActionTriggered(object sender, string callbackID)
        {
            return false;
        }

        /// <summary>
        /// Occours when the user clicked on an already shown message notification
        /// </summary>
        /// <returns>True, when the plugins accepted the message click and wants the notifier to close the context window</returns>
        public bool OnMessageNotificationClicked()
        {
            return false;
        }

        /// <summary>
        /// Save the current keyboard schema / sequence.
        /// </summary>
        /// <param name="targetPath">The path where to save the schema to.</param>
        /// <returns>True, when operation succeded, false otherwise.</returns>
        public bool SaveKeyboardSchemaToFile(string targetPath)
        {
            return false;
        }

        /// <summary>
        /// Loads the keyboard schema from file.
        /// </summary>
        /// <param name="targetPath">The target path.</param>
        /// <returns>True when operation succeded, false otherwise.</returns>
        public bool LoadKeyboardSchemaFromFile(string targetPath)
        {
            return false;
        }

        /// <summary>
        /// Restore default schema for that plugin.
        /// </summary>
        /// <returns>True when operation succeded, false otherwise.</returns>
        public bool RestoreDefaultKeyboardSchema()
        {
            return false;
        }

        /// <summary>
        /// Notify the plugin about keyboard schema changed.
        /// </summary>
        public void KeyboardSchemaChanged()
        {
            return;
        }

        /// <summary>
        /// Gets the translated shortcuts.
        /// </summary>
        /// <returns>The shortcut mapping. May be null. Must not contain duplicate items.</returns>
        public ShortcutAction[] GetTranslatedShortcuts()
        {
            return new ShortcutAction[] { };
        }

        /// <summary>
        ///  Dispose the object
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        /// <summary>
        /// Reads the engine's first-name preference and applies it to the search handler; it runs
        /// on start-up, on restored settings and on every machine settings change.
        /// </summary>
        private void SyncNameSearchProperties()
        {
            _operatorEngine.WriteToLog(LogLevels.Debug, "PersonalDirectoryPlugin::SyncNameSearchProperties()");
            var searchByFirstName = _operatorEngine.ReadUserSettings().SearchByFirstName;
            _operatorEngine.WriteToLog(LogLevels.Debug, "SearchByFirstName value = {0}", searchByFirstName);
            PersonalDirectoryFactory.Instance.SearchHandler.SearchByFirstnameFirst = searchByFirstName;
        }

        #region IPersonalDirectoryProposalHandler Implementation

        public IUnifiedDirectoryResultItem AddEntry(IUnifiedDirectoryResultItem entry)
        {
            // Delegates to the proposal handler, which shows the dialog and audits a saved entry.
            return PersonalDirectoryFactory.Instance.ProposalHandler.AddEntry(entry);
        }

        public IUnifiedDirectoryResultItem EditEntry(IUnifiedDirectoryResultItem entry)
        {
            return PersonalDirectoryFactory.Instance.ProposalHandler.EditEntry(entry);
        }

        #endregion

        #region Menus

        /// <summary>
        /// A higher value than other plugins may change load order; dependencies are declared as
        /// none.
        /// </summary>
        public int LoadPriority => 10;

        private void RegisterMenus()
        {
            // Texts come from resources so TranslateMenus can refresh them when the culture
            // changes.
            _mnuPersonalDirectory = new ToolStripMenuItem(_menuResources.GetString("MenuPersonalDirectory"));

            _mnuPersonalDirectoryAdd =
                new ToolStripMenuItem(_menuResources.GetString("MenuPersonalDirectoryAdd"), null,
                    (sender, args) => PersonalDirectoryFactory.Instance.ProposalHandler.AddEntry(null));

            _mnuPersonalDirectoryEdit = new ToolStripMenuItem(_menuResources.GetString("MenuPersonalDirectoryEdit"), null,
                (sender, args) => PersonalDirectoryFactory.Instance.SearchDialogPresenter.Show());

            _mnuPersonalDirectory.DropDownItems.Add(_mnuPersonalDirectoryAdd);
            _mnuPersonalDirectory.DropDownItems.Add(_mnuPersonalDirectoryEdit);

            // Only the parent item is registered; the two children go with it.
            _operatorEngine.RegisterMenu(DefaultMenu.MenuDirectory, _mnuPersonalDirectory);
        }

        private void UnRegisterMenus()
        {
            try
            {
                // Null when Unload runs before Initialize; failures during removal are ignored so
                // unloading always reports success.
                _operatorEngine?.RemoveMenu(_mnuPersonalDirectory);
            }
            catch
            {
            }
        }

        private void TranslateMenus()
        {
            // Throws if called before RegisterMenus, because the menu items are still null.
            _mnuPersonalDirectory.Text = _menuResources.GetString("MenuPersonalDirectory");
            _mnuPersonalDirectoryAdd.Text = _menuResources.GetString("MenuPersonalDirectoryAdd");
            _mnuPersonalDirectoryEdit.Text = _menuResources.GetString("MenuPersonalDirectoryEdit");
        }

        #endregion
    }
}
