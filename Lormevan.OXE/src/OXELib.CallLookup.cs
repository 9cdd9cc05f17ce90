/*
 * This part of the OXELib class keeps the left and right call windows and the call queue list in
 * step with call handling messages. It also fills the windows with the results of number and
 * presence lookups. Each lookup is started with a call id, and its result comes back through
 * OnNumberLookupComplete, which writes it only into the window that still holds that id. Removing
 * a window's call, replacing a held call id and checking whether the windows are busy all read or
 * change the CallId of the two windows, and removal ends by recomputing which queues are enabled.
 */
using System;
using System.Text;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Objects;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Windows.Forms.CallWindow;
using System.Runtime.InteropServices;
using static Lormevan.OXE.Abca.Abca;
using Lormevan.OXE.Controls.CallQueue;
using IEldaNixBase = EldaNix.Operator.Interfaces.IEldaNixBase;

using AbcaCallHandlingMessage = Lormevan.OXE.Abca.Abca.AbcaCallHandlingMessage;
using AbcaMessage = Lormevan.OXE.Abca.Abca.AbcaMessage;

namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        /// <summary>
        /// Win32 Beep takes a tone frequency in hertz and a duration in milliseconds.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "Beep")]
        private static extern bool Beep(uint frequency, uint duration);

        /// <summary>
        /// Writes one multi-line log entry per message. MessageId, CallId, CallType and Cause
        /// always appear, and the other fields appear only when they carry a value, so entries for
        /// sparse messages stay short.
        /// </summary>
        private void LogCallInfo(AbcaCallHandlingMessage message)
        {
            StringBuilder sb = new StringBuilder(Environment.NewLine + "------ Call Handling Info -------" + Environment.NewLine);
            sb.AppendFormat("ABCAMessage:{0}{1}", message.MessageId, Environment.NewLine);
            sb.AppendFormat("CallId:{0}{1}", message.CallId, Environment.NewLine);
            // Numeric codes such as CallCharacteristics, CallCondition, DeviceStatus and
            // DeviceType are left out when 0, and strings are left out when null or empty.
            if (message.CallCharacteristics != 0) sb.AppendFormat("CallCharacteristics:{0}{1}", message.CallCharacteristics, Environment.NewLine);
            if (message.CallCondition != 0) sb.AppendFormat("CallCondition:{0}{1}", message.CallCondition, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.CalledDevice)) sb.AppendFormat("CalledDevice:{0}{1}", message.CalledDevice, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.CalledUsername)) sb.AppendFormat("CalledUsername:{0}{1}", message.CalledUsername, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.CallingDevice)) sb.AppendFormat("CallingDevice:{0}{1}", message.CallingDevice, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.CallingUsername)) sb.AppendFormat("CallingUsername:{0}{1}", message.CallingUsername, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.CalledGroupNumber)) sb.AppendFormat("CalledGroupNumber:{0}{1}", message.CalledGroupNumber, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.AnsweringName)) sb.AppendFormat("AnsweringName:{0}{1}", message.AnsweringName, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.AnsweringNumber)) sb.AppendFormat("AnsweringNumber:{0}{1}", message.AnsweringNumber, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.FirstRedirName)) sb.AppendFormat("FirstRedirName:{0}{1}", message.FirstRedirName, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.FirstRedirNumber)) sb.AppendFormat("FirstRedirNumber:{0}{1}", message.FirstRedirNumber, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.LastRedirName)) sb.AppendFormat("LastRedirName:{0}{1}", message.LastRedirName, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.LastRedirNumber)) sb.AppendFormat("LastRedirNumber:{0}{1}", message.LastRedirNumber, Environment.NewLine);
            sb.AppendFormat("CallType:{0}{1}", message.CallType, Environment.NewLine);
            sb.AppendFormat("Cause:{0}{1}", message.Cause, Environment.NewLine);
            if (message.DeviceStatus != 0) sb.AppendFormat("DeviceStatus:{0}{1}", message.DeviceStatus, Environment.NewLine);
            if (message.DeviceType != 0) sb.AppendFormat("DeviceType:{0}{1}", message.DeviceType, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.Entity)) sb.AppendFormat("Entity:{0}{1}", message.Entity, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.AccessCode)) sb.AppendFormat("AccessCode:{0}{1}", message.AccessCode, Environment.NewLine);
            // These four counters are written when they are zero or above. A negative value keeps
            // them out of the entry, while 0 is still shown.
            if (message.BarringCat >= 0) sb.AppendFormat("BarringCat:{0}{1}", message.BarringCat, Environment.NewLine);
            if (message.Language >= 0) sb.AppendFormat("Language:{0}{1}", message.Language, Environment.NewLine);
            if (message.MaxRepeatMailbox >= 0) sb.AppendFormat("MaxRepeatMailbox:{0}{1}", message.MaxRepeatMailbox, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.TrunkGroupName)) sb.AppendFormat("TrunkGroupName:{0}{1}", message.TrunkGroupName, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.TrunkGroupSelector)) sb.AppendFormat("TrunkGroupSelector:{0}{1}", message.TrunkGroupSelector, Environment.NewLine);
            if (message.TrunkId >= 0) sb.AppendFormat("TrunkId:{0}{1}", message.TrunkId, Environment.NewLine);
            if (!string.IsNullOrEmpty(message.UserData)) sb.AppendFormat("UserData:{0}{1}", message.UserData, Environment.NewLine);
            sb.AppendLine("-------------------------------------");

            // The whole block goes out in a single LogInfo call, so its lines stay together in the
            // log.
            LogInfo(sb.ToString());
        }

        /// <summary>
        /// Sets the enabled state of the left, right and held queues from the two call windows. It
        /// can be called from any thread.
        /// </summary>
        private void UpdateQueueStates()
        {
            // Controls must be touched on the thread that created them, so a call from another
            // thread is re-posted through Invoke and runs this method again on the UI thread.
            if (callQueueList.InvokeRequired)
            {
                callQueueList.Invoke(new Action(UpdateQueueStates));
            }
            else
            {
                // This is true only when neither window holds a call id above zero, meaning both
                // windows are free. For example, left 0 and right 0 gives true, while left 17 and
                // right 0 gives false.
                bool hasQueuedCalls = (callWindowContainer.CallWindowLeft.CallId <= 0 && callWindowContainer.CallWindowRight.CallId <= 0);

                callQueueList.SetQueueEnabledState(CallQueueTargets.Left, hasQueuedCalls);
                callQueueList.SetQueueEnabledState(CallQueueTargets.Right, hasQueuedCalls);

                // With the held queue feature on, the held queue stays enabled while it holds
                // calls, even if a window is busy. The non-short-circuit | means
                // HasCallsInHeldQueue is called in both cases.
                if (heldQueueEnabled) callQueueList.SetQueueEnabledState(CallQueueTargets.Held, (callQueueList.HasCallsInHeldQueue() | hasQueuedCalls));
                else callQueueList.SetQueueEnabledState(CallQueueTargets.Held, hasQueuedCalls);
            }
        }

        /// <summary>
        /// Clears the window of the call named in the message and returns whether a window actually
        /// changed, so the caller knows whether a status update is needed.
        /// </summary>
        private bool RemoveCallWindow(ref AbcaCallHandlingMessage callHandlingMessage)
        {
            bool statusUpdateRequired = false;

            // lastMessage is reset on every removal, whether or not a window is found.
            lastMessage = string.Empty;

            // Call id 65535 clears both windows at once. The result is true only if at least one
            // of them held a positive id: left 12 and right 0 gives true, and both 0 gives false.
            if (callHandlingMessage.CallId == 65535)
            {
                statusUpdateRequired = callWindowContainer.CallWindowLeft.CallId > 0 || callWindowContainer.CallWindowRight.CallId > 0;

                callWindowContainer.CallWindowLeft.ClearAll();
                callWindowContainer.CallWindowRight.ClearAll();
            }
            else
            {
                // For any other id, only the window holding that id is cleared. If no window holds
                // it, nothing changes and false is returned.
                CallWindowEx<AbcaCallHandlingMessage> callWindowEx = FindCallWindowById(callHandlingMessage.CallId);

                if (callWindowEx != null)
                {
                    callWindowEx.SetStatusImage(null, null, null);
                    callWindowEx.ClearAll();
                    statusUpdateRequired = true;
                }
            }

            // This runs on every path, so queue availability reflects the windows that were just
            // freed.
            UpdateQueueStates();

            return statusUpdateRequired;
        }
        /// <summary>
        /// Returns true when the window already shows text in info field 1 but the message names no
        /// called user, device or group number. A null window gives false.
        /// </summary>
        private bool IsUnidentifiedCaller(
          ref CallWindowEx<AbcaCallHandlingMessage> callWindowEx,
          ref AbcaCallHandlingMessage abcaCallHandlingMessage)
        {
            if (callWindowEx == null) return false;
            if (!string.IsNullOrEmpty(callWindowEx.GetCallInfoText(1))
            && string.IsNullOrEmpty(abcaCallHandlingMessage.CalledUsername)
            && string.IsNullOrEmpty(abcaCallHandlingMessage.CalledDevice)
            && string.IsNullOrEmpty(abcaCallHandlingMessage.CalledGroupNumber))
                return true;
            return false;
        }
        /// <summary>
        /// Runs the same test as IsUnidentifiedCaller but on info field 2, and without checking
        /// CalledGroupNumber, so a message with only a group number still counts here.
        /// </summary>
        private bool IsUnnamedCaller(
          ref CallWindowEx<AbcaCallHandlingMessage> callWindowEx,
          ref AbcaCallHandlingMessage abcaCallHandlingMessage)
        {
            if (callWindowEx == null) return false;
            if (!string.IsNullOrEmpty(callWindowEx.GetCallInfoText(2))
            && string.IsNullOrEmpty(abcaCallHandlingMessage.CalledUsername)
            && string.IsNullOrEmpty(abcaCallHandlingMessage.CalledDevice))
                return true;
            return false;
        }
        /// <summary>
        /// A call is pending when a window holds a counted call id or, when both windows are free,
        /// when any queue holds a call.
        /// </summary>
        private bool HasPendingCalls()
        {
            return CheckCallWindowsBusy(true);
        }
        /// <summary>
        /// A window counts as busy when its call id is positive and is neither FAKE_CALLID nor
        /// COLLECTED_CALLID. For example, left 65533 and right 0 is not busy.
        /// </summary>
        private bool CheckCallWindowsBusy(bool checkQueues)
        {
            const int FAKE_CALLID = 65533;
            const int COLLECTED_CALLID = 65534;
            bool busy = (callWindowContainer.CallWindowLeft.CallId > 0 &&
              callWindowContainer.CallWindowLeft.CallId != FAKE_CALLID &&
              callWindowContainer.CallWindowLeft.CallId != COLLECTED_CALLID)
              || (callWindowContainer.CallWindowRight.CallId > 0 &&
                callWindowContainer.CallWindowRight.CallId != FAKE_CALLID &&
                callWindowContainer.CallWindowRight.CallId != COLLECTED_CALLID);
            // The queues are asked only when checkQueues is set and no window is busy, so a busy
            // window answers true without touching the queue list.
            if (!checkQueues || busy) return busy;
            return callQueueList.HasCallsInQueues();
        }

        /// <summary>
        /// Hands a number lookup to the operator engine. The result comes back through
        /// OnNumberLookupComplete, tagged with callId.
        /// </summary>
        private void LookupNumberByType(string number, int callId, T_DT_DEV_TYPE deviceType)
        {
            LogVerbose("NumberLookup() - Looking up {0} of type {1}", number, deviceType);
            // The lookup is marked public when HandleCall maps the device type to
            // DeviceType.Public.
            NumberLookup m_numberLookup = new NumberLookup(number, OnNumberLookupComplete, callId) { IsPublicDevice = HandleCall(deviceType) == DeviceType.Public };
            operatorEngine.NumberLookup(m_numberLookup);
        }
        /// <summary>
        /// Starts a presence query for the number, tagged with callId so the result can later be
        /// matched to a window.
        /// </summary>
        private void StartPresenceLookup(string number, int callId)
        {
            LogInfo("PresenceLookup() - Looking up {0}", number);
            // While OpenTouch is ready, presence is queried through the ICS API. The result comes
            // back through OnRichPresenceComplete, which hands it to OnNumberLookupComplete.
            if (apiState == ApiState.Ready)
            {
                icsFactory.Api.QueryRichPresence(new OpenTouchPresenceLookup
                {
                    Purpose = PresenceLookupPurpose.PeriodicMatching,
                    CallId = callId,
                    Number = number
                });
            }
            else
            {
                // Otherwise the operator engine runs the query and reports through the same
                // callback that a number lookup uses.
                operatorEngine.PresenceLookup(new NumberLookup(number, OnNumberLookupComplete, callId));
            }
        }
        /// <summary>
        /// Writes a lookup result into whichever window still holds the lookup's call id. Results
        /// for calls no longer shown in either window are dropped.
        /// </summary>
        private void OnNumberLookupComplete(NumberLookup numberLookup)
        {
            LogVerbose("OnNumberLookupComplete()");
            try
            {
                // A null lookup, a null result or a call id of zero or below ends the method
                // without any change or logging.
                if (numberLookup != null)
                {
                    if ((numberLookup.Result != null))
                    {
                        var result = numberLookup.Result;
                        int callId = numberLookup.CallId;
                        if (callId > 0)
                        {
                            // Both a source (DeliveredByInformation) and a non-empty name are
                            // needed. Without them, only a verbose "Nothing returned" line is
                            // logged.
                            if (result?.DeliveredByInformation != null && !String.IsNullOrEmpty(result.Name))
                            {
                                LogVerbose("OnNumberLookupComplete():: CallId is {0}, data is '{1}'", callId, result.Name);
                                // The left window is checked first, then the right. If neither
                                // holds callId, the result is discarded silently.
                                if (callId == callWindowContainer.CallWindowLeft.CallId)
                                {
                                    // An appending result puts the bare name into field 9 without
                                    // a logo. Otherwise the name goes into field 6 with a leading
                                    // space and the source's logo.
                                    if (result.Append) callWindowContainer.CallWindowLeft.SetCallInfo(9, result.Name, null);
                                    else callWindowContainer.CallWindowLeft.SetCallInfo(6, " " + result.Name,
                                    result.DeliveredByInformation.Logo);
                                    // Optional fields are written only when non-empty, so an empty
                                    // value never blanks text already in fields 7 or 8.
                                    if (!String.IsNullOrEmpty(result.Optional1)) callWindowContainer.CallWindowLeft.SetCallInfo(7, result.Optional1, null);
                                    if (!String.IsNullOrEmpty(result.Optional2)) callWindowContainer.CallWindowLeft.SetCallInfo(8, result.Optional2, null);
                                }
                                else if (callId == callWindowContainer.CallWindowRight.CallId)
                                {
                                    if (result.Append) callWindowContainer.CallWindowRight.SetCallInfo(9, result.Name, null);
                                    else callWindowContainer.CallWindowRight.SetCallInfo(6, " " + result.Name,
                                    result.DeliveredByInformation.Logo);
                                    if (!String.IsNullOrEmpty(result.Optional1)) callWindowContainer.CallWindowRight.SetCallInfo(7, result.Optional1, null);
                                    if (!String.IsNullOrEmpty(result.Optional2)) callWindowContainer.CallWindowRight.SetCallInfo(8, result.Optional2, null);
                                }
                            }
                            else LogVerbose("OnNumberLookupComplete():: Nothing returned...");
                        }
                    }
                }
            }
            catch (Exception eError)
            {
                // Any exception raised while updating the window is logged and swallowed, so the
                // lookup callback never throws back to its caller.
                LogException(eError);
            }
        }
        /// <summary>
        /// Shows a text message in a call window by binding the window to a record that carries
        /// only the message's call id.
        /// </summary>
        private void ShowInformationMessage(ref TTEXT_OUTPUT callInformationMessage)
        {
            // The record is built from an empty AbcaMessage, so apart from CallId its fields keep
            // their defaults.
            AbcaCallHandlingMessage callhandlingRecord = new AbcaCallHandlingMessage(new AbcaMessage());
            callhandlingRecord.CallId = callInformationMessage.CallId;
            CallWindowEx<AbcaCallHandlingMessage> callWindowEx = FindCallWindowById(callhandlingRecord.CallId);
            // Falls back to the active window when no window holds the id. If there is no active
            // window either, the text is not shown.
            if (callWindowEx == null) callWindowEx = SelectActiveCallWindow();
            if (callWindowEx == null) return;
            callWindowEx.CallObject = callhandlingRecord;
            callWindowEx.CallId = callhandlingRecord.CallId;
            // The window is flagged IsFakeCall, and ReplaceHeldCallId clears that flag when it
            // later rebinds the window to a new id.
            callWindowEx.IsFakeCall = true;
            callWindowEx.SetCallInfo(1, callInformationMessage.Text);
            callWindowEx.StatusImage = FindImage("CallWindow.Information", "");
        }
        /// <summary>
        /// Moves a window from a held call's id to the id of the call that replaces it.
        /// </summary>
        private void ReplaceHeldCallId(int oldCallId, int newCallId)
        {
            // Both ids must lie between 1 and 65534. For example, an old id of 0 or a new id of
            // 65535 leaves every window unchanged.
            if (oldCallId <= 0 || oldCallId >= 65535 || newCallId <= 0 || newCallId >= 65535) return;
            LogVerbose("Replace (held)callId {0} with (active) {1}...", oldCallId, newCallId);
            CallWindowEx<AbcaCallHandlingMessage> callWindowEx = FindCallWindowById(oldCallId);
            // If no window shows the old id, there is nothing to move.
            if (callWindowEx == null) return;
            callWindowEx.CallId = newCallId;
            callWindowEx.IsFakeCall = false;
        }
        /// <summary>
        /// Returns true only for the device types listed below, and only when CalledDevice starts
        /// with a digit. Every other type, and an empty CalledDevice, gives false.
        /// </summary>
        private bool IsNumericDeviceType(ref AbcaCallHandlingMessage callHandlingMessage)
        {
            var deviceType = callHandlingMessage.DeviceType;
            switch (deviceType)
            {
                case T_DT_DEV_TYPE.E_DT_HUNT_GRP:
                case T_DT_DEV_TYPE.E_DT_ACD_GRP:
                case T_DT_DEV_TYPE.E_DT_PICKUP_GRP:
                case T_DT_DEV_TYPE.E_DT_ANALOGUE:
                case T_DT_DEV_TYPE.E_DT_ANALOGUE_LED:
                case T_DT_DEV_TYPE.E_DT_UA_VVLE:
                case T_DT_DEV_TYPE.E_DT_UA_VLE:
                case T_DT_DEV_TYPE.E_DT_UA_LE_1:
                case T_DT_DEV_TYPE.E_DT_UA_LE_2:
                case T_DT_DEV_TYPE.E_DT_UA_MR1_1:
                case T_DT_DEV_TYPE.E_DT_UA_MR1_2:
                case T_DT_DEV_TYPE.E_DT_UA_MR2_1:
                case T_DT_DEV_TYPE.E_DT_UA_MR2_2:
                case T_DT_DEV_TYPE.E_DT_UA_HE:
                case T_DT_DEV_TYPE.E_DT_EXT_PUB_PULSE:
                case T_DT_DEV_TYPE.E_DT_EXT_PUB_DTMF:
                case T_DT_DEV_TYPE.E_DT_EXT_PUB_ISDN:
                case T_DT_DEV_TYPE.E_DT_ISDN:
                case T_DT_DEV_TYPE.E_DT_OPUS_S901:
                case T_DT_DEV_TYPE.E_DT_OPUS_S902:
                case T_DT_DEV_TYPE.E_DT_OPUS_S903:
                case T_DT_DEV_TYPE.E_DT_OPUS_S904:
                case T_DT_DEV_TYPE.E_DT_OPUS_S905:
                case T_DT_DEV_TYPE.E_DT_OPUS_4001:
                case T_DT_DEV_TYPE.E_DT_TELIC_T160:
                case T_DT_DEV_TYPE.E_DT_TELIC_T161:
                case T_DT_DEV_TYPE.E_DT_TELIC_T168:
                case T_DT_DEV_TYPE.E_DT_TELIC_T169:
                case T_DT_DEV_TYPE.E_DT_TELIC_TNA:
                case T_DT_DEV_TYPE.E_DT_DECT:
                case T_DT_DEV_TYPE.E_DT_PI_ACDV2:
                case T_DT_DEV_TYPE.E_DT_UA_VVLE_3G:
                case T_DT_DEV_TYPE.E_DT_UA_VLE_3G:
                case T_DT_DEV_TYPE.E_DT_UA_LE_3G:
                case T_DT_DEV_TYPE.E_DT_UA_MR2_3G:
                case T_DT_DEV_TYPE.E_DT_UA_VVLE_3G_TSC:
                case T_DT_DEV_TYPE.E_DT_UA_VLE_3G_TSC:
                case T_DT_DEV_TYPE.E_DT_UA_LE_3G_TSC:
                case T_DT_DEV_TYPE.E_DT_UA_MR2_3G_TSC:
                case T_DT_DEV_TYPE.E_DT_UA_VVLE_3G_IP:
                case T_DT_DEV_TYPE.E_DT_UA_VLE_3G_IP:
                case T_DT_DEV_TYPE.E_DT_UA_LE_3G_IP:
                case T_DT_DEV_TYPE.E_DT_UA_MR2_3G_IP:
                case T_DT_DEV_TYPE.E_DT_CLICK_PHONE:
                case T_DT_DEV_TYPE.E_DT_REMOTE_EXTENSION:
                case T_DT_DEV_TYPE.E_DT_NOE_A_IP:
                case T_DT_DEV_TYPE.E_DT_NOE_B_IP:
                case T_DT_DEV_TYPE.E_DT_NOE_C_IP:
                case T_DT_DEV_TYPE.E_DT_NOE_D_IP:
                case T_DT_DEV_TYPE.E_DT_NOE_A:
                case T_DT_DEV_TYPE.E_DT_NOE_B:
                case T_DT_DEV_TYPE.E_DT_NOE_C:
                case T_DT_DEV_TYPE.E_DT_NOE_D:
                case T_DT_DEV_TYPE.E_DT_MIPT_300:
                case T_DT_DEV_TYPE.E_DT_SIP_EXTENSION:
                    // Only the first character is tested, so "2301" and "2ab" both give true and
                    // "op1" gives false.
                    if (!string.IsNullOrEmpty(callHandlingMessage.CalledDevice))
                        return Char.IsDigit(callHandlingMessage.CalledDevice[0]);
                    break;
                default:
                    break;
            }
            return false;
        }
    }
}
