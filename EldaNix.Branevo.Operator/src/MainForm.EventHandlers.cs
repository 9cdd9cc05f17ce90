/*
 * Event handlers of the main window that route network, menu, tree and search events to the host's
 * feature sets, plug-ins and dialogs. Network availability changes are forwarded to the
 * call-handling set and then to each plug-in, and address changes dump adapter and address details
 * to the log. Search input flows through a shared locked queue of text/search-type tuples:
 * BuildQueryInfoQueue fills it, IsAutoSearchEnabled decides whether the search timer starts, and
 * InvokeAutoSearch copies it into a unified directory query on the UI thread. The menu handlers
 * open the about, license, settings, audit and plug-in dialogs, and the audit viewer is fed by
 * decrypting and parsing each line of the sorted audit log files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EldaNix.Branevo.Operator
{
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Text;
    using System.Timers;
    using Microsoft.Win32;
    using Operator.Dialogs;
    using EldaNix.Operator.Interfaces;
    using EldaNix.Operator.Interfaces.Enums;
    using EldaNix.Operator.Interfaces.EventArgs;
    using EldaNix.Operator.Interfaces.ThirdParty;
    using EldaNix.Operator.UnifiedDirectoryExtension;
    using EldaNix.Operator.UnifiedDirectory;
    using Properties;
    using Controls;
    using Resources = Properties.Resources;
    using Settings;
    using SystemLicense;
    using Windows.Forms;
    using Windows.Forms.PAM;
    using Extensions;
    using SharedStructures;

    public partial class MainForm : Form, IOperatorEngine
    {
        #region On Network Availability Changed

        private void OnGlobalNetworkAvailabilityChanged(
           object? sender,
           NetworkAvailabilityEventArgs e)
        {
            WriteToLog(
               LogLevels.Info,
               @"MainForm::OnGlobalNetworkAvailabilityChanged() : Network is available ? {0}",
               e.IsAvailable);
            // One arguments object, stamped with local time, is shared by every receiver so they
            // all see the same timestamp for this change.
            var networkConnectivityChangedArgs = new NetworkConnectivityChangedArgs(e.IsAvailable, DateTime.Now);
            // The call-handling set is told first, and only when that feature is loaded; plug-ins
            // follow in list order, and any plug-in whose BaseHandler is null is skipped.
            if (HasFeature(LoadedFeatures.CallHandling))
            {
                CallhandlingSet.BaseHandler.OnNetworkConnectivityChanged(
                   this,
                   networkConnectivityChangedArgs);
            }

            if (plugins.Count <= 0) return;

            foreach (var plugin in plugins)
            {
                plugin.BaseHandler?.OnNetworkConnectivityChanged(
                   this,
                   networkConnectivityChangedArgs);
            }
        }

        #endregion On Network Availability Changed

        #region Global Network Address Changed

        /// <summary>
        /// Builds one multi-line log entry from the global IP settings, each adapter's operational
        /// status and every address the host name resolves to.
        /// </summary>
        private void DumpNetworkInformation()
        {
            // Any failure, such as a DNS lookup error, is swallowed, so the dump can add nothing
            // to the log but never throws into the address-change handler.
            try
            {
                var globalIpProperties = IPGlobalProperties.GetIPGlobalProperties();
                var addresses = Dns.GetHostAddresses(Dns.GetHostName());
                var nics = NetworkInterface.GetAllNetworkInterfaces();
                var stringBuilder = new StringBuilder(
                   Environment.NewLine + @"--- Network Information ---").AppendLine();
                stringBuilder.AppendFormat(@"DhcpScopeName: {0}", globalIpProperties.DhcpScopeName).AppendLine();
                stringBuilder.AppendFormat(@"HostName: {0}", globalIpProperties.HostName).AppendLine();
                stringBuilder.AppendFormat(@"DomainName: {0}", globalIpProperties.DomainName).AppendLine();
                stringBuilder.AppendFormat(@"IsWinsProxy: {0}", globalIpProperties.IsWinsProxy).AppendLine();
                stringBuilder.AppendFormat(@"NodeType: {0}", globalIpProperties.NodeType).AppendLine();
                foreach (var networkInterface in nics)
                {
                    stringBuilder.AppendFormat(
                       @"NIC:{0} is {1}",
                       networkInterface.Name,
                       networkInterface.OperationalStatus).AppendLine();
                }

                foreach (var ipAddress in addresses)
                {
                    stringBuilder.AppendFormat(@"Address:{0}:{1}", ipAddress.AddressFamily, ipAddress).AppendLine();
                }

                // The whole report goes out as a single Info entry, so its lines stay together in
                // the log.
                WriteToLog(LogLevels.Info, stringBuilder.ToString());
            }
            catch
            {
            }
        }

        private void OnGlobalNetworkAddressChanged(object? sender, EventArgs e)
        {
            WriteToLog(LogLevels.Info, "MainForm::OnGlobalNetworkAddressChanged() : Network address changed");
            DumpNetworkInformation();
        }

        #endregion Global Network Address Changed

        #region On Language Menu Item Clicked

        private void OnContextMenuLanguagesClicked(object? sender, ToolStripItemClickedEventArgs e)
        {
            // Only menu items whose Tag holds a CultureInfo select a language; any other clicked
            // item is ignored.
            if ((e.ClickedItem is not ToolStripMenuItem menuItem) ||
                menuItem.Tag is not CultureInfo) return;

            var cultureInfo = (CultureInfo)menuItem.Tag;
            SetCurrentCulture(ref cultureInfo, true);
        }

        private void UpdateCheckedLanguageMenuItem()
        {
            if (_mnuLanguages == null) return;

            // Each tagged item is checked when its culture's English name equals the user's saved
            // application culture, and unchecked otherwise, so the menu mirrors the saved setting.
            foreach (ToolStripMenuItem? mnuCulture in _mnuLanguages.DropDownItems)
            {
                if (mnuCulture?.Tag == null || !(mnuCulture.Tag is CultureInfo)) continue;

                var cultureInfo = (CultureInfo)mnuCulture.Tag;
                mnuCulture.Checked = cultureInfo.EnglishName.Equals(userSettings.ApplicationCulture.EnglishName);
            }
        }

        #endregion On Language Menu Item Clicked

        #region On Message Notification Closed

        /// <summary>
        /// Called when the message notification window is closed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void OnMessageNotificationClosed(object? sender, EventArgs e)
        {
            // The notification is hidden only when its Tag is a MessageNotificationCallback with a
            // non-null Sender; in any other case closing the window does nothing here.
            if (!(messageNotificationMessage is {
                Tag: MessageNotificationCallback
                {
                    Sender: not null
                } messageInfo
            })) return;

            HideMessageNotification(messageInfo.Sender);
        }

        #endregion On Message Notification Closed

        #region On NameNumber Configure Clicked Event

        private void OnNameNumberConfigureClicked(object? sender, EventArgs e)
        {
            // The dialog gets the plug-in list by reference and edits each plug-in's Disabled
            // flag; the flags are acted on only after the user confirms with OK.
            using var pluginDialog = new ExtensionsDlg(ref plugins);
            {
                pluginDialog.StartPosition = FormStartPosition.Manual;
                pluginDialog.Location = PointToScreen(new Point(50, 50));
                // Cancelling returns before anything is loaded, unloaded, announced or saved.
                if (pluginDialog.ShowDialog() != DialogResult.OK) return;
                foreach (var plugin in plugins)
                {
                    // Only plug-ins whose running state no longer matches their Disabled flag are
                    // touched: disabled running plug-ins are unloaded, and enabled stopped
                    // plug-ins are loaded.
                    if (plugin.Disabled)
                    {
                        if (plugin.Running == false) continue;

                        //Close the provider and ask it to free up resources
                        UnloadPlugin(plugin);
                    }
                    else if (!plugin.Disabled)
                    {
                        if (plugin.Running) continue;

                        //Reload the provider
                        LoadPlugin(plugin);

                        //Try and send the settings sets to the provider
                        if (plugin.BaseHandler == null) continue;

                        // Settings documents are matched to a plug-in by its document name, and the
                        // first match wins. Machine settings are sent before user settings.
                        var namenumberSettingsDocument =
                            machineSettingsDocuments.FirstOrDefault(x => x.Name == plugin.BaseHandler.SettingsDocumentName);

                        var namenumberUserSettingsDocument =
                            userSettingsDocuments.FirstOrDefault(x => x.Name == plugin.BaseHandler.SettingsDocumentName);
                        // Exceptions thrown by a plug-in while it takes its settings are ignored,
                        // so one failing plug-in cannot stop the rest of the list from being
                        // processed.
                        if (namenumberSettingsDocument != null)
                        {
                            try
                            {
                                plugin.BaseHandler.OnReceiveMachineSettings(namenumberSettingsDocument);
                            }
                            catch
                            {
                                // ignored
                            }
                        }

                        if (namenumberUserSettingsDocument != null)
                        {
                            try
                            {
                                plugin.BaseHandler.OnReceiveUserSettings(namenumberUserSettingsDocument);
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }
                }

                // Listeners are told after every plug-in has been handled, and the settings are
                // then saved so the new enabled or disabled states persist.
                PluginsChanged?.Invoke(this, System.EventArgs.Empty);

                //Save the settings
                SaveSettings();
            }
        }

        #endregion On NameNumber Configure Clicked Event

        #region On Mainform Menu Item Handler

        /// <summary>
        /// Called when one of the main form's menu items are clicked
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">EventArgs of the event</param>
        private void OnMenuItemClicked(object? sender, EventArgs e)
        {
            if (!(sender is ToolStripMenuItem menuItem)) return;

            // The sender is matched by reference against each known menu item, and at most one
            // branch runs per click.
            if (menuItem == _fileExitItem)
            {
                Close();
            }
            else if (menuItem == _mnuCheckNetwork)
            {
                // Calls the overload that takes a bool, passing false.
                OnGlobalNetworkAvailabilityChanged(false);
            }
            else if (menuItem == _mnuHelpAbout)
            {
                // This list ends up with at most one entry; when the registry key, its Path value
                // or the executable is missing, the about dialog opens with no extra version
                // entries.
                var fileVersions = new List<FileVersionInfo>();

                #region Try/Catch

                // Any failure while reading the registry or the file version is swallowed, so the
                // about dialog still opens.
                try
                {
                    //Open the key - for Lormevan product
                    var registryKey = Registry.LocalMachine.OpenSubKey(@"Software\Lormevan\Abca Soft");
                    if (registryKey != null)
                    {
                        var pathValueFromRegistry = registryKey.GetValue(@"Path").ToString();
                        if (!string.IsNullOrEmpty(pathValueFromRegistry))
                        {
                            //Read the path extension key - in Abca service application
                            var fullpath = Path.Combine(pathValueFromRegistry, @"abcacom.exe");
                            if (File.Exists(fullpath))
                            {
                                FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(fullpath);
                                fileVersions.Add(fileInfo);
                            }
                        }

                        registryKey.Close();
                    }
                }
                catch
                {
                }

                #endregion Try/Catch

                using var aboutDlg =
                    new AboutAppDlg(
                        ref featureSets,
                        ref plugins,
                        ref fileVersions);

                // The license link in the about dialog reuses the same handler as the license menu
                // item.
                aboutDlg.OnShowLicenseInformationClicked +=
                    OnLicenseClicked;

                _ = aboutDlg.ShowDialog(this);
            }
            else if (menuItem == _mnuLicenseInfo)
            {
                OnLicenseClicked(this, EventArgs.Empty);
            }
            else if (menuItem == _mnuLoadDefaultLayout)
            {
                LoadDefaultLayoutAsync();
            }
            else if (menuItem == showSettingsToolStripMenuItem)
            {
                ShowSettingsDialog();
            }
            else if (menuItem == viewAuditToolStripMenuItem)
            {
                using var auditDlg = new AuditViewer(GetAllAuditLogMessages());
                _ = auditDlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Prompts the user to load default layout
        /// </summary>
        private async void LoadDefaultLayoutAsync()
        {
            // Users who fail the IsAdmin check only see a notice and leave without any change to
            // the layout.
            if (!IsAdmin())
            {
                MessageDialog.Show(Resources.OperatorMessageElevatedUser1, Resources.LoadDefaultPlacements, MessageDialogButtons.Abort, MessageDialogDefaultButton.Button1, MessageDialogImage.Exclamation, true, 4000);
                return;
            }

            // The second button is the default, so the default layout is written only when the
            // user explicitly answers Yes.
            if (MessageDialog.Show(Resources.OperatorMessageElevatedUser, Resources.LoadDefaultPlacements, MessageDialogButtons.YesNo, MessageDialogDefaultButton.Button2, MessageDialogImage.Question, true, 5000) == DialogResult.Yes)
            {
                // Dump(true) produces the default layout, which is then saved in place of the
                // current one.
                var dump = await Settings.Layout.Dump(true);//Load default
                dump.Save();
            }
        }

        #endregion On Mainform Menu Item Handler

        #region Get All Audit Log Messages

        /// <summary>
        /// Reads the persisted audit log messages from disk and returns
        /// the complete collection to caller
        /// </summary>
        /// <remarks>
        /// The caller is responsible for updating the UI thread
        /// </remarks>
        /// <returns>Collection of <see cref="string"/> representing all the messages in the current log file</returns>
        private List<string> GetAllAuditLogMessages()
        {
            // Stays empty when there are no matching files or the folder cannot be read, so
            // callers always receive a list and never null.
            var listOfAuditLogMessages = new List<string>();

            //Is running with elevated privilege
            var isAdmin = IsRunningAsElevatedUser();

            try
            {
                // The writer's settings are lower-cased (TraceListenerBase), so its files are "audit*.log".
                var files = Directory.GetFiles(_auditWriter.FilePath, @"audit*.log");
                if (!files.Any()) return listOfAuditLogMessages;

                //Sort the files
                Array.Sort(files, CompareFileNames);

                //Loop through the files
                foreach (var file in files)
                {
                    try
                    {
                        string text;
                        // FileShare.ReadWrite lets a log file be read while another handle still
                        // has it open for writing.
                        using (var fileStream = File.Open(file, FileMode.Open, FileAccess.Read,
                            FileShare.ReadWrite))
                        {
                            using (var reader = new StreamReader(fileStream))
                            {
                                text = reader.ReadToEnd();
                            }
                        }

                        if (string.IsNullOrEmpty(text))
                        {
                            continue;
                        }

                        //Split the contents by lines
                        var lines = text.Split(Environment.NewLine.ToCharArray(),
                            StringSplitOptions.RemoveEmptyEntries);

                        foreach (var line in lines)
                        {
                            try
                            {
                                //Ignore the comment line
                                if (line.StartsWith("Log")) continue;

                                //Decrypt the line
                                var jsonLine = AuditInfo.Decrypt(line.Trim());
                                if (string.IsNullOrEmpty(jsonLine))
                                {
                                    continue;
                                }

                                var auditInfo = jsonLine.FromJson<AuditInfo>();
                                if (auditInfo == null)
                                {
                                    continue;
                                }

                                //Ignore if this is a system message (If running as non-elevated user)
                                if (!isAdmin && auditInfo.IsSystemScope)
                                {
                                    continue;
                                }

                                //Add the message to the collection
                                listOfAuditLogMessages.Add(auditInfo.ToString());
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure to list the files is logged at Info level, and the empty list is
                // returned.
                WriteToLog(LogLevels.Info, exception.Message);

                //Failed to get files
                return listOfAuditLogMessages;
            }

            return listOfAuditLogMessages;
        }

        // Compare the file names
        private int CompareFileNames(string x, string y)
        {
            // Names are split on dots, so "audit.3.log" gives the parts "audit", "3" and "log".
            var name1 = Path.GetFileName(x);
            var name2 = Path.GetFileName(y);
            if (name1 == null || name2 == null)
            {
                return 0;
            }

            var subValues = name1.Split(@".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            var subValues2 = name2.Split(@".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (subValues.Length == 2) return 1;
            // When both middle parts parse as integers they are compared as numbers: "audit.3.log"
            // against "audit.10.log" compares 3 with 10 and gives -1, so file 3 comes before file
            // 10, whereas a plain text comparison would put "10" first.
            if (subValues.Length > 2)
            {
                var test1 = subValues[1];
                var test2 = subValues2[1];
                if (int.TryParse(test1, out var intTest1))
                {
                    if (int.TryParse(test2, out var intTest2))
                    {
                        return intTest1.CompareTo(intTest2);
                    }
                }
            }

            // For all other cases the full paths are compared as text under the invariant culture,
            // ignoring case.
            return string.Compare(x, y, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion Get All Audit Log Messages

        #region On License Clicked

        private void OnLicenseClicked(object? sender, EventArgs e)
        {
            // Abort is the only dialog result that leads on to the license configuration step; any
            // other result just closes the dialog.
            using (var dlg = new LicenseInformationDlg(license))
            {
                var result = dlg.ShowDialog(this);
                if (result != DialogResult.Abort) return;

                //App restart is required to make application license active
                if (!OnLicenseConfigureClicked()) return;
                Application.Restart();
                Close();
            }
        }

        #endregion On License Clicked

        #region On Feature Node Selected

        /// <summary>
        /// Called when a new node is selected in the feature set window
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void OnFeatureSetNodeSelected(object? sender, TreeViewEventArgs e)
        {
            // Selecting a feature set's own node does nothing; the handlers below run only for the
            // nodes beneath it.
            if (e.Node.Tag is FeatureSetBase) return;

            FeatureSetBase? featureSet = null;
            // Walks up from the selected node to its parents and stops at the first node whose Tag
            // is a FeatureSetBase, which becomes the feature set that owns the node.
            for (var node = e.Node; node != null; node = node.Parent)
            {
                if (node.Tag is FeatureSetBase featureSetBase)
                {
                    featureSet = featureSetBase;
                }

                if (featureSet != null) break;
            }

            if (featureSet != null && e.Node != null)
            {
                WriteToLog(
                    LogLevels.Debug,
                    @"EldaNix.Operator.EventHandlers::OnFeatureSetNodeSelected() : Notifying {0}",
                    featureSet.OperatorFeatureSet.Name);

                // The owning set's handler gets the selected node; a false return is only logged
                // at Debug level and nothing else changes.
                if (!featureSet.BaseHandler.OnActionNodeActivated(e.Node))
                {
                    WriteToLog(
                        LogLevels.Debug,
                        @"EldaNix.Operator.EventHandlers::OnFeatureSetNodeSelected() : {0} {1}",
                        featureSet.OperatorFeatureSet.Name,
                        @" didn't handle the event properly");
                }
            }

            // A node tagged with a PluginBase also opens that plug-in's page when one was
            // registered for its handler; the page takes the plug-in's name as its title and is
            // activated after navigation.
            if (e.Node.Tag is PluginBase pluginBase)
            {
                if (_basicControls.ContainsKey(pluginBase.BaseHandler))
                {
                    var pluginPage = _basicControls[pluginBase.BaseHandler];
                    pluginPage.Title = pluginBase.Plugin.Name;
                    pluginPage.Tag = pluginBase;
                    pamContainer.GoToPage(pluginPage);
                    pluginPage.Activated();
                }
            }

            WriteToLog(
                LogLevels.Debug,
                @"EldaNix.Operator.EventHandlers::OnFeatureSetNodeSelected() : End");
        }

        #endregion On Feature Node Selected

        #region Compare Multi SearchTextBox

        /// <summary>
        /// Called when its time to take action on the backing value of
        /// the MultiTextboxStrip
        /// </summary>
        /// <remarks>
        /// This function implements the <see cref="Comparison{T}"/> delegate
        /// </remarks>
        /// <param name="item1">First instance of <see cref="KeyValueItem"/></param>
        /// <param name="item2">Second instance of <see cref="KeyValueItem"/></param>
        /// <returns>Comparison between item1 and item2</returns>
        private int PerformComparison(KeyValueItem item1, KeyValueItem item2)
        {
            // Returns 0 when both items have the same SearchType and -1 for every other pair.
            return item1.SearchType == item2.SearchType ? 0 : -1;
        }

        #endregion Compare Multi SearchTextBox

        #region OnSearchTimer Elapsed Event

        /// <summary>
        /// Called when the search timer's timeout value is reached
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void OnSearchTimerElapsed(object? sender, ElapsedEventArgs e)
        {
            try
            {
                // Any exception raised by the search is swallowed so it cannot escape from the
                // timer callback.
                InvokeAutoSearch(true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when its has been determined that we can search
        /// </summary>
        /// <param name="obsolete">Obsolete</param>
        private void InvokeAutoSearch(bool obsolete = false)
        {
            // The timer callback may arrive off the UI thread; in that case this method re-runs
            // itself through Invoke on the form's thread and returns.
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(InvokeAutoSearch), obsolete);
                return;
            }

            // Copy the current queue
            var query = CopyCurrentQueue();

            //Trace things
            var stringBuilder = new StringBuilder(@"InvokeAutoSearch()::Searching for ");

            foreach (var queryInfo in query)
            {
                stringBuilder.AppendFormat(@"[{0} => '{1}'] ", queryInfo.FieldType, queryInfo.Query);
            }

            WriteToLog(stringBuilder.ToString());

            Trace.WriteLine(@"InvokeAutoSearch CurrentCulture: " + CultureInfo.CurrentCulture);
            Trace.WriteLine(@"InvokeAutoSearch CurrentUICulture: " + CultureInfo.CurrentUICulture);

            //Signal the search component
            UnifiedDirectoryFactory.Instance.SearchManager.Search(new UnifiedDirectorySearchQuery(
                UnifiedSearchType.Synchronous, query)
            { Timeout = userSettings.SearchTimeout * 1000 } // Convert second to millisecond
            );
        }

        private bool VerifyTelephoneNumber(string? text)
        {
            // char.IsNumber accepts any Unicode numeric character, not only 0-9; null or empty
            // text returns false.
            return !string.IsNullOrEmpty(text) && text.All(char.IsNumber);
        }

        #endregion OnSearchTimer Elapsed Event

        #region On Mainform Shown

        private void OnMainFormShown(object? sender, System.EventArgs e)
        {
            try
            {
                // Stopping first and starting again after the queue is rebuilt begins a fresh
                // timer interval, and the timer stays stopped if the rebuilt queue does not enable
                // auto search.
                _searchTimer.Stop();
                BuildQueryInfoQueue();

                // Kick off the auto search timer
                if (IsAutoSearchEnabled())
                {
                    _searchTimer.Start();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the current queue
        /// </summary>
        /// <returns>Returns a the copy of the current queue</returns>
        private List<UnifiedDirectoryQueryInfo> CopyCurrentQueue()
        {
            var query = new List<UnifiedDirectoryQueryInfo>();
            // The lock is taken on the same list object that BuildQueryInfoQueue locks, so a copy
            // is never taken while the list is half rebuilt.
            var copy = _queryInfoQueue;
            //Lock
            lock (copy)
            {
                //1. Copy the current queue
                query.AddRange(_queryInfoQueue.Select(x => new UnifiedDirectoryQueryInfo
                { Query = x.Item1, FieldType = MapInfoTypeToFieldType(x.Item2) }));
            }

            return query;
        }

        /// <summary>
        /// Checks if we can start the auto search timer or not
        /// Determination is made based on the number of characters in the '_queryInfoQueue'
        /// </summary>
        private bool IsAutoSearchEnabled()
        {
            var copy = _queryInfoQueue;
            lock (copy)
            {
                // An empty queue never starts the timer.
                if (!_queryInfoQueue.Any())
                {
                    return false;
                }

                //If there is a telephone number here
                var item =
                    _queryInfoQueue.FirstOrDefault(x =>
                        x.Item2 == WellKnownSearchType.PhoneNumber);
                // The first phone-number entry decides the result alone: an all-numeric value such
                // as "12" returns false, while a value such as "1a" returns true because it has at
                // least two characters.
                if (item != null)
                {
                    if (VerifyTelephoneNumber(item.Item1))
                    {
                        return false;
                    }

                    return item.Item1.Length >= 2;
                }

                //Return true as soon as we find a 2 character long value
                //otherwise continue
                return _queryInfoQueue.Any(x => x.Item1.Length >= 2);
            }
        }

        #endregion On Mainform Shown

        #region On Search Criteria Input Change

        /// <summary>
        /// Rebuilds the search queue from the current search input
        /// </summary>
        private void BuildQueryInfoQueue()
        {
            // Lock
            lock (_queryInfoQueue)
            {
                try
                {
                    // Prepare the queue
                    _queryInfoQueue.Clear();
                    foreach (var searchBoxWithProviders in searchTextboxStrip.Textboxes)
                    {
                        // Text is trimmed before the empty check, so a box that holds only spaces
                        // adds no entry.
                        var text = searchBoxWithProviders.Text.Trim();
                        var wellKnownSearchType = MapValueToWellKnownSearchType(searchBoxWithProviders);

                        if (string.IsNullOrEmpty(text))
                        {
                            continue;
                        }

                        _queryInfoQueue.Add(new Tuple<string, WellKnownSearchType>(text, wellKnownSearchType));
                    }
                }
                catch
                {
                    // ignored
                }
            }
        }

        private static WellKnownSearchType MapValueToWellKnownSearchType(
            SearchBox<KeyValueItem> searchBoxWithProviders)
        {
            // A missing box or an unset Value falls back to PhoneNumber, and the same fallback is
            // used when reading SearchType throws.
            if (searchBoxWithProviders?.Value == null) return WellKnownSearchType.PhoneNumber;
            try
            {
                return searchBoxWithProviders.Value.SearchType;
            }
            catch
            {
                // ignored
            }

            return WellKnownSearchType.PhoneNumber;
        }

        #endregion On Search Criteria Input Change


        #region Start Name And Number Provider

        /// <summary>
        /// Logs the provider's name, version and ID, then initializes it in unified directory
        /// extension mode, passing this form for both host arguments.
        /// </summary>
        private bool StartNameNumberProvider(INameNumberLookupProvider provider)
        {
            try
            {
                WriteToLog(
                    LogLevels.Debug,
                    @"StartNameNumberProvider()::Trying to load {0} with Version {1} and ID {2}",
                    provider.Name,
                    provider.Version,
                    provider.UniqueUUID);

                // The result of Initialize is passed back as is, so false means the provider
                // declined to start.
                return provider.Initialize(RunningMode.UnifiedDirectoryExtension, this, this);
            }
            catch (Exception e)
            {
                // Any exception from the provider is logged at Debug level and reported as false,
                // so one failing provider does not break the caller.
                WriteToLog(
                    LogLevels.Debug,
                    @"An error occured when trying to load the Name/Number provider '{0}' : {1}",
                    provider.Name,
                    e);

                return false;
            }
        }

        #endregion Start Name And Number Provider
    }
}
