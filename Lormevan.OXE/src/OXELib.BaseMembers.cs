/*
 * Implements the host-facing members of the partial OXELib class, connecting the operator engine
 * to the ABCA client. Host callbacks such as unload, culture change and load completion do nothing
 * in Plugin running mode; otherwise they act on the UI, hotkeys and, when the BRAVOTEC keyboard is
 * set, callMonitor. Presence requests start BLF monitors up to MaxMonitors and, when the OpenTouch
 * API is supported, are also recorded as monitored devices. A directory search sends a
 * call-by-name request and blocks on the directoryDone event until it is signaled or times out.
 * Waiting-list, call-handling and maintenance events become statistics objects for
 * operatorEngine.AddStatistics, and the OXE window dialog passes operator input back through
 * abcaClient.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Lormevan.OXE.Abca;
using Lormevan.OXE.Controls.CallQueue;

using Lormevan.OXE.Dialogs;


using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Objects;

using EldaNix.Presence.Base.Enums;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Interfaces;
using EldaNix.Windows.Forms.Lists;

using static Lormevan.OXE.Abca.Abca;
using static Lormevan.OXE.Abca.Abca.AbcaCallHandlingMessage;

using Statistics = EldaNix.Operator.Interfaces.Objects.Statistics;

using T = System.Threading.Tasks.Task;
using static Lormevan.OXE.Dialogs.frmOxeWindow;

namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        #region IEldaNixBase Members
        /// <summary>
        /// In Plugin mode, or when no abcaClient exists, there is nothing to stop, so it reports
        /// success at once. Otherwise the shutdown statistic is recorded before abcaClient is
        /// stopped. Every path returns true.
        /// </summary>
        public bool Unload()
        {
            LogVerbose("Unload()");
            if (runningMode == EldaNix.Operator.Interfaces.RunningMode.Plugin)
                return true;
            if (abcaClient == null)
                return true;
            // callMonitor is closed only under the BRAVOTEC keyboard flag, which is the same flag
            // that guards its other uses in this class.
            if (bravotecKeyboard)
                callMonitor.Close();
            
            if (traceEnabled)
            {
                // The shutdown maintenance statistic is recorded only when tracing is enabled, and
                // it is added while abcaClient is still running.
                AddMaintenanceStatistics(EldaNix.Operator.Interfaces.Objects.OXEMaintenanceStatistics.OXEMaintenanceType.ApplicationShutdown, "Stopping");
            }
            
            abcaClient.Stop(false);
            
            return true;
        }

        public IPage DefaultPage => callQueueList;

        public string[] SupportedCultures {
            // A new array is built on each read, so a caller that changes the returned array does
            // not affect later reads.
            get { return new string[] { "zh-CN", "zh-TW", "cs-CZ", "da-DK", "nl-NL", "en-US", "fi-FI", "fr-FR", "de-AT", "de-DE", "hu-HU", "it-IT", "ja-JP", "ko-KR", "nb-NO", "pl-PL", "pt-BR", "pt-PT", "ru-RU", "es-ES", "sv-SE", "tr-TR", "vi-VN" }; }
        }

        public bool OnMessageNotificationClicked()
        {
            // Hides only the notification owned by this plugin. The click is always reported as
            // handled.
            operatorEngine.HideMessageNotification(this);
            return true;
        }

        public void OnNetworkAddressChanged(IOperatorEngine engine, EventArgs e)
        {
            LogVerbose("OnNetworkAddressChanged()");
        }

        public void OnApplicationFontChanged(Font font)
        {
            ApplyFont(font);
        }
        public void OnNetworkConnectivityChanged(IOperatorEngine engine, NetworkConnectivityChangedArgs args)
        {
            LogVerbose("OnNetworkConnectivityChanged()::Network available: {0}", args.NetworkIsAvailable);
        }

        public void OnApplicationCultureChanged(CultureInfo newCulture)
        {
            LogVerbose("OnApplicationCultureChanged()::{0}", newCulture.DisplayName);
            // Plugin mode has no UI of its own to retranslate, so it returns after logging.
            if (runningMode == EldaNix.Operator.Interfaces.RunningMode.Plugin)
                return;
            TranslateInterface();
            // callMonitor receives the new culture only when the BRAVOTEC keyboard is in use,
            // matching the guard in Unload.
            if (bravotecKeyboard) callMonitor.SetCulture(newCulture);
        }

        /// <summary>
        /// Reloads every visible caption from resources2 by key: the sign-on menu, the call queue
        /// page, the phone list and its context menu, the status tooltips and the function-key
        /// toolbar.
        /// </summary>
        private void TranslateInterface()
        {
            LogVerbose("TranslateGUI()");
            signOnMenuItem.Text = resources2.GetString("MainMenu.SignOn");
            callQueueList.Title = resources2.GetString("ToolBar.CallQueue");
            // Text is copied from Title so that the page caption and the page text always match
            // after a culture change.
            callQueueList.Text = callQueueList.Title;
            callQueueList.TranslateGUI();

            phoneList.TranslateUi();
            phoneListGroup.Text = resources2.GetString("PhoneLists.CallLog");
            addRecentMenuItem.Text = resources2.GetString("ContextMenu.PhoneLists.AddRecentToSaved");
            removeMenuItem.Text = resources2.GetString("ContextMenu.PhoneLists.Remove");
            removeAllMenuItem.Text = resources2.GetString("ContextMenu.PhoneLists.RemoveAll");
            UpdateStatusTooltips();
            // Returns before the toolbar loop when there is no toolbar or it is empty. The
            // captions above have already been updated by then.
            if (fButtonToolBar == null || fButtonToolBar.Items.Count <= 0) return;
            // foreach casts every toolbar item to ToolStripButtonEx, so the toolbar is expected to
            // hold only that item type.
            foreach (ToolStripButtonEx item in fButtonToolBar.Items)
            {
                // Only the first entry of each button's context menu is retitled, to the edit
                // text. Any other entries keep their current text.
                if (item.ContextMenuStrip != null && item.ContextMenuStrip.Items.Count > 0)
                    item.ContextMenuStrip.Items[0].Text = resources2.GetString("ContextMenu.FKey.Edit");
            }
        }

        public void OnApplicationFinishedLoading()
        {
            if (runningMode == EldaNix.Operator.Interfaces.RunningMode.Plugin)
                return;

            // The sign-on menu is created here rather than at construction, and not at all in
            // Plugin mode.
            CreateSignOnMenu();

            // Hotkeys are registered only when the BRAVOTEC keyboard is not in use. With it, input goes
            // through callMonitor.
            if (!bravotecKeyboard)
                RegisterHotkeys();
            
            // finishedLoading is set only after the menu, the hotkeys and bringing the window to
            // the front have completed.
            operatorEngine.BringToFront(true);

            finishedLoading = true;
        }
        

        public bool ValidateSettings()
        {
            // Every settings state is accepted.
            return true;
        }
        
        public void KeyboardSchemaChanged()
        {
            LogVerbose("KeyboardSchemaChanged()");
            DoNothing();
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion

        #region IPluginBase Members

        public EldaNix.Operator.Interfaces.Dependency[] Dependencies => null;
        public Uri ExternalURL => new Uri("https://www.pbx-vendor.example/");
        public bool RequireLicenseFromLicenseEngine => false;
        /// <summary>
        /// The plugin identifier is the settings document name, so the two always stay equal.
        /// </summary>
        public string UniqueUUID => SettingsDocumentName;
        #endregion


        #region IPresenceProvider Members

        public void OnStartMonitor(StatusData[] deviceInfo)
        {
            // Each entry first gets a BLF monitor, unless it is a conversation user or the monitor
            // limit is reached. Afterwards, in any supported OpenTouch state, entries whose action
            // is StartMonitor are also passed to the OpenTouch device list.
            LogVerbose("OnStartMonitor()::{0} devices requested...", deviceInfo.Length);

            foreach (StatusData deviceInfoElement in deviceInfo)
            {
                // Conversation users are skipped before the limit check, so they never use one of
                // the MaxMonitors slots.
                if (ContainsConversationUser(deviceInfoElement.Identifier))
                {
                    LogVerbose("OnStartMonitor()::{0} is an OT Conversation user and ignored...", deviceInfoElement.Identifier);
                    continue;
                }
                // TotalDeviceCount is read again for each entry, so the limit applies within a
                // single request as well as across requests.
                if (TotalDeviceCount < MaxMonitors)
                {
                    StartBlfForStatus(deviceInfoElement);
                }
                else
                {
                    LogVerbose("OnStartMonitor()::Max monitors ({0}) reached, request for {1} ignored", MaxMonitors, deviceInfoElement.Identifier);
                }
            }
            
            // When the OpenTouch API is not supported, only the BLF loop above has any effect.
            if (apiState == ApiState.NotSupported)
                return;
            LogVerbose("OnStartMonitor()::OpenTouch state is {0}", apiState);
            // Only entries whose action is StartMonitor are handed on, and nothing is added when
            // none are present. Monitoring starts at once only in ApiState.Ready. In other
            // supported states the devices are only recorded.
            var tt = deviceInfo.Where(a => a.Action == DeviceActions.StartMonitor).Select(a => a.Identifier).ToArray();
            if (tt.Length == 0)
                return;
            AddMonitoredDevices(tt);
            if (apiState == ApiState.Ready)
            {
                StartOpenTouchDeviceMonitoring();
            }
        }

        /// <summary>
        /// Stops BLF for every entry without filtering by action or conversation user. Devices
        /// added to the OpenTouch list in OnStartMonitor are not removed here.
        /// </summary>
        public void OnStopMonitor(StatusData[] deviceInfo)
        {
            foreach (StatusData deviceInfoElement in deviceInfo)
            {
                StopBlfForStatus(deviceInfoElement);
            }
        }

        public StatusType SupportedDeviceTypes
        {
            // The three status flags are combined into one value, and the host reads them as a
            // set.
            get { return StatusType.Busy | StatusType.In_a_call | StatusType.On_The_Phone; }
        }

        public List<DeviceInfo> DeviceInformation
        {
            get
            {
                // A new list with a single Custom1 entry for NumberCallability is built on each
                // read.
                return new List<DeviceInfo> { new DeviceInfo(StatusType.Custom1, DeviceActions.NumberCallability) };
            }
        }

        public void SnapshotDevice(StatusData[] devices)
        {

        }

        public void OnSetDeviceState(StatusData deviceInfo, DeviceActions action, bool resetState,
            string extraInfo)
        {
            // The request is only logged and no device state is changed.
            LogVerbose("OnSetDeviceState()::{0}:{1}, Reset:{2}, Info:{3}", deviceInfo.Identifier, action, resetState, extraInfo);
        }

        public int Priority
        {
            get { return 20; }
        }

        #endregion

        #region IUnifiedDirectory Members
        public bool SearchEnabled
        {
            // The property has no field of its own: it reads and writes isHandlingEvent directly.
            get => isHandlingEvent;
            set => isHandlingEvent = value;
        }

        public UnifiedDirectoryType DirectoryType => UnifiedDirectoryType.Remote;

        /// <summary>
        /// The while loop runs at most once, because every path through its body ends in break or
        /// return. It therefore works as an if on SearchEnabled that break can leave early. Only
        /// name or digit searches that are not combo searches and have at least one non-email field
        /// reach the request, and the request also needs isCallBlocked and a non-empty display
        /// name. Every other path returns a new empty result.
        /// </summary>
        public UnifiedDirectoryResult Search(UnifiedDirectorySearchQuery query)
        {
            while (SearchEnabled)
            {
                switch (query.Type)
                {
                    case UnifiedSearchType.CallByName:
                    case UnifiedSearchType.CallByDigits:
                        //ignore combo searches            
                        if (query.QueryInfos.All(a => a.FieldType == WellKnownSearchType.Email) ||
                            query.IsComboSearch)
                            break;
                        directoryDone.Set();
                        // The shared result is replaced with a fresh empty object before a new
                        // request is sent.
                        directoryResult = CreateEmptyResult();
                        
                        var queryInfoFound = query.QueryInfos.FirstOrDefault(a => a.FieldType == WellKnownSearchType.DisplayName);
                        // Only the DisplayName field is searched. When it is missing the search
                        // string is empty, and no request is made.
                        var searchstring = queryInfoFound?.Query ?? string.Empty;
                        if (isCallBlocked && !string.IsNullOrEmpty(searchstring))
                        {
                            LogVerbose("Search()::>>>{0}<<<", searchstring);
                            
                            if (SearchCallByName(searchstring))
                            {
                                directoryDone.Reset();
                                // The wait uses the query's timeout in milliseconds, or 3000 ms
                                // when Timeout is zero or negative. For example, a Timeout of 0
                                // blocks this thread for up to 3 seconds.
                                bool signaled = directoryDone.WaitOne(query.Timeout > 0 ? query.Timeout : 3000);
                                if (signaled)
                                {
                                    return directoryResult;
                                }
                                DebugOutput(LogLevels.LogDebug, "Search:CallByName:Timeout waiting for response");
                                // A timeout returns a new empty result rather than the shared
                                // directoryResult.
                                return new UnifiedDirectoryResult();
                            }
                        }
                        break;
                }
                break;
            }
            return new UnifiedDirectoryResult();
        }

        private UnifiedDirectoryResult CreateEmptyResult()
        {
            return new UnifiedDirectoryResult();
        }

        #endregion

        #region PublicProperties
        public string IntlAccessCode => machineSettings.InternationalCode;

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Wraps text in a MODIFY list entry and records it through ProcessWaitingCall. MODIFY
        /// matches neither action case there, so the statistic keeps its default Action.
        /// </summary>
        private void SendListMessage(Lormevan.OXE.Abca.Abca.T_LIST_NUMBER number, string message)
        {
            var info = new AbcaWaitingCallMessage.TWAIT_LIST { ListAction = Lormevan.OXE.Abca.Abca.T_LIST_ACTION.E_A_LIST_MODIFY, WaitText = message, ListNumber = number };
            ProcessWaitingCall(info);
        }

        /// <summary>
        /// Records statistics only when SplitWaitText accepts the text, that is when the text is
        /// not null or empty. The party and entity fields come from the split. Action is set only
        /// for insert and delete, and QueueType only for the four known lists; any other value
        /// keeps the default. Any exception is discarded without logging, so a failing entry
        /// records nothing.
        /// </summary>
        private void ProcessWaitingCall(Abca.Abca.AbcaWaitingCallMessage.TWAIT_LIST element)
            {
                try
                {
                    string personA = string.Empty;
                    string personB = string.Empty;
                    string entity = string.Empty;

                    if (SplitWaitText(element.WaitText, out personA, out personB, out entity))
                    {
                        var stat = new EldaNix.Operator.Interfaces.Objects.OXECallQueueStatistics(deviceName)
                        {
                            PartyA = personA,
                            PartyB = personB,
                            Entity = entity
                        };

                        switch (element.ListAction)
                        {
                            case Lormevan.OXE.Abca.Abca.T_LIST_ACTION.E_A_LIST_INSERT:
                                stat.Action = EldaNix.Operator.Interfaces.Objects.OXECallQueueStatistics.CallQueueAction.Added;
                                break;
                            case Lormevan.OXE.Abca.Abca.T_LIST_ACTION.E_A_LIST_DELETE:
                                stat.Action = EldaNix.Operator.Interfaces.Objects.OXECallQueueStatistics.CallQueueAction.Removed;
                                break;
                            default:
                                break;
                        }
                        switch (element.ListNumber)
                        {
                            case Lormevan.OXE.Abca.Abca.T_LIST_NUMBER.E_LIST_NEXT_CALL:
                                stat.QueueType = EldaNix.Operator.Interfaces.Objects.OXECallQueueStatistics.CallQueueType.NextCall;
                                break;
                            case Lormevan.OXE.Abca.Abca.T_LIST_NUMBER.E_LIST_CAMP_ON:
                                stat.QueueType = EldaNix.Operator.Interfaces.Objects.OXECallQueueStatistics.CallQueueType.CampOn;
                                break;
                            case Lormevan.OXE.Abca.Abca.T_LIST_NUMBER.E_LIST_HOLD:
                                stat.QueueType = EldaNix.Operator.Interfaces.Objects.OXECallQueueStatistics.CallQueueType.OnHold;
                                break;
                            case Lormevan.OXE.Abca.Abca.T_LIST_NUMBER.E_LIST_ROUTING:
                                stat.QueueType = EldaNix.Operator.Interfaces.Objects.OXECallQueueStatistics.CallQueueType.AutoRouting;
                                break;
                            default:
                                break;
                        }
                        operatorEngine.AddStatistics(stat);
                    }
                }
                catch
                { }
            }

            /// <summary>
            /// Example: "Ann Lee 1234 - Sales" splits on " - " into the person "Ann Lee 1234" and
            /// the entity "Sales". The person splits on spaces into Ann, Lee and 1234. If
            /// IsValidKeySequence accepts 1234, personA is "AnnLee" and personB is "1234".
            /// Otherwise personA is "AnnLee1234". Text without " - " becomes personA whole.
            /// </summary>
            private bool SplitWaitText(string origString, out string personA, out string personB, out string entity)
        {
            personA = string.Empty;
            personB = string.Empty;
            entity = string.Empty;

            if (string.IsNullOrEmpty(origString))
                return false;
            string sep = " - ";
            string sepSpace = " ";
            if (origString.Contains(sep))
            {
                string[] data = origString.Split(new string[] { sep }, StringSplitOptions.RemoveEmptyEntries);
                // A string made only of separators, such as " - ", leaves nothing after
                // RemoveEmptyEntries, so it returns false.
                if (data == null || data.Length == 0)
                    return false;
                else if (data.Length == 2)
                {
                    string person = data[0];

                    entity = data[1];

                    if (person.Contains(sepSpace))
                    {
                        string[] parts = person.Split(new string[] { sepSpace }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 0)
                            return false;
                        for (int i = 0; i < parts.Length; i++)
                        {
                            // Every part except the last is joined into personA without spaces
                            // between the parts.
                            if (i < parts.Length - 1)
                                personA += parts[i];
                            else
                            {
                                if (parts[i].Length > 0)
                                {
                                    if (IsValidKeySequence(parts[i]))
                                        personB = parts[i];
                                    else
                                        personA += parts[i];
                                }
                            }
                        }

                    }
                    else
                        personA = person;
                }
            }
            else
                personA = origString;
            return true;
        }

        /// <summary>
        /// Copies each field of the ABCA call-handling message into an OXECallStatistics for this
        /// device. Enum and id fields are stored as their ToString text. Exceptions are logged
        /// rather than thrown, so one bad message does not stop later events.
        /// </summary>
        private void AddCallHandlingStatistics(Abca.Abca.AbcaCallHandlingMessage element)
        {
            try
            {
                LogVerbose("AddCallHandlingCallToStatistics()::{0}", element.MessageId);

                EldaNix.Operator.Interfaces.Objects.OXECallStatistics stat = new EldaNix.Operator.Interfaces.Objects.OXECallStatistics(deviceName);

                stat.AccessCode = element.AccessCode;
                stat.BarringCategory = element.BarringCat;
                stat.CallCharacteristics = element.CallCharacteristics.ToString();
                stat.CallCondition = element.CallCondition.ToString();
                stat.CalledDevice = element.CalledDevice;
                stat.CalledGroupNumber = element.CalledGroupNumber;
                stat.CalledUserName = element.CalledUsername;
                stat.CallType = element.CallType.ToString();
                stat.CallId = element.CallId.ToString();
                stat.Cause = element.Cause.ToString();
                stat.DeviceStatus = element.DeviceStatus.ToString();
                stat.DeviceType = element.DeviceType.ToString();
                stat.Entity = element.Entity;
                stat.FirstRedirectedName = element.FirstRedirName;
                stat.FirstRedirectedNumber = element.FirstRedirNumber;
                stat.LastRedirectedName = element.LastRedirName;
                stat.LastRedirectedNumber = element.LastRedirNumber;
                stat.MessageType = element.MessageId.ToString();
                stat.TrunkGroupName = element.TrunkGroupName;
                stat.TrunkGroupSelector = element.TrunkGroupSelector;
                stat.TrunkId = element.TrunkId.ToString();
                stat.UserData = element.UserData;

                operatorEngine.AddStatistics(stat);
            }
            catch (Exception e)
            {
                {
                    LogException(e);
                }
            }
        }


        private void AddMaintenanceStatistics(EldaNix.Operator.Interfaces.Objects.OXEMaintenanceStatistics.OXEMaintenanceType type, string additionalInfo)
        {
            // Unknown maintenance types are dropped before any statistics object is built.
            if (type == EldaNix.Operator.Interfaces.Objects.OXEMaintenanceStatistics.OXEMaintenanceType.Unknown)
                return;

            EldaNix.Operator.Interfaces.Objects.OXEMaintenanceStatistics statistics = new EldaNix.Operator.Interfaces.Objects.OXEMaintenanceStatistics(deviceName)
            {
                MaintenanceType = type,
                AdditionalInfo = additionalInfo
            };
            try
            {
                // Only the AddStatistics call is guarded, so a failure in the host is logged and
                // Unload or other callers continue.
                operatorEngine.AddStatistics(statistics);
            }
            catch (Exception e)
            {
                {
                    LogException(e);
                }
            }
        }

        #region Firmware50

        /// <summary>
        /// Method to load operator windows texts from file
        /// </summary>
        private void LoadOxeWindowTexts()
        {
            // Record format: after the first dot, each record is a key that contains one dot, then
            // a dot, a decimal length, a dot and exactly that many value characters. The next
            // record starts right after the value. Example: "H.K.1.5.hello" gives the key "K.1"
            // and the value "hello", after which idx reaches 13, the string length, and the loop
            // ends.
            LogVerbose("LoadOxeWindowTexts()");
            if (!FileExistsInStore("GSVC"))
                return;
            try
            {
                string data = ReadFileText("GSVC");
                if (string.IsNullOrEmpty(data))
                    return;
                // contactNames is cleared only when the file has text, so a missing or empty file
                // keeps the names from an earlier load.
                contactNames.Clear();
                string dot = ".";
                // With no dot at all, IndexOf gives -1 and idx becomes 0, so the loop does not
                // run.
                int idx = data.IndexOf(dot) + 1;
                int dotIdx = 0;
                int numLength = 0;
                int secDotIdx = 0;

                while ((idx > 0) && (idx < data.Length))
                {
                    if (idx >= (data.Length)) break;

                    dotIdx = data.IndexOf(dot, idx);
                    dotIdx = data.IndexOf(dot, dotIdx + 1);
                    String key = data.Substring(idx, dotIdx - idx);
                    secDotIdx = data.IndexOf(dot, dotIdx + 1);
                    // A length that is not a number ends the parse, and the records read so far
                    // are kept.
                    if (!int.TryParse(data.Substring(dotIdx + 1, secDotIdx - (dotIdx + 1)), out numLength))
                        break;
                    String value = data.Substring(secDotIdx + 1, numLength);
                    idx = secDotIdx + numLength + 1;
                    // A duplicate key keeps its first value.
                    if (!contactNames.ContainsKey(key)) contactNames.Add(key, value);
                }
                // hasPendingUpdate becomes true only when at least one name was read. A file that
                // yields no names leaves the flag unchanged.
                if (contactNames.Count > 0)
                    hasPendingUpdate = true;
            }
            catch
            {
                // Any parse exception, such as a missing dot or a length past the end of the text,
                // clears the flag. Entries added before the failure stay in contactNames.
                hasPendingUpdate = false;
                return;
            }
        }

        private void PrepareOxeWindowDialog(E_WIN_EXTENSION ext)
        {
            try
            {
                if (deviceNames == null || deviceNames.Count <= 0)
                {
                    LogVerbose("PrepareOxeWindowDialog()::No definitions found, dialog can't be shown");
                }

                // An unknown CallId stops here with a warning, and any existing window is left as
                // it was.
                if (!deviceNames.ContainsKey(ext.CallId))
                {
                    DebugOutput(LogLevels.LogWarning, "Can't find file definition for function {0}, dialog can't be shown.", ext.CallId);
                    return;
                }
                // The definition file name is looked up by CallId and placed under the OXEFiles
                // folder.
                string fileName = Path.Combine("OXEFiles", deviceNames[ext.CallId]);

                LogVerbose("Initiating OXE Dialog for >{0}<", fileName);
                // A window is created only when none exists or the previous one was disposed. A
                // live window is reused without applying the new ext or file name. New windows
                // start hidden until ShowOxeWindow shows them.
                if (oxeWindow == null || oxeWindow.IsDisposed)
                {
                    oxeWindow = new frmOxeWindow(ref contactNames, ext, fileName, operatorEngine);
                    oxeWindow.OnOxeWindowAction += OnOxeWindowAction;
                    oxeWindow.OnOxeWindowTreeViewAction += OnGuideTreeNodeDoubleClick;
                    oxeWindow.FormClosed += OnWindowClosed;
                    oxeWindow.StartPosition = FormStartPosition.CenterParent;
                    oxeWindow.Visible = false;
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// Does nothing when PrepareOxeWindowDialog has not created a window. A hidden window gets
        /// its caption, its content and a modal ShowDialog, which blocks this thread until the
        /// window closes. A visible window only has its content refreshed with the new element.
        /// </summary>
        private void ShowOxeWindow(E_WIN_WINDOW element)
        {
            try
            {
                if (oxeWindow != null)
                {
                    if (!oxeWindow.Visible)
                    {
                        LogInfo("Showing OXE Dialog - Id is {0}, Seq is {1}", element.Function, element.Sequence);
                        // The caption is set only once, while it is still empty, from the
                        // definition name mapped to the function: "GUID" and "MESS" each have a
                        // resource caption, and any other name leaves it blank.
                        if (string.IsNullOrEmpty(oxeWindow.Text))
                        {
                            if (deviceNames != null && deviceNames.ContainsKey(element.Function))
                            {
                                if (deviceNames[element.Function] == "GUID")
                                    oxeWindow.Text = resources2.GetString("GuideServiceDialog.Caption");
                                else if (deviceNames[element.Function] == "MESS")
                                    oxeWindow.Text = resources2.GetString("MiniMessageDialog.Caption");
                            }
                        }
                        oxeWindow.PrepareWindow(element, true);
                        oxeWindow.ShowDialog();
                    }
                    else
                    {
                        oxeWindow.PrepareWindow(element, true);
                    }
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        private void CloseOxeWindow()
        {
            try
            {
                if (oxeWindow != null && !oxeWindow.IsDisposed)
                {
                    // Closing a live form raises FormClosed, which runs the OnWindowClosed handler
                    // registered when the window was created.
                    oxeWindow.Close();
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// Builds one element for each control value marked SendToPbx. ShortValues[0] holds the
        /// control id and the control's integers follow it. For example, id 7 with values [3, 4]
        /// gives ShortValues [7, 3, 4] and a Count of 3. A control with no integers gives a Count
        /// of 1.
        /// </summary>
        private void OnOxeWindowAction(object sender, ActionInformation actInfo)
        {
            LogVerbose("oxeWndDialog_OnOxeWindowAction():: Action Id:{0}, eltCount:{1}",
                actInfo.ActionId, actInfo.ControlValues.Keys.Count);
            List<E_WIN_WINDOW.WIN_ELT> elts = new List<E_WIN_WINDOW.WIN_ELT>();
            foreach (var ctrlVal in actInfo.ControlValues)
            {
                if (!ctrlVal.Value.SendToPbx)
                    continue;
                var elt = new E_WIN_WINDOW.WIN_ELT
                {
                    Count = ctrlVal.Value.ValueInt.Length + 1,
                    ShortValues = new int[ctrlVal.Value.ValueInt.Length + 1]
                };
                elt.ShortValues[0] = ctrlVal.Key;
                elt.Value = ctrlVal.Value.ValueString;
                if (ctrlVal.Value.ValueInt.Length != 0)
                    Array.Copy(ctrlVal.Value.ValueInt, 0, elt.ShortValues, 1, ctrlVal.Value.ValueInt.Length);
                elts.Add(elt);
            }
            abcaClient.SendAbcaSendElt(actInfo.ActionId, actInfo.PushedControlId, actInfo.WindowId, elts);
            // The extension is closed only after a cancel-attribute button in a window that is not
            // a dialog. In every other case the elements are sent and the window stays open.
            if (!actInfo.ButtonCancelAttribute || actInfo.WindowIsDialog)
                return;
            abcaClient.SendAbcaCloseExtension(0, 0, 0);
        }
        #endregion
        #endregion
    }
}
