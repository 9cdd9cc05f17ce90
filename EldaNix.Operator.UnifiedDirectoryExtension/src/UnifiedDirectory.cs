/*
 * Registers the directory feature view with the operator engine, owns the user's keyboard shortcut
 * settings and routes shortcut callbacks to the search, clear, dial, message and result-focus
 * actions. Settings arrive from a saved document, from the settings control, from an imported file
 * or from built-in defaults, and each route ends by translating descriptions and publishing the
 * list as KeyboardActions. After LoadSettings, KeyboardActions and _userSettings.KeyboardShortCuts
 * refer to the same list object, so edits through either are seen by both until one of them is
 * reassigned. SaveSettings copies the reference back on Unload, and OnRequestUserSettings
 * serializes whatever _userSettings holds at that moment.
 */
namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Interfaces;
    using Interfaces.Controls;
    using Interfaces.Enums;
    using Interfaces.Keyboard;
    using Interfaces.Storage;
    using Interfaces.ThirdParty;
    using EldaNix.Operator.UnifiedDirectoryExtension.Controls;
    using EldaNix.Operator.UnifiedDirectoryExtension.Views;
    using EldaNix.Windows.Forms;
    using EldaNix.Windows.Forms.Dialogs;
    using EldaNix.Windows.Forms.Interfaces;
    using ContactCardFactory = EldaNix.Operator.ContactCard.ContactCardFactory;
    using UnifiedSearchType = EldaNix.Operator.UnifiedDirectory.UnifiedSearchType;

    public sealed class UnifiedDirectory : EldaNixBase, IEldaNixSystemPlugin
    {
        internal const string UdSettingsKbShortcuts = "UD_ShortCuts";
        internal const string XmlStandardHeader = @"<?xml version=""1.0"" encoding=""utf-8"" ?>";
        private const string PerformSearchShortcutId = "02F70AFF-2A14-421A-9212-43C5BE70835C";
        private const string ClearSearchResultsId = "02F70AFF-2A14-421A-9212-43C5BE70835D";
        private const string PerformMakeCallShortcutId = "02F70AFF-2A14-421A-9212-43C5BE70835E";
        private const string SendMessageId = "02F70AFF-2A14-421A-9212-43C5BE70835H";
        private const string SendMessageSelectTemplateId = "02F70AFF-2A14-421A-9212-43C5BE70835J";
        private const string RepeatLastSearchShortCutId = "02F70AFF-2A14-421A-9212-43C5BE70835K";
        private const string SelectResultsId = "02F70AFF-2A14-421A-9212-43C5BE70835L";

        private IOperatorEngine _operatorEngine;
        private readonly UnifiedDirectoryFeatureView _directoryFeatureView;
        private readonly ComponentResourceManager _generalResources = new ComponentResourceManager(typeof(Translations.UnifiedDirectoryFeatureView));
        private readonly ComponentResourceManager _keyboardResources = new ComponentResourceManager(typeof(EldaNix.Operator.UnifiedDirectory.Translations.KeyboardMapping));
        private readonly ComponentResourceManager _settingsResources = new ComponentResourceManager(typeof(Translations.Settings));

        /// <summary>
        /// The seven callback ids ValidateShortCuts accepts: saved entries with any other id are
        /// dropped, and any of these that are absent are re-added from the defaults.
        /// </summary>
        private readonly List<string> ValidShortcuts = new List<string>
        {
            PerformSearchShortcutId,
            ClearSearchResultsId,
            PerformMakeCallShortcutId,
            SendMessageId,
            SendMessageSelectTemplateId,
            RepeatLastSearchShortCutId,
            SelectResultsId
        };

        private UserSettings _userSettings;

        public UnifiedDirectory(UnifiedDirectoryFeatureView view)
        {
            // The view is named with the constant plugin id, the same string used as
            // SettingsDocumentName.
            this._directoryFeatureView = view;
            this._directoryFeatureView.Name = this.UniqueUUID;
        }

        public override bool Initialize(RunningMode runningMode, Form owningForm, IOperatorEngine operatorEngine)
        {
            // Stored before the base call so that DebugOutput logs through the engine and not
            // through Trace.
            this._operatorEngine = operatorEngine;
            base.Initialize(runningMode, owningForm, operatorEngine);

            // Without saved settings (a first start) the default shortcuts apply, as for an empty
            // saved set.
            if (this._userSettings == null)
            {
                this.CreateDefaultSettings();
                // Settings received earlier through OnReceiveUserSettings leave _userSettings set,
                // so this branch then does nothing and those settings are kept.
                this.LoadSettings();
            }

            // The view must be a Control; the cast fails if the view type ever stops deriving from
            // one.
            this._operatorEngine.RegisterFeatureControl(this, LoadedFeatures.UnifiedDirectoryView, (Control)this._directoryFeatureView);

            // Name is read from resources, so the title follows the current UI culture.
            this._directoryFeatureView.Title = this.Name;

            return true;
        }
        
        private UserSettingsControl _userSettingsControl;
        public override bool GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControls)
        {
            if (this._userSettings == null)
                this.CreateDefaultSettings();

            // The control receives the live settings object rather than a copy, so its edits act
            // on the shortcuts this plugin holds.
            this._userSettingsControl = new UserSettingsControl(this._userSettings, this._settingsResources)
            {
                Dock = DockStyle.Fill,
                Name = this._generalResources.GetString("UnifiedDirectory.Title")
            };

            // Resetting swaps in a fresh defaults object and hands it to the control;
            // KeyboardActions keeps the old list until OnSettingsControlsChanged runs
            // LoadSettings.
            this._userSettingsControl.SetDefault += (sender, args) =>
            {
                this.CreateDefaultSettings();
                this.TranslateShortCutActions();
                this._userSettingsControl.Settings = this._userSettings;
            };

            // Import replaces the contents of the current shortcut list in place, and the control
            // holds that same list, so it sees the imported entries.
            this._userSettingsControl.Import += (sender, args) =>
            {
                using (var dlg = new SaveLoadKeyboardSchemaDlg(KeyboardSchemaAction.Import, null)
                {
                    DefaultFileName = "Unified"
                })
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(dlg.SelectedPath))
                            this.LoadKeyboardSchemaFromFile(dlg.SelectedPath);
                    }
                }
            };

            // Export writes _userSettings.KeyboardShortCuts, which is the list the control has
            // been editing.
            this._userSettingsControl.Export += (sender, args) =>
            {
                using (var dlg = new SaveLoadKeyboardSchemaDlg(KeyboardSchemaAction.Export, null)
                {
                    DefaultFileName = "Unified"
                })
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(dlg.SelectedPath))
                            this.SaveKeyboardSchemaToFile(dlg.SelectedPath);
                    }
                }
            };

            settingsControls = new[]
            {
                new SettingsControlInfo
                {
                    // The Uid is what OnSettingsControlsChanged searches for to find this entry
                    // among all plugins' controls.
                    Control         = this._userSettingsControl,
                    Scope           = SettingsScope.User,
                    Title           = this._userSettingsControl.Name,
                    Uid             = this.SettingsDocumentName
                }
            };

            return true;
        }
        public override void OnSettingsControlsChanged(IEnumerable<SettingsControlInfo> settingsControls)
        {
            // A null collection, a missing entry or an entry whose control is of another type all
            // end with no change.
            var result = settingsControls?.FirstOrDefault(x => x.Uid == this.SettingsDocumentName);
            if (result?.Control is UserSettingsControl)
            {
                var ctrl = (UserSettingsControl) result.Control;
                this._userSettings = ctrl.Settings;
                this.LoadSettings();
            }
        }
        public override bool ValidateSettings()
        {
            // Settings count as valid only when at least one shortcut exists; a null settings
            // object or list fails.
            return this._userSettings != null && this._userSettings.KeyboardShortCuts != null && this._userSettings.KeyboardShortCuts.Count > 0;
        }

        /// <summary>
        /// Returns a new list on each call, so changes to one settings object never reach the
        /// defaults used later by ValidateShortCuts. For example, Shift+Enter searches, Escape
        /// clears and F12 dials.
        /// </summary>
        private List<ShortcutAction> SetupDefaultKeyboardActions()
        {
            return new List<ShortcutAction>
            {
                new ShortcutAction(Keys.Enter | Keys.Shift, PerformSearchShortcutId, false, "UnifiedDirectory.Search", "Search"),
                new ShortcutAction(Keys.Escape, ClearSearchResultsId, false, "UnifiedDirectory.Clear", "Clear"),
                new ShortcutAction(Keys.F12, PerformMakeCallShortcutId, false, "UnifiedDirectory.Dial", "Dial"),
                new ShortcutAction(Keys.F11, SendMessageId, false, "UnifiedDirectory.SendMessage", "Send message"),
                new ShortcutAction(Keys.F11 | Keys.Shift, SendMessageSelectTemplateId, false, "UnifiedDirectory.SendMessageSelectTemplate", "Send message, select template"),
                new ShortcutAction(Keys.F5, RepeatLastSearchShortCutId, false, "UnifiedDirectory.RepeatLastSearch", "Repeat last search"),
                new ShortcutAction(Keys.Down, SelectResultsId, false, "UnifiedDirectory.SelectResults", "Select results")
            };
        }
        /// <summary>
        /// Replaces each known action's description with the string for the current culture; ids
        /// with no case keep their description. _userSettings must already be set.
        /// </summary>
        private void TranslateShortCutActions()
        {
            foreach (var action in this._userSettings.KeyboardShortCuts)
            {
                switch (action.CallbackID)
                {
                    case PerformMakeCallShortcutId:
                        action.Description = this._keyboardResources.GetString("UnifiedDirectory.Dial");
                        break;
                    case PerformSearchShortcutId:
                        action.Description = this._keyboardResources.GetString("UnifiedDirectory.Search");
                        break;
                    case ClearSearchResultsId:
                        action.Description = this._keyboardResources.GetString("UnifiedDirectory.Clear");
                        break;
                    case SendMessageId:
                        action.Description = this._keyboardResources.GetString("UnifiedDirectory.SendMessage");
                        break;
                    case SendMessageSelectTemplateId:
                        action.Description = this._keyboardResources.GetString("UnifiedDirectory.SendMessageSelectTemplate");
                        break;
                    case RepeatLastSearchShortCutId:
                        action.Description = this._keyboardResources.GetString("UnifiedDirectory.RepeatLastSearch");
                        break;
                    case SelectResultsId:
                        action.Description = this._keyboardResources.GetString("UnifiedDirectory.SelectResults");
                        break;
                }
            }
        }
        private void SaveSettings()
        {
            // Only the reference is copied, so any later change to KeyboardActions still reaches
            // these settings.
            this._userSettings.KeyboardShortCuts = this.KeyboardActions;
        }
        private void LoadSettings()
        {
            this.TranslateShortCutActions();
            // Publishes the same list object, which is why the two stay in step afterwards.
            this.KeyboardActions = this._userSettings.KeyboardShortCuts;
        }
        private void CreateDefaultSettings()
        {
            this._userSettings = new UserSettings
            {
                KeyboardShortCuts = this.SetupDefaultKeyboardActions()
            };
        }

        /// <summary>
        /// Always brings the directory page forward; the search input is reset only for Directory
        /// searches with the flag set. The search completion handler passes false, so showing
        /// results never clears what the operator typed.
        /// </summary>
        public void ActivateDirectoryTab(bool alsoActivateSearchControls, UnifiedSearchType type)
        {
            this.OperatorEngine.ActivateFeatureControl(this.DefaultPage);

            if (type == UnifiedSearchType.Directory)
            {
                if (alsoActivateSearchControls)
                {
                    this.OperatorEngine.ClearSearchInputToDefault(true);
                }
            }
        }

        #region IExtensionProvider implementation

        public override bool RestoreDefaultKeyboardSchema()
        {
            // Unlike LoadSettings this does not translate, so descriptions stay as
            // SetupDefaultKeyboardActions built them.
            this.CreateDefaultSettings();
            this.KeyboardActions = this._userSettings.KeyboardShortCuts;
            return true;
        }

        public override SettingsDocument OnRequestUserSettings(bool isClosing)
        {
            // Without settings, defaults are serialized so the saved document is never empty.
            if (this._userSettings == null)
                this.CreateDefaultSettings();

            return UserSettings.CreateSettingsDocument(this.SettingsDocumentName, this._userSettings);
        }
        public override void OnReceiveUserSettings(SettingsDocument savedSettings)
        {
            // Documents for other plugins are ignored, so only one named with this plugin's id is
            // read.
            if (savedSettings == null || savedSettings.Name != this.SettingsDocumentName)
                return;

            var settings = UserSettings.FromSettingsDocument(savedSettings);

            // An empty saved list is treated as a first start and replaced by defaults.
            if (settings.KeyboardShortCuts.Count == 0)
                this.CreateDefaultSettings();
            else
                this._userSettings = settings;

            // Validation repairs the parsed object in place; when that object was adopted above,
            // the repair applies to the live settings. For example, a saved set holding an unknown
            // id and lacking F5 loses the unknown entry and gets the default RepeatLastSearch
            // entry.
            this.ValidateShortCuts(settings);

            this.LoadSettings();
        }

        /// <summary>
        /// Runs in two passes: drop entries whose id is not in ValidShortcuts, then add defaults
        /// for any valid id still absent.
        /// </summary>
        private void ValidateShortCuts(UserSettings settings)
        {
            // Membership here uses the list's default case-sensitive comparison.
            var invalidShortcuts = settings.KeyboardShortCuts.Where(shortCut => !this.ValidShortcuts.Contains(shortCut.CallbackID)).ToList();

            if (invalidShortcuts.Count > 0)
            {
                // Removes every entry sharing an invalid id, including repeats of it.
                settings.KeyboardShortCuts.RemoveAll(x => invalidShortcuts.Any(y => y.CallbackID == x.CallbackID));
            }

            // The refill runs only while fewer than seven entries remain, and duplicate entries
            // count toward that total.
            if (settings.KeyboardShortCuts.Count < this.ValidShortcuts.Count)
            {
                var defaultKeyboardActions = this.SetupDefaultKeyboardActions();

                foreach (var shortcut in this.ValidShortcuts)
                {
                    // Here ids are matched ignoring case, unlike the filter above.
                    if (settings.KeyboardShortCuts.All(x => !string.Equals(x.CallbackID, shortcut, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        settings.KeyboardShortCuts.Add(defaultKeyboardActions.Find(x => x.CallbackID.Equals(shortcut, StringComparison.InvariantCultureIgnoreCase)));
                    }
                }
            }
        }

        public override bool Unload()
        {
            // Settings are handed back only through OnRequestUserSettings; this copies the current
            // list into them.
            this.SaveSettings();
            return true;
        }

        /// <summary>
        /// Gives the constant's name for log output. Ids without a case, including
        /// RepeatLastSearchShortCutId, come back unchanged.
        /// </summary>
        private string GetShortcutDescription(string callBackID)
        {
            switch (callBackID)
            {
                case PerformSearchShortcutId:
                    return nameof(PerformSearchShortcutId);
                case ClearSearchResultsId:
                    return nameof(ClearSearchResultsId);
                case PerformMakeCallShortcutId:
                    return nameof(PerformMakeCallShortcutId);
                case SendMessageId:
                    return nameof(SendMessageId);
                case SendMessageSelectTemplateId:
                    return nameof(SendMessageSelectTemplateId);
                case SelectResultsId:
                    return nameof(SelectResultsId);
            }

            return callBackID;
        }

        /// <summary>
        /// Returns true when this plugin handled the callback. When a manager call returns false,
        /// or an id is not recognised, control falls through to the base implementation.
        /// </summary>
        public override bool OnShortcutActionTriggered(object sender, string callbackID)
        {
            this.DebugOutput("OnShortcutActionTriggered()::{0}", this.GetShortcutDescription(callbackID));

            if (callbackID == PerformSearchShortcutId)
            {
                // The directory page is activated first so that the search runs with its view in
                // front.
                this.OperatorEngine.ActivateFeatureControl(this.DefaultPage);
                this.OperatorEngine.InvokeUDSearch();

                return true;
            }

            if (callbackID == ClearSearchResultsId)
            {
                // Any running search is aborted, then the displayed results are cleared.
                UnifiedDirectoryFactory.Instance.SearchManager.Abort();
                UnifiedDirectoryFactory.Instance.ClearSearchResultHandler.Clear();

                return true;
            }

            if (callbackID == PerformMakeCallShortcutId)
            {
                Trace.WriteLine("PerformMakeCallShortcutId::Invoking DialingManager:DialSelected...");
                // The dialing manager reports false when it placed no call, which hands the key to
                // the base handler.
                return ContactCard.ContactCardFactory.Instance.DialingManager.DialSelected() || base.OnShortcutActionTriggered(sender, callbackID);
            }

            if (callbackID == RepeatLastSearchShortCutId)
            {
                return ContactCardFactory.Instance.SearchManager.Repeat() || base.OnShortcutActionTriggered(sender, callbackID);
            }

            if (callbackID == SendMessageId || callbackID == SendMessageSelectTemplateId)
            {
                // Both message shortcuts share one call; the flag is true only for the
                // select-template variant.
                return ContactCardFactory.Instance.MessageManager.SendMessage(callbackID == SendMessageSelectTemplateId) || base.OnShortcutActionTriggered(sender, callbackID);
            }
            if (callbackID == SelectResultsId)
            {
                // Focus moves to the results only when there are results and the search control
                // has focus; otherwise the key goes to the base handler.
                if (ContactCardFactory.Instance.ResultPresenter.HasResults)
                {
                    if (this.OperatorEngine.SearchControlHasFocus)
                    {
                        return ContactCardFactory.Instance.ResultPresenter.SetFocus();
                    }
                }
            }

            return base.OnShortcutActionTriggered(sender, callbackID);
        }
        public override void OnApplicationCultureChanged(CultureInfo newCulture)
        {
            base.OnApplicationCultureChanged(newCulture);

            // Title and Text both take the new title so the caption and the tab text agree.
            var title = this._generalResources.GetString("UnifiedDirectory.Title");
            this._directoryFeatureView.Title = title;
            this._directoryFeatureView.Text = title;

            this.TranslateShortCutActions();
        }

        #endregion


        #region IFeatureExtensionProvider implementation

        public override ShortcutAction[] GetTranslatedShortcuts()
        {
            // ToArray builds a new array, but its elements are the same ShortcutAction objects as
            // the live list.
            return this.KeyboardActions.ToArray();
        }

        /// <summary>
        /// The directory feature view doubles as the page activated by searches and shortcuts.
        /// </summary>
        public override IPage DefaultPage => this._directoryFeatureView;

        public override List<ShortcutAction> KeyboardActions { get; set; }
        /// <summary>
        /// Tied to the constant plugin id, so saved documents match across runs and cultures.
        /// </summary>
        public override string SettingsDocumentName => this.UniqueUUID;

        public override bool SaveKeyboardSchemaToFile(string targetPath)
        {
            // The schema is written under this.Name, which is culture dependent.
            return ShortcutAction.ExportShortcutsToFile(targetPath, this.Name, this._userSettings.KeyboardShortCuts.ToArray());
        }
        public override bool LoadKeyboardSchemaFromFile(string targetPath)
        {
            try
            {
                ShortcutAction[] shortcuts;
                // On a failed import the current shortcuts are left untouched.
                if (!ShortcutAction.ImportShortcutsFromFile(targetPath, this.Name, out shortcuts))
                {
                    this.DebugOutput("Failed to import UD shortcuts");
                    return false;
                }

                // The list is cleared and refilled in place so every holder of this list object
                // sees the new entries; imported ids are not checked against ValidShortcuts.
                this._userSettings.KeyboardShortCuts.Clear();
                this._userSettings.KeyboardShortCuts.AddRange(shortcuts);

                this.TranslateShortCutActions();

                this.KeyboardActions = this._userSettings.KeyboardShortCuts;

                return true;
            }
            catch (Exception ex)
            {
                // Any exception while importing is logged and reported as false rather than
                // raised.
                this.DebugOutput(ex.Message);
                return false;
            }
        }


        #endregion

        #region IEldaNixPlugin implementation
        public string UniqueUUID => "1292F509-3EBA-42C1-BC9D-2977C7BE6E40";

        public bool RequireLicenseFromLicenseEngine => false;

        public string Name => this._generalResources.GetString("UnifiedDirectory.Title");

        public string Description => this._generalResources.GetString("UnifiedDirectory.Description");

        public Image ImageSmall => Resources.LDAP_22x22;

        public Image ImageLarge => Resources.LDAP_32x32;

        public Uri ExternalURL => new Uri("http://eldanix.example");

        public string Version => "1.1";

        public LoadedFeatures Feature => LoadedFeatures.UnifiedDirectoryFeature;

        public Dependency[] Dependencies => new Dependency[0];

        #endregion IEldaNixPlugin implementation

        #region IDisposable implementation

        public void Dispose()
        {
        }

        #endregion

        #region Private methods

        private void DebugOutput(string format, params object[] args)
        {
            // The format gets a "UD:" prefix before the arguments are applied, so every message
            // carries it.
            var outputString = string.Format("UD:" + format, args);

            // Before Initialize stores the engine, messages go to Trace.
            if (this._operatorEngine != null)
                this._operatorEngine.WriteToLog(LogLevels.Info, outputString);
            else
                Trace.WriteLine(outputString);
        }

        #endregion

        #region Other
        
        public int LoadPriority => 10;

        #endregion
    }
}
