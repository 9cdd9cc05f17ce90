/*
 * Loads, starts, tracks and shuts down third-party plugins for the main form, and sets up
 * machine-wide settings. StartPluginsEngine hands a plugin folder to FeatureEngine, and
 * InitializeStartPlugins then walks the plugins list. For each plugin it applies the stored
 * uninstalled and disabled flags, checks dependencies, loads it through LoadPlugin, and removes
 * plugins that fail. Plugin flags are read from pluginStateDocument as "uninstalled,disabled" text
 * keyed by the plugin's UniqueUUID, and StopPluginsEngine writes that document back out when
 * plugins unload. InitMachineSettings sets isMigrating when it finds the legacy settings document,
 * and InitializeStartPlugins finishes that migration after plugins load and then clears the flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Presence.Base.Model;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Windows.Forms.Dialogs;

// ReSharper disable UseNameofExpression
namespace EldaNix.Branevo.Operator
{
    public partial class MainForm : Form, IOperatorEngine
    {
        /// <summary>
        ///     Called to start the presence provider plugin
        /// </summary>
        private bool StartPresenceProvider(IPresenceLookupProvider plugin)
        {
            // A plugin that throws during Initialize is logged at Debug level and reported as not
            // started, so the caller gets false either way. The three Start methods below follow
            // the same pattern.
            try
            {
                WriteToLog(LogLevels.Debug, "StartPresenceProvider()::Trying to load {0} with Version {1} and ID {2}", plugin.Name, plugin.Version, plugin.UniqueUUID);
                // The form passes itself twice, once for each engine-side parameter that
                // Initialize takes.
                return plugin.Initialize(RunningMode.Operator, this, this);
            }
            catch (Exception ex)
            {
                WriteToLog(LogLevels.Debug, "An error occured when trying to load the Presence provider '{0}' : {1}", plugin.Name, ex);
            }
            return false;
        }

        /// <summary>
        /// Called to start the statistics collector plugin
        /// </summary>
        /// <param name="plugin">The plugin to start</param>
        /// <returns>True if successfull otherwise false</returns>
        private bool StartStatisticsCollector(IStatisticsCollector plugin)
        {
            try
            {
                WriteToLog(LogLevels.Debug, "StartStatisticsCollector()::Trying to load {0} with Version {1} and ID {2}", plugin.Name, plugin.Version, plugin.UniqueUUID);
                return plugin.Initialize(RunningMode.Operator, this, this);
            }
            catch (Exception ex)
            {
                WriteToLog(LogLevels.Debug, "An error occured when trying to load the statistics collector '{0}' : {1}", plugin.Name, ex);
            }
            return false;
        }

        /// <summary>
        /// Calle to start the call notifier plugin
        /// </summary>
        /// <param name="plugin">The plugin to start</param>
        /// <returns>True if successfull otherwise false</returns>
        private bool StartCallNotifier(ICallNotification plugin)
        {
            try
            {
                WriteToLog(LogLevels.Debug, "StartCallNotifier()::Trying to load {0} with Version {1} and ID {2}", plugin.Name, plugin.Version, plugin.UniqueUUID);
                return plugin.Initialize(RunningMode.Operator, this, this);
            }
            catch (Exception ex)
            {
                WriteToLog(LogLevels.Debug, "An error occured when trying to load the call notifier collector '{0}' : {1}", plugin.Name, ex);
            }
            return false;
        }

        /// <summary>
        /// Called to start the contact center plugin
        /// </summary>
        /// <param name="plugin">The plugin to start</param>
        /// <returns>True if successfull otherwise false</returns>
        private bool StartContactCenter(IContactCenter plugin)
        {
            try
            {
                WriteToLog(LogLevels.Debug, "StartContactCenter()::Trying to load {0} with Version {1} and ID {2}", plugin.Name, plugin.Version, plugin.UniqueUUID);
                return plugin.Initialize(RunningMode.Operator, this, this);
            }
            catch (Exception ex)
            {
                WriteToLog(LogLevels.Debug, "An error occured when trying to load the contact center plugin '{0}' : {1}", plugin.Name, ex);
            }
            return false;
        }

        /// <summary>
        ///     Starts the engine that loads the 3rd party plugins
        /// </summary>
        private void StartPluginsEngine()
        {
            // FeaturePackBasePath is combined with the relative search path, so plugins are looked
            // up under the feature pack folder.
            var pluginsSearchDir = Path.Combine(FeaturePackBasePath, ThirdPartyPluginSearchPath);
            // A failure to create the folder is ignored on purpose. LoadPlugins is still called
            // and gets the path whether or not the folder exists.
            try
            {
                if (!Directory.Exists(pluginsSearchDir))
                {
                    Directory.CreateDirectory(pluginsSearchDir);
                }
            }
            catch
            {
            }
            FeatureEngine?.LoadPlugins(pluginsSearchDir);
        }

        /// <summary>
        ///     This method is called to start all the plugins that were found in <see cref="StartPluginsEngine" />
        /// </summary>
        private void InitializeStartPlugins()
        {
            // Even with no plugins, the load-complete event is still raised so that listeners are
            // not left waiting.
            if (plugins == null || plugins.Count <= 0)
            {
                WriteToLog(LogLevels.Debug, "MainForm::StartPluginsEngine() : No plugins found/loaded, can't start engine.");
                _onPluginsLoadComplete?.Invoke(this, EventArgs.Empty);
                return;
            }

            // Failed plugins are collected here and removed after the loop, because removing items
            // from plugins inside the foreach would throw an InvalidOperationException.
            var failedPlugins = new List<PluginBase>();
            foreach (var pluginEx in plugins)
            {
                try
                {
                    if (pluginEx?.Plugin == null)
                    {
                        continue;
                    }

                    LoadPluginStateForPlugin(pluginEx, out var setUninstalled, out var setDisabled);
                    pluginEx.UnInstalled = setUninstalled;
                    pluginEx.Disabled = setDisabled;

                    // Uninstalled plugins count as failed, so they are unloaded and dropped from
                    // plugins below. Disabled plugins are only skipped and stay in the list for
                    // SnapshotDevice and StopPluginsEngine to see.
                    if (pluginEx.UnInstalled || pluginEx.Disabled)
                    {
                        if (setUninstalled)
                        {
                            pluginEx.UnInstalled = true;
                            failedPlugins.Add(pluginEx);
                            WriteToLog(LogLevels.Warning, $"{pluginEx.Plugin.Name} has been marked as un-installed, skipping");
                        }
                        else if (setDisabled)
                        {
                            pluginEx.Disabled = true;
                            WriteToLog(LogLevels.Warning, $"{pluginEx.Plugin.Name} has been marked as disabled, skipping initialization");
                        }

                        continue;
                    }

                    // A plugin without a BaseHandler is skipped without being marked as failed, so
                    // it stays in plugins but is never loaded.
                    if (pluginEx.BaseHandler == null)
                    {
                        continue;
                    }

                    //Handle dependencies 
                    if (!IsDependenciesOK(pluginEx.Plugin?.Dependencies))
                    {
                        failedPlugins.Add(pluginEx);
                        continue;
                    }

                    try
                    {
                        if (!LoadPlugin(pluginEx))
                        {
                            failedPlugins.Add(pluginEx);
                        }
                    }
                    catch (Exception ex)
                    {
                        WriteToLog(LogLevels.Warning, "Plugin failed to initialize: {0}", ex);
                        failedPlugins.Add(pluginEx);
                    }
                }
                catch (Exception ex)
                {
                    // The inner catch may already have added this plugin, so the check keeps it
                    // from being listed twice.
                    if (!failedPlugins.Contains(pluginEx))
                    {
                        failedPlugins.Add(pluginEx);
                    }

                    WriteToLog(LogLevels.Info, "Unable to load a plugin, reason: {0}", ex);
                }
            }

            if (failedPlugins.Count > 0)
            {
                foreach (var plugin in failedPlugins)
                {
                    // A failed plugin is unloaded and its control entry is removed before it is
                    // dropped. An Unload exception is logged and does not stop the clean-up of the
                    // remaining failed plugins.
                    if (plugin.BaseHandler != null)
                    {
                        try
                        {
                            plugin.BaseHandler.Unload();
                        }
                        catch (Exception otherEx)
                        {
                            WriteToLog("Unable to Unload plugin {0}{1}{2}", (plugin.Plugin != null ? plugin.Plugin.Name + " " + plugin.Plugin.Version : "Plugin could not be queried for it's state"), Environment.NewLine, otherEx);
                        }
                        _basicControls.Remove(plugin.BaseHandler);
                    }
                    plugins.Remove(plugin);
                }
            }

            // migrate if needed
            if (isMigrating)
            {
                // The migration flag comes from InitMachineSettings. machineSettingsDocument still
                // refers to the legacy document, even though InitMachineSettings removed it from
                // machineSettingsDocuments, and here it is handed to the plugins together with the
                // user documents.
                WriteToLog("Migration: Dispatching settings for migration...");
                var settingsForMigrationList = new[] { machineSettingsDocument }.ToList();
                // If the handlers return null, the existing user documents are kept unchanged.
                var result = OnProcessLoadUserSettings(settingsForMigrationList, userSettingsDocuments);
                if (result != null)
                {
                    userSettingsDocuments = result;
                }
                else
                {
                    WriteToLog("Migration: Dispatched user settings returned null. This was unexpected...");
                }
                SettingsHelper.SaveMachineSettings(machineSettingsDocuments, false);
                WriteToLog("Migration: Done!");

                isMigrating = false;
                // The UI is initialized only after migration, so it sees the migrated settings.
                InitializeUi(UiState.Initialized);
            }

            _onPluginsLoadComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns true only when the plugin ends up loaded. A plugin that is already loaded
        /// returns true straight away, so calling this again has no effect.
        /// </summary>
        private bool LoadPlugin(PluginBase plugin)
        {
            if (plugin == null)
            {
                return false;
            }
            if (plugin.IsLoaded)
            {
                return true;
            }

            // A plugin that implements IEldaNixBase is initialized through that interface. The
            // flag then keeps the BaseHandler from being initialized a second time further down.
            var alreadyInitialized = false;

            if (plugin.Plugin is IEldaNixBase iBase)
            {
                WriteToLog(LogLevels.Info, "Initializing plugin " + plugin.Plugin.Name + ", version " + plugin.Plugin.Version);
                alreadyInitialized = iBase.Initialize(RunningMode.Operator, this, this);
                if (!alreadyInitialized)
                {
                    return false;
                }
            }

            // Plugins are told apart by BaseHandler.SettingsDocumentName. If any other plugin in
            // the list has the same name, this one is refused. For example, two plugins that both
            // use the document name "X" cannot both be loaded through this check.
            if (plugin.BaseHandler != null && plugins.Where(x => x != plugin && x.BaseHandler != null).Any(x => x.BaseHandler.SettingsDocumentName == plugin.BaseHandler.SettingsDocumentName))
            {
                WriteToLog(LogLevels.Info, "The plugin with doc identifier {0} was already loaded, skipping...", plugin.BaseHandler.SettingsDocumentName);
                return false;
            }

            try
            {
                // Dependencies are checked here as well as in InitializeStartPlugins, so other
                // callers cannot load a plugin whose dependencies are not met.
                if (!IsDependenciesOK(plugin.Plugin?.Dependencies))
                    return false;
                if (plugin.BaseHandler == null)
                    return false;

                if (!alreadyInitialized && !plugin.BaseHandler.Initialize(RunningMode.Operator, this, this))
                {
                    // If BaseHandler initialization fails, the handler is unloaded to release
                    // whatever it set up. Errors from that unload are ignored.
                    try { plugin.BaseHandler.Unload(); } catch { }
                    return false;
                }

                // IsLoaded is set before OnApplicationFinishedLoading. If that callback throws,
                // the catch below still returns false while the plugin stays marked as loaded.
                plugin.IsLoaded = true;
                plugin.BaseHandler.OnApplicationFinishedLoading();

                if (plugin.Plugin != null)
                    WriteToLog(LogLevels.Info, "Successfully loaded plugin " + plugin.Plugin.Name + ", version " + plugin.Plugin.Version);
            }
            catch (Exception ex)
            {
                WriteToLog(LogLevels.Info, "A error occured when loading plugin {0}: {1}", plugin.Plugin?.Name ?? "Unknown", ex);
                return false;
            }

            return true;
        }

        private void InjectPresenceProviderToAllPresenceHandlers()
        {
            // Only the first plugin that is an IPresenceHandler and the first active feature set
            // are used. Nothing happens unless that feature set is also an IPresenceProvider.
            var presenceProvider = plugins.FirstOrDefault(p => p.Plugin is IPresenceHandler);
            var featureProvider = featureSets.FirstOrDefault(x => x.IsActive);

            if ((presenceProvider?.Plugin is IPresenceHandler presenceHandler) && (featureProvider?.OperatorFeatureSet is IPresenceProvider presenceProviderPlugin))
            {
                presenceHandler.PresenceServerLicensed = IsBlfLicensed();
                presenceHandler.BLFEnabled = userSettings.BlfEnabled;
                presenceHandler.SupportedDeviceTypes = presenceProviderPlugin.SupportedDeviceTypes;
                presenceHandler.DeviceInformation = presenceProviderPlugin.DeviceInformation;
                // The form subscribes to width changes each time this method runs and the
                // condition above holds.
                presenceHandler.WidthChanged += OnWidthChanged;

                // Device states are exported only when BLF is enabled in user settings and there
                // is at least one stored state.
                if (userSettings.BlfEnabled && blfStates != null && blfStates.Length > 0)
                {
                    presenceHandler.OnPCXExportDevices(blfStates);
                }
            }
        }

        /// <summary>
        /// Called to load the plugin state for a plugin (Disabled/Unistalled)
        /// </summary>
        /// <param name="plugin">The plugin to set the values for</param>
        /// <param name="setUninstalled">The status of the un installed flag</param>
        /// <param name="setDisabled">The state of the disabled flag</param>
        private void LoadPluginStateForPlugin(PluginBase plugin, out bool setUninstalled, out bool setDisabled)
        {
            // Both flags start as false, so a missing document, missing entry or badly formed
            // entry leaves the plugin installed and enabled.
            setUninstalled = setDisabled = false;

            if (plugin?.Plugin == null)
            {
                return;
            }

            if (this.pluginStateDocument != null)
            {
                var value = this.pluginStateDocument[plugin.Plugin.UniqueUUID].Value;
                if (String.IsNullOrEmpty(value))
                {
                    return;
                }

                // Empty entries are removed before counting. For example, "True,,False" becomes
                // two parts, and "True" alone is one part, so the method returns with both flags
                // false.
                var parts = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2)
                {
                    return;
                }

                // The two parts are parsed separately. "True,False" sets uninstalled to true and
                // disabled to false. "x,True" leaves uninstalled false but still sets disabled to
                // true.
                if (bool.TryParse(parts[0], out var result))
                {
                    setUninstalled = result;
                }
                if (!bool.TryParse(parts[1], out result))
                {
                    return;
                }

                setDisabled = result;
            }
        }

        /// <summary>
        /// Applies the stored plugin state (Disabled/Unistalled) to the plugin
        /// </summary>
        /// <param name="plugin">The plugin to update</param>
        private void ApplyPluginState(ref PluginBase plugin)
        {
            if (plugin == null)
            {
                return;
            }

            // Sets the stored flags on the plugin object. InitializeStartPlugins does the same
            // thing inline.
            LoadPluginStateForPlugin(plugin, out var setUninstalled, out var setDisabled);
            plugin.UnInstalled = setUninstalled;
            plugin.Disabled = setDisabled;
        }

        private void UpdatePluginsStates(PluginBase plugin)
        {
            if (plugin == null)
            {
                return;
            }
            // A plugin without a UniqueUUID is not recorded, because that ID is the key in the
            // state document.
            if (String.IsNullOrEmpty(plugin.Plugin?.UniqueUUID) || plugin.Plugin == null)
            {
                return;
            }
            if (this.pluginStateDocument == null)
            {
                // The document is created on first use, so the indexer assignment below always has
                // a document to write to.
                this.pluginStateDocument = new SettingsDocument("ab8788d4-2620-4eea-aaf8-5e9e1cb5d3ec", new SettingsElement[0], true);
            }

            // Written as "UnInstalled,Disabled" with bool.ToString, for example "False,True".
            // LoadPluginStateForPlugin reads back exactly this format.
            this.pluginStateDocument[plugin.Plugin.UniqueUUID].Value = $"{plugin.UnInstalled},{plugin.Disabled}";
        }

        /// <summary>
        ///     This method tells all plugins that we're shutting down and exchanges settings
        /// </summary>
        private void StopPluginsEngine()
        {
            // With no plugins, this returns before a state document is created or added, so no
            // plugin state is saved.
            if (plugins == null || plugins.Count <= 0)
            {
                WriteToLog(LogLevels.Debug, "MainForm::StopPluginsEngine() : No plugins loaded.");
                return;
            }

            // A fresh state document is used, so only plugins that are still in the list have
            // their flags saved.
            this.pluginStateDocument = new SettingsDocument("ab8788d4-2620-4eea-aaf8-5e9e1cb5d3ec", null, true);

            foreach (var pluginEx in plugins)
            {
                // The flags are recorded before unloading. UnloadPlugin does not change
                // UnInstalled or Disabled.
                UpdatePluginsStates(pluginEx);

                try
                {
                    if (pluginEx.BaseHandler != null)
                    {
                        WriteToLog(LogLevels.Debug, "Requesting settings document {0} for plugin {1}", pluginEx.BaseHandler.SettingsDocumentName, pluginEx.Plugin.Name);
                        // Settings are requested before UnloadPlugin runs, while the handler is
                        // still live. A result without a name is dropped.
                        var settings = pluginEx.BaseHandler.OnRequestUserSettings(true);
                        if (!String.IsNullOrEmpty(settings?.Name))
                            userSettingsDocuments.Add(settings);
                    }
                }
                catch (Exception ex)
                {
                    WriteToLog(LogLevels.Info, "Unloading plugin caused an error: {0}", ex);
                }

                UnloadPlugin(pluginEx);
            }

            // The plugin state document is saved along with the user settings documents.
            this.userSettingsDocuments.Add(this.pluginStateDocument);
        }

        /// <summary>
        ///     Unloads the plugin from the plugin list (if it was loaded)
        /// </summary>
        private void UnloadPlugin(PluginBase plugin)
        {
            // Nothing is unloaded until the control map exists, and that includes plugins with no
            // control.
            if (_basicControls == null)
                return;

            if (plugin?.Plugin == null)
                return;

            WriteToLog(LogLevels.Debug, "Unloading plugin {0}", plugin.Plugin.Name);

            try
            {
                if (plugin.BaseHandler != null)
                {
                    // Errors while removing the plugin's control from pamContainer are ignored, so
                    // BaseHandler.Unload still runs.
                    try
                    {
                        Control oldTabPage = null;
                        if (_basicControls.ContainsKey(plugin.BaseHandler))
                        {
                            oldTabPage = _basicControls[plugin.BaseHandler];
                        }

                        if (oldTabPage != null)
                        {
                            pamContainer.RemoveControl(oldTabPage);
                        }

                        _basicControls.Remove(plugin.BaseHandler);
                    }
                    catch
                    {
                    }

                    plugin.BaseHandler.Unload();
                }
                // The call-arrived registration is keyed by the plugin object itself. Clearing
                // IsLoaded lets LoadPlugin initialize the plugin again later.
                _callArrivedHandlers.Remove(plugin.Plugin);
                plugin.IsLoaded = false;
            }
            catch (Exception ex)
            {
                // An exception from Unload skips the IsLoaded reset above and is only logged.
                WriteToLog(LogLevels.Debug, "MainForm.PluginsEngine::UnloadPlugin() : {0}", ex);
            }
        }

        /// <summary>
        ///     Injects all information about devices to the presence provider
        /// </summary>
        /// <param name="devices"></param>
        public void SnapshotDevice(StatusData[] devices)
        {
            if (devices == null || !devices.Any())
            {
                return;
            }

            // The local copy of the list hides the plugins field. Only plugins that are loaded,
            // not disabled and not uninstalled receive the snapshot.
            var plugins = this.plugins.Where(p => p.Plugin is IPresenceProvider).ToList();

            foreach (var plugin in plugins)
            {
                if (plugin.Disabled || plugin.UnInstalled || !plugin.IsLoaded)
                {
                    continue;
                }
                var gatherer = (IPresenceProvider)plugin.Plugin;
                gatherer.SnapshotDevice(devices);
            }
        }

        /// <summary>
        ///     Called to inject all keyboard shortcuts to the specified plugin
        /// </summary>
        /// <param name="plugin"></param>
        /// <param name="shortcuts"></param>
        private void InjectKeyboardSchemeToPlugin(IEldaNixBase plugin, ShortcutAction[] shortcuts)
        {
            if (plugin == null)
                return;
            if (shortcuts == null)
                return;
            if (shortcuts.Length == 0)
                return;

            //for all shortcuts in this plugin
            for (var i = 0; i < plugin.KeyboardActions.Count; i++)
            {
                // Only actions marked as customizable take user key bindings. The others keep
                // their built-in keys.
                if (!plugin.KeyboardActions[i].IsCustomizable)
                {
                    //Cant customize this
                    continue;
                }

                //scan all callbacks created by user and see if there are a match for us
                for (var j = 0; j < shortcuts.Length; j++)
                {
                    // Matching uses CallbackID. The first user shortcut that matches wins, and
                    // later duplicates are ignored because of the break.
                    if (shortcuts[j].CallbackID != plugin.KeyboardActions[i].CallbackID)
                        continue;

                    plugin.KeyboardActions[i].Keys = shortcuts[j].Keys;
                    plugin.KeyboardActions[i].Check24tBit = shortcuts[j].Check24tBit;
                    break;
                }
            }

            // The plugin is notified even when no binding matched, but not when the early returns
            // above exit the method.
            plugin.KeyboardSchemaChanged();
        }

        private bool InitMachineSettings()
        {
            // Returns false when there are no machine settings documents at all. Otherwise it sets
            // up machineSettingsDocuments and machineSettings.
            var docs = SettingsHelper.LoadMachineSettings(this, IsRunningAsElevatedUser());
            if (docs == null || !docs.Any())
            {
                return false;
            }

            machineSettingsDocuments = docs.ToList();
            // Finding this legacy-named document starts the migration path. Without it, the
            // current machine settings document is used.
            machineSettingsDocument = machineSettingsDocuments.FirstOrDefault(n => n.Name == "4059EE_Settings");

            if (machineSettingsDocument != null)
            {
                if (!IsRunningAsElevatedUser())
                {
                    MsgBox.Show(
                        "The settings are about to be upgraded which requires admin rights.\nPlease run 4059EE as administrator",
                        "RenbeZa 4059EE - Administrator rights needed!", MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                    // Migration rewrites machine-wide settings, so an unelevated process shows an
                    // error and exits instead of continuing.
                    Environment.Exit(-1);
                }
                isMigrating = true;

                // The document list is saved here with true as the second argument, before any
                // migration. After migration it is saved again with false in
                // InitializeStartPlugins.
                SettingsHelper.SaveMachineSettings(machineSettingsDocuments, true);

                // migrate machine wide settings
                var machineSettings = MachineSettings.FromSettingsDocument(machineSettingsDocument);
                this.machineSettings = SettingsHelper.MigrateMachineSettings(machineSettings);

                // migrate the machine configuration settings from before 2.4 to 2.4
                userSettings = SettingsHelper.MigrateOldMachineToUserSettings(machineSettings);
                // The legacy document is removed from the list and replaced by one built from the
                // migrated settings. The field keeps pointing at the legacy document for
                // InitializeStartPlugins.
                machineSettingsDocuments.Remove(machineSettingsDocument);
                machineSettingsDocuments.Add(MachineSettingsEx.CreateSettingsDocument(this.machineSettings));

                // A separate PAM settings document is added only when the legacy settings name a
                // PAM server.
                if (!String.IsNullOrEmpty(machineSettings.PAMServer))
                {
                    machineSettingsDocuments.Add(MachineSettingsEx.CreatePamSettingsDocument(machineSettings));
                }
            }
            else
            {
                var machineSettings = machineSettingsDocuments.FirstOrDefault(n => n.Name == MachineSettingsEx.MachineSettingsDocumentName);
                // If the document is missing, a default MachineSettingsEx is used, and a document
                // for it is added to the list below.
                this.machineSettings = machineSettings != null ? MachineSettingsEx.FromSettingsDocument(machineSettings) : new MachineSettingsEx();

                if (machineSettingsDocuments.All(x => x.Name != MachineSettingsEx.MachineSettingsDocumentName))
                {
                    machineSettingsDocuments.Add(MachineSettingsEx.CreateSettingsDocument(this.machineSettings));
                    // The newly created document is written to disk only when the process is
                    // elevated. Otherwise it exists only in memory for this run.
                    if (IsRunningAsElevatedUser())
                    {
                        SettingsHelper.SaveMachineSettings(machineSettingsDocuments, false);
                    }
                }
            }

            // These inner locals are out of scope here, so this checks the machineSettings field
            // that either branch assigned.
            return machineSettings != null;
        }
    }
}
