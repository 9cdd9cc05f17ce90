/*
 * Handles completed presence lookups and turns them into call handling. Rich-presence results are
 * moved onto the main form's thread. They are then turned into call-window data, a routing icon
 * strip, status snapshots or a number lookup, depending on the purpose stored with the request.
 * From there they can drive the call menu, dialing through MakeCall2 and a quick-function search.
 * The last successful result is kept in devicePresence, which EndCurrentCall clears. The menu
 * built for a call uses CallId 2147483647, the same id GetReservationWindow looks up, so dialing
 * and ending a call work on that window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using DevComponents.DotNetBar;
using EldaNix.Extensions;
using EldaNix.Integration.ICS.OT.Api;
using EldaNix.Integration.ICS.OT.Api.ContactProfile;
using EldaNix.Integration.ICS.OT.Api.Presence;
using EldaNix.Integration.ICS.OT.Api.Rest;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.Interfaces.Objects;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.CallWindow;
using Lormevan.OXE.Abca;
using Lormevan.OXE.Graphics.Presence;
using Lormevan.OXE.Graphics.Routing;
namespace Lormevan.OXE
{
    public partial class OXELib : IOperatorFeature, IPresenceProvider, ICallhandler, ISearchableDirectory, IEldaNixBase, IDisposable
    {
        /// <summary>
        /// Runs when a rich-presence request finishes. The request's UserState carries an
        /// ObjectPair whose First is the contact profile and whose Second is the lookup that says
        /// why presence was asked for. A successful result is then routed by lookup.Purpose.
        /// </summary>
        private void OnRichPresenceComplete(object sender, PresenceRichPresenceCompleteArg e)
        {
            try
            {
                // Completions can arrive off the UI thread, while the call window, menu and
                // soft-key code below touch form controls.
                if (mainForm != null && mainForm.InvokeRequired)
                {
                    // Re-enters this method on the UI thread with the same arguments. The return
                    // stops the original thread from handling the result a second time.
                    mainForm.Invoke(new Action<object, PresenceRichPresenceCompleteArg>(OnRichPresenceComplete), sender, e);
                    return;
                }
                // Results without an ObjectPair state are dropped without logging anything.
                if (e.UserState is ObjectPair)
                {
                    ObjectPair pair = (ObjectPair)e.UserState;
                    // A First that is not a ContactProfile throws here, and the catch at the end
                    // only logs it.
                    EldaNix.Integration.ICS.OT.Api.ContactProfile.ContactProfile contactProfile = (EldaNix.Integration.ICS.OT.Api.ContactProfile.ContactProfile)pair.First;
                    // Falls back to a fresh lookup, so the later reads of Purpose and Number do
                    // not touch a null reference when Second is missing or of another type.
                    OpenTouchPresenceLookup lookup = new OpenTouchPresenceLookup();
                    if (pair.Second is OpenTouchPresenceLookup)
                    {
                        lookup = (OpenTouchPresenceLookup)pair.Second;
                    }
                    LogInfo("OnOpenTouchRichPresence()::UserId: {0}", e.UserId);
                    LogInfo("OnOpenTouchRichPresence()::Purpose: {0}", lookup.Purpose);
                    LogInfo("OnOpenTouchRichPresence()::Returned {0}", e.Success ? "Success" : "Failure");
                    // Success alone is not enough: a result with an empty UserId goes to the
                    // failure branch, which acts only for GetContact lookups.
                    if (e.Success && string.IsNullOrEmpty(e.UserId) == false)
                    {
                        // Kept for use outside this handler; EndCurrentCall resets it to null.
                        devicePresence = e.Presence;
                        DumpPresence(e);
                        NumberLookupInfo numberLookupInfo = BuildNumberLookupInfo(e.Presence.Presence);
                        switch (lookup.Purpose)
                        {
                            case PresenceLookupPurpose.GetContact:
                                {
                                    Abca.Abca.AbcaCallHandlingMessage Call = BuildCallHandlingMessage(e, contactProfile);
                                    LogCallInfo(Call);
                                    // When the call condition is an immediate forward (external or
                                    // local), no routing icon strip is built and null is passed on
                                    // instead.
                                    Image phoneStateImage = (Call.CallCondition == Abca.Abca.T_CC_CONDIT.E_CC_EXT_FORWD_IMMED || Call.CallCondition == Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_FORWD_IMMED) ? null : BuildPresenceImage(e.Presence);
                                    UpdateCallWindow(ref Call, true, true, numberLookupInfo, phoneStateImage);
                                    ShowCallMenu(ref Call);
                                    if (hasCallNotifierPlugin)
                                    {
                                        SendCallNotification(ref Call);
                                    }
                                    if (bravotecKeyboard)
                                    {
                                        ComputeSoftKeyStates();
                                    }
                                    // Dialing and the quick-function search follow only for a
                                    // reservation event. Other GetContact results just refresh the
                                    // window, menu and notifications.
                                    if (Call.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT)
                                    {
                                        bool noActiveCallWindow = SelectActiveCallWindow() == null;
                                        // Blind transfer needs both a pending transfer and no
                                        // active call window. Fast call needs an active window.
                                        // fastCallPending is cleared whenever its branch is
                                        // reached, even if nothing is dialed.
                                        if (isBlindTransferPending & noActiveCallWindow)
                                        {
                                            LogInfo("OnOpenTouchRichPresence():Blind transfer enabled, transfering...");
                                            MakeCall2(lookup.Number);
                                        }
                                        else if (fastCallPending)
                                        {
                                            fastCallPending = false;
                                            if (!noActiveCallWindow)
                                            {
                                                LogInfo("OnOpenTouchRichPresence():Fast call enabled, proceeding with the call...");
                                                MakeCall2(lookup.Number);
                                            }
                                        }
                                        else
                                        {
                                            LogInfo("OnOpenTouchRichPresence():Blind transfer ignored, invalid call states");
                                        }
                                        // Runs for every reservation event, whichever dialing
                                        // branch was taken, with the called device as the search
                                        // text.
                                        operatorEngine.Search(WellKnownSearchType.QuickFunctionSearch, Call.CalledDevice, true);
                                    }
                                    break;
                                }
                            case PresenceLookupPurpose.PeriodicMatching:
                                LogInfo("OnOpenTouchRichPresence():Applying presence to active call...");
                                // BuildNumberLookupInfo sets DeliveredByInformation to a new
                                // ProviderInfo, so the presence is forwarded whenever that call
                                // returned.
                                if (numberLookupInfo.DeliveredByInformation != null)
                                {
                                    // The lookup's CallId ties the result to the active call that
                                    // the periodic match was made for.
                                    NumberLookup numberLookup2 = new NumberLookup(numberLookupInfo.Number, null, lookup.CallId, numberLookupInfo);
                                    OnNumberLookupComplete(numberLookup2);
                                }
                                break;
                            case PresenceLookupPurpose.Manual:
                                LogInfo("OnOpenTouchRichPresence():Applying presence to contact card...");
                                // Manual lookups skip call handling and push a one-entry status
                                // list to the engine's contact card.
                                operatorEngine.OnGetPresenceSnapshotComplete(BuildStatusData(e.PhoneNumber, e.Presence));
                                break;
                        }
                    }
                    else if (lookup.Purpose == PresenceLookupPurpose.GetContact)
                    {
                        LogInfo("OnOpenTouchRichPresence()::Failed to look up >{0}<, resuming normal call handing...", lookup.Number);
                        // On a failed contact lookup, the number is dialed only when one was
                        // recorded and the call is currently blocked. Otherwise the call is left
                        // as it is.
                        if (string.IsNullOrEmpty(lookup.Number) == false && isCallBlocked)
                        {
                            MakeCall2(lookup.Number);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure in the handler is logged and not rethrown, so the event source never
                // sees the exception.
                LogException(ex);
            }
        }

        /// <summary>
        /// Converts one device presence into a single-entry status list keyed by phoneNumber. It
        /// uses two independent mappings: media state to TelStatus and IM state to DataStatus. For
        /// example, ACTIVE with Away gives OnTelephone/Away, and IDLE with an unmapped IM state
        /// gives None/Unknown.
        /// </summary>
        private List<StatusData> BuildStatusData(string phoneNumber, DevicePresence presence)
        {
            MediaState phoneState = presence.PhoneState;
            TelStatus value;
            switch (phoneState)
            {
                case MediaState.RINGING_INCOMING:
                case MediaState.ACTIVE:
                case MediaState.IN_MODIFY:
                case MediaState.HELD:
                    value = TelStatus.OnTelephone;
                    break;
                case MediaState.IDLE:
                case MediaState.RELEASING:
                    value = TelStatus.None;
                    break;
                // A media state of SUBSCRIBED is reported as off the network.
                case MediaState.SUBSCRIBED:
                    value = TelStatus.OfflineOfNetwork;
                    break;
                case MediaState.IN_PRIVATE:
                    value = TelStatus.Busy;
                    break;
                default:
                    value = TelStatus.Unknown;
                    break;
            }
            EldaNix.Integration.ICS.OT.IcsPresence.PresenceState imPresence = presence.Presence.ImPresence.imPresence;
            DataStatus value2;
            switch (imPresence)
            {
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.Busy:
                    value2 = DataStatus.Busy;
                    break;
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.DoNoDisturb:
                    value2 = DataStatus.DoNotDisturb;
                    break;
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.Meeting:
                // Being on the phone in the IM status counts as a meeting for the data status,
                // separate from the telephone status above.
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.OnThePhone:
                    value2 = DataStatus.Meeting;
                    break;
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.Available:
                    value2 = DataStatus.Available;
                    break;
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.Away:
                    value2 = DataStatus.Away;
                    break;
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.BeRightBack:
                    value2 = DataStatus.BeRightBack;
                    break;
                default:
                    value2 = DataStatus.Unknown;
                    break;
            }
            // The presence note becomes the Where text of the phone entry.
            return new List<StatusData>
    {
        new StatusData
        {
            Identifier = phoneNumber,
            Status = new StatusInfo
            {
                TelStatus = value,
                DataStatus = value2,
                DeviceType = StatusType.Phone,
                Where = presence.Presence.Note
            }
        }
    };
        }

        /// <summary>
        /// Draws one 18-pixel icon per distinct destination type among the first presentation
        /// route's Tel destinations, three per row with a 3-pixel border. It returns null when
        /// there is no presence, the device is out of service, there is no routing state or route,
        /// or no Tel destination.
        /// </summary>
        private Image BuildPresenceImage(DevicePresence devicePresence)
        {
            const int numPixelsPerImageSide = 18;
            const int border = 3;

            if (devicePresence == null)
                return null;
            if (devicePresence.IsOutOfService)
                return null;
            if (devicePresence.HasRoutingState == false)
                return null;
            var rs = devicePresence.RoutingStateObject;
            var presentationRoute = rs?.presentationRoutes?.FirstOrDefault();
            if (presentationRoute == null)
                return null;
            // Purposes are compared as strings against the enum member's name.
            List<Destination> tels = presentationRoute.destinations.FindAll(it => it.purpose.Contains(Destination.Purpose.Tel.ToString()));
            if (tels.Count == 0)
                return null;
            List<DestinationType> types = new List<DestinationType>(tels.Count);
            // The Where filter is evaluated lazily during the loop, so each added type hides later
            // duplicates. Types keep the order in which they first appear.
            foreach (var tel in tels.Where(destination => !types.Contains(destination.type)))
            {
                types.Add(tel.type);
            }
            int maxWidth, maxHeight;
            maxWidth = 3;
            maxHeight = numPixelsPerImageSide;
            int i;
            i = border;
            int j;
            j = types.Count;
            int h;
            // Rows are the ceiling of types/3. For example, 4 types give h = 4/3 + 1 = 2.
            if (j <= maxWidth)
                h = 1;
            else
                h = j / maxWidth + (j % maxWidth > 0 ? 1 : 0);
            int height;
            height = h;
            // With 4 types the bitmap is 3*(18+3)+3 = 66 pixels wide and 2*(18+3)+3 = 45 high. The
            // width always allows for three columns.
            var img = new Bitmap(maxWidth * (maxHeight + i) + i, height * (maxHeight + i) + i);
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(img);
            using (graphics)
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                int left, top, count;
                left = i;
                top = 1;
                count = 1;
                foreach (var destinationType in types)
                {
                    Image typeImg = GetRoutingIcon(destinationType);
                    // A type with no icon is skipped without moving the position, so later icons
                    // close the gap. The bitmap size still counts it, which can leave blank space.
                    if (typeImg == null) continue;
                    Rectangle recDest = new Rectangle(0, 0, maxHeight, maxHeight);
                    Rectangle recSrc = new Rectangle(left, top, maxHeight, maxHeight);
                    graphics.DrawImage(typeImg, recSrc, recDest, GraphicsUnit.Pixel);
                    // After every third drawn icon, drawing wraps to the next row at the left
                    // border. The first row starts at top 1, not at the border.
                    if (count % maxWidth == 0)
                    {
                        top += maxHeight + i;
                        left = i;
                        count = 1;
                    }
                    else
                    {
                        left += maxHeight + i;
                        ++count;
                    }
                }
            }
            // The Graphics object is disposed, but the bitmap goes to the caller, who owns it.
            return img;
        }
        /// <summary>
        /// Maps a routing destination type to its white routing icon. Unlisted types give null,
        /// which BuildPresenceImage skips.
        /// </summary>
        private static Image GetRoutingIcon(DestinationType type)
        {
            switch (type)
            {
                case DestinationType.HOME:
                    return Routing.WhiteRoutingHomeIcon;
                case DestinationType.MOBILE:
                    return Routing.WhiteRoutingMobileIcon;
                case DestinationType.OFFICE:
                    return Routing.WhiteRoutingOfficeIcon;
                case DestinationType.OTHER:
                    return Routing.WhiteRoutingOtherIcon;
                case DestinationType.PC:
                    return Routing.WhiteRoutingPcIcon;
                case DestinationType.TABLET:
                    return Routing.WhiteRoutingTabletIcon;
                case DestinationType.USER:
                    return Routing.WhiteRoutingUserIcon;
                case DestinationType.VOICEMAIL:
                    return Routing.WhiteRoutingVoicemailIcon;
            }
            return null;
        }

        /// <summary>
        /// Shows the call menu through HandleMenuDisplay with Cancel and Release. For a reservation
        /// event, Call is put first, so the order becomes Call, Cancel, Release.
        /// </summary>
        private void ShowCallMenu(ref Abca.Abca.AbcaCallHandlingMessage message)
        {
            List<Abca.Abca.T_SBC_FI_FUNCTION> list = new List<Abca.Abca.T_SBC_FI_FUNCTION>();
            list.Add(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL);
            list.Add(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_RELEASE);
            if (message.MessageId == Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT)
            {
                list.Insert(0, Abca.Abca.T_SBC_FI_FUNCTION.E_FI_CALL);
            }
            // This CallId matches the id GetReservationWindow searches for, so the menu belongs to
            // the same window that TryMakeReservedCall and EndCurrentCall use.
            Abca.Abca.TMENU_DISPLAY menu_DISPLAY = new Abca.Abca.TMENU_DISPLAY
            {
                CallId = 2147483647,
                DeviceId = string.Empty,
                FunctionIds = list,
                MenuId = Abca.Abca.T_MI_MENU_ID.E_MI_NOT_DEFINED,
                MenuText = string.Empty,
                MenuTextId = Abca.Abca.T_SBC_MT_TEXT_ID.E_MT_NOT_DEFINED
            };
            HandleMenuDisplay(ref menu_DISPLAY, true);
        }

        /// <summary>
        /// Resets keyCounts to a fresh copy of the keyInfoOffsets entries, then remaps the soft
        /// keys from that state. EndCurrentCall calls this after removing the call window.
        /// </summary>
        private void RestoreKeyCounts()
        {
            keyCounts.Clear();
            foreach (KeyValuePair<SKeyInfo, int> item in keyInfoOffsets)
            {
                keyCounts.Add(item.Key, item.Value);
            }
            MapSoftKeys();
        }

        /// <summary>
        /// Forwards each telephonic status from the completed request to the operator engine, on
        /// the UI thread. Any exception, including a null Presences array, is swallowed.
        /// </summary>
        private void OnTelephonicPresenceComplete(object sender, TelephonicPresenceCompleteArg e)
        {
            try
            {
                if (mainForm != null && mainForm.InvokeRequired)
                {
                    mainForm.Invoke(new Action<object, TelephonicPresenceCompleteArg>(OnTelephonicPresenceComplete), sender, e);
                    return;
                }
                EldaNix.Presence.Base.Model.StatusData[] presences = e.Presences;
                foreach (EldaNix.Presence.Base.Model.StatusData presence in presences)
                {
                    operatorEngine.PostPresenceData(presence);
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Builds the resource key from the IM state's enum name. For example, Away looks up
        /// "PresenceState.Away".
        /// </summary>
        private string GetPresenceStateText(PresenceInfo presence)
        {
            return GetLocalizedPresenceText(presence.ImPresence.imPresence.ToString());
        }

        private string GetLocalizedPresenceText(string state)
        {
            try
            {
                // An empty state gives an empty string, and a failing resource lookup is turned
                // into an empty string instead of propagating.
                return string.IsNullOrEmpty(state) ? string.Empty : resources.GetString($"PresenceState.{state}");
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the lookup info shown for a presence result: the localized state as Name, the
        /// note as Optional1, and a state icon as the provider logo.
        /// </summary>
        private NumberLookupInfo BuildNumberLookupInfo(PresenceInfo presence)
        {
            NumberLookupInfo numberLookupInfo = new NumberLookupInfo
            {
                Name = GetPresenceStateText(presence),
                DeliveredByInformation = new ProviderInfo()
            };
            NumberLookupInfo result = numberLookupInfo;
            // The literal "[EMPTY]" note is treated as having no note.
            result.Optional1 = ((presence.Note == "[EMPTY]") ? string.Empty : presence.Note);
            // States not listed here, such as Available, leave the provider logo unset.
            switch (presence.ImPresence.imPresence)
            {
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.DoNoDisturb:
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.Busy:
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.BeRightBack:
                    result.DeliveredByInformation.Logo = Graphics.Presence.Presence.IcsOnlineBusyIcon;
                    break;
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.Meeting:
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.OnThePhone:
                    result.DeliveredByInformation.Logo = Graphics.Presence.Presence.IcsOnlineOnThePhoneIcon;
                    break;
                case EldaNix.Integration.ICS.OT.IcsPresence.PresenceState.Away:
                    result.DeliveredByInformation.Logo = Graphics.Presence.Presence.IcsOnlineAwayIcon;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Dials a number on the UI thread. With contact-center handling enabled and a trans-hold
        /// key present, a number longer than machineSettings.NumberLength is first offered to
        /// TransferThroughContactCenter.
        /// </summary>
        private void MakeCall2(string number)
        {
            if (mainForm.InvokeRequired)
            {
                mainForm.Invoke(new Action<string>(MakeCall2), number);
                return;
            }
            if (ccEnabled)
            {
                LogVerbose("MakeCall()::CC enabled, checking states");
                if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_TRANS_HOLD))
                {
                    // For example, with NumberLength 4, "12345" qualifies and "1234" does not. A
                    // transfer that returns false falls through to sending the digits as keypad
                    // input.
                    if (machineSettings.NumberLength > 0 && number.Length > machineSettings.NumberLength && TransferThroughContactCenter(number))
                    {
                        return;
                    }
                }
            }
            abcaClient.SendAbcaSendKeyPadDigits(number);
        }

        /// <summary>
        /// Dials the called device of the reservation window, if there is one. It returns true only
        /// when the digits were sent, and then clears the engine's current number or search text.
        /// </summary>
        private bool TryMakeReservedCall()
        {
            CallWindowEx<Abca.Abca.AbcaCallHandlingMessage> callWindowEx = GetReservationWindow();
            if (callWindowEx != null)
            {
                LogVerbose("Found OpenTouch reservation call, invoking OXE MakeCall()");
                // An empty called device skips the send, so the method reports false without
                // contacting the client.
                bool sent = !string.IsNullOrEmpty(callWindowEx.CallObject.CalledDevice) && abcaClient.SendAbcaSendKeyPadDigits(callWindowEx.CallObject.CalledDevice);
                if (sent)
                {
                    operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                }
                return sent;
            }
            return false;
        }

        /// <summary>
        /// Finds the call window registered under id 2147483647, the id given to the menu in
        /// ShowCallMenu.
        /// </summary>
        private CallWindowEx<Abca.Abca.AbcaCallHandlingMessage> GetReservationWindow()
        {
            return FindCallWindowById(2147483647);
        }

        /// <summary>
        /// Tears down the reservation window and resets the keys and search state, returning true
        /// if a call was ended. devicePresence is cleared even when no window exists and false is
        /// returned.
        /// </summary>
        private bool EndCurrentCall()
        {
            devicePresence = null;
            CallWindowEx<Abca.Abca.AbcaCallHandlingMessage> callWindowEx = GetReservationWindow();
            if (callWindowEx != null)
            {
                Abca.Abca.AbcaCallHandlingMessage abcaCallHandlingMessage = null;
                if (callWindowEx != null)
                {
                    abcaCallHandlingMessage = callWindowEx.CallObject;
                }
                if (abcaCallHandlingMessage != null)
                {
                    // The message is marked as cleared before removal and notification, so
                    // RemoveCallWindow and the notifier see a cleared call.
                    abcaCallHandlingMessage.MessageId = Abca.Abca.TABCA_MESSAGES.M_CALL_CLEARED_EVT;
                    RemoveCallWindow(ref abcaCallHandlingMessage);
                    RestoreKeyCounts();
                    if (bravotecKeyboard)
                    {
                        ComputeSoftKeyStates();
                    }
                    operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                    // Depending on the user option, the search results are cleared or the search
                    // controls are just re-enabled.
                    if (userSettings.OptDownFlash)
                    {
                        operatorEngine.ClearSearchResults();
                    }
                    else
                    {
                        operatorEngine.ActivateSearchControls(true);
                    }
                    if (hasCallNotifierPlugin)
                    {
                        SendCallNotification(ref abcaCallHandlingMessage);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes one multi-line log entry describing the presence result. Either the routing
        /// forward destination or the older forward fields are listed, depending on
        /// HasRoutingState.
        /// </summary>
        private void DumpPresence(PresenceRichPresenceCompleteArg p1)
        {
            StringBuilder stringBuilder = new StringBuilder(Environment.NewLine + "---- DumpOpenTouchPresence ----" + Environment.NewLine);
            try
            {
                if (p1.Presence != null)
                {
                    stringBuilder.AppendFormat("PhoneNumber:{0}", string.IsNullOrEmpty(p1.PhoneNumber) ? string.Empty : p1.PhoneNumber).AppendLine();
                    stringBuilder.AppendFormat("IsForwarded:{0}", p1.Presence.IsForwarded).AppendLine();
                    // An IM state whose underlying value is 0 is left out of the dump.
                    if (p1.Presence.Presence.ImPresence.imPresence != 0)
                    {
                        stringBuilder.AppendFormat("ImPresence:{0}", p1.Presence.Presence.ImPresence.imPresence).AppendLine();
                    }
                    if (string.IsNullOrEmpty(p1.Presence.Presence.Note) == false)
                    {
                        stringBuilder.AppendFormat("Note:{0}", p1.Presence.Presence.Note).AppendLine();
                    }
                    if (p1.Presence.HasPhoneState)
                    {
                        stringBuilder.AppendFormat("PhoneState:{0}", p1.Presence.PhoneState).AppendLine();
                    }
                    if (p1.Presence.HasRoutingState)
                    {
                        stringBuilder.AppendFormat("FwdDestinationType:{0}", p1.Presence.RoutingForwardDestinationType).AppendLine();
                        stringBuilder.AppendFormat("FwdDestinationNr:{0}", p1.Presence.RoutingForwardDestinationNumber).AppendLine();
                    }
                    else
                    {
                        stringBuilder.AppendFormat("FwdType:{0}", p1.Presence.ForwardType).AppendLine();
                        stringBuilder.AppendFormat("FwdTargetType:{0}", p1.Presence.ForwardTargetType).AppendLine();
                        stringBuilder.AppendFormat("TargetNr:{0}", p1.Presence.TargetNumber).AppendLine();
                        stringBuilder.AppendFormat("TelephonicAvailability:{0}", p1.Presence.TelephonicAvailability).AppendLine();
                    }
                }
                stringBuilder.AppendLine("------------");
            }
            catch (Exception ex)
            {
                // If reading the presence fails, the exception text is appended to what was
                // collected so far, and the entry is still logged.
                stringBuilder.Append(ex);
            }
            LogInfo(stringBuilder.ToString());
        }

    }

}
