/*
 * Lets the plugin host show and hide a per-sender message strip, route PAM and call-arrived events
 * to registered listeners, read and write settings and user-scoped files under the application
 * data path, and answer which features and plugins are loaded. The feature queries read the
 * `plugins` list and `CallhandlingSet`, and the control-registration methods use them to place
 * plugin controls into the call-handling panel, the right panel or the PAM container. `_titleId`,
 * `_basicControls` and the listener dictionaries are keyed by the owning `IEldaNixBase`, so a
 * component has at most one entry in each. UI changes are made on the form's thread, and calls
 * from other threads are marshalled with a blocking `Invoke`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.EventSink.PAM;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Windows.Forms.Interfaces;
using EldaNix.Windows.Forms.PAM;
using EldaNix.Windows.Forms.Rendering;
using Dependency = EldaNix.Operator.Interfaces.Dependency;

namespace EldaNix.Branevo.Operator
{
    public partial class MainForm : Form, IOperatorEngine
    {
        #region generic

        public void ShowMessageNotification(IEldaNixBase sender, string message)
        {
            // If the form or the strip is gone or being torn down, the call returns without doing
            // anything, so a late notification from a background component cannot touch disposed
            // controls.
            if (IsDisposed || Disposing || messageNotificationStrip == null || messageNotificationStrip.IsDisposed || messageNotificationStrip.Disposing)
                return;

            // The sender travels with the message so that `HideMessageNotification` can later tell
            // whose message is on screen.
            var invokeMe = new MessageNotificationCallback { Sender = sender, Message = message };

            // `Invoke` is synchronous, so a caller on another thread waits until the strip has
            // been updated.
            if (InvokeRequired)
                Invoke(new Action<MessageNotificationCallback>(MsgNotification_OnInvoke), invokeMe);
            else
                MsgNotification_OnInvoke(invokeMe);
        }

        private void MsgNotification_OnInvoke(MessageNotificationCallback callback)
        {
            if (messageNotificationStrip == null)
                return;

            messageNotificationMessage.Text = callback.Message;
            // The `Tag` holds the latest callback, so each new message replaces the previous
            // sender as the owner of the strip.
            messageNotificationMessage.Tag = callback;
            try
            {
                messageNotificationStrip.Visible = true;
                // The strip is added to the form only the first time; later calls just change its
                // text and make it visible.
                if (!Controls.Contains(messageNotificationStrip))
                {
                    Controls.Add(messageNotificationStrip);
                    // Giving the strip the status strip's index in the control collection sets its
                    // docking order relative to the status strip.
                    Controls.SetChildIndex(messageNotificationStrip, Controls.IndexOf(statusStrip));
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged and not rethrown, so a failed notification never reaches
                // the calling plugin.
                WriteToLog(LogLevels.Error, "Error setting message notification: {0}", ex);
            }
        }

        public void HideMessageNotification(IEldaNixBase sender)
        {
            if (messageNotificationStrip == null)
                return;

            if (InvokeRequired)
            {
                // The call re-enters itself on the UI thread and returns, so the checks below
                // always run on the form's thread.
                Invoke(new Action<IEldaNixBase>(HideMessageNotification), sender);
                return;
            }

            // Nothing is hidden if no message has been shown yet, because the `Tag` is then not a
            // callback.
            if (!(messageNotificationMessage.Tag is MessageNotificationCallback mc))
                return;

            // Only the component whose message is currently shown can hide it. If A shows a
            // message and B then shows another, a later hide from A leaves B's message visible.
            if (mc.Sender != sender)
                return;

            messageNotificationStrip.Visible = false;
        }

        #endregion

        #region Operator Events

        /// <summary>
        /// Registers a callback for PAM search-result list changes. It returns false when no plugin
        /// reports `IsPAM`. Each receiver keeps one callback: a second call with the same receiver
        /// returns true but keeps the first callback.
        /// </summary>
        public bool RegisterPAMEventListner(IEldaNixBase reciver, PAMSearchResultListChanged callback)
        {
            if (!HasFeature(LoadedFeatures.PAM))
                return false;

            if (_pamSearchResultList.ContainsKey(reciver))
                return true;

            _pamSearchResultList.Add(reciver, callback);

            return true;
        }

        /// <summary>
        /// Same rules as the list-changed overload, but the callback is stored separately for
        /// changes to a search result's details, so one receiver can hold one of each.
        /// </summary>
        public bool RegisterPAMEventListner(IEldaNixBase reciver, PAMSearchResultDetailsChanged callback)
        {
            if (!HasFeature(LoadedFeatures.PAM))
                return false;

            if (_pamSearchResultDetails.ContainsKey(reciver))
                return true;

            _pamSearchResultDetails.Add(reciver, callback);

            return true;
        }

        public void NotifyCallArrivedEvent(ICallInfo call)
        {
            // An empty or missing handler set is a no-op.
            if (_callArrivedHandlers == null || _callArrivedHandlers.Count <= 0)
                return;

            // Null handlers are skipped, and each handler runs synchronously on the caller's
            // thread in the order the dictionary enumerates its values.
            foreach (var h in _callArrivedHandlers.Values.Where(h => h != null))
            {
                // Every handler gets its own try block, so an exception in one is logged and the
                // remaining handlers are still called.
                try
                {
                    h(call);
                }
                catch (Exception ex)
                {
                    WriteToLog(LogLevels.Error, "MainForm.FeatureEngine::NotifyCallArrivedEvent() : Error performing invoke: {0}", ex);
                }
            }
        }

        #endregion

        #region Settings

        public IMachineSettingsEx ReadMachineSettings()
        {
            // The lock makes concurrent callers wait, so the settings are loaded by one thread at
            // a time.
            lock (syncRoot)
            {
                // Both paths out of the loop break, so each call makes at most one load attempt.
                // If `InitMachineSettings` fails, a warning is logged and the current value,
                // possibly null, is returned.
                while (machineSettings == null)
                {
                    if (InitMachineSettings())
                        break;

                    WriteToLog(LogLevels.Warning, "MainForm::ReadMachineSettings() : Machine settings was null and load from file returned false.");
                    break;
                }

                return machineSettings;
            }
        }

        public IUserSettings ReadUserSettings()
        {
            // Returns the in-memory object without loading anything, so it reflects the last
            // `SaveUserSettings` call or the earlier initialisation.
            return userSettings;
        }

        public bool SaveUserSettings(IUserSettings settings)
        {
            // The public overload always serializes to storage after updating the in-memory
            // settings.
            return SaveUserSettings(settings, true);
        }

        public bool WriteFileToDisk(string fileName, string content, bool userScope)
        {
            // Only user scope is supported: a machine-scope request returns false without writing.
            // The file name is joined to `_appDataPath`, so a rooted name passed in replaces that
            // base path under `Path.Combine`.
            if (!userScope)
                return false;

            WriteToLog("WriteFileToDisk():{0}", fileName);

            return SettingsHelper.WriteToFile(Path.Combine(_appDataPath, fileName), content);
        }

        public string ReadFileFromDisk(string fileName, bool userScope)
        {
            // A machine-scope request returns an empty string, the same value a caller may see for
            // an empty file, so the return value alone does not show which case occurred.
            if (!userScope)
                return string.Empty;

            WriteToLog("ReadFileFromDisk():{0}", fileName);

            return SettingsHelper.ReadFromFile(Path.Combine(_appDataPath, fileName));
        }

        public bool DeleteFileFromDisk(string fileName, bool userScope)
        {
            // Like writing, deletion only works in user scope and returns false otherwise.
            if (!userScope)
                return false;

            WriteToLog("DeleteFileFromDisk():{0}", fileName);

            return SettingsHelper.RemoveFromDisk(Path.Combine(_appDataPath, fileName));
        }

        /// <summary>
        /// Lists files in user scope, trying `path` under `_appDataPath` first and the same
        /// relative path under the roaming application data folder second. With `userScope` false,
        /// or on any exception, the result is an empty array, never null.
        /// </summary>
        public string[] GetFiles(string path, string filter, bool recursive, bool userScope)
        {
            var retVal = new string[0];

            try
            {
                if (userScope)
                {
                    WriteToLog("GetFiles():{0}", filter);
                    var workingPath = Path.Combine(_appDataPath, path);
                    // The fallback folder is built under the current user's roaming
                    // `ApplicationData` folder, with `path` appended last.
                    var eldaNixRoamingFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Contoso-Telecom", "4059EE", path);

                    if (!Directory.Exists(workingPath))
                    {
                        // When the working folder does not exist, the roaming folder is searched
                        // only if it exists.
                        if (Directory.Exists(eldaNixRoamingFolder))
                            retVal = Directory.GetFiles(eldaNixRoamingFolder, filter, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                    }
                    else
                    {
                        retVal = Directory.GetFiles(workingPath, filter, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                        // When the working folder exists but has no matches, the roaming folder is
                        // searched. If that folder does not exist, `Directory.GetFiles` throws,
                        // the catch returns the empty array from the first search, and the result
                        // is still empty.
                        if(retVal.Length == 0)
                            retVal = Directory.GetFiles(eldaNixRoamingFolder, filter, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                    }
                }

                return retVal;
            }
            catch
            {
                return retVal;
            }
        }

        public string[] GetIsolatedStorageFiles(string filter, bool userScope)
        {
            try
            {
                WriteToLog("GetIsolatedStorageFiles():{0}", filter);

                // User scope searches the roaming per-user data folder. Machine scope searches the
                // common application data folder.
                var roaming = userScope ? Environment.SpecialFolder.ApplicationData : Environment.SpecialFolder.CommonApplicationData;
                var isolatedStorageCollectorLocation = Path.Combine(Environment.GetFolderPath(roaming), "IsolatedStorage");

                // A missing `IsolatedStorage` folder gives an empty array rather than an
                // exception.
                if (!Directory.Exists(isolatedStorageCollectorLocation))
                    return new string[0];

                // The search is always recursive. Any I/O or access error in the tree is caught
                // below and turns the whole result into an empty array.
                return Directory.GetFiles(isolatedStorageCollectorLocation, filter, SearchOption.AllDirectories);
            }
            catch
            {
                return new string[0];
            }
        }

        public string GetIsolatedStorageFile(string filter, bool userScope)
        {
            // Picks the newest match by last write time in UTC. For example, with `a` written at
            // 10:00 and `b` at 10:05, the full path of `b` is returned.
            var retVal = GetIsolatedStorageFiles(filter, userScope);

            if (retVal.Any())
            {
                var files = retVal.Select(f => new FileInfo(f));

                // `OrderByDescending` is stable, so among files with equal timestamps the first
                // one listed by the directory search wins.
                var latest = files.OrderByDescending(f => f.LastWriteTimeUtc).First();

                return latest.FullName;
            }

            // No match gives an empty string, not null.
            return string.Empty;
        }

        #endregion

        private bool SaveUserSettings(IUserSettings settings, bool serialize)
        {
            // The cast requires the concrete `UserSettings` type; any other implementation of
            // `IUserSettings` throws `InvalidCastException` here.
            userSettings = (UserSettings)settings;

            var doc = UserSettings.CreateSettingsDocument(userSettings);
            // The feature index settings are added to the document built from the new settings
            // before anything is written.
            AddFeatureIndexSettings(doc);

            // With `serialize` false, only the in-memory settings and document are updated and
            // true is returned without touching disk.
            return serialize ? Operator.Settings.SettingsHelper.SaveUserSettings(userSettingsDocuments) : true;
        }

        private void SaveMachineSettings(MachineSettingsEx settings)
        {
            try
            {
                // The field is replaced before saving, so later reads see the new settings even if
                // the save below fails.
                machineSettings = settings;
                SaveMachineSettings();
            }
            catch
            {
            }
        }

        #region Feature handling

        public bool HasFeature(LoadedFeatures feature)
        {
            // Each feature has its own test. Call-handler features check the loaded call-handling
            // set, the listed plugin kinds check the matching flag on any plugin, and any other
            // feature matches an active plugin that declares it.
            switch (feature)
            {
                case LoadedFeatures.CallhandlerPluginFeature:
                    // True only when the call-handling set exists and declares exactly this
                    // feature type.
                    return CallhandlingSet?.OperatorFeatureSet != null && CallhandlingSet.OperatorFeatureSet.Feature == feature;
                case LoadedFeatures.PAM:
                    {
                        // The PAM, status, sidebar, secondary-search, chat and search-adapter
                        // checks test only the plugin's flag, not `Active`.
                        return plugins.Any(p => p.IsPAM);
                    }
                case LoadedFeatures.ToolbarButton:
                    {
                        // Any loaded plugin at all counts as the toolbar-button feature, active or
                        // not.
                        return plugins != null && plugins.Count > 0;
                    }
                case LoadedFeatures.StatusControl:
                    {
                        return plugins.Any(p => p.IsStatusControl);
                    }
                case LoadedFeatures.SidebarControl:
                    {
                        return plugins.Any(p => p.IsSidebarPlugin);
                    }
                case LoadedFeatures.SecondaryDirectory:
                    {
                        return plugins.Any(p => p.IsSecondarySearch);
                    }
                case LoadedFeatures.ChatBox:
                    {
                        return plugins.Any(p => p.IsChatPlugin);
                    }
                case LoadedFeatures.SearchAdapter:
                    {
                        return plugins.Any(p => p.IsSearchAdapter);
                    }
                case LoadedFeatures.SecondParty:
                    // The calls made through the engine (answer, make, transfer...) need the call handler.
                    return CallhandlingSet?.CallHandler != null;
                case LoadedFeatures.PluginNumberNameLookup:
                    // The lookup features require an active plugin whose instance implements the
                    // matching provider interface.
                    return plugins.Any(p => p.Active && p.Plugin is INameNumberLookupProvider);
                case LoadedFeatures.PluginPresenceLookup:
                    return plugins.Any(p => p.Active && p.Plugin is IPresenceLookupProvider);
                case LoadedFeatures.ThirdPartyExtensionsInstalled:
                    return plugins.Any(p => p.Active);
                default:
                    // Other features need an active plugin whose instance declares that feature.
                    // Plugins with a null instance never match.
                    return plugins.Any(p => p.Active && p.Plugin?.Feature == feature);
            }

            return false;
        }

        /// <summary>
        /// A null or empty list means there are no constraints. Each entry is checked in order, and
        /// the first failing entry makes the whole result false.
        /// </summary>
        public bool IsDependenciesOK(Dependency[] dependency)
        {
            if (dependency == null)
                return true;

            if (dependency.Length == 0)
                return true;

            foreach (var d in dependency)
            {
                // Conflicts are checked before requirements. `Unknown` and an empty UID mean the
                // matching constraint is not set. For example, `{ConflictingFeature = ChatBox}`
                // fails as soon as any plugin reports `IsChatPlugin`.
                if (d.ConflictingFeature != LoadedFeatures.Unknown && HasFeature(d.ConflictingFeature))
                    return false;

                if (!string.IsNullOrEmpty(d.ConflictingUid) && HasSpecificPluginByUUID(d.ConflictingUid))
                    return false;

                // Required features and plugin UIDs must both be present when set, so one entry
                // can demand a feature and a specific plugin together.
                if (d.Feature != LoadedFeatures.Unknown && !HasFeature(d.Feature))
                    return false;

                if (!string.IsNullOrEmpty(d.SpecificUid) && !HasSpecificPluginByUUID(d.SpecificUid))
                    return false;
            }

            return true;
        }

        public bool HasSpecificFeatureByName(LoadedFeatures feature, string featureName)
        {
            // Only call-handler, PAM and toolbar-button features are checked by name; every other
            // feature returns false.
            if (feature == LoadedFeatures.CallhandlerPluginFeature)
            {
                return CallhandlingSet != null && CallhandlingSet.OperatorFeatureSet != null && CallhandlingSet.OperatorFeatureSet.Feature == feature && CallhandlingSet.OperatorFeatureSet.Name == featureName;
            }

            if (feature == LoadedFeatures.PAM)
            {
                // For PAM the name is not compared; any PAM plugin satisfies the query.
                return HasFeature(LoadedFeatures.PAM);
            }

            if (feature == LoadedFeatures.ToolbarButton)
            {
                if (plugins != null)
                {
                    if (plugins.Count > 0)
                    {
                        // Toolbar buttons match an active plugin whose `Name` equals `featureName`
                        // exactly.
                        return plugins.Any(p => p.Plugin.Name == featureName && p.Active);
                    }
                }

                return false;
            }

            return false;
        }

        public bool HasSpecificPluginByUUID(string pluginUUID)
        {
            if (string.IsNullOrEmpty(pluginUUID))
                return false;

            if (plugins != null)
            {
                foreach (var plugin in plugins)
                {
                    // Null entries and plugins that are disabled or uninstalled are skipped, but
                    // no `Active` check is made here.
                    if (plugin?.Plugin == null || plugin.Disabled || plugin.UnInstalled)
                        continue;

                    // UUIDs are compared without regard to case, so `abc` and `ABC` are the same
                    // plugin here.
                    if (plugin.Plugin.UniqueUUID.Equals(pluginUUID, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }
            }

            return false;
        }

        public object FindSpecificPluginByUUID(string pluginUUID)
        {
            if (string.IsNullOrEmpty(pluginUUID))
                return null;

            if (plugins != null)
            {
                foreach (var plugin in plugins)
                {
                    if (plugin?.Plugin == null)
                        continue;

                    // Unlike `HasSpecificPluginByUUID`, this lookup compares UUIDs with exact case
                    // and requires `Active`, so the two methods can disagree for the same UUID.
                    if (plugin.Plugin.UniqueUUID == pluginUUID && plugin.Active)
                        return plugin.Plugin;
                }
            }

            return null;
        }

        public bool HasSpecificPluginByNameAndVersion(string pluginName, string version)
        {
            if (plugins == null || plugins.Count <= 0)
                return false;

            foreach (var plugin in plugins)
            {
                if (plugin?.Plugin == null)
                    continue;

                // Name and version must both match exactly as strings, and the plugin must be
                // active.
                if (plugin.Plugin.Name == pluginName && plugin.Plugin.Version == version && plugin.Active)
                    return true;
            }

            return false;
        }

        public bool AppendToWindowTitle(IEldaNixBase component, string text)
        {
            // Empty or null text is treated as a request to remove this component's title part.
            if (string.IsNullOrEmpty(text))
                return RemoveWindowTitle(component);

            // Each component contributes at most one title part; a second call replaces its
            // earlier text.
            if (_titleId.ContainsKey(component))
                _titleId[component] = text;
            else
                _titleId.Add(component, text);

            // `UpdateWindowTitle` is called after every change so the caption follows `_titleId`.
            UpdateWindowTitle();

            return true;
        }

        public bool RemoveWindowTitle(IEldaNixBase component)
        {
            // Removing a component that never set a title is harmless; the title is still
            // refreshed and true is returned.
            if (_titleId.ContainsKey(component))
                _titleId.Remove(component);

            UpdateWindowTitle();

            return true;
        }

        public bool RegisterFeatureControl(IEldaNixBase owner, LoadedFeatures featureType, Control newControl)
        {
            if (newControl == null)
                return false;

            var control = newControl;
            // Every registered control is set to fill its host before the feature type decides
            // where it goes.
            control.Dock = DockStyle.Fill;
            switch (featureType)
            {
                case LoadedFeatures.CallhandlerPluginFeature:
                case LoadedFeatures.CallWindow:
                    // Call-handler controls are named after the owner's settings document and
                    // shown in the call-handling panel, which is made visible together with its
                    // splitter.
                    callhandlingPanel.Visible = callhandlingSplitter.Visible = true;
                    newControl.Name = owner.SettingsDocumentName;
                    callhandlingPanel.Controls.Add(newControl);
                    break;
                case LoadedFeatures.PAM:
                    newControl.Name = owner.SettingsDocumentName;
                    // The PAM container decides whether the control is accepted, and its result is
                    // returned directly.
                    return pamContainer.AddControl(newControl);
                case LoadedFeatures.ChatBox:
                case LoadedFeatures.Tertiary:
                    {
                        // Chat and tertiary controls go into the right panel, which is shown and
                        // its splitter expanded.
                        rightPanel.Visible = rightSplitter.Visible = true;
                        rightSplitter.Expanded = true;
                        rightPanel.Controls.Add(newControl);
                        break;
                    }
                case LoadedFeatures.ToolbarButton:
                    {
                        // The control is placed inside a page named after the owner, and the page
                        // is passed to the PAM panel.
                        var page = new BasicPamPage { Dock = DockStyle.Fill, Name = owner.SettingsDocumentName };
                        page.Controls.Add(newControl);
                        // The page is stored by owner so that `RemoveFeatureControl` can find and
                        // remove it later.
                        _basicControls.Add(owner, page);
                        return pamContainer.AddControl(page);
                    }
                case LoadedFeatures.MeetMeOptions:
                case LoadedFeatures.SearchAdapter:
                case LoadedFeatures.CallQueue:
                case LoadedFeatures.CallMonitoring:
                case LoadedFeatures.UnifiedDirectoryView:
                    {
                        // These custom feature controls must be pages and must already carry a
                        // name; either missing throws instead of returning false.
                        if (!(newControl is IPage))
                            throw new InvalidOperationException("The control must inherit EldaNix.Windows.Forms.Interfaces.IPamPage interface to be able to register as a Custom feature control.");

                        if (string.IsNullOrEmpty(newControl.Name))
                            throw new InvalidOperationException("The control must have a (unique) name for identification");

                        // Controls that support color profiles get the active profile before they
                        // are shown, so they appear with the current colors.
                        if (newControl is IColorProfile)
                            ((IColorProfile)newControl).ColorProfileChanged(ColorProfile.ActiveProfile);

                        // If the container refuses the control, false is returned and no refresh
                        // is done.
                        if (!pamContainer.AddControl(newControl))
                            return false;

                        pamContainer.Refresh();
                        break;
                    }
            }

            // Feature types not listed above reach this line without placing the control and still
            // return true.
            return true;
        }

        public bool RemoveFeatureControl(IEldaNixBase owner, LoadedFeatures featureType, Control controlToRemove)
        {
            // A null owner or control is rejected with false before any panel is changed.
            if (owner == null)
                return false;

            if (controlToRemove == null)
                return false;

            switch (featureType)
            {
                case LoadedFeatures.CallhandlerPluginFeature:
                case LoadedFeatures.CallWindow:
                    callhandlingPanel.Controls.Remove(controlToRemove);
                    // Once the last control is removed, the panel and its splitter are hidden
                    // again, so this reverses the visibility set by registration.
                    callhandlingPanel.Visible = callhandlingSplitter.Visible = callhandlingPanel.Controls.Count > 0;
                    return true;
                case LoadedFeatures.PAM:
                    // The container's result is not checked here, so removing a PAM control always
                    // reports true.
                    pamContainer.RemoveControl(controlToRemove);
                    return true;
                case LoadedFeatures.ChatBox:
                case LoadedFeatures.Tertiary:
                    {
                        rightPanel.Controls.Remove(controlToRemove);
                        rightPanel.Visible = rightSplitter.Visible = rightPanel.Controls.Count > 0;
                        return true;
                    }
                case LoadedFeatures.ToolbarButton:
                    {
                        // The page is found by the owner's settings document name, not by
                        // `controlToRemove`, because the registered item is the wrapping page.
                        foreach (Control c in _basicControls.Values)
                        {
                            if (c.Name == owner.SettingsDocumentName)
                            {
                                pamContainer.RemoveControl(c);
                                // The method returns right after removing the entry, so the loop
                                // over `_basicControls.Values` never continues after the
                                // collection has changed.
                                _basicControls.Remove(owner);
                                return true;
                            }
                        }

                        break;
                    }
                case LoadedFeatures.MeetMeOptions:
                case LoadedFeatures.SearchAdapter:
                case LoadedFeatures.CallQueue:
                case LoadedFeatures.CallMonitoring:
                case LoadedFeatures.UnifiedDirectoryView:
                    {
                        // Same page requirement as registration; a non-page throws.
                        if (!(controlToRemove is IPage))
                            throw new InvalidOperationException("The control must inherit EldaNix.Windows.Forms.PAM.IPamPage interface to be able to do this action");

                        // An unnamed control gets the owner's settings document name so the
                        // container has a name to go by.
                        if (string.IsNullOrEmpty(controlToRemove.Name))
                            controlToRemove.Name = owner.SettingsDocumentName;

                        // When the container cannot remove the control, the method falls through
                        // and returns false without refreshing.
                        if (!pamContainer.RemoveControl(controlToRemove))
                            break;

                        pamContainer.Refresh();

                        return true;
                    }
            }
            // Reached for unlisted feature types, a toolbar owner with no matching page, or a
            // failed custom removal.
            return false;
        }

        #endregion
    }
}
