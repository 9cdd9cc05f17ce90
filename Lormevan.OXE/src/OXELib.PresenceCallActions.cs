/*
 * Turns OpenTouch rich-presence results into ABCA call-handling messages and device states, and
 * places, answers and transfers calls for the operator engine. BuildCallHandlingMessage calls the
 * Get* helpers, which each read the same presence argument, and picks a reservation or failure
 * event from the device status. Presence snapshots go through the OpenTouch API when it is ready,
 * otherwise straight to the operator engine. MakeCall, ExternalMakeCall and FormatPhoneNumber
 * share machineSettings (NumberLength, trunk and country codes) and flags such as fastCallPending
 * and isBlindTransferPending with the rest of the class.
 */
namespace Lormevan.OXE
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using EldaNix.Integration.ICS.OT;
    using EldaNix.Integration.ICS.OT.Api;
    using EldaNix.Integration.ICS.OT.Api.ContactProfile;
    using EldaNix.Integration.ICS.OT.Api.Presence;
    using EldaNix.Integration.ICS.OT.IcsPresence;
    using EldaNix.Integration.ICS.OT.Api.Rest;
    using EldaNix.Operator.Interfaces;
    using EldaNix.Operator.Interfaces.Enums;
    using TelephonicAvailability = EldaNix.Integration.ICS.OT.IcsPresence.TelephonicAvailability;
    using EldaNix.Operator.Interfaces.ThirdParty;
    using EldaNix.Presence.Base.Model;
    using System.Linq;
    using EldaNix.Operator.UnifiedDirectory;
    using CT = Abca.Abca.TABCA_MESSAGES;
    using System.Reflection.Emit;
    using System.Windows.Forms;

    public partial class OXELib
        : IPresenceProvider, ISearchableDirectory
    {
        /// <summary>
        /// Builds the message that reports a presence lookup as if it were a call. CallId is always
        /// int.MaxValue, and CalledUsername is the surname, a space, then the first name, so an
        /// empty FirstName leaves a trailing space.
        /// </summary>
        private Abca.Abca.AbcaCallHandlingMessage BuildCallHandlingMessage(PresenceRichPresenceCompleteArg e, ContactProfile profile)
        {
            // The device status is read once and decides which of the two messages is built.
            var status = GetDeviceStatus(ref e);
            // Any status except hardware out of service gives an M_CALL_RESERV_EVT with forwarding
            // name and number, user data and the status itself.
            if (status != Abca.Abca.T_DS_STATUS.E_DS_SS_HW_OOS)
            {   return new Abca.Abca.AbcaCallHandlingMessage(new Abca.Abca.AbcaMessage())
                {   CallId = int.MaxValue
                ,   MessageId = CT.M_CALL_RESERV_EVT
                ,   DeviceType = Abca.Abca.T_DT_DEV_TYPE.E_DT_SIP_EXTENSION
                ,   LastRedirNumber = GetForwardDestinationNumber(ref e)
                ,   LastRedirName = GetForwardDestinationName(ref e)
                ,   DeviceStatus = status
                ,   CallCharacteristics = GetCallCharacteristics(ref e)
                ,   CallCondition = GetCallCondition(ref e)
                ,   CallType = GetCallType(ref e)
                ,   CalledDevice = GetPhoneNumber(ref e)
                ,   CalledUsername = string.Format("{0} {1}", profile.SurName, profile.FirstName)
                ,   Entity = string.Empty
                ,   UserData = GetUserData(ref e)
                };
            }
           
            // Out of service gives an M_CALL_FAILED_EVT with cause E_C_CH_INACCESS_STN; it carries
            // no forwarding fields, user data or device status.
            return new Abca.Abca.AbcaCallHandlingMessage(new Abca.Abca.AbcaMessage())
                {   CallId = int.MaxValue
                , MessageId = CT.M_CALL_FAILED_EVT
                , DeviceType = Abca.Abca.T_DT_DEV_TYPE.E_DT_SIP_EXTENSION
                , CallCondition = GetCallCondition(ref e)
                , CallType = GetCallType(ref e)
                , CalledDevice = GetPhoneNumber(ref e)
                , CalledUsername = string.Format("{0} {1}", profile.SurName, profile.FirstName)
                , Entity = string.Empty
                , Cause = Abca.Abca.T_C_CAUSE.E_C_CH_INACCESS_STN
                }
                ;
        }

        /// <summary>
        /// Joins the route keys in enumeration order with " | " and skips UNKNOWN and UNREGISTERED.
        /// For example, MAILBOX and REGISTERED give "MAILBOX | REGISTERED". It returns an empty
        /// string when no route qualifies.
        /// </summary>
        private string GetRoutingPresentation(EldaNix.Integration.ICS.OT.Api.Presence.PresenceRichPresenceCompleteArg e)
        {
            var o = string.Empty;
            var preselect = e.Presence.GetRoutingPresentationRoutes();
            foreach (var pair in preselect)
            {
                var key = pair.Key;
                var route = pair.Value;
                switch (key)
                {
                    case DestinationType.MAILBOX:
                    case DestinationType.REGISTERED:
                        o = string.IsNullOrEmpty(o) ? string.Format("{0}", key) : string.Format("{0} | {1}", o, key);
                        break;
                    case DestinationType.UNKNOWN:
                    case DestinationType.UNREGISTERED:
                        break;
                    default:
                        o = string.IsNullOrEmpty(o) ? string.Format("{0}", key) : string.Format("{0} | {1}", o, key);
                        break;
                }
            }

            return o;
        }

        private string GetForwardDestinationNumber(ref EldaNix.Integration.ICS.OT.Api.Presence.PresenceRichPresenceCompleteArg e)
        {
            var retval = string.Empty;
            
            // Both a routing state and the forwarded flag are needed; otherwise the result is an
            // empty string, never null from this method itself.
            if (e.Presence.HasRoutingState)
            {
                if (e.Presence.IsForwarded)
                    retval = e.Presence.RoutingForwardDestinationNumber;
            }

            return retval;
        }

        private string GetForwardDestinationName(ref EldaNix.Integration.ICS.OT.Api.Presence.PresenceRichPresenceCompleteArg e)
        {
            var retval = string.Empty;
         
            if (e.Presence.HasRoutingState)
            {
                if (e.Presence.IsForwarded)
                    retval = e.Presence.RoutingForwardDestinationName;
            }
            
            return retval;
        }

        /// <summary>
        /// Unlike the two forwarding helpers, this does not look at HasRoutingState; it uses
        /// TargetNumber directly.
        /// </summary>
        private string GetUserData(ref EldaNix.Integration.ICS.OT.Api.Presence.PresenceRichPresenceCompleteArg e)
        {
            var retval = string.Empty;

            if (e.Presence.IsForwarded)
            {
                // A forwarded presence with target 1234 gives " >> 1234", with the leading space;
                // no target gives an empty string.
                var target = e.Presence.TargetNumber;
                if (!string.IsNullOrEmpty(target))
                    retval = string.Format(" >> {0}", target);
            }

            return retval;
        }

        private string GetPhoneNumber(ref EldaNix.Integration.ICS.OT.Api.Presence.PresenceRichPresenceCompleteArg e)
        {
            // Maps a null phone number to an empty string so the message field is never null.
            return !string.IsNullOrEmpty(e.PhoneNumber) ? e.PhoneNumber : string.Empty;
        }
        
        /// <summary>
        /// Checks go in order: out of service wins, then the live phone state, then the coarser
        /// telephonic availability when there is no phone state.
        /// </summary>
        private Abca.Abca.T_DS_STATUS GetDeviceStatus(ref EldaNix.Integration.ICS.OT.Api.Presence.PresenceRichPresenceCompleteArg e)
        {
            const int UNKNOWN = 0;

            if (e.Presence.IsOutOfService) 
                return Abca.Abca.T_DS_STATUS.E_DS_SS_HW_OOS;

            if (e.Presence.HasPhoneState)
            {
                // A null phone state object or call list counts as idle through the return after
                // this block.
                if (e.Presence.PhoneStateObject != null && e.Presence.PhoneStateObject.calls != null)
                {
                    if (e.Presence.PhoneStateObject.calls.Count == 0) return Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE;
                    // With exactly one call its media state decides; ringing, unholding and any
                    // unlisted state give E_DS_SS_UNOBT.
                    if (e.Presence.PhoneStateObject.calls.Count == 1)
                    {
                        var call = e.Presence.PhoneStateObject.calls.FirstOrDefault();
                        // If the single entry is null, the count check below is false too, so the
                        // result is idle.
                        if (call != null)
                            switch (call.callData.state)
                            {
                                case MediaState.HELD: return Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_NO_CONV;
                                case MediaState.ACTIVE: return Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_CONV;
                                case MediaState.IDLE:
                                case MediaState.RELEASING: return Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE;
                                case MediaState.RINGING_INCOMING:
                                case MediaState.RINGING_OUTGOING:
                                case MediaState.UNHOLDING:
                                default: return Abca.Abca.T_DS_STATUS.E_DS_SS_UNOBT;
                            }
                    }

                    // Two or more calls give E_DS_SS_BUSY_TOT_INT whatever their states.
                    if (e.Presence.PhoneStateObject.calls.Count > 1) return Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_TOT_INT;
                }

                return Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE;
            }
            else
            {
                // The zero constant is the fallback for availabilities not listed in the switch.
                Abca.Abca.T_DS_STATUS retval = UNKNOWN;

                switch (e.Presence.TelephonicAvailability)
                {
                    case TelephonicAvailability.InCall:
                        retval = Abca.Abca.T_DS_STATUS.E_DS_SS_BUSY_CONV;
                        break;
                    case TelephonicAvailability.DND:
                        retval = retval == Abca.Abca.T_DS_STATUS.E_DS_SS_DND ? Abca.Abca.T_DS_STATUS.E_DS_SS_NEWCALL : Abca.Abca.T_DS_STATUS.E_DS_SS_DND;
                        break;
                    case TelephonicAvailability.Available:
                        retval = Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE;
                        break;
                    default:
                        break;
                }

                return retval;
            }
        }

        private Abca.Abca.T_CC_CHAR GetCallCharacteristics(ref EldaNix.Integration.ICS.OT.Api.Presence.PresenceRichPresenceCompleteArg e)
        {
            return Abca.Abca.T_CC_CHAR.E_CCH_NOT_DEFINED;
        }

        /// <summary>
        /// Derives the call condition from out-of-service, forwarding and routing data; every path
        /// that is not matched, and any exception, ends in E_CC_LOCAL_DIRECT.
        /// </summary>
        private Abca.Abca.T_CC_CONDIT GetCallCondition(ref EldaNix.Integration.ICS.OT.Api.Presence.PresenceRichPresenceCompleteArg e)
        {
            try
            {
                var isOos = e.Presence.IsOutOfService;                                  LogInfo("GetIcsCallCondition()::IsOos:{0}", isOos);
                // Out of service is checked before forwarding, so an out-of-service forwarded
                // device still reports a direct local call.
                if (isOos) return Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_DIRECT;
                var isFwd = e.Presence.IsForwarded;                                     LogInfo("GetIcsCallCondition()::IsFwd:{0}", isFwd);
                var hasRouting = e.Presence.HasRoutingState;
                // These values are only logged; routing fields are read only when a routing state
                // exists.
                if (hasRouting)
                {
                    LogInfo("GetIcsCallCondition()::RoutingOverflowType:{0}", e.Presence.RoutingOverflowType);
                    LogInfo("GetIcsCallCondition()::RoutingOverflowDestinationType:{0}", e.Presence.RoutingOverflowDestinationType);
                    LogInfo("GetIcsCallCondition()::RoutingOverflowDestinationNumber:{0}", e.Presence.RoutingOverflowDestinationNumber);
                    LogInfo("GetIcsCallCondition()::RoutingForwardDestinationType:{0}", e.Presence.RoutingForwardDestinationType);
                    LogInfo("GetIcsCallCondition()::RoutingForwardDestinationNumber:{0}", e.Presence.RoutingForwardDestinationNumber);
                }
                else LogInfo("GetIcsCallCondition()::FwdType:{0}", e.Presence.ForwardType);
                
                // A presence that is not forwarded skips to the final local-direct return.
                if (isFwd)
                {
                    var l = machineSettings.NumberLength;
                    // With routing, the routing forward number is measured; without it,
                    // TargetNumber is used.
                    var dest = hasRouting ? e.Presence.RoutingForwardDestinationNumber : e.Presence.TargetNumber;
                    // A destination longer than NumberLength is external. With NumberLength 4,
                    // "0612345678" (10 digits) is external and "1234" is not; a NumberLength of 0
                    // or less makes nothing external.
                    var isExternalForward = !string.IsNullOrEmpty(dest) && l > 0 && dest.Length > l;
                    LogInfo("GetIcsCallCondition()::isExternalForward:{0}", isExternalForward);

                    if (hasRouting)
                    {
                        var hasRoutingFwd = !string.IsNullOrEmpty(e.Presence.RoutingForwardDestinationNumber);
                        // A routing forward number means an unconditional forward: REMOTE_FIXED
                        // when external, LOCAL_FIXED otherwise.
                        if (hasRoutingFwd)
                            return isExternalForward
                                ? Abca.Abca.T_CC_CONDIT.E_CC_REMOTE_FIXED
                                : Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_FIXED;

                        // Without a routing forward number the overflow type decides;
                        // BUSY_NO_ANSWER is reported as busy, and other overflow types fall
                        // through to the basic forward type below.
                        switch (e.Presence.RoutingOverflowType)
                        {
                            case OverflowType.NO_ANSWER:
                                return isExternalForward
                                    ? Abca.Abca.T_CC_CONDIT.E_CC_REMOTE_NO_ANSWER
                                    : Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_NO_ANSWER;
                            case OverflowType.BUSY:
                            case OverflowType.BUSY_NO_ANSWER:
                                return isExternalForward
                                    ? Abca.Abca.T_CC_CONDIT.E_CC_REMOTE_BUSY
                                    : Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_BUSY;
                        }
                    }
                    
                    // Basic forward types handle presences without routing and unmatched routing
                    // cases; BusyOrNoAnswer also maps to busy.
                    switch (e.Presence.ForwardType)
                    {
                        case BasicForwardType.Busy:
                        case BasicForwardType.BusyOrNoAnswer:
                            return isExternalForward ? Abca.Abca.T_CC_CONDIT.E_CC_REMOTE_BUSY : Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_BUSY;
                        case BasicForwardType.Always:
                            return isExternalForward ? Abca.Abca.T_CC_CONDIT.E_CC_REMOTE_FIXED : Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_FIXED;
                        case BasicForwardType.NoAnswer:
                            return isExternalForward ? Abca.Abca.T_CC_CONDIT.E_CC_REMOTE_NO_ANSWER : Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_NO_ANSWER;
                    }
                }
            }
            catch (Exception ex)
            {   LogException(ex);
                return Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_DIRECT;
            }

            return Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_DIRECT;
        }

        private Abca.Abca.T_CT_CALL_TYPE GetCallType(ref EldaNix.Integration.ICS.OT.Api.Presence.PresenceRichPresenceCompleteArg e)
        {
            return Abca.Abca.T_CT_CALL_TYPE.E_CT_VOICE_SIG;
        }

        /// <summary>
        /// Returns nothing; every path hands its result to the operator engine, either now or, on
        /// the OpenTouch path, through the presence query.
        /// </summary>
        public void GetPresenceSnapshot(string identifier)
        {
            // The OpenTouch API is preferred when ready; the lookup is marked Manual and the
            // method returns after starting it.
            if(apiState == ApiState.Ready)
            {
                LogInfo("Invoking opentouch presence snapshot for {0}", identifier);
                icsFactory.Api
                    .QueryRichPresence(new OpenTouchPresenceLookup {
                        Number = identifier
                    , Purpose = PresenceLookupPurpose.Manual
                    });
                return;
            }
            
            // Without the API, a connected PBX reads presence data for the single identifier and
            // reports it at once.
            if(isConnected)
            {
                LogInfo("Invoking oxe presence snapshot for {0}", identifier);
                operatorEngine.OnGetPresenceSnapshotComplete(operatorEngine.GetPresenceData(new List<string> { identifier }));
            }
            else
            {
                LogInfo("Presence snapshot for {0} not invoked - bad pbx state");
                // When not connected, a StatusData holding only the identifier is still reported
                // so the engine gets a reply.
                operatorEngine.OnGetPresenceSnapshotComplete(new List<StatusData>{new StatusData{Identifier = identifier}});
            }
        }

        /// <summary>
        /// Logs the acknowledgement and always reports exactly one StatusData to the operator
        /// engine.
        /// </summary>
        private void HandleDeviceStatusAck(Abca.Abca.TABCA_DEVICE_STATUS_ACK_INFO ack)
        {
            LogInfo("Device Status: Cause {0}", ack.Cause);
            LogInfo("Device Status: Devices {0}", ack.DeviceCount);
            LogInfo("Device Status: Total devices {0}", ack.DeviceCountTotal);
            if(ack.DeviceInfo != null)
            {   LogInfo("Device Status: DeviceId {0}", ack.DeviceInfo.DeviceId);
                LogInfo("Device Status: DeviceType {0}", ack.DeviceInfo.DeviceType);
                LogInfo("Device Status: DeviceStatus {0}", ack.DeviceInfo.DeviceStatus);
            }
            
            var o = new StatusData();
            // Only a zero cause with device info fills the identifier and mapped telephone status;
            // otherwise the entry has no identifier and a null Status.
            if(ack.Cause == 0 && ack.DeviceInfo != null)
                 {   o.Identifier = ack.DeviceInfo.DeviceId;
                     o.Status.TelStatus = MapTelStatus(ack.DeviceInfo.DeviceStatus);
                 }
            else o.Status = null;
            
            operatorEngine.OnGetPresenceSnapshotComplete(new List<StatusData> { o });
        }

        #region telephone status helpers
        /// <summary>
        /// Answer the next call
        /// </summary>
        /// <returns></returns>
        public bool AnswerCall()
        {
            try
            {
                // The short-circuit means no answer request is sent unless the trunk function key
                // is present; both must succeed for true.
                if(HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_TRUNK)
                    && abcaClient.SendAbcaAnswerNextCall()
                    )
                {
                    //this field should be cleared when an att api supported call is made
                    operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                    // The search field is cleared only after a successful answer request; any
                    // exception is logged and reported as false.
                    return true;
                }
                return false;
            }
            catch(Exception ex)
            {   LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Clear the current call
        /// </summary>
        /// <returns></returns>
        public bool ClearCall()
        {
            // Reports success without sending anything to the switch.
            return true;
        }

        /// <summary>
        /// Returns the string actually dialed, formatted or not; success goes out through
        /// successful.
        /// </summary>
        public string ExternalMakeCall(string unformattedPhoneNumber, bool applyFormatting, out bool successful, bool suppressSearch = false)
        {
            var s = unformattedPhoneNumber;
            if(applyFormatting)
                 s = FormatPhoneNumber(unformattedPhoneNumber);
            LogInfo("ExternalMakeCall()::{0} => {1}, formatted: {2}", unformattedPhoneNumber, s, applyFormatting);
            // With fast call enabled the flag is raised before dialing, so MakeCall's global check
            // sees it already set.
            if(userSettings.OptFastCall) { LogInfo("ExternalMakeCall()::Raising fastcall flag for {0}", s); fastCallPending = true; }
            // isBusy takes the suppressSearch value before MakeCall runs.
            isBusy = suppressSearch;
            successful = MakeCall(s);
            return s;
        }

        /// <summary>
        /// issue dial string to the switch
        /// </summary>
        /// <param name="phoneNumber"></param>
        /// <returns></returns>
        public bool MakeCall(string phoneNumber)
        {
            // Nothing is dialed, and the search controls are left as they are, unless
            // isCallBlocked is true.
            if(!isCallBlocked) return false;

            var result = false;
            // An empty or null number skips dialing; result stays false, but search controls are
            // still turned on below.
            if(!string.IsNullOrEmpty(phoneNumber))
            {   LogVerbose("MakeCall()::Dialing:{0}", phoneNumber);

                //simple send key, otherwise, open touch call
                if(phoneNumber.Length == 1)
                {
                    // A single character is sent as one keypad digit only if TryParseKey accepts
                    // it; otherwise result stays false.
                    int target;
                    if(TryParseKey(phoneNumber, out target))
                    {   if(userSettings.OptBlindTransfer) { isBlindTransferPending = true; }
                        result = abcaClient.SendAbcaSendKeyPadDigit(target);
                    }
                }
                else
                {
                    // The global fast-call option raises the flag for any longer number not
                    // already flagged.
                    if(!fastCallPending && userSettings.OptFastCall && userSettings.OptFastCallGlobal) { LogInfo("MakeCall()::Raising fastcall flag for {0}", phoneNumber); fastCallPending = true; }

                    // With OpenTouch ready the method only starts a GetContact presence query and
                    // reports true at once, before any reply arrives.
                    if(apiState == ApiState.Ready)
                    {
                        LogVerbose("MakeCall()::OpenTouch is initialized, querying for presence...");
                        IcsFactory.Instance.Api
                            .QueryRichPresence(new OpenTouchPresenceLookup()
                            {   Purpose = PresenceLookupPurpose.GetContact
                            ,   Number = phoneNumber
                            });
                        result = true;
                    }
                    else
                    {
                        if(ccEnabled)
                        {
                            LogVerbose("MakeCall()::CC enabled, checking states");
                            if(HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_TRANS_HOLD))
                            {
                                // The contact-center transfer is tried only when CC is on, the
                                // transfer-hold key exists and the number is longer than
                                // NumberLength; with NumberLength 4, "00441234" qualifies.
                                if(machineSettings.NumberLength > 0 && phoneNumber.Length > machineSettings.NumberLength)
                                {   result = TransferThroughContactCenter(phoneNumber);
                                }
                            }
                        }

                        // Numbers not handled by the contact center, or where that transfer
                        // returned false, are sent as keypad digits.
                        if(!result)
                        {   if(userSettings.OptBlindTransfer) { isBlindTransferPending = true; }
                            result = abcaClient.SendAbcaSendKeyPadDigits(phoneNumber);
                        }
                    }
                }
            }

            // The current number or search text is cleared only on success, while search controls
            // are turned back on in every case that reaches here.
            if(result)
                operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
            operatorEngine.ActivateSearchControls(true);
            return result;
        }

        /// <summary>
        /// Both call identifiers are ignored; the transfer acts on whatever call the ABCA client
        /// holds.
        /// </summary>
        public bool TransferCall(string originalCallID, string toCallID)
        {
            return abcaClient.SendAbcaTransferCall();
        }

        /// <summary>
        /// Strips separators from the number, rewrites numbers that started with "+" using the
        /// country settings, and adds the trunk code to numbers longer than NumberLength.
        /// </summary>
        public string FormatPhoneNumber(string unformattedPhoneNumber)
        {
            // Null or empty input comes back unchanged.
            if(string.IsNullOrEmpty(unformattedPhoneNumber)) return unformattedPhoneNumber;

            var s = string.Empty;
            var trunkCode = machineSettings.TrunkCode;
            var areaCode = machineSettings.AreaCode;
            var countryCode = machineSettings.CountryCode;
            var internationalCode = machineSettings.InternationalCode;
            var numberLength = machineSettings.NumberLength;
            // The plus sign is recorded before stripping, because the loop removes it.
            var plusSign = unformattedPhoneNumber[0] == '+';
            for(var i = 0; i < unformattedPhoneNumber.Length; i++)
            {
                // "%20" sequences are removed before each character test; characters such as "#"
                // are kept.
                unformattedPhoneNumber = unformattedPhoneNumber.Replace("%20", string.Empty);
                //other chars are being sent eg "#"
                if(unformattedPhoneNumber[i] != ' ' && unformattedPhoneNumber[i] != '+' && unformattedPhoneNumber[i] != '-' && unformattedPhoneNumber[i] != '/' && unformattedPhoneNumber[i] != '(' && unformattedPhoneNumber[i] != ')' && unformattedPhoneNumber[i] != '"' && unformattedPhoneNumber[i] != 8221 && unformattedPhoneNumber[i] != 180 && unformattedPhoneNumber[i] != '`' && unformattedPhoneNumber[i] != '%' && unformattedPhoneNumber[i] != '\'')
                {   s += unformattedPhoneNumber[i];
                }
            }

            //is this a phone number?
            if(!string.IsNullOrEmpty(s))
            {
                // Only numbers that started with "+" and have a configured country code are
                // rewritten.
                if(plusSign)
                {
                    if(!string.IsNullOrEmpty(countryCode))
                    {
                        // A matching country code is cut off, so with country code 33, "+33 123"
                        // becomes "123" before the area-code step; other codes go through
                        // NormalizePhoneNumber.
                        if(s.StartsWith(countryCode))
                        {   s = s.Substring(countryCode.Length);
                            PrefixWithLeadingDigit(ref s, areaCode);
                        }
                        else
                        {   NormalizePhoneNumber(ref s, internationalCode);
                        }
                    }
                }
            }
            // With NumberLength 4, "12345" becomes the trunk code followed by "12345" and "1234"
            // is left alone; a NumberLength of 0 adds the trunk code to any non-empty result.
            return s.Length > numberLength ? string.Concat(trunkCode, s) : s;
        }

        #endregion
    }
}
