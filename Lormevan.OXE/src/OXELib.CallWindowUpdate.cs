/*
 * Turns a call-handling message into the contents of a call window and maps raw device types onto
 * the program's own device categories. UpdateCallWindow is the centre: it finds or claims a window
 * for the message's CallId, fills its numbered info rows and status images, and may reserve a
 * number, show a contact-center queue, start a number lookup or a presence lookup, and refresh
 * queue states. The HandleCall overloads only forward to it with default arguments.
 * HasNumericCallee, IsCallActive and ReserveNumber are the message tests it uses. The two popup
 * handlers answer or surface the operator window.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.SuperGrid;
using EldaNix.Common;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.CallWindow;

namespace Lormevan.OXE
{
	/// <summary>
	/// Defines the <see cref="OXELib" />
	/// </summary>
	public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
	{
        /// <summary>
        /// Sorts each listed raw device type into one of five categories: hunt group, extension,
        /// operator, public or other PBX device. A type not listed falls through to
        /// DeviceType.Other, so a device type added to the raw enum lands there until it is given a
        /// case.
        /// </summary>
        DeviceType HandleCall(Abca.Abca.T_DT_DEV_TYPE deviceType)
        {
            switch (deviceType)
            {
                // Hunt, ACD, pickup and ACD v2 group types all count as one hunt-group category.
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_HUNT_GRP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ACD_GRP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_PICKUP_GRP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_PI_ACDV2:
                    return DeviceType.PcxHuntGroup;
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ANALOGUE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR1_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR1_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_HE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ISDN:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_S901:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_S902:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_S903:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_S904:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_S905:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_OPUS_4001:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TELIC_T160:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TELIC_T161:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TELIC_T168:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TELIC_T169:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_TELIC_TNA:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_DECT:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_CLICK_PHONE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_REMOTE_EXTENSION:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_A_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_B_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_C_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_D_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_A:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_B:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_C:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_D:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_SIP_EXTENSION:
                    return DeviceType.PcxExtension;
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_SBC_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_SBC_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_FBC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_2_OPER:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_SBC_4:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_PAC:
                    return DeviceType.PcxOperator;
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ANALOG_TRUNK:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ISDN_T0_TRUNK:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ISDN_T2_TRUNK:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_EXT_PUB_PULSE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_EXT_PUB_DTMF:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_EXT_PUB_ISDN:
                    return DeviceType.Public;
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_V24_DEV:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_VT100:
                    return DeviceType.PcxOther;
                // Unlisted values leave the switch here and reach the DeviceType.Other return
                // below.
                default:
                    break;
            }
            return DeviceType.Other;
        }

        /// <summary>
        /// The HasNumericCallee
        /// </summary>
        /// <param name="callData">The callData<see cref="Abca.Abca.AbcaCallHandlingMessage"/></param>
        private Boolean HasNumericCallee(ref Abca.Abca.AbcaCallHandlingMessage callData)
        {
            // A message with the raw id 26 whose device status is idle never counts as having a
            // numeric callee, whatever its called fields hold.
            if (callData.MessageId == (Abca.Abca.TABCA_MESSAGES)26 && callData.DeviceStatus == Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE)
            {
                return false;
            }
            // Only delivered, established, reserved and on-hold messages are checked; any other
            // message id returns false.
            switch (callData.MessageId)
            {
                case Abca.Abca.TABCA_MESSAGES.M_CALL_DELIVD_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_ONHOLD_EVT:

                    // The username is tried before the device, and only its first character is
                    // tested: a CalledUsername of "Reception" with a CalledDevice of "2001" fails
                    // here but passes the device test below, so the result is true.
                    if (callData.CalledUsername.Length > 0)
                    {
                        if (char.IsDigit(callData.CalledUsername[0]))
                        {
                            return true;
                        }
                    }
                    if (callData.CalledDevice.Length > 0)
                    {
                        if (char.IsDigit(callData.CalledDevice[0]))
                        {
                            return true;
                        }
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// The HandleCallDefault
        /// </summary>
        /// <param name="callData">The callData<see cref="Abca.Abca.AbcaCallHandlingMessage"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool HandleCallDefault(ref Abca.Abca.AbcaCallHandlingMessage callData)
        {
            // Handles a message as a real call with no lookup result.
            return HandleCall(ref callData, false);
        }

        /// <summary>
        /// The HandleCall
        /// </summary>
        /// <param name="callData">The callData<see cref="Abca.Abca.AbcaCallHandlingMessage"/></param>
        /// <param name="isFakeCall">The isFakeCall<see cref="bool"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool HandleCall(ref Abca.Abca.AbcaCallHandlingMessage callData, bool isFakeCall)
        {
            // Forwards with no lookup result.
            return HandleCall(ref callData, isFakeCall, null);
        }

        /// <summary>
        /// The HandleCall
        /// </summary>
        /// <param name="callData">The callData<see cref="Abca.Abca.AbcaCallHandlingMessage"/></param>
        /// <param name="isFakeCall">The isFakeCall<see cref="bool"/></param>
        /// <param name="lookupResult">The lookupResult<see cref="NumberLookupInfo"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool HandleCall(ref Abca.Abca.AbcaCallHandlingMessage callData, bool isFakeCall, NumberLookupInfo lookupResult)
        {
            // Forwards with business marking off and no tint image.
            return UpdateCallWindow(ref callData, isFakeCall, false, lookupResult, null);
        }

        /// <summary>
        /// The UpdateCallWindow
        /// </summary>
        /// <param name="callData">The callData<see cref="Abca.Abca.AbcaCallHandlingMessage"/></param>
        /// <param name="isFakeCall">The isFakeCall<see cref="bool"/></param>
        /// <param name="isBusinessMarked">The isBusinessMarked<see cref="bool"/></param>
        /// <param name="lookupResult">The lookupResult<see cref="NumberLookupInfo"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool UpdateCallWindow(ref Abca.Abca.AbcaCallHandlingMessage callData, bool isFakeCall, bool isBusinessMarked, NumberLookupInfo lookupResult, Image tint)
        {
            // The window already tied to this CallId is looked up first; the four tests below read
            // it as found at this point, before any fallback window is claimed.
            CallWindowEx<Abca.Abca.AbcaCallHandlingMessage> winForCall = FindCallWindowById(callData.CallId);
            // The result is true when a window already matched the CallId or, further down, a
            // redirect window is found; a window claimed from the reservation or active-window
            // fallbacks leaves it false.
            bool result = winForCall != null;
            bool flag1 = HasNumericCallee(ref callData);
            bool isRinging = IsNumericDeviceType(ref callData);
            // When these two tests are true, rows 1 and 2 are left as they are, and the second one
            // also keeps rows 6 to 9 from being cleared when there is no lookup result.
            bool flag2 = IsUnidentifiedCaller(ref winForCall, ref callData);
            bool flag3 = IsUnnamedCaller(ref winForCall, ref callData);
            // A reservation window is only claimed while the API is ready; it takes over both the
            // call object and the CallId so later messages for this call find it by id.
            if (apiState == ApiState.Ready && winForCall == null)
            {
                winForCall = GetReservationWindow();
                if (winForCall != null)
                {
                    winForCall.CallObject = callData;
                    winForCall.CallId = callData.CallId;
                }
            }
            // Second fallback: the active call window is retargeted to this CallId but keeps its
            // old call object until it is replaced further down.
            if (winForCall == null)
            {
                winForCall = SelectActiveCallWindow();
                if (winForCall != null)
                    winForCall.CallId = callData.CallId;
            }
            // Last fallback: a window tied to a redirection of this call.
            if (winForCall == null)
            {
                winForCall = FindRedirectCallWindow(ref callData);
                result = winForCall != null;
            }
            // With no window from any of the four searches the message is dropped and nothing
            // below runs.
            if (winForCall == null)
                return false;
            // A window reused for a later message gets both flags reset from that message.
            winForCall.IsFakeCall = isFakeCall;
            winForCall.IsActive = IsCallActive(ref callData);
            // Row 1 holds the called-party text and row 2 the entity text; rows 3 to 5 are always
            // refreshed with status, message and condition text.
            if (!flag2)
                winForCall.SetCallInfo(1, BuildCalledPartyText(ref callData));
            if (!flag3)
                winForCall.SetCallInfo(2, GetEntity(ref callData));
            winForCall.SetCallInfo(3, GetDeviceStatusText(ref callData));
            winForCall.SetCallInfo(4, GetMessageText(ref callData));
            winForCall.SetCallInfo(5, GetCallConditionText(ref callData));
            // A lookup result carrying delivery information fills row 6 with the name and the
            // provider logo, row 7 with its first optional field, and turns off the presence
            // lookup further down.
            if (lookupResult != null && lookupResult.DeliveredByInformation != null)
            {
                isRinging = false;
                winForCall.SetCallInfo(6, " " + lookupResult.Name, lookupResult.DeliveredByInformation.Logo);
                winForCall.SetCallInfo(7, lookupResult.Optional1);
            }
            else if (!flag2)
            {
                // With no such lookup result, rows 6 to 9 are cleared so text from an earlier call
                // does not stay on the window.
                winForCall.SetCallInfo(6, string.Empty);
                winForCall.SetCallInfo(7, string.Empty);
                winForCall.SetCallInfo(8, string.Empty);
                winForCall.SetCallInfo(9, string.Empty);
            }
            // The window keeps the newest message, replacing a call object set by an earlier step.
            winForCall.CallObject = callData;
            Image statusImage2 = null;
            // When the message has no defined device type and the window already shows a status
            // image, the window's current device-type image is handed to ComposeCallImages in
            // place of null.
            if (winForCall.StatusImage != null && callData.DeviceType == Abca.Abca.T_DT_DEV_TYPE.E_DT_NOT_DEFINED)
            {
                statusImage2 = winForCall.DeviceTypeImage;
            }
            // The status images are only replaced when a called image comes back, so a null result
            // leaves the previous images showing.
            ComposeCallImages(ref callData, statusImage2, out Image calledImage, out Image secondImage);
            if (calledImage != null)
                winForCall.SetStatusImage(calledImage, secondImage, tint);
            // Both numbers below are kept only when their first character is a digit, otherwise
            // they stay empty.
            if (winForCall.CallObject != null)
            {
                string newCalled = string.Empty;
                string str = string.Empty;
                // Example: a FirstRedirNumber of "4321" is kept, while "Main desk" leaves str
                // empty.
                if (!string.IsNullOrEmpty(callData.FirstRedirNumber) && char.IsDigit(callData.FirstRedirNumber[0]))
                {
                    str = callData.FirstRedirNumber;
                }
                // CalledDevice wins over CalledUsername: a device of "ops" with a username of
                // "3100" gives "3100", and a device of "2000" gives "2000" whatever the username
                // is.
                if (!string.IsNullOrEmpty(callData.CalledDevice) && char.IsDigit(callData.CalledDevice[0]))
                {
                    newCalled = callData.CalledDevice;
                }
                else if (!string.IsNullOrEmpty(callData.CalledUsername) && char.IsDigit(callData.CalledUsername[0]))
                {
                    newCalled = callData.CalledUsername;
                }
                // Contact-center handling only runs when ccEnabled is set.
                if (ccEnabled)
                {
                    if (callData.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT)
                    {
                        // The first redirection number is preferred for the reservation, for
                        // example "4321" over a called device of "2000"; with no digit-led
                        // redirection number the called number is used.
                        string newCall = string.IsNullOrEmpty(str) ? newCalled : str;
                        // An empty or otherwise invalid key sequence is not reserved.
                        if (IsValidKeySequence(newCall))
                        {
                            ReserveNumber(callData, newCall);
                        }
                    }
                    else if (callData.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT)
                    {
                        // Once the call is established the number held in lastMessage is cleared.
                        this.lastMessage = string.Empty;
                        // When the engine reports a queue, it is written after the lookup data
                        // above, so it overwrites row 7 for this message.
                        string contactCenterQueue = this.operatorEngine.ContactCenterQueue;
                        if (!string.IsNullOrEmpty(contactCenterQueue))
                        {
                            LogInfo("Applying Contact Center Info:{0}", contactCenterQueue);
                            winForCall.SetCallInfo(7, contactCenterQueue);
                        }
                    }
                }
                // A number lookup only starts when a digit-led called number was found and
                // HasNumericCallee accepted the message; it is keyed by CallId and device type.
                if (!string.IsNullOrEmpty(newCalled) && flag1)
                    LookupNumberByType(newCalled, callData.CallId, callData.DeviceType);
            }
            // The presence lookup uses the raw CalledDevice, not the digit-checked number, and is
            // skipped when a lookup result with delivery information was applied above.
            if (isRinging && winForCall.CallObject != null)
                StartPresenceLookup(callData.CalledDevice, callData.CallId);
            // Queue states are refreshed on each message that found a window, including a fake
            // call.
            UpdateQueueStates();
            // See the note on result above: it can be false even though a window was updated.
            return result;
        }

        /// <summary>
        /// The ReserveNumber
        /// </summary>
        /// <param name="callData">The callData<see cref="Abca.Abca.AbcaCallHandlingMessage"/></param>
        /// <param name="newCall">The newCall<see cref="string"/></param>
        private void ReserveNumber(Abca.Abca.AbcaCallHandlingMessage callData, string newCall)
        {
            // Only reservation messages can store a number.
            if (callData.MessageId != Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT)
            {
                return;
            }
            // Only group, extension, operator-position and SIP device types store the number; any
            // other type is logged and left out, so lastMessage keeps its previous value.
            switch (callData.DeviceType)
            {
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_HUNT_GRP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ACD_GRP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_PICKUP_GRP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ANALOGUE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_ANALOGUE_LED:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR1_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR1_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_HE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_SBC_1:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_SBC_2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_FBC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_2_OPER:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_DECT:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_PI_ACDV2:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_SBC_4:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_3G:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_3G_TSC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VVLE_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_VLE_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_LE_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_MR2_3G_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_UA_PAC:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_CLICK_PHONE:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_REMOTE_EXTENSION:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_A_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_B_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_C_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_D_IP:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_A:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_B:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_C:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_NOE_D:
                case Abca.Abca.T_DT_DEV_TYPE.E_DT_SIP_EXTENSION:
                    LogInfo("Preserving reserved number '{0}' for CC", newCall);
                    break;
                default:
                    LogInfo("Will not reserve number '{0}' for CC, bad type:{1}", newCall, callData.DeviceType);
                    return;
            }
            // The number is stored in lastMessage, where it stays until an established message
            // clears it in UpdateCallWindow.
            this.lastMessage = newCall;
        }

        /// <summary>
        /// The IsCallActive
        /// </summary>
        /// <param name="callData">The callData<see cref="Abca.Abca.AbcaCallHandlingMessage"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool IsCallActive(ref Abca.Abca.AbcaCallHandlingMessage callData)
        {
            // Delivered, established, retrieved, transferred, initiated and camp-on messages
            // always mark the window active.
            switch (callData.MessageId)
            {
                case Abca.Abca.TABCA_MESSAGES.M_CALL_DELIVD_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_RETRIEV_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_TRANSFER_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_INITIATED_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_CAMP_ON_EVT:
                    return true;

                // A reservation counts as active only while the device status is external ringing;
                // any other status falls through to false.
                case Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT:
                    if (callData.DeviceStatus == Abca.Abca.T_DS_STATUS.E_DS_SS_EXT_RING)
                    {
                        return true;
                    }

                    break;
                // Received, failed, cleared and on-hold messages, and any id not listed, leave the
                // window inactive.
                case Abca.Abca.TABCA_MESSAGES.M_CALL_RECVD_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_FAILED_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_CLEARED_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_ONHOLD_EVT:
                    break;
            }

            return false;
        }

        /// <summary>
        /// The OnPopupAlert
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void OnPopupAlert(object sender, EventArgs e)
        {
            // Click on the popup alert: brings the operator window forward only when it is not
            // already in front.
            LogInfo("OnPopupAlert_Clicked()");
            if (!this.operatorEngine.IsWindowInFront)
            {
                this.operatorEngine.BringToFront(true);
            }
        }

        /// <summary>
        /// The OnPopupAlertAnswer
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void OnPopupAlertAnswer(object sender, EventArgs e)
        {
            LogInfo("OnPopupAlertAnswer_Clicked()");
            // The answer request for the next call is sent before the operator window is brought
            // forward, and is sent even when the window is already in front.
            this.abcaClient.SendAbcaAnswerNextCall();
            if (!this.operatorEngine.IsWindowInFront)
            {
                this.operatorEngine.BringToFront(true);
            }
        }
	}
}
