/*
 * Turns call-handling messages into images and display texts for the call windows, picks which of
 * the two call windows (left or right) a call should use, and builds CallInfo records from those
 * windows. For images, ComposeCallImages takes the theme from the active color profile, gets a
 * device image, and then merges a call-type image with a state image from ResolveCallImage, which
 * can fall back to ResolveConditionImage. For dialing, TryMakeCall stores the number in
 * operatorEngine, and TryPlaceCall reads it back, needs a window from SelectActiveCallWindow, and
 * clears the entry only once MakeCall succeeds. The text methods build resource keys from enum
 * names and return an empty string when a lookup throws.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Runtime.InteropServices;
using static Lormevan.OXE.Abca.Abca;
using Lormevan.OXE.Objects;
using EldaNix.Sockets;
using EldaNix.Windows.Forms.CallWindow;
using EldaNix.Windows.Forms.Imaging;
using EldaNix.Windows.Forms.Rendering;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;

namespace Lormevan.OXE
{
    public partial class OXELib: IPresenceProvider, ISearchableDirectory, ICallhandler
    {
        #region Operator interface members

        #region Private members
        /// <summary>
        /// Checks the message id before the device status: a hold, failed or established event
        /// decides the image outright, and only other messages fall through to the device-status
        /// switch. A failed call shows OffHook for the five listed causes and OnHook for any other
        /// cause.
        /// </summary>
        private Image ResolveCallImage(ref Abca.Abca.AbcaCallHandlingMessage callData, string theme)
        {
            // Stays null for any device status the switch does not assign, including the trunk and
            // group statuses that just break, so callers can get no state image.
            Image icon = null;

            if (callData.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_ONHOLD_EVT)
                return FindImage("CallWindow.State.Pause", theme);

            if (callData.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_FAILED_EVT)
            {
                switch (callData.Cause)
                {
                    case Abca.Abca.T_C_CAUSE.E_C_CH_BAD_CODE:
                    case Abca.Abca.T_C_CAUSE.E_C_CH_INACCESS_MOBILE:
                    case Abca.Abca.T_C_CAUSE.E_C_CH_ATTENTE:
                    case Abca.Abca.T_C_CAUSE.E_C_CH_INACCESS_STN:
                    case Abca.Abca.T_C_CAUSE.E_C_CH_CALL_REJECTED:
                        return FindImage("CallWindow.State.OffHook", theme);
                }
                return FindImage("CallWindow.State.OnHook", theme);
            }

            // An established call uses its condition image when there is one, otherwise the
            // conversation image; with ResolveConditionImage this means Chain for a chained call,
            // Initial for a charge-meter call, Conversation for all others.
            if (callData.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT)
                return ResolveConditionImage(callData.CallCondition, theme) ??
                    FindImage("CallWindow.State.Conversation", theme);

            switch (callData.DeviceStatus)
            {
                case Abca.Abca.T_DS_STATUS.E_DS_SS_HW_OOS:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_SW_OOS:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_UNOBT:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_DND:
                case Abca.Abca.T_DS_STATUS.E_DS_TL_TRUNK_BUSY:
                case Abca.Abca.T_DS_STATUS.E_DS_MI_MORE_INFORMATION:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_UNPLUGGED:
                case Abca.Abca.T_DS_STATUS.E_DS_ATTENTE:
                    icon = FindImage("CallWindow.State.Warning", theme);
                    break;

                case Abca.Abca.T_DS_STATUS.E_DS_EXCUSE:
                    icon = FindImage("CallWindow.State.Initial", theme);
                    break;

                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_NO_CONV:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_INT:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_EXT:
                case Abca.Abca.T_DS_STATUS.E_DS_TG_PART_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_TG_TOT_BUSY:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_OPERATOR:
                case Abca.Abca.T_DS_STATUS.E_DS_SG_PART_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_SG_TOT_BUSY:
                case Abca.Abca.T_DS_STATUS.E_DS_ML_PART_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_ML_TOT_BUSY:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_TOT_INT:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_TOT_EXT:
                case Abca.Abca.T_DS_STATUS.E_DS_CONFERENCE:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_DND:
                    icon = FindImage("CallWindow.State.OffHook", theme);
                    break;

                case Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_CONV:
                case Abca.Abca.T_DS_STATUS.E_DS_CONNECTED:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_CONV_DND:
                    icon = FindImage("CallWindow.State.Conversation", theme);
                    break;

                case Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE:
                case Abca.Abca.T_DS_STATUS.E_DS_TG_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_SG_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_ML_FREE:
                    icon = FindImage("CallWindow.State.OnHook", theme);
                    break;

                case Abca.Abca.T_DS_STATUS.E_DS_SS_EXT_RING:
                case Abca.Abca.T_DS_STATUS.E_DS_TL_RING_OPERATOR:
                case Abca.Abca.T_DS_STATUS.E_DS_SS_RING_DND:
                    icon = FindImage("CallWindow.State.Ring", theme);
                    break;

                // An operator connection is the one status where the call condition changes the
                // image: a chained call shows Chain, anything else shows Conversation.
                case Abca.Abca.T_DS_STATUS.E_DS_SS_CONN_OPER:
                    if (callData.CallCondition == Abca.Abca.T_CC_CONDIT.E_CC_CHAINED_CALL)
                        icon = FindImage("CallWindow.State.Chain", theme);
                    else
                        icon = FindImage("CallWindow.State.Conversation", theme);
                    break;

                case Abca.Abca.T_DS_STATUS.E_DS_DECT_RECH:
                    icon = FindImage("CallWindow.State.Search", theme);
                    break;

                case Abca.Abca.T_DS_STATUS.E_DS_PI_NOTRF:
                    icon = FindImage("CallWindow.State.OffHook", theme);
                    break;

                case Abca.Abca.T_DS_STATUS.E_DS_PI_TRF:
                    icon = FindImage("CallWindow.State.OnHook", theme);
                    break;

                case Abca.Abca.T_DS_STATUS.E_DS_TL_TRUNK_FREE:
                case Abca.Abca.T_DS_STATUS.E_DS_TL_TRUNK_CALL:
                case Abca.Abca.T_DS_STATUS.E_DS_GP_GROUP_BEGIN:
                case Abca.Abca.T_DS_STATUS.E_DS_GP_GROUP_END:
                case Abca.Abca.T_DS_STATUS.E_DS_GP_GROUP_CONTINUED:
                case Abca.Abca.T_DS_STATUS.E_DS_NETWORK:
                    break;

                case Abca.Abca.T_DS_STATUS.E_DS_TL_TRUNK_HOLD:
                    icon = FindImage("CallWindow.State.Pause", theme);
                    break;

                // With no defined device status, the image comes from the call condition first and
                // from the call characteristics only when the condition yields nothing.
                case Abca.Abca.T_DS_STATUS.E_DS_NOT_DEFINED:
                    icon = ResolveConditionImage(callData.CallCondition, theme) ??
                        GetChainCallImage(callData.CallCharacteristics, theme);
                    break;
            }

            return icon;
        }

        /// <summary>
        /// Only a chained call and a charge-meter call map to an image; every listed condition
        /// breaks out, and so does any unlisted one, so both reach the final return of null.
        /// </summary>
        private Image ResolveConditionImage(T_CC_CONDIT condition, string theme)
        {
            Image img = null;

            switch (condition)
            {
                case T_CC_CONDIT.E_CC_CHAINED_CALL:
                    return FindImage("CallWindow.State.Chain", theme);
                case T_CC_CONDIT.E_CC_CHRG_METER:
                    return FindImage("CallWindow.State.Initial", theme);
                case T_CC_CONDIT.E_CC_CAMPED_ON_EXT:
                case T_CC_CONDIT.E_CC_CAMPED_ON_INT:
                case T_CC_CONDIT.E_CC_CONFERENCE:
                case T_CC_CONDIT.E_CC_CONSL:
                case T_CC_CONDIT.E_CC_CONSL_FORWD_BUSY:
                case T_CC_CONDIT.E_CC_CONSL_FORWD_IMMED:
                case T_CC_CONDIT.E_CC_CTRL_LIB:
                case T_CC_CONDIT.E_CC_DATA_CONNECTED:
                case T_CC_CONDIT.E_CC_DATA_RINGBACK:
                case T_CC_CONDIT.E_CC_EXT_DIRECT:
                case T_CC_CONDIT.E_CC_EXT_FORWD_BUSY:
                case T_CC_CONDIT.E_CC_EXT_FORWD_FREE:
                case T_CC_CONDIT.E_CC_EXT_FORWD_IMMED:
                case T_CC_CONDIT.E_CC_EXT_FORWD_IMMED_PAGER:
                case T_CC_CONDIT.E_CC_EXT_MBOX:
                case T_CC_CONDIT.E_CC_EXT_PARKED:
                case T_CC_CONDIT.E_CC_EXTENS1:
                case T_CC_CONDIT.E_CC_EXTENS2:
                case T_CC_CONDIT.E_CC_CALL_ATTENDT:
                case T_CC_CONDIT.E_CC_CALL_BACK:
                case T_CC_CONDIT.E_CC_HUNTING_GRP:
                case T_CC_CONDIT.E_CC_INTRUSION:
                case T_CC_CONDIT.E_CC_LOCAL_DIRECT:
                case T_CC_CONDIT.E_CC_LOCAL_FORWD:
                case T_CC_CONDIT.E_CC_LOCAL_FORWD_BUSY:
                case T_CC_CONDIT.E_CC_LOCAL_FORWD_FREE:
                case T_CC_CONDIT.E_CC_LOCAL_FORWD_IMMED:
                case T_CC_CONDIT.E_CC_LOCAL_FORWD_IMMED_PAGER:
                case T_CC_CONDIT.E_CC_LOCAL_MBOX:
                case T_CC_CONDIT.E_CC_LOCAL_WITH_HOLD:
                case T_CC_CONDIT.E_CC_NOT_DEFINED:
                case T_CC_CONDIT.E_CC_OVERFLOW_DND:
                case T_CC_CONDIT.E_CC_OVERFLOW_ROOMBARRING:
                case T_CC_CONDIT.E_CC_PRIORITY_CALL:
                case T_CC_CONDIT.E_CC_RECALL_ATTENDT:
                case T_CC_CONDIT.E_CC_RECONNECTED:
                case T_CC_CONDIT.E_CC_RECORD_ONLINE:
                case T_CC_CONDIT.E_CC_TRANSFERRED:
                case T_CC_CONDIT.E_CC_WAKE_UP_CALL:
                case T_CC_CONDIT.E_CC_WAKE_UP_MNGT:
                case T_CC_CONDIT.E_CC_RESERVATION:
                    break;
            }

            return img;
        }

        /// <summary>
        /// Both out values are set before anything can throw: deviceImg holds the result of
        /// GetDeviceImage and mergeImg is null. mergeImg becomes an image only when deviceImg is
        /// not null and both the type image and the state image resolve. Exceptions are logged, not
        /// rethrown, so a failure in CombineImages leaves mergeImg null.
        /// </summary>
        private void ComposeCallImages(ref Abca.Abca.AbcaCallHandlingMessage callData, Image defaultImage,
            out Image deviceImg, out Image mergeImg)
        {
            // The theme is the active color profile's name, and each image lookup below receives
            // it.
            string theme = ColorProfile.ActiveProfile.Name;
            deviceImg = GetDeviceImage(callData.DeviceType, defaultImage, theme);
            mergeImg = null;

            try
            {
                if (deviceImg != null)
                {
                    var typeImg = GetCallImage(ref callData, theme);
                    var stateImg = ResolveCallImage(ref callData, theme);

                    if (typeImg != null && stateImg != null)
                    {
                        mergeImg = ImageUtilities.CombineImages(typeImg, stateImg);
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

#endregion

        #region Dialing

        /// <summary>
        /// Sets the number as the current entry and tries to dial it from a free call window
        /// </summary>
        /// <param name="phonenumber"></param>
        /// <returns>success/failed</returns>
        private bool TryMakeCall(string phonenumber)
        {
            // The number goes into operatorEngine first because TryPlaceCall reads the number to
            // dial from there, not from a parameter.
            LogVerbose("TryMakeCall({0})", phonenumber);
            operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(phonenumber);
            return TryPlaceCall();
        }

        /// <summary>
        /// Fails without touching the entered number when SelectActiveCallWindow finds no window;
        /// the window itself is used only as a null check.
        /// </summary>
        private bool TryPlaceCall()
        {
            if (SelectActiveCallWindow() != null)
            {
                string newPhonenumber = operatorEngine.GetCurrentEnteredPhoneNumber().Trim();
                string phonenumber = newPhonenumber;
                string cleanPhonenumber = string.Empty;
                LogVerbose("TryMakeCall({0})::Found free wnd, continuing...", phonenumber);

                // The trimmed entry must pass TryNormalizeKey, and only the normalized form is
                // dialed; if normalization or MakeCall fails, the entered number is left as it
                // was.
                if (TryNormalizeKey(phonenumber, out cleanPhonenumber))
                {
                    if (MakeCall(cleanPhonenumber))
                    {
                        // Clearing the current number or search criteria happens only after
                        // MakeCall reports success.
                        operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion
        
        #region TABCA -> CallInfo wrappers
        /// <summary>
        /// Returns null until loading has finished, and also when anything inside throws. When both
        /// the called device and the called username are empty, CallingNumber and Name keep
        /// whatever CallInfo starts with.
        /// </summary>
        [Obsolete]
        private CallInfo BuildLegacyCallInfo(ref CallWindowPanel panel)
        {
            try
            {
                if (!finishedLoading) return null;

                var c = new CallInfo();
                c.AlertingNumber = string.Empty;

                c.CallAction = EldaNix.Operator.Interfaces.EventSink.Callhandling.CallAction.Connected;
                c.CallDirection = CallDirection.None;
                c.CalledNumber = string.Empty;
                c.CallID = panel.currentMessage.CallId.ToString();

                if (!string.IsNullOrEmpty(panel.currentMessage.CalledDevice))
                {
                    c.CallingNumber = panel.currentMessage.CalledDevice;
                    c.Name = panel.currentMessage.CalledUsername;
                }
                else if (!string.IsNullOrEmpty(panel.currentMessage.CalledUsername))
                {
                    // A username whose first character is a digit is treated as a number: "2345"
                    // gives CallingNumber "2345" and an empty Name, while "Reception" gives an
                    // empty CallingNumber and Name "Reception".
                    if (Char.IsNumber(panel.currentMessage.CalledUsername[0]))
                    {
                        c.CallingNumber = panel.currentMessage.CalledUsername;
                        c.Name = string.Empty;
                    }
                    else
                    {
                        c.CallingNumber = string.Empty;
                        c.Name = panel.currentMessage.CalledUsername;
                    }
                }

                return c;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region CallWindowEx wrappers
        /// <summary>
        /// Returns null before loading finishes, for a null window or call object, for a negative
        /// CallId, and when anything below throws. Action and direction are always Connected and
        /// None. The call id is formatted with the invariant culture.
        /// </summary>
        private CallInfo BuildCallInfo(CallWindowEx<Abca.Abca.AbcaCallHandlingMessage> window)
        {
            try
            {
                if (!finishedLoading) return null;
                if (window == null) return null;
                if (window.CallObject == null) return null;
                if (window.CallId < 0) return null;

                CallInfo c = new CallInfo() {
                    AlertingNumber = string.Empty,
                    CallAction = CallAction.Connected,
                    CallDirection = CallDirection.None,
                    CalledNumber = string.Empty,
                    CallID = window.CallId.ToString(CultureInfo.InvariantCulture)
                };

                // The redirect numbers are copied only when they are non-empty, so empty values
                // keep the CallInfo defaults.
                if (!string.IsNullOrEmpty(window.CallObject.FirstRedirNumber))
                    c.FirstRedirNumber = window.CallObject.FirstRedirNumber;
                if (!string.IsNullOrEmpty(window.CallObject.LastRedirNumber))
                    c.LastRedirNumber = window.CallObject.LastRedirNumber;

                if (!string.IsNullOrEmpty(window.CallObject.CalledDevice))
                {
                    // When IsValidKeySequence accepts the username and the device string ends with
                    // it, the shorter username becomes the number: device "+33123452345" with
                    // username "2345" gives CallingNumber "2345" and an empty Name.
                    if (IsValidKeySequence(window.CallObject.CalledUsername) &&
                        window.CallObject.CalledDevice.EndsWith(window.CallObject.CalledUsername))
                    {
                        c.CallingNumber = window.CallObject.CalledUsername;
                        c.Name = string.Empty;
                    }
                    else
                    {
                        c.CallingNumber = window.CallObject.CalledDevice;
                        // Here the device string is the number, and the username becomes the Name
                        // only if IsValidKeySequence rejects it, so a number-like username does
                        // not show up as a name.
                        c.Name = IsValidKeySequence(window.CallObject.CalledUsername)
                            ? string.Empty
                            : window.CallObject.CalledUsername;
                    }
                }
                else
                {
                    if (IsValidKeySequence(window.CallObject.CalledUsername))
                    {
                        c.CallingNumber = window.CallObject.CalledUsername;
                        c.Name = string.Empty;
                    }
                    else
                    {
                        c.CallingNumber = string.Empty;
                        c.Name = window.CallObject.CalledUsername;
                    }
                }

                // An empty Name, from any of the branches above, is filled from the window's own
                // user-name text.
                if (string.IsNullOrEmpty(c.Name))
                {
                    c.Name = window.GetCallInfoText(CallWindowEx<Abca.Abca.AbcaCallHandlingMessage>.TCallInfoTexts.ctUserName);
                }

                return c;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region Object properties lookups
        /// <summary>
        /// Prefers a window without a call (CallId zero or below), left before right. It then takes
        /// a window that holds a fake call, again left first, unless that window's CallId is
        /// int.MaxValue. Example: left has a real call with CallId 17 and right has CallId 0, so
        /// right is returned; if both hold real calls, the result is null.
        /// </summary>
        private CallWindowEx<Abca.Abca.AbcaCallHandlingMessage> SelectActiveCallWindow()
        {
            if (callWindowContainer.CallWindowLeft.CallId <= 0)
                return callWindowContainer.CallWindowLeft;

            if (callWindowContainer.CallWindowRight.CallId <= 0)
                return callWindowContainer.CallWindowRight;

            if (callWindowContainer.CallWindowLeft.IsFakeCall &&
                callWindowContainer.CallWindowLeft.CallId != int.MaxValue)
                return callWindowContainer.CallWindowLeft;

            return (callWindowContainer.CallWindowRight.IsFakeCall &&
                    callWindowContainer.CallWindowRight.CallId != int.MaxValue)
                ? callWindowContainer.CallWindowRight
                : null;
        }

        /// <summary>
        /// The left window matches only if it has a call, its current message is M_CALL_RESERV_EVT
        /// and its last redirect number equals the fake call's called device. The right window is
        /// returned whenever its CallId is positive, with no comparison.
        /// </summary>
        private CallWindowEx<Abca.Abca.AbcaCallHandlingMessage> FindRedirectCallWindow(
            ref Abca.Abca.AbcaCallHandlingMessage fakeCall)
        {
            if (callWindowContainer.CallWindowLeft.CallId > 0)
            {
                if ((callWindowContainer.CallWindowLeft.CallObject.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT) &&
                    ((callWindowContainer.CallWindowLeft.CallObject.LastRedirNumber == fakeCall.CalledDevice)))
                {
                    return callWindowContainer.CallWindowLeft;
                }
            }

            if (callWindowContainer.CallWindowRight.CallId > 0)
            {
                return callWindowContainer.CallWindowRight;
            }

            return null;
        }

        /// <summary>
        /// The left window is checked first, so it wins if both windows carry the same id; null
        /// when neither matches.
        /// </summary>
        private CallWindowEx<Abca.Abca.AbcaCallHandlingMessage> FindCallWindowById(int callId)
        {
            return callWindowContainer.CallWindowLeft.CallId == callId
                ? callWindowContainer.CallWindowLeft
                : callWindowContainer.CallWindowRight.CallId == callId
                    ? callWindowContainer.CallWindowRight
                    : null;
        }

        #endregion

        #region Message text composing
        /// <summary>
        /// Builds the party text in three steps: name and device, then the first redirect after
        /// "&lt;&lt;", then the last redirect inside " (&gt;...)". Example: username "Smith",
        /// device "2345", first redirect name "Desk" and number "100", last redirect "Ops" and
        /// "200" give "Smith 2345&lt;&lt;Desk 100 (&gt;Ops 200)".
        /// </summary>
        private string BuildCalledPartyText(ref Abca.Abca.AbcaCallHandlingMessage callData)
        {
            StringBuilder name = new StringBuilder();

            if (!string.IsNullOrEmpty(callData.CalledUsername))
            {
                // A device string that contains the username is shown in its place: username
                // "2345" with device "+332345" gives "+332345", and the device block below then
                // adds nothing.
                name.Append(callData.CalledDevice.Contains(callData.CalledUsername) ? callData.CalledDevice : callData.CalledUsername);
            }
            else if (!string.IsNullOrEmpty(callData.CalledGroupNumber))
            {
                name.Append(callData.CalledGroupNumber);
            }

            if (!string.IsNullOrEmpty(callData.CalledDevice))
            {
                if (string.IsNullOrEmpty(callData.CalledUsername) ||
                    !callData.CalledDevice.Contains(callData.CalledUsername))
                {
                    // The space goes in only when something was already written, so a device alone
                    // shows without a leading blank.
                    name.AppendFormat("{0}{1}", (name.Length == 0) ? string.Empty : " ", callData.CalledDevice);
                }
            }

            if (!string.IsNullOrEmpty(callData.FirstRedirName) || !string.IsNullOrEmpty(callData.FirstRedirNumber))
            {
                name.Append("<<");

                if (!string.IsNullOrEmpty(callData.FirstRedirName)) name.Append(callData.FirstRedirName);
                // The number always gets a leading space, so a first redirect with only number
                // "100" shows as "<< 100".
                if (!string.IsNullOrEmpty(callData.FirstRedirNumber)) name.AppendFormat(" {0}", callData.FirstRedirNumber);
            }

            if (!string.IsNullOrEmpty(callData.LastRedirName) || !string.IsNullOrEmpty(callData.LastRedirNumber))
            {
                if (!string.IsNullOrEmpty(callData.LastRedirName)) name.AppendFormat(" (>{0}", callData.LastRedirName);
                // The opening " (>" is written here when no last-redirect name was written; a name
                // without a number is closed by the else branch, giving " (>Ops)".
                if (!string.IsNullOrEmpty(callData.LastRedirNumber))
                    name.AppendFormat("{0}{1})", (string.IsNullOrEmpty(callData.LastRedirName)) ? " (>" : " ", callData.LastRedirNumber);
                else
                    name.Append(")");
            }

            return name.ToString();
        }

        /// <summary>
        /// Turns a null or empty entity into string.Empty, so the result is never null.
        /// </summary>
        private string GetEntity(ref Abca.Abca.AbcaCallHandlingMessage callData)
        {
            return !string.IsNullOrEmpty(callData.Entity)
                ? callData.Entity
                : string.Empty;
        }

        /// <summary>
        /// The resource key is the prefix plus the status enum name. E_DS_NOT_DEFINED gives an
        /// empty string without a lookup, and a lookup that throws also gives an empty string.
        /// </summary>
        private string GetDeviceStatusText(ref Abca.Abca.AbcaCallHandlingMessage callData)
        {
            try
            {
                string escapePrefix = "Abca.T_DS_STATUS.";

                if (callData.DeviceStatus != Abca.Abca.T_DS_STATUS.E_DS_NOT_DEFINED)
                    return generalResources.GetString(escapePrefix + callData.DeviceStatus.ToString());
            }
            catch
            {
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// The message text is looked up by the message-id enum name; a cause of 0 counts as no
        /// cause, and any other cause is appended as " - " plus its own text. A throw anywhere
        /// drops the message text too and returns an empty string.
        /// </summary>
        private string GetMessageText(ref Abca.Abca.AbcaCallHandlingMessage callData)
        {
            try
            {
                string simpleText = generalResources.GetString("Abca.TABCA_MESSAGES." + callData.MessageId);

                if (callData.Cause != 0)
                {
                    simpleText += string.Format(" - {0}", GetCauseText(callData.Cause));
                }

                return simpleText;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same key pattern as the device status, built on the cause enum name; unlike that method,
        /// no cause value is skipped.
        /// </summary>
        private string GetCauseText(Abca.Abca.T_C_CAUSE cause)
        {
            try
            {
                string escapePrefix = "Abca.T_C_CAUSE.";
                return generalResources.GetString(escapePrefix + cause.ToString());
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Joins up to three parts with ", ": the condition text unless the condition is not
        /// defined, the characteristics text unless they are not defined, and the raw UserData. The
        /// append flag keeps a separator off the front. Example: a defined condition, undefined
        /// characteristics and UserData "VIP" give "&lt;condition text&gt;, VIP". If one lookup
        /// throws, the whole result is empty.
        /// </summary>
        private string GetCallConditionText(ref Abca.Abca.AbcaCallHandlingMessage callData)
        {
            try
            {
                StringBuilder conditionsClean = new StringBuilder();
                string escapePrefixCondition = "Abca.T_CC_CONDIT.";
                string escapePrefixCharacteristic = "Abca.T_CC_CHAR.";

                bool append = false;

                if (callData.CallCondition != Abca.Abca.T_CC_CONDIT.E_CC_NOT_DEFINED)
                {
                    conditionsClean.Append(generalResources.GetString(escapePrefixCondition + callData.CallCondition));
                    append = true;
                }

                if (callData.CallCharacteristics != Abca.Abca.T_CC_CHAR.E_CCH_NOT_DEFINED)
                {
                    if (append) conditionsClean.Append(", ");

                    conditionsClean.Append(generalResources.GetString(escapePrefixCharacteristic + callData.CallCharacteristics));
                    append = true;
                }

                if (!string.IsNullOrEmpty(callData.UserData))
                {
                    if (append) conditionsClean.Append(", ");

                    conditionsClean.Append(callData.UserData);
                    append = true;
                }

                return conditionsClean.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion

        #endregion

        #region ET3L events
        /// <summary>
        /// Only logs the incoming server message at verbose level; the message does nothing else
        /// here.
        /// </summary>
        private void HandleServerMessage(object sender, IpServerSocketMessageArgs e)
        {
            LogVerbose("cgiMakeCallServer_OnMessage()::" + e);
        }

        /// <summary>
        /// Logs a verbose marker, then passes the socket exception to LogException; the exception
        /// goes no further.
        /// </summary>
        private void HandleServerException(object sender, IpServerSocketExceptionArgs e)
        {
            LogVerbose("cgiMakeCallServer_OnException()");
            LogException(e.Exception);
        }
        #endregion ET3L events
    }
}
