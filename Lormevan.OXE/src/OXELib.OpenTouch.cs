/*
 * Turns ABC-A directory entries into unified directory results, logs and forwards ABC-A events to
 * their handlers, and runs the ICS API integration. Every log call ends in DebugOutput, which
 * writes to operatorEngine when one is set and to Trace otherwise. StartOpenTouchIntegration sets
 * up the IcsFactory singleton and its handlers and sets apiState to Initializing.
 * OnOpenTouchApiReady then sets it to Ready and starts state monitoring for the numbers in
 * ExcludedIdentifiers; the shutdown, login-failure and error handlers set it to Stopped.
 * Conversation users reported by the API go into conversationUsers under its lock and are removed
 * from BlfIdentifiers, which ends their ABC-A BLF monitoring.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using static Lormevan.OXE.Abca.Abca;
using IEldaNixBase = EldaNix.Operator.Interfaces.IEldaNixBase;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Integration.ICS.OT.Api;
using EldaNix.Integration.ICS.OT.Api.ContactProfile;
using EldaNix.Integration.ICS.OT.Api.Locator;
using EldaNix.Integration.ICS.OT.Api.Notifier;
using EldaNix.Integration.ICS.OT.Api.Presence;
using EldaNix.Integration.ICS.OT.Api.Rest;


namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        /// <summary>
        /// Builds one Person item per directory entry, with four searchables: full name, given
        /// name, surname and extension as phone number. A null or empty list returns the empty
        /// result from CreateEmptyResult. For FirstName "Ann" and SurName "Lee", the full name is
        /// "Ann Lee" when SearchByFirstnameFirst is set and "Lee Ann" otherwise.
        /// </summary>
        UnifiedDirectoryResult ToUnifiedDirectoryResult(List<TABCA_DIRECTORY.DirInfo> abc_entries)
        {
            LogInfo("ToUnifiedDirectoryResult()");
            UnifiedDirectoryResult answer = CreateEmptyResult();
            if (abc_entries != null)
            {
                if (abc_entries.Count > 0)
                {
                    // populate results
                    foreach (TABCA_DIRECTORY.DirInfo d in abc_entries)
                    {
                        UnifiedDirectoryDetails entry = new UnifiedDirectoryDetails {
                            Type = UnifiedDirectoryType.Person,
                            Searchables = new List<ISearchable>()
                            {
                                new Searchable
                                {
                                    SearchType = WellKnownSearchType.FullName,
                                    Result = new SearchableResult {
                                        Data = SearchByFirstnameFirst
                                            ? $"{d.FirstName} {d.SurName}"
                                            : $"{d.SurName} {d.FirstName}"
                                    }
                                },
                                new Searchable
                                {
                                    SearchType = WellKnownSearchType.Givenname,
                                    Result = new SearchableResult {
                                        Data = d.FirstName
                                    }
                                },
                                new Searchable
                                {
                                    SearchType = WellKnownSearchType.Surname,
                                    Result = new SearchableResult {
                                        Data = d.SurName
                                    }
                                },
                                new Searchable
                                {
                                    SearchType = WellKnownSearchType.PhoneNumber,
                                    Result = new SearchableResult {
                                        Data = d.Extension
                                    }
                                }
                            }
                    };

                        answer.Add(entry);

                        // DEBUG OUTPUT
                        LogUnifiedDirectoryDetails(entry);
                        // DEBUG OUTPUT
                    }
                }
            }
            // The count logged here is the number of entries added, which is zero when the input
            // was null or empty.
            DebugOutput(LogLevels.Debug, "ToUnifiedDirectoryResult()::Returning {0} unified items", answer.Count);
            return answer;
        }
        /// <summary>
        /// Prints the first given-name, surname and phone-number searchable of an item, each on its
        /// own line between two banner lines; the full-name searchable is not printed. A missing
        /// searchable or result prints as an empty string. The empty catch swallows any exception
        /// from the lookups, so the banner is still logged.
        /// </summary>
        void LogUnifiedDirectoryDetails(IUnifiedDirectoryResultItem item)
        {
            StringBuilder output = new StringBuilder($"{Environment.NewLine}----------- UnifiedDirectoryDetails ----------{Environment.NewLine}");
            output.AppendFormat("Type: {0}{1}", item.Type, Environment.NewLine);
            try
            {
                var fn = item.Searchables.FirstOrDefault(s => s.SearchType == WellKnownSearchType.Givenname);
                var ln = item.Searchables.FirstOrDefault(s => s.SearchType == WellKnownSearchType.Surname);
                var pn = item.Searchables.FirstOrDefault(s => s.SearchType == WellKnownSearchType.PhoneNumber);
                output.AppendFormat("Firstname: {0}{1}", fn?.Result?.Data ?? string.Empty, Environment.NewLine);
                output.AppendFormat("Lastname: {0}{1}", ln?.Result?.Data ?? string.Empty, Environment.NewLine);
                output.AppendFormat("PhoneNumber: {0}{1}", pn?.Result?.Data ?? string.Empty, Environment.NewLine);
            }
            catch { }
            output.AppendLine("---------------------------------------------------");
            DebugOutput(LogLevels.Debug, output.ToString());
        }

        #region DEBUG MESSAGES...
        /// <summary>
        /// Each ABC-A event handler in this region logs the event fields first and then passes the
        /// event on to its Handle method, so the log line always comes before any handling.
        /// </summary>
        private void OnAbcaAlarm(object sender, TABCA_ALARM tabca_alarm)
        {
            LogInfo("abca_OnAbcaAlarm:Date:{0}, Type:{1}, Info:{2}", tabca_alarm.AlarmDate, tabca_alarm.AlarmType, tabca_alarm.AlarmText);
            HandleAlarm(tabca_alarm);
        }

        private void OnAbcaDownload(object sender, DOWNLOAD_INFO e)
        {
            // e.Data.Length is read while the format arguments are built, so a null Data throws
            // here, before HandleDownloadInfo runs.
            LogVerbose("abca_OnAbcaDownload:msg:{0}, block:{1}, tblock:{2}, cause:{3}, datalen:{4}", e.Msg, e.BlockNumber, e.TotalBlocks, e.Cause, e.Data.Length);
            HandleDownloadInfo(e);
        }

        private void OnAbcaWinWindow(object sender, E_WIN_WINDOW e)
        {
            LogVerbose("abca_OnAbcaWinWindow: Action:{0}, Func:{1}, Seq:{2} ", e.ActionId, e.Function, e.Sequence);
            HandleWindowAction(ref e);
        }

        private void OnAbcaWinExtension(object sender, E_WIN_EXTENSION e)
        {
            LogVerbose("abca_OnAbcaWinExtension: Action:{0}, InboundCallId:{1}, Func:{2}, Seq:{3}", e.ActionId, e.CallId, e.Function, e.Sequence);
            HandleExtensionAction(ref e);
        }

        private void OnMenuDisplay(object sender, TMENU_DISPLAY e)
        {
            LogInfo("abca_OnMenuDisplay:InboundCallId:{0},DeviceId:{1},MenuId:{2},MenuText:{3},MenuTextId:{4}", e.CallId, e.DeviceId, e.MenuId, e.MenuText, e.MenuTextId);
            HandleMenuDisplay(ref e, false);
        }
        #endregion

        #region Logging

        /// <summary>
        /// Helper method to output exceptions in a more professional manner. Used a lot in here.
        /// </summary>
        /// <param name="e">exception to output/display</param>
        internal void LogException(Exception e)
        {
            // Writes the message and stack trace, then the message and stack trace of the first
            // inner exception only, and logs them at Error level. Deeper nested exceptions are
            // left out.
            StringBuilder sb = new StringBuilder(e.Message);
            sb.AppendLine(e.StackTrace);

            if (e.InnerException != null)
            {
                sb.AppendLine(e.InnerException.Message);
                sb.AppendLine(e.InnerException.StackTrace);
            }

            DebugOutput(LogLevels.Error, sb.ToString());
        }

        /// <summary>
        /// Helper method to output debug messages in a more professional manner. Used quite a lot in here.
        /// </summary>
        /// <param name="text">debug message to display</param>
        internal void LogVerbose(string text, params object[] args)
        {
            // Despite its name, this logs at Warning level, which is higher than the Debug level
            // LogInfo uses.
            DebugOutput(LogLevels.Warning, text, args);
        }

        internal void LogInfo(string text, params object[] args)
        {
            // LogInfo messages are written at Debug level.
            DebugOutput(LogLevels.Debug, text, args);
        }

        internal void DebugOutput(LogLevels level, string text, params object[] args)
        {
            try
            {
                // text is used as a composite format string with the "OXELib::" prefix in front.
                // If text has braces that don't match args, such as braces inside a stack trace
                // passed by LogException, Format throws and the catch below writes that exception
                // to Trace instead of the message.
                string to_write = string.Format("OXELib::" + text, args);

                // With no operatorEngine, for example before it is assigned, messages go to
                // System.Diagnostics.Trace.
                if (operatorEngine != null)
                {
                    operatorEngine.WriteToLog(level, to_write);
                }
                else
                {
                    Trace.WriteLine(to_write);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("OXELib::Exception in DebugOutput():" + e.ToString());
            }
        }
        #endregion

        #region Interface Methods
        /// <summary>
        /// Asks operatorEngine for a directory address and starts a process with it as the file
        /// name. A null or empty address ends the call with only a log line. Any exception,
        /// including one from operatorEngine or Process.Start, is logged and not rethrown.
        /// </summary>
        private void InvokeDirectoryLookup()
        {
            try
            {
                var lookup_path = operatorEngine.GetDirectoryInvocationAddress();

                if (string.IsNullOrEmpty(lookup_path))
                {
                    LogInfo("InvokeDirectoryLookup()::No address found, exiting...");
                    return;
                }

                LogInfo("InvokeDirectoryLookup()::{0}", lookup_path);

                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(lookup_path);
                proc.Start();
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }
        #endregion

        #region OpenTouch Integration
        /// <summary>
        /// Does nothing when machineSettings is null. The first start calls Init with false,
        /// attaches the handlers, sets Initializing and returns. Any later start, while the state
        /// is not Uninitialized and a factory is held, only calls Init again with true. Exceptions
        /// are logged at Debug level through LogInfo, not through LogException.
        /// </summary>
        private void StartOpenTouchIntegration()
        {
            try
            {
                if (machineSettings == null) return;

                LogInfo("StartOpenTouchIntegration()");

                var factory = icsFactory;
                // Handlers are attached while the state is uninitialized or no factory is held,
                // after removing any earlier subscription; later starts only re-run Init with true,
                // so the same handler is never subscribed twice and events are not delivered twice.
                if (apiState == ApiState.Uninitialized || factory == null)
                {
                    // only create our factory once...
                    icsFactory = IcsFactory.Instance;
                    icsFactory.Init(false, new IcsFallbackLogger(), machineSettings.OpenTouchSettings);
                    icsFactory.ApiReady -= OnOpenTouchApiReady;
                    icsFactory.ApiReady += OnOpenTouchApiReady;
                    icsFactory.ApiShutdown -= OnOpenTouchApiShutdown;
                    icsFactory.ApiShutdown += OnOpenTouchApiShutdown;
                    icsFactory.InitializationError -= OnOpenTouchInitializationError;
                    icsFactory.InitializationError += OnOpenTouchInitializationError;

                    icsFactory.RichPresenceReceived -= OnRichPresenceComplete;
                    icsFactory.RichPresenceReceived += OnRichPresenceComplete;
                    icsFactory.TelephonicPresenceReceived -= OnTelephonicPresenceComplete;
                    icsFactory.TelephonicPresenceReceived += OnTelephonicPresenceComplete;
                    icsFactory.NotificationReceived -= OnOpenTouchNotification;
                    icsFactory.NotificationReceived += OnOpenTouchNotification;
                    icsFactory.RichPresenceLoginFailed -= OnOpenTouchRichPresenceLoginFailed;
                    icsFactory.RichPresenceLoginFailed += OnOpenTouchRichPresenceLoginFailed;
                    icsFactory.ConversationUsersReceived -= OnOpenTouchConversationUsers;
                    icsFactory.ConversationUsersReceived += OnOpenTouchConversationUsers;
                    // The state stays Initializing until ApiReady, InitializationError,
                    // RichPresenceLoginFailed or a shutdown changes it.
                    apiState = ApiState.Initializing;
                    return;
                }
                icsFactory.Init(true, new IcsFallbackLogger(), machineSettings.OpenTouchSettings);
            }
            catch(Exception ex)
            {
                LogInfo("StartOpenTouchIntegration()::Failed to initialize OpenTouch integration:{0}", ex);
            }
        }

        /// <summary>
        /// Only a Ready state becomes Stopped here. A shutdown during Initializing, or after
        /// ShutdownOpenTouchIntegration has set Uninitialized, leaves the state as it is.
        /// </summary>
        private void OnOpenTouchApiShutdown(object sender, EventArgs e)
        {
            LogInfo("OnOpenTouchApiShutdown():: ");

            if (apiState != ApiState.Ready) return;
            apiState = ApiState.Stopped;
        }

        private void OnOpenTouchRichPresenceLoginFailed(object sender, RichPresenceLoginFailedEventArg e)
        {
            LogInfo("OnOpenTouchRichPresenceLoginFailed()::{0}", e.Reason);
            // A rich-presence login failure sets Stopped whatever the current state is.
            apiState = ApiState.Stopped;
        }

        private void OnOpenTouchConversationUsers(object sender, ApiUsersEventArgs e)
        {
            LogInfo("OnOpenTouchConversationUsers()::Count: {0}", e.Users.Count);
            UpdateOpenTouchConversationUsers(e);
        }

        /// <summary>
        /// Once we get our contact list of OpenTouch users, remember their company numbers
        /// and stop abc-a monitoring for those numbers.
        /// </summary>
        /// <param name="e">OpenTouch users</param>
        private void UpdateOpenTouchConversationUsers(ApiUsersEventArgs e)
        {
            lock (conversationUsers)
            {
                foreach (var user in e.Users)
                {
                    var companyPhone = user.companyPhone;
                    if(string.IsNullOrWhiteSpace(companyPhone)) continue;

                    if (!conversationUsers.Contains(companyPhone))
                    {
                        conversationUsers.Add(companyPhone);
                    }
                    if (BlfIdentifiers.Contains(companyPhone))
                    {
                        BlfIdentifiers.Remove(companyPhone);
                        // stop the device from being monitored via abc-a
                        if (isMonitoring)
                        {
                            LogInfo("UpdateOpenTouchConversationUsers()::Stopping abc-a monitor for {0}", companyPhone);
                            StopBlfForStatus(new StatusBLFData
                            {
                                Identifier = companyPhone,
                                Status = new StatusInfo
                                {
                                    DeviceType = StatusType.BLF
                                }
                            });
                        }
                    }
                }
            }      
        }

        /// <summary>
        /// Check if a number belongs to an OpenTouch conversation user.
        /// </summary>
        /// <param name="number">device/person number to check</param>
        /// <returns>true if the number is an OpenTouch conversation user</returns>
        bool ContainsConversationUser(string number)
        {
            // Takes the same lock as UpdateOpenTouchConversationUsers, so the lookup cannot run
            // while the set is being changed.
            lock (conversationUsers)
            {
                return conversationUsers.Contains(number);
            }
        }

        /// <summary>
        /// All three outputs are set to empty strings first, so each early return leaves them
        /// empty. Results need a device with routing state, a routing state object and at least one
        /// presentation route. Once the first route is found, profile and appNumber are filled even
        /// if no destination has an info item.
        /// </summary>
        private void GetRoutingDetails(object sender, out string profile, out string appInfo, out string appNumber)
        {
            appNumber = string.Empty;
            appInfo = string.Empty;
            profile = string.Empty;

            // The field is copied into a local once, so every later step reads the same presence
            // object even if devicePresence is replaced meanwhile.
            var device = devicePresence;
            {
                if (device == null || !device.HasRoutingState) return;

                StringBuilder info = new StringBuilder();
                var state = device.RoutingStateObject;
                if (state == null) return;
                // get the rest of the data - worst case is if these values are empty.
                var preferredRoute = state.presentationRoutes.FirstOrDefault();
                if (preferredRoute == null) return;

                profile = $"Active profile: {device.AppliedRoutingProfileName()}";
                appNumber = $"Calling from: {device.CurrentRoutingDeviceNumber()}";

                // Only destinations whose GetInfoItem returns a non-empty string are listed. If
                // there are none, appInfo stays empty while profile and appNumber are already set.
                var info_items = preferredRoute.destinations.FindAll(d => !string.IsNullOrEmpty(d.GetInfoItem()));
                if (info_items.Count == 0) return;

                // Each listed destination adds its type string in bold, then a line break tag. For
                // example, a TELEPHONE_MOBILE destination whose information.phoneNumber is "555&1"
                // adds "<strong>T</strong>: 555&&1<br />", where T is the string
                // GetDestinationTypeString returns.
                foreach (var item in info_items)
                {
                    info.AppendFormat("<strong>{0}</strong>", device.GetDestinationTypeString(item.type));
                    switch (item.type)
                    {
                        case DestinationType.TELEPHONE_FIXED:
                        case DestinationType.TELEPHONE_MOBILE:
                        case DestinationType.TELEPHONE_PERSONAL:
                        case DestinationType.TELEPHONE_OTHER:
                        case DestinationType.FOLLOW_ME:
                            // For the phone and follow-me types, the number is taken from
                            // information when it is present, and then item.number is ignored even
                            // if phoneNumber is empty. item.number is used only when information
                            // is null.
                            if (item.information != null)
                            {
                                if (!string.IsNullOrEmpty(item.information.phoneNumber))
                                    info.AppendFormat(": {0}", item.information.phoneNumber.Replace("&", "&&"));
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(item.number))
                                    info.AppendFormat(": {0}", item.number.Replace("&", "&&"));
                            }
                            break;
                    }
                    info.Append("<br />");
                }

                appInfo = info.ToString();
            }
        }

        private void OnContactProfileInvalidPhoneNumber(object sender, ContactProfileInvalidPhoneNumberCompleteArg e)
        {
        }

        /// <summary>
        /// Callback from OpenTouch SDK when we receive telephonic presence notifications.
        /// </summary>
        /// <param name="sender">event source</param>
        /// <param name="e">presence object containing device that changed etc.</param>
        private void OnOpenTouchNotification(object sender, NotificationServerCompleteArg e)
        {
            // If mainForm exists and the call arrives on another thread, the handler invokes
            // itself synchronously on the form's thread and returns. The logging and posting below
            // then run only on that thread. Without a mainForm they run on the caller's thread.
            if (mainForm != null)
            {
                if (mainForm.InvokeRequired)
                {
                    mainForm.Invoke(new Action<object, NotificationServerCompleteArg>(OnOpenTouchNotification), sender, e);
                    return;
                }
            }
            LogInfo("OnOpenTouchNotification():{0} => {1}", e.Presence.Identifier, e.Presence.Status.TelStatus);
            operatorEngine.PostPresenceData(e.Presence);
        }

        /// <summary>
        /// Does nothing when no factory is held or the state is already Uninitialized. The state is
        /// reset before Shutdown is called, so the next StartOpenTouchIntegration takes the
        /// first-start path again: Init with false and a fresh subscription. Exceptions from
        /// Shutdown are swallowed.
        /// </summary>
        private void ShutdownOpenTouchIntegration()
        {
            var instance = icsFactory;
            if (instance == null) return;
            if (apiState == ApiState.Uninitialized) return;

            try
            {
                this.apiState = ApiState.Uninitialized;
                icsFactory.Shutdown();
            }
            catch { }
        }

        /// <summary>
        /// Sets Ready for each API URL it logs. An exception sets Stopped and ends the loop. With
        /// no URLs the state is not changed, so monitoring starts only if the state was already
        /// Ready. Device monitoring starts only when the final state is Ready.
        /// </summary>
        private void OnOpenTouchApiReady(object sender, EventArgs e)
        {
            foreach (var entry in IcsFactory.Instance.Api.Urls)
            {
                try
                {
                    LogInfo("OnOpenTouchApiReady()::LocatorHost:{0}", entry.Value);
                    apiState = ApiState.Ready;
                }
                catch (System.Exception ex)
                {
                    LogInfo("OnOpenTouchApiReady()::Exception:{0}", ex);
                    apiState = ApiState.Stopped;
                    break;
                }
            }
            LogInfo("OnOpenTouchApiReady()::Factory {0}", apiState == ApiState.Ready ? "successfully initialized" : "failed to initialize");
            if (apiState != ApiState.Ready)
                return;

            StartOpenTouchDeviceMonitoring();
        }

        /// <summary>
        /// Returns without calling the API when ExcludedIdentifiers is empty. Otherwise the list's
        /// contents are copied into an array and passed to StartDeviceStateMonitoring, with null as
        /// the second argument.
        /// </summary>
        private void StartOpenTouchDeviceMonitoring()
        {
            List<string> apiFriendlyList;
            lock (ExcludedIdentifiers)
            {
                if (ExcludedIdentifiers.Count <= 0) return;
                apiFriendlyList = ExcludedIdentifiers;
            }

            if (apiFriendlyList.Count > 0)
            {
                LogInfo("StartOpenTouchDeviceMonitoring()::Got {0} devices in list...", ExcludedIdentifiers.Count);
                IcsFactory.Instance.Api.StartDeviceStateMonitoring(apiFriendlyList.ToArray(), null);
            }
        }
        
        /// <summary>
        /// Skips null or empty targets and targets already in the list, so each number appears
        /// once. This method only edits the list; monitoring for the list starts in
        /// StartOpenTouchDeviceMonitoring after the API is ready.
        /// </summary>
        private void AddMonitoredDevices(string[] monitoringTargets)
        {
            lock (ExcludedIdentifiers)
            {
                foreach (var monitoringTarget in monitoringTargets)
                {
                    if (string.IsNullOrEmpty(monitoringTarget) || ExcludedIdentifiers.Contains(monitoringTarget)) continue;
                    ExcludedIdentifiers.Add(monitoringTarget);
                }
            }
        }

        /// <summary>
        /// Remove devices from the OpenTouch monitoring list.
        /// </summary>
        /// <param name="monitorNumbers">numbers to remove</param>
        private void RemoveMonitoredDevices(string[] monitorNumbers)
        {
            lock (ExcludedIdentifiers)
            {
                foreach (var ottf in monitorNumbers)
                {
                    if (ExcludedIdentifiers.Contains(ottf))
                        ExcludedIdentifiers.Remove(ottf);
                }
            }
        }

        /// <summary>
        /// An initialization error sets Stopped whatever the current state is, so
        /// OnOpenTouchApiShutdown will not change the state afterwards.
        /// </summary>
        private void OnOpenTouchInitializationError(object sender, IcsApiInitializationErrorArg e)
        {
            LogInfo("OnOpenTouchInitializationError()::Error initializing api: {0}", e.Error);
            apiState = ApiState.Stopped;
        }
        #endregion
    }
}
