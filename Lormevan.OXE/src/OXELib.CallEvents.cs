using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Lormevan.OXE.Abca;
using Lormevan.OXE.Objects;
using Lormevan.OXE.Dialogs;

using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.Features;
using static EldaNix.Operator.Interfaces.Objects.OXEMaintenanceStatistics;
using EldaNix.Operator.Interfaces.ThirdParty;

using EldaNix.Operator.UnifiedDirectory;

namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        private const WellKnownSearchType NumberSearchType = (WellKnownSearchType)81;
        private const LogLevels SessionTraceLevel = (LogLevels)1;
        private const OXEMaintenanceType SessionMaintenanceType = (OXEMaintenanceType)4;

        #region private void SendCallNotification(ref Abca.Abca.AbcaCallHandlingMessage callData)
        /// <summary>
        /// Creates a CallNotification object and passes it to the OpEngine
        /// </summary>
        /// <param name="callData">Pass a ref to the  AbcaCallHandlingMessage</param>
        private void SendCallNotification(ref Abca.Abca.AbcaCallHandlingMessage callData)
        {
            string msg = "Notify()::{0}";
            LogInfo(msg, callData.MessageId);

            try
            {
                CallNotification notification = new CallNotification();
                switch (callData.MessageId)
                {
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_CAMP_ON_EVT:
                        //NOT SUPPORTED
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_CLEARED_EVT:
                        notification.Event = new CallNotification.ClearedEventInfo();
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_DELIVD_EVT:
                        notification.Event = new CallNotification.DeliveredEventInfo();
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT:
                        notification.Event = new CallNotification.EstablishedEventInfo();
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_FAILED_EVT:
                        notification.Event = new CallNotification.FailedEventInfo();
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_INITIATED_EVT:
                        //NOT SUPPORTED
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_ONHOLD_EVT:
                        notification.Event = new CallNotification.HoldEventInfo();
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_ORIGINATED_EVT:
                        //NOT SUPPORTED
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_RECORD_EVT:
                        //NOT SUPPORTED
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_RECVD_EVT:
                        notification.Event = new CallNotification.ReceivedEventInfo();
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT:
                        notification.Event = new CallNotification.ReservedEventInfo();
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_RETRIEV_EVT:
                        notification.Event = new CallNotification.RetrievedEventInfo();
                        break;
                    case Abca.Abca.TABCA_MESSAGES.M_CALL_TRANSFER_EVT:
                        notification.Event = new CallNotification.TransferredEventInfo();
                        break;
                    // Messages not listed return before any notification is built.
                    default:
                        return;
                }
                // Event stays null for unsupported messages such as camp-on or initiated, and
                // nothing is sent to the operator engine for them.
                if (notification.Event != null)
                {
                    notification.Event.CallId.ID = callData.CallId;

                    notification.Event.Cause.Cause = callData.Cause.ToString();

                    // Unknown condition, characteristics and device status are left unset rather
                    // than sent as the text of the unknown value.
                    if (callData.CallCondition != Abca.Abca.T_CC_CONDIT.E_CC_NOT_DEFINED)
                        notification.Event.CallCondition.CallCondition = callData.CallCondition.ToString();

                    if (callData.CallCharacteristics != Abca.Abca.T_CC_CHAR.E_CCH_NOT_DEFINED)
                        notification.Event.CallCharacteristics.CallCharacteristics = callData.CallCharacteristics.ToString();

                    if (callData.DeviceStatus != Abca.Abca.T_DS_STATUS.E_DS_NOT_DEFINED)
                        notification.Event.DeviceState.DeviceState = callData.DeviceStatus.ToString();

                    if (!string.IsNullOrEmpty(callData.CallingDevice))
                        notification.Event.CallingDevice.CallingDevice.DeviceNumber = callData.CallingDevice;

                    if (!string.IsNullOrEmpty(callData.CallingUsername))
                        notification.Event.CallingDevice.CallingDevice.DeviceName = callData.CallingUsername;

                    if (!string.IsNullOrEmpty(callData.CalledDevice))
                        notification.Event.CalledDevice.CalledDevice.DeviceNumber = callData.CalledDevice;

                    if (!string.IsNullOrEmpty(callData.CalledUsername))
                        notification.Event.CalledDevice.CalledDevice.DeviceName = callData.CalledUsername;

                    if (!string.IsNullOrEmpty(callData.CalledGroupNumber))
                        notification.Event.GroupDevice.GroupDevice.DeviceNumber = callData.CalledGroupNumber;

                    if (!string.IsNullOrEmpty(callData.Entity))
                        notification.Event.Entity.Name = callData.Entity;

                    if (!string.IsNullOrEmpty(callData.FirstRedirName))
                        notification.Event.FirstRedirectingDevice.FirstRedirectingDevice.DeviceName = callData.FirstRedirName;

                    if (!string.IsNullOrEmpty(callData.FirstRedirNumber))
                        notification.Event.FirstRedirectingDevice.FirstRedirectingDevice.DeviceNumber = callData.FirstRedirNumber;

                    if (!string.IsNullOrEmpty(callData.LastRedirName))
                        notification.Event.LastRedirectingDevice.LastRedirectingDevice.DeviceName = callData.LastRedirName;

                    if (!string.IsNullOrEmpty(callData.LastRedirNumber))
                        notification.Event.LastRedirectingDevice.LastRedirectingDevice.DeviceNumber = callData.LastRedirNumber;

                    // If the PCX provides any trunk device information send it to the OpEngine
                    if (!string.IsNullOrEmpty(callData.TrunkGroupName))
                        notification.Event.TrunkDevice.TrunkGroupName = callData.TrunkGroupName;

                    if (!string.IsNullOrEmpty(callData.TrunkGroupSelector))
                        notification.Event.TrunkDevice.TrunkGroupSelector = callData.TrunkGroupSelector;

                    // A negative TrunkId means no trunk information, so only zero and above are
                    // forwarded.
                    if (callData.TrunkId >= 0)
                        notification.Event.TrunkDevice.TrunkId = callData.TrunkId;

                    if (!string.IsNullOrEmpty(callData.UserData))
                        notification.Event.UserData.Data = callData.UserData;

                    LogInfo("Notify()::Calling op engine...");
                    operatorEngine.NotifyCallEvent(notification);
                }
            }
            catch (Exception e1)
            {
                LogException(e1);
            }
        }

        #endregion

        #region private void AddToCache(string number, string name)
        /// <summary>
        /// Adds a name to the number and names cache (a MRU list) for quickly obtaining the same information
        /// </summary>
        /// <param name="number">Pass the number (key)</param>
        /// <param name="name">Pass the name (value)</param>
        private void AddToCache(string number, string name)
        {
            // Every cache access locks on nameCache because call events and lookups may arrive on
            // different threads.
            lock (nameCache)
            {
                // The timestamp is set on every add or overwrite, so writing an entry again
                // restarts its 60-minute lifetime.
                Tuple<string, DateTime> entry = new Tuple<string, DateTime>(name, DateTime.Now);

                if (nameCache.ContainsKey(number))
                {
                    //overwrite
                    nameCache[number] = entry;
                }
                else
                {
                    nameCache.Add(number, entry);
                }
            }
        }
        #endregion

        #region private bool TryGetFromCache(string number, out string name)
        /// <summary>
        /// Check to see if a name already exists in the cache
        /// </summary>
        /// <param name="number">Pass the number (key)</param>
        /// <param name="name">Pass the name (value)</param>
        /// <returns>True if name exists in cache, false otherwise. Check name for the actual name value.</returns>
        private bool TryGetFromCache(string number, out string name)
        {
            name = string.Empty;

            lock (nameCache)
            {
                // A hit does not refresh the timestamp, so a frequently used number still expires
                // 60 minutes after it was added.
                if (nameCache.ContainsKey(number))
                {
                    name = nameCache[number].Item1;
                    LogInfo("{0} found in cache, returning '{1}'", number, name);
                    return true;
                }

                return false;
            }
        }
        #endregion

        #region private void PurgeCache(int timeOutMins = 60)
        /// <summary>
        /// Removes cached entries that have been in the cache for longer than allowed (60 mins by default)
        /// </summary>
        /// <param name="timeOutMins">Time in minutes to keep items in cache before removing them.</param>
        private void PurgeCache(int timeOutMins = 60)
        {
            lock (nameCache)
            {
                DateTime now = DateTime.Now;

                // Keys are collected first and removed afterwards because removing from a
                // Dictionary while enumerating its Keys throws.
                List<string> itemsToBePurged = new List<string>(nameCache.Count);

                foreach (string key in nameCache.Keys)
                {
                    Tuple<string, DateTime> value = nameCache[key];

                    // If the number has exceeded its timeout then schedule it for removal from the cache
                    if ((now.Subtract(value.Item2)).TotalMinutes >= timeOutMins)
                    {
                        itemsToBePurged.Add(key);
                    }
                }

                foreach (string keyToPurge in itemsToBePurged)
                {
                    nameCache.Remove(keyToPurge);
                    LogVerbose("{0} purged from cache...", keyToPurge);
                }
            }
        }
        #endregion

        #region private void ClearCache()
        /// <summary>
        /// Clears out all of the cached name and number entries in the name cache
        /// </summary>
        private void ClearCache()
        {
            lock (nameCache)
            {
                LogVerbose("Clearing name/number cache...");
                nameCache.Clear();
            }
        }
        #endregion

        #region private string ResolveName(string srcString, bool forward = false, bool addToIgnoreList = false)
        /// <summary>
        /// Scans through a string and if there is a telephone number found in the string, returns the user's name associated with it. This will also
        /// look through the name/number cache to see if we have already looked this number up so that we reduce the overhead of looking numbers up against
        /// the backend systems too.
        /// </summary>
        /// <param name="srcString">Pass the string to be scanned for telephone numbers</param>
        /// <param name="forward">Set to true to put the name in front of the original string instead of replacing the number</param>
        /// <param name="addToIgnoreList">Set to true if you'd like to add this number to the ignored list</param>
        /// <returns>The string with the number replaced by the name, or the original string if nothing is found.</returns>
        private string ResolveName(string srcString, bool forward = false, bool addToIgnoreList = false)
        {
            if (!string.IsNullOrEmpty(srcString))
            {
                string[] tokens = srcString.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (tokens.Length == 0 || tokens[0].Length == 0)
                {
                    return srcString;
                }

                // Only the first token is treated as a number; if it holds characters that are not
                // valid key characters, the string is returned unchanged and nothing is cached.
                if (!IsValidKeySequence(tokens[0]))
                {
                    return srcString;
                }

                string number = tokens[0];

                //Purge any numbers that are older than an hour
                PurgeCache();

                string name;

                // See if the name already exists in the cache, if it does, return it
                if (!TryGetFromCache(number, out name))
                {
                    //Nope, not in the cache currently, so do a lookup on the UD system it and get the answer back
                    LogVerbose("{0} not found in cache ({1} items), searching eco-system", number, nameCache.Count);
                    name = operatorEngine.GetNameFromNumber(number);

                    // The looked-up name is cached even when it is empty, so a number with no
                    // directory match is not looked up again until it is purged after an hour.
                    AddToCache(number, name);

                    LogVerbose("{0}::{1} added to cache, count is {2}", number, name, nameCache.Count);
                }

                // Now that we have a name to replace the telephone number with, simply return it
                if (!string.IsNullOrEmpty(name))
                {
                    // With forward set the name is put in front of the whole source string, so
                    // "1234 ext" becomes "Smith 1234 ext" plus the remaining tokens appended
                    // again; without it only the first token is replaced, giving "Smith ext".
                    tokens[0] = forward ? string.Format("{0} {1}", name, srcString) : name;
                    // Tokens are joined with single spaces and trimmed, so runs of spaces in the
                    // input collapse to one.
                    return tokens.Aggregate(string.Empty, (current, token) => current + token + " ").Trim();
                }

                // A name was NOT found in the UD lookups, so check to see if we should add it to our excluded number list
                if (addToIgnoreList)
                {
                    if (!activeNumbers.Contains(number))
                    {
                        LogVerbose("Adding {0} to ignore list, will be skipped from auto-search...", number);
                        activeNumbers.Add(number);
                    }
                }
            }

            // return the input one as is
            return srcString;
        }

        #endregion

        #region private void HandleCall(object sender, Abca.Abca.AbcaCallHandlingMessage e)
        /// <summary>
        /// Event handler for Call Notifications sent by the PCX (ABCA) module
        /// </summary>
        /// <param name="sender">Pass the object that fired the event</param>
        /// <param name="e">An instance of the AbcaCallHandlingMessage with information regarding the call</param>
        private void HandleCall(object sender, Abca.Abca.AbcaCallHandlingMessage e)
        {
            StopPlayback();

            //This is where we'll convert all of the calling/called device numbers into usernames
            //via our internal cache or by querying the UD eco-system if
            //the number does not already exist in the name:number cache
            LogCallInfo(e);

            string calledDevice = e.CalledDevice;
            string calledUsername = e.CalledUsername;
            bool unresolvedCallee = IsUnresolvedCallee(e);

            // Called fields are resolved only when the call is not to a local mailbox and both
            // called values hold only valid key characters; any other text is left untouched.
            if (e.CallCondition != Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_MBOX && !unresolvedCallee)
            {
                e.CalledDevice = ResolveName(e.CalledDevice, false, false);
                e.CalledUsername = ResolveName(e.CalledUsername, false, false);
            }

            // The original called device and user name are passed here, not the resolved ones,
            // since e.CalledDevice and e.CalledUsername were already replaced by names a few lines
            // above.
            HandleCallMessage(e, calledDevice, calledUsername);

            // The second pass restores the called fields from the saved originals with forward
            // set, so the event keeps both name and number ("Smith 1234") after HandleCallMessage
            // has seen the name-only form.
            if (e.CallCondition != Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_MBOX && !unresolvedCallee)
            {
                e.CalledDevice = ResolveName(calledDevice, true, false);
                e.CalledUsername = ResolveName(calledUsername, true, false);
                e.CallingDevice = ResolveName(e.CallingDevice, true, false);
                e.CallingUsername = ResolveName(e.CallingUsername, true, false);
            }

            // A cleared call marks the console not busy before its window is removed, so the next
            // incoming call can trigger an auto-search.
            if (e.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_CLEARED_EVT)
            {
                isBusy = false;
                bool removed = RemoveCallWindow(ref e);

                if (!hasAhlPlugin)
                {
                    // Search results are cleared only when the option is set and a call window was
                    // actually removed; otherwise the search controls are re-enabled if the
                    // console is in front.
                    if (userSettings.OptDownFlash && removed)
                        operatorEngine.ClearSearchResults();
                    else {
                        if (operatorEngine.IsWindowInFront)
                            operatorEngine.ActivateSearchControls(true);
                    }
                }
            }
            else
            {
                bool replaceCalls = HandleCallDefault(ref e);

                bool idleEstablished = e.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT && e.DeviceStatus == Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE;

                LogVerbose("AddCallToGUI() replaced call {0}", replaceCalls);

                if (!replaceCalls)
                {
                    if (!hasAhlPlugin)
                    {
                        SearchCandidate candidate = new SearchCandidate();
                        // Auto-search runs only when idle, when no AHL plugin is present, and when
                        // the call number can be resolved into search text.
                        if (!isBusy && ResolveCallNumber(ref e, calledDevice, calledUsername, out candidate.searchText))
                        {
                            if (!activeNumbers.Any(candidate.Matches))
                                operatorEngine.Search(NumberSearchType, candidate.searchText, true);
                            else
                                LogVerbose("{0} listed in ignored list and will not be searched at this time...", candidate.searchText);
                        }
                    }

                    // Blind transfers and fast calls are deferred until a Reserved event arrives,
                    // because the target device must be reserved first.
                    if (e.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT)
                    {
                        // We received a transfer request for a blind or consultative transfer; in either case wait until we receive a "Reserved" event
                        if (isBlindTransferPending || fastCallPending)
                        {
                            bool callIsNotInList = SelectActiveCallWindow() == null;

                            // A blind transfer needs no active call window, while a fast call
                            // needs one; the two flags are therefore checked against opposite
                            // window states.
                            if (isBlindTransferPending && callIsNotInList)
                            {
                                if (e.DeviceStatus == Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE || e.DeviceStatus == Abca.Abca.T_DS_STATUS.E_DS_SS_EXT_RING)
                                {
                                    // Wait until the device status for the extension/DID is reserved, then perform the blind transfer
                                    LogInfo("Invoking blind transfer...");
                                    abcaClient.SendAbcaTransferCall();
                                }
                            }
                            else if (fastCallPending && !callIsNotInList)
                            {
                                if (e.DeviceStatus == Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE)
                                {
                                    // Wait until the device status for the extension is reserved, then perform the fast call
                                    LogInfo("Invoking fast call ...");
                                    abcaClient.SendAbcaStartCall();
                                }
                            }

                            // Both pending flags are cleared on the first Reserved event, even
                            // when the device status did not allow the action, so a pending
                            // request is never retried.
                            isBlindTransferPending = false;
                            fastCallPending = false;
                        }
                    }
                }

                if (!operatorEngine.IsWindowInFront)
                {
                    // An idle Established event does not bring the console to the front.
                    if (!idleEstablished)
                        operatorEngine.BringToFront(true);
                }
                else
                {
                    // When the console is already in front, search controls are disabled only for
                    // Established events on a non-idle device.
                    if (e.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT && e.DeviceStatus != Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE)
                        operatorEngine.ActivateSearchControls(false);
                }

                cancelPending = false;
            }

            // Plugin notification, statistics and launchers run after the GUI has been updated;
            // any failure here is swallowed so a faulty launcher cannot break call handling.
            try
            {

                // Support advanced integrations by bundling a CallNotification in the event

                if (hasCallNotifierPlugin)
                    SendCallNotification(ref e);

                if (traceEnabled)
                    AddCallHandlingStatistics(e);


                // Determine the DeviceType

                DeviceType devType = HandleCall(e.DeviceType);

                // Call Launcher settings

                if (LauncherDetails.ValidateCallCondition(userSettings, e, devType))
                {
                    LauncherDetails launcher = LauncherDetails.CreateLauncher(userSettings, e);

                    // Launch the client application

                    if (launcher != null)
                    {
                        LauncherDetails.Launch(launcher);
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Checks whether the called device or the called user name holds characters that are not valid key characters
        /// </summary>
        /// <param name="callData">The call handling message</param>
        /// <returns>True if the called party cannot be resolved</returns>
        private bool IsUnresolvedCallee(Abca.Abca.AbcaCallHandlingMessage callData)
        {
            // Empty called fields count as resolvable; only non-empty values with invalid key
            // characters mark the callee as unresolved.
            if (callData.CalledDevice.Length > 0 && !AreValidKeyChars(callData.CalledDevice, false))
                return true;

            return callData.CalledUsername.Length > 0 && !AreValidKeyChars(callData.CalledUsername, false);
        }
        #endregion

        #region private void ShowMiniMessage(object sender, Abca.Abca.TMESSAGE_NOTIFICATION e)
        /// <summary>
        /// Event handler for ABCA message notifications
        /// </summary>
        /// <param name="sender">Pass the object that fired the event</param>
        /// <param name="e">The parameter that holds ABCA event information</param>
        private void ShowMiniMessage(object sender, Abca.Abca.TMESSAGE_NOTIFICATION e)
        {
            string msg = "abca_OnAbcaMessageNotification()::" +
                         "AppId:{0}, " +
                         "Conf:{1}, " +
                         "DevId:{2}, " +
                         "Fname:{3}, " +
                         "MsgType:{4},  " +
                         "MiniMsg:{5}, " +
                         "MsgSize:{6}, " +
                         "MsgSubj:{7},  " +
                         "MsgText:{8}, " +
                         "MsgTime:{9}, " +
                         "NewEmailMsgs:{10}, " +
                         "NewFaxMsgs:{11}, " +
                         "NewMsgs:{12}, " +
                         "NewVoiceMsgs:{13},  " +
                         "NotifDev:{14}, " +
                         "PhoneNr:{15}, " +
                         "Prio:{16}, " +
                         "Surname:{17}, " +
                         "TotEmailMsgs:{18}, " +
                         "TotFaxMsgs:{19},  " +
                         "TotMsgs:{20},  " +
                         "TotVoiceMsgs:{21}";

            LogInfo(msg,
                    e.ApplicationId,
                    e.Confidentiallity,
                    e.DeviceId,
                    e.FirstName,
                    e.MessageType,
                    e.MiniMessage,
                    e.MsgSize,
                    e.MsgSubject,
                    e.MsgText,
                    e.MsgTime,
                    e.NewEmailMsgItems,
                    e.NewFaxMsgItems,
                    e.NewMsgItems,
                    e.NewVoiceMailMsgItems,
                    e.NotificationDevice,
                    e.PhoneNumber,
                    e.Priority,
                    e.SurName,
                    e.TotEmailMsgItems,
                    e.TotFaxMsgItems,
                    e.TotMsgItems,
                    e.TotVoiceMailMsgItems);

            // A text-mail message opens the form, creating it when it was never made or has been
            // disposed; a mini message only fills in the reply text on a form that is already
            // visible.
            if (e.MessageType == Abca.Abca.MAX_T_MS_MSG_TYP.E_MS_TEXT_MAIL)
            {
                // Start the message "window"
                if (miniMessageForm == null || miniMessageForm.IsDisposed)
                {
                    miniMessageForm = new frmMiniMessage(ref resources2);
                    miniMessageForm.ReplyLabelText = resources2.GetString("MiniMessageDialog.ReplyText");
                    miniMessageForm.StartPosition = FormStartPosition.CenterScreen;
                    miniMessageForm.OnOK += OnMiniMessageSent;
                    miniMessageForm.FormClosed += OnMiniMessageFormClosed;
                }

                // Show is called on an existing form too, so a repeat text mail brings back the
                // same window instead of opening a second one.
                miniMessageForm.Show();
            }
            else if (e.MessageType == Abca.Abca.MAX_T_MS_MSG_TYP.E_MS_MINI_MSG)
            {
                // Message window already exists (= reply!)
                if (miniMessageForm != null && !miniMessageForm.IsDisposed && miniMessageForm.Visible)
                {
                    miniMessageForm.ReplyText = e.MsgText;
                }
            }
        }
        #endregion

        #region private void HandleSessionTerminated(object sender, Abca.Abca.T_C_CAUSE cause, Abca.Abca.AbcaMessage.T_MSG_API_HEADER header)
        /// <summary>
        /// Event notification for disconnects of sessions
        /// </summary>
        /// <param name="sender">Pass the event invoker</param>
        /// <param name="cause">What caused the session to tear down</param>
        /// <param name="header">The session message header</param>
        private void HandleSessionTerminated(object sender, Abca.Abca.T_C_CAUSE cause, Abca.Abca.AbcaMessage.T_MSG_API_HEADER header)
        {
            LogInfo("abca_OnAbcaTerminateSession()::Cause:{0}, AppName:{1}", cause, header.app_name);

            StringBuilder builder = new StringBuilder(Environment.NewLine + "*************** ABCA Session Terminated ***************" + Environment.NewLine);
            builder.AppendFormat("cause:{0}{1}", cause, Environment.NewLine);
            builder.AppendFormat("app_name:{0}{1}", header.app_name, Environment.NewLine);
            builder.AppendFormat("message_id:{0}{1}", header.message_id, Environment.NewLine);
            builder.AppendFormat("sess_state:{0}{1}", header.sess_state, Environment.NewLine);
            builder.AppendFormat("sess_status:{0} ({1}){2}", header.sess_status, GetCauseText(cause), Environment.NewLine);
            builder.AppendFormat("trans_id:{0}{1}", header.trans_id, Environment.NewLine);
            builder.AppendLine("****************************************************");

            DebugOutput(SessionTraceLevel, builder.ToString());

            string message = string.Format("Session terminated by PCX [{0}]", cause);

            if (traceEnabled)
                AddMaintenanceStatistics(SessionMaintenanceType, message);

            operatorEngine.ShowMessageNotification(this, string.Format("OmniPCX Communication Failure::{0}:{1}", header.app_name, message));

            // The failure notice and statistics are recorded on every termination, but connection
            // state changes only if the session was connected, so repeat terminations do not
            // update the state twice.
            if (!isConnected)
                return;

            // Monitoring and BLF are switched off with the connection because they depend on the
            // session.
            isConnected = isMonitoring = isBlfEnabled = false;
            UpdateConnectionState(false);
        }
        #endregion

        #region private void OnMiniMessageFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        /// <summary>
        /// Standard event notification for dismissing the mini message window
        /// </summary>
        /// <param name="sender">Pass the object invoking the event message</param>
        /// <param name="e">The event args</param>
        private void OnMiniMessageFormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the mini message form sends an empty mini message to the PCX.
            abcaClient.SendAbcaMiniMessage(string.Empty);
        }

        #endregion

        #region private void OnMiniMessageSent(object sender, string message, EventArgs e)
        /// <summary>
        /// Event notification mechanism to send the reply text to the PCX
        /// </summary>
        /// <param name="sender">Pass the invoking object</param>
        /// <param name="message">Pass the reply text</param>
        /// <param name="e">The event args for this event</param>
        private void OnMiniMessageSent(object sender, string message, EventArgs e)
        {
            bool result = abcaClient.SendAbcaMiniMessage(message);

            // The success text is shown only when the send succeeds; a failed send leaves the form
            // as it is.
            if (result)
            {
                miniMessageForm.Message = resources2.GetString("MiniMessageDialog.SuccessText");
            }
        }

        #endregion

        #region private void HandleTextOutput(object sender, Abca.Abca.TTEXT_OUTPUT e)
        /// <summary>
        /// Occurs when a text display change is detected at the associated phone
        /// </summary>
        /// <param name="sender">Pass the object invoking the event</param>
        /// <param name="e">The description</param>
        private void HandleTextOutput(object sender, Abca.Abca.TTEXT_OUTPUT e)
        {
            LogInfo("abca_OnTextOutput()::InboundCallId:{0} / Text:{1}",
                    e.CallId,
                    e.Text);
            ShowInformationMessage(ref e);
        }
        #endregion

        #region private void HandleAlternateCall(object sender, int activeCallId, int heldCallId)
        /// <summary>
        /// Event notification to swap calls between the active and the held call.
        /// </summary>
        /// <param name="sender">Pass the object that invokes this notification.</param>
        /// <param name="activeCallId">The active CallId that was answered/resumed</param>
        /// <param name="heldCallId">The CallID that is now on hold (the previously active call that was put ON HOLD).</param>
        private void HandleAlternateCall(object sender, int activeCallId, int heldCallId)
        {
            LogInfo("abca_OnAbcaAlternateCall()::ActiveCallId:{0} / HeldCallId:{1}", activeCallId, heldCallId);
            // The held id is passed first and the active id second.
            ReplaceHeldCallId(heldCallId, activeCallId);
        }
        #endregion

        #region private void HandleDirectoryResults(object sender, Abca.Abca.TABCA_DIRECTORY e)
        /// <summary>
        /// Occurs when a reply is received for a directory search
        /// </summary>
        /// <param name="sender">Pass the directory object invoked</param>
        /// <param name="e">Directory Entry</param>
        private void HandleDirectoryResults(object sender, Abca.Abca.TABCA_DIRECTORY e)
        {
            LogInfo("abca_OnAbcaCallByName()::cause:{0}, dep:{1}, devt:{2}, dirid:{3}, fname:{4}, func:{5}, phnr:{6}, site:{7}, subcr:{8}, sname:{9}, items:{10}, diritems:{11}, tranid:{12}",
                    e.Cause,
                    e.Department,
                    e.DeviceType,
                    e.DirectoryId,
                    e.Firstname,
                    e.Function,
                    e.PhoneNumber,
                    e.Site,
                    e.SubscriberInfo,
                    e.Surname,
                    e.TotalSubscriberItems,
                    e.Directory.Count,
                    e.TransactionId);

            foreach (Abca.Abca.TABCA_DIRECTORY.DirInfo di in e.Directory)
            {
                LogVerbose("abca_OnAbcaCallByName::DirInfo: FirstName:{0}, Surname:{1}, Extension:{2}", di.FirstName, di.SurName, di.Extension);
            }

            // NO_MORE_SUBS marks the last page; it may still carry entries, which are added before
            // the accumulated list is converted.
            if (e.Cause == Abca.Abca.T_C_CAUSE.E_C_DIR_NO_MORE_SUBS)
            {
                if (e.Directory.Count > 0)
                {
                    // Last package...
                    directory.Directory.AddRange(e.Directory);
                }

                // Convert the directory entries to unified directory entries
                directoryResult = ToUnifiedDirectoryResult(directory.Directory);

                // Reset the directory
                directory = new Abca.Abca.TABCA_DIRECTORY();

                // Close the transaction since there are no more subscriber items found in the directory transaction
                abcaClient.SendAbcaAlarm(Abca.Abca.T_AT_ALARM_TYPE.E_AT_DIRECTORY, Abca.Abca.T_ET_EVENT_TYPE.E_ET_CLOSE_ABORT);

                // Set the event
                directoryDone.Set();
            }
            else if (e.Cause == Abca.Abca.T_C_CAUSE.E_C_NORMAL)
            {
                // A NORMAL reply carrying entries asks for the next page with the same transaction
                // and directory ids; an empty NORMAL reply ends the search as if it were the last
                // page, converting the entries gathered so far.
                if (e.Directory.Count > 0)
                {
                    directory.Directory.AddRange(e.Directory);
                    // Since we received a chunk of data, request the next chunk
                    abcaClient.SendAbcaGetDirectoryInfo(e.TransactionId, e.DirectoryId);
                }
                else
                {
                    directoryResult = ToUnifiedDirectoryResult(directory.Directory);
                    directory = new Abca.Abca.TABCA_DIRECTORY();
                    abcaClient.SendAbcaAlarm(Abca.Abca.T_AT_ALARM_TYPE.E_AT_DIRECTORY, Abca.Abca.T_ET_EVENT_TYPE.E_ET_CLOSE_ABORT);
                    directoryDone.Set();
                }
            }
        }
        #endregion
    }
}
