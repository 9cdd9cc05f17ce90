/*
 * Turns exchange device-status events and monitor acknowledgements into presence records, and
 * keeps the sets of devices registered for monitoring. PostDeviceStatus and PostMonitorAck hand
 * each message to ParseDeviceStatus or ParseMonitorAck. These pick the first populated source
 * field in a fixed order, map its status through MapTelStatus, and post any non-null result to
 * operatorEngine. RegisterMonitor and IsMonitored share three lists: terminal-style devices are
 * matched by identifier string, while lines and groups are matched by network, node and line id.
 * Single-character keypad helpers, a license-violation display and waiting-call logging complete
 * the class part.
 */
namespace Lormevan.OXE
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using EldaNix.Operator.Interfaces;
    using EldaNix.Operator.Interfaces.Features;
    using EldaNix.Presence.Base.Enums;
    using EldaNix.Presence.Base.Model;
    using EldaNix.Windows.Forms.CallWindow;
    using static Lormevan.OXE.Abca.Abca;

    public partial class OXELib : EldaNix.Operator.Interfaces.ThirdParty.IPresenceProvider, EldaNix.Operator.Interfaces.IEldaNixBase, EldaNix.Operator.UnifiedDirectory.ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        /// <summary>
        /// Identifiers of Terminal, PCX, PVX and SpearFish devices added by RegisterMonitor;
        /// IsMonitored looks them up by exact string match, and RegisterMonitor keeps each entry
        /// unique.
        /// </summary>
        private readonly List<string> BlfIdentifiers = new List<string>();

        /// <summary>
        /// Group addresses registered by RegisterMonitor. Entries are compared field by field
        /// through ContainsAddress rather than by list equality, and RegisterMonitor adds no
        /// duplicates.
        /// </summary>
        private readonly List<DeviceAddress> GroupDevices = new List<DeviceAddress>();

        /// <summary>
        /// Line addresses registered by RegisterMonitor, kept free of duplicates and searched by
        /// ContainsAddress in the same field-by-field way as GroupDevices.
        /// </summary>
        private readonly List<DeviceAddress> LineDevices = new List<DeviceAddress>();

        /// <summary>
        /// This maps exchange device states onto presence states, in the states the presence panel
        /// acts on: free is Idle, do-not-disturb is DND, and every busy variant (internal, external,
        /// reserved) folds into Busy. A partly free trunk group maps to Available, while a partly
        /// free line or hunt group maps to Busy. Any state not listed becomes Unknown.
        /// </summary>
        private TelStatus MapTelStatus(T_DS_STATUS source)
        {
            // Beyond the grouping in the summary: both out-of-service variants and unplugged map
            // to OutOfService, SW_OOS maps to AgentLogout, and UNOBT maps to RERouting. Ringing
            // while in DND still reports Ringing, but a conversation in DND reports Busy. An
            // incoming trunk call reports Ringing, while a trunk ringing the operator reports
            // Busy.
            switch (source)
            {
                case T_DS_STATUS.E_DS_SS_BUSY_CONV:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SS_BUSY_DND:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SS_BUSY_EXT:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SS_BUSY_INT:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SS_BUSY_NO_CONV:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SS_BUSY_OPERATOR:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SS_BUSY_TOT_EXT:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SS_BUSY_TOT_INT:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SS_CONN_OPER:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SS_CONV_DND:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SS_DND:
                    return TelStatus.DND;
                case T_DS_STATUS.E_DS_SS_EXT_RING:
                    return TelStatus.Ringing;
                case T_DS_STATUS.E_DS_SS_HW_OOS:
                    return TelStatus.OutOfService;
                case T_DS_STATUS.E_DS_SS_IDLE:
                    return TelStatus.Idle;
                case T_DS_STATUS.E_DS_SS_RING_DND:
                    return TelStatus.Ringing;
                case T_DS_STATUS.E_DS_SS_SW_OOS:
                    return TelStatus.AgentLogout;
                case T_DS_STATUS.E_DS_SS_UNOBT:
                    return TelStatus.RERouting;
                case T_DS_STATUS.E_DS_SS_UNPLUGGED:
                    return TelStatus.OutOfService;
                case T_DS_STATUS.E_DS_ML_FREE:
                    return TelStatus.Idle;
                case T_DS_STATUS.E_DS_ML_PART_FREE:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_ML_TOT_BUSY:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SG_FREE:
                    return TelStatus.Idle;
                case T_DS_STATUS.E_DS_SG_PART_FREE:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_SG_TOT_BUSY:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_TG_FREE:
                    return TelStatus.Idle;
                case T_DS_STATUS.E_DS_TG_PART_FREE:
                    return TelStatus.Available;
                case T_DS_STATUS.E_DS_TG_TOT_BUSY:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_TL_RING_OPERATOR:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_TL_TRUNK_BUSY:
                    return TelStatus.Busy;
                case T_DS_STATUS.E_DS_TL_TRUNK_CALL:
                    return TelStatus.Ringing;
                case T_DS_STATUS.E_DS_TL_TRUNK_FREE:
                    return TelStatus.Idle;
                case T_DS_STATUS.E_DS_TL_TRUNK_HOLD:
                    return TelStatus.Busy;
                default:
                    return TelStatus.Unknown;
            }
        }

        /// <summary>
        /// Builds a record whose identifier joins network, node and line id with underscores, so
        /// Network 1, Node 2, LineId 15 gives "1_2_15". The device type is the one passed in, and
        /// TelStatus is left for the caller to set.
        /// </summary>
        private StatusData CreateLineStatus(DeviceAddress model, StatusType line)
        {
            // Status = { ... } is a nested object initializer: it sets DeviceType on the Status
            // object the constructor already created rather than assigning a new one.
            return new StatusData
            {
                Identifier = string.Format("{0}_{1}_{2}", model.Network, model.Node, model.LineId),
                Status =
                {
                    DeviceType = line
                }
            };
        }

        /// <summary>
        /// Returns null whenever no identifier could be set, so callers can drop messages that name
        /// no device.
        /// </summary>
        private StatusData ParseDeviceStatus(TABCA_DEVICE_STATUS source)
        {
            // Starts from the zero TelStatus value. When no branch below matches, this record is
            // returned only if it has an identifier, and it never does in that case.
            StatusData sd = new StatusData
            {
                Status =
                {
                    TelStatus = 0
                }
            };
            // Only one source is read, in this order: the new line-device form, then the older
            // line form, then the plain device string. Later sources are ignored once an earlier
            // one is present.
            if (source.NewLineDevice != null)
            {
                DeviceAddress model = new DeviceAddress
                {
                    Network = source.NewLineDevice.Network,
                    Node = source.NewLineDevice.Node,
                    LineId = source.NewLineDevice.Value
                };

                // A type other than Group or Line leaves sd as the initial record, which has no
                // identifier, so the method returns null even though TelStatus is mapped.
                switch (source.NewLineDevice.Type)
                {
                    case TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType.Group:
                        sd = CreateLineStatus(model, StatusType.Group);
                        break;
                    case TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType.Line:
                        sd = CreateLineStatus(model, StatusType.Line);
                        break;
                }

                sd.Status.TelStatus = MapTelStatus(source.DeviceStatus);
            }
            else if (source.LineDevice != null)
            {
                // A GroupId below 255 wins over the LineId. For example, GroupId 3 with LineId 7
                // gives identifier "3" as a Group. If both are 255 or more, nothing is set and the
                // method returns null.
                if (source.LineDevice.GroupId < 255)
                {
                    sd.Identifier = source.LineDevice.GroupId.ToString();
                    sd.Status.DeviceType = StatusType.Group;
                }
                else if (source.LineDevice.LineId < 255)
                {
                    sd.Identifier = source.LineDevice.LineId.ToString();
                    sd.Status.DeviceType = StatusType.Line;
                }

                sd.Status.TelStatus = MapTelStatus(source.DeviceStatus);
            }
            else if (!string.IsNullOrEmpty(source.Device))
            {
                // A plain device string is reported as a Terminal, using the string unchanged as
                // its identifier.
                sd.Identifier = source.Device;
                sd.Status.TelStatus = MapTelStatus(source.DeviceStatus);
                sd.Status.DeviceType = StatusType.Terminal;
            }
            // An empty identifier counts the same as a missing one.
            return string.IsNullOrEmpty(sd.Identifier) ? null : sd;
        }

        /// <summary>
        /// Unlike ParseDeviceStatus, this method decides success by device type. It returns null
        /// when no branch set a non-zero DeviceType.
        /// </summary>
        private StatusData ParseMonitorAck(TABCA_DEV_MONITOR_ACK_INFO source)
        {
            StatusData sd = new StatusData();

            // Sources are tried in order: device info, new device info, line info, then new
            // line-number info. Device entries with an empty DeviceId fall through to the next
            // source.
            if (source.DeviceInfo != null && !string.IsNullOrEmpty(source.DeviceInfo.DeviceId))
            {
                sd.Identifier = source.DeviceInfo.DeviceId;
                sd.Status.TelStatus = MapTelStatus(source.DeviceInfo.DeviceStatus);
                sd.Status.DeviceType = StatusType.Terminal;
            }
            else if (source.NewDeviceInfo != null && !string.IsNullOrEmpty(source.NewDeviceInfo.DeviceId))
            { 
                sd.Identifier = source.NewDeviceInfo.DeviceId;
                sd.Status.TelStatus = MapTelStatus(source.NewDeviceInfo.DeviceStatus);
                sd.Status.DeviceType = StatusType.Terminal;
            }
            else if(source.LineInfo != null )
            {
                // Here a GroupId above zero selects the group. For example, GroupId 0 with LineId
                // 12 yields identifier "12" as a Line. These identifiers are plain numbers, not
                // the underscore form built by CreateLineStatus.
                if(source.LineInfo.GroupId > 0)
                {
                    sd.Identifier = source.LineInfo.GroupId.ToString();
                    sd.Status.DeviceType = StatusType.Group;
                }
                else
                {
                    sd.Identifier = source.LineInfo.LineId.ToString();
                    sd.Status.DeviceType = StatusType.Line;
                }
                sd.Status.TelStatus = MapTelStatus(source.LineInfo.DeviceStatus);
            }
            else if(source.NewLineNumInfo != null )
            {
                // The same network, node and line id form used for new line devices, so
                // acknowledgements and status events produce matching identifiers for the same
                // line.
                var model = new DeviceAddress
                {
                    Network = source.NewLineNumInfo.Network,
                    Node = source.NewLineNumInfo.Node,
                    LineId = source.NewLineNumInfo.LineId
                };

                // A type that is neither Group nor Line leaves sd as the fresh record. Its
                // DeviceType is still zero, so the method returns null.
                if (source.NewLineNumInfo.Type == TABCA_NEW_LINE_NUM_INFO.LineType.Group)
                {
                    sd = CreateLineStatus(model, StatusType.Group);
                }
                else if (source.NewLineNumInfo.Type == TABCA_NEW_LINE_NUM_INFO.LineType.Line)
                {
                    sd = CreateLineStatus(model, StatusType.Line);
                }

                sd.Status.TelStatus = MapTelStatus(source.NewLineNumInfo.DeviceStatus);
            }

            return sd.Status.DeviceType == 0 ? null : sd;
        }

        /// <summary>
        /// Parses an acknowledgement and posts it if it names a device. Any exception from parsing
        /// or posting is logged and swallowed, so it never reaches the caller.
        /// </summary>
        private void PostMonitorAck(TABCA_DEV_MONITOR_ACK_INFO ack)
        {
            try
            {
                var sd = ParseMonitorAck(ack);
                if (sd != null)
                {
                    operatorEngine.PostPresenceData(sd);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Same pattern as PostMonitorAck for status events: a null parse result is skipped, and
        /// exceptions are logged instead of thrown.
        /// </summary>
        private void PostDeviceStatus(TABCA_DEVICE_STATUS status)
        {
            try
            {
                var sd = ParseDeviceStatus(status);
                if (sd != null)
                {
                    operatorEngine.PostPresenceData(sd);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Terminal-style types are looked up by identifier in BlfIdentifiers, and lines and groups
        /// by address in their own list. Any other device type is never monitored.
        /// </summary>
        private bool IsMonitored(StatusData device)
        {
            string logMsg = "IsActiveMonitor:{0}";
            LogVerbose(logMsg, device.ToString());
            switch (device.Status.DeviceType)
            {
                case StatusType.Terminal:
                case StatusType.PCX:
                case StatusType.PVX:
                case StatusType.SpearFish:
                    return BlfIdentifiers.Contains(device.Identifier);
                case StatusType.Group:
                case StatusType.Line:
                    // If the record's identifier cannot be turned into an address, the device
                    // counts as not monitored.
                    var model = ParseDeviceAddress(device);
                    if (model == null)
                        return false;
                    // Line records search LineDevices, and Group records search GroupDevices.
                    return device.Status.DeviceType == StatusType.Line ? ContainsAddress(LineDevices, model) : device.Status.DeviceType == StatusType.Group && ContainsAddress(GroupDevices, model);
            }

            return false;
        }

        /// <summary>
        /// Linear scan that matches on network, node and line id together. Any other fields of
        /// DeviceAddress play no part in the match.
        /// </summary>
        private bool ContainsAddress(List<DeviceAddress> list, DeviceAddress item)
        {
            int i = 0;
            while (i < list.Count)
            {
                if (list[i].Network == item.Network)
                {
                    if (list[i].Node == item.Node)
                    {
                        if (list[i].LineId == item.LineId)
                        {
                            return true;
                        }
                    }
                }

                i++;
            }
            return false;
        }

        /// <summary>
        /// Finds the first entry whose network, node and line id match and removes that entry
        /// through List.Remove. Returns false when nothing matches.
        /// </summary>
        private bool RemoveAddress(List<DeviceAddress> list, DeviceAddress item)
        {
            int i = 0;
            while (i < list.Count)
            {
                if (list[i].Network == item.Network)
                {
                    if (list[i].Node == item.Node)
                    {
                        if (list[i].LineId == item.LineId)
                        {
                            return list.Remove(list[i]);
                        }
                    }
                }

                i++;
            }
            return false;
        }

        /// <summary>
        /// Type checks here mirror IsMonitored, so anything registered is later found there.
        /// Unrecognised device types are ignored.
        /// </summary>
        private void RegisterMonitor(StatusData device)
        {
            // Adding an identifier that is already present is a no-op.
            if (device.Status.DeviceType == StatusType.Terminal || IsPanelTerminal(device))
            {
                if (!BlfIdentifiers.Contains(device.Identifier))
                {
                    BlfIdentifiers.Add(device.Identifier);
                }
            }
            else if (device.Status.DeviceType == StatusType.Group || device.Status.DeviceType == StatusType.Line)
            {
                // A record whose identifier yields no address is silently not registered.
                var model = ParseDeviceAddress(device);
                if (model == null)
                    return;
                if (device.Status.DeviceType == StatusType.Line)
                {
                    if (!ContainsAddress(LineDevices, model))
                    {
                        LineDevices.Add(model);
                    }

                }
                else if (device.Status.DeviceType == StatusType.Group)
                {
                    if (!ContainsAddress(GroupDevices, model))
                    {
                        GroupDevices.Add(model);
                    }
                }
            }
        }

        /// <summary>
        /// The presence panel asks for the exchange's terminals as PCX, PVX or SpearFish devices;
        /// they are monitored by their number, like terminals.
        /// </summary>
        private static bool IsPanelTerminal(StatusData device)
        {
            return device.Status.DeviceType == StatusType.PCX || device.Status.DeviceType == StatusType.PVX || device.Status.DeviceType == StatusType.SpearFish;
        }

        /// <summary>
        /// Both call windows are cleared on every call. The license text is shown only when
        /// enableLicenseMessage is true.
        /// </summary>
        private void ShowLicenseViolation(bool enableLicenseMessage)
        {
            CallWindowEx<AbcaCallHandlingMessage> containerLeft = callWindowContainer.CallWindowLeft;
            CallWindowEx<AbcaCallHandlingMessage> containerRight = callWindowContainer.CallWindowRight;

            containerLeft.ClearAll();
            containerRight.ClearAll();
            if (!enableLicenseMessage)
            {
                return;
            }
            // The text comes from the "Licence.LicenseViolationMessage" resource.
            string messageText = resources2.GetString("Licence.LicenseViolationMessage");

            // The same message struct is shown twice with two fixed call ids; only CallId changes
            // between the calls.
            var msg = new TTEXT_OUTPUT
            {
                CallId = 65533,
                Text = messageText
            };

            ShowInformationMessage(ref msg);
            msg.CallId = 65534;
            ShowInformationMessage(ref msg);
        }

        /// <summary>
        /// Accepts digits plus *, #, A, B, C and D.
        /// </summary>
        private bool TryParseKey(string value, out int result)
        {
            return TryParseKeyCode(value, true, out result);
        }

        /// <summary>
        /// Accepts exactly one character and maps digits to 0–9, * to 10, # to 11, and A–D to
        /// 12–15.
        /// </summary>
        private bool TryParseKeyCode(string value, bool incAbcd, out int result)
        {
            result = 0;
            if (string.IsNullOrEmpty(value))
                return false;
            if (value.Length != 1)
                return false;

            // Uppercasing lets "b" match as B and give 13.
            switch (value.ToUpper())
            {
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                    result = int.Parse(value);
                    return true;
                case "*":
                    // For the non-digit keys, result is filled in even when incAbcd is false. The
                    // false return is what tells the caller to reject it.
                    result = 10;
                    return incAbcd;
                case "#":
                    result = 11;
                    return incAbcd;
                case "A":
                    result = 12;
                    return incAbcd;
                case "B":
                    result = 13;
                    return incAbcd;
                case "C":
                    result = 14;
                    return incAbcd;
                case "D":
                    result = 15;
                    return incAbcd;
            }
            return false;

        }

        private bool IsValidKeySequence(string value)
        {
            return AreValidKeyChars(value, true);
        }

        /// <summary>
        /// Every character must pass TryParseKeyCode. For example, "12#" passes with incAbcds true
        /// but fails with false, and an empty or null string always fails.
        /// </summary>
        private bool AreValidKeyChars(string value, bool incAbcds)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            for (int i = 0; i < value.Length; i++)
            {
                int keyPad;
                if (!TryParseKeyCode(value[i].ToString(), incAbcds, out keyPad))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps only keypad characters and silently drops everything else, so " 01-23 45 " becomes
        /// "012345". Returns false if nothing survives.
        /// </summary>
        private bool TryNormalizeKey(string value, out string result)
        {
            result = string.Empty;
            // value must not be null, because Trim is called here before the try block.
            if (string.IsNullOrEmpty(value.Trim()))
                return false;

            try
            {
                value = value.ToUpper().Trim();
                for (int i = 0; i < value.Length; i++)
                {
                    // There is no default case, so characters outside both lists, such as inner
                    // spaces or E, are dropped just like the listed separators.
                    switch (value[i])
                    {
                        case '#':
                        case '*':
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                        case 'A':
                        case 'B':
                        case 'C':
                        case 'D':
                            result += value[i].ToString();
                            break;
                        case '$':
                        case '%':
                        case '&':
                        case '\'':
                        case '(':
                        case ')':
                        case '+':
                        case ',':
                        case '-':
                        case '.':
                        case '/':
                            break;
                    }
                }
                return !string.IsNullOrEmpty(result);
            }
            catch
            {
                result = String.Empty;
                return false;
            }
        }

        /// <summary>
        /// Returns true if any entry in keyCounts satisfies the matcher built for the reported
        /// function. An empty keyCounts gives false.
        /// </summary>
        private bool HasFunctionKey(T_SBC_FI_FUNCTION reportedFunction)
        {
            var sbcFinctionFilter = new KeyFunctionMatcher { keyFunction = reportedFunction };
            return keyCounts.Any(sbcFinctionFilter.MatchesKeyFunction);
        }

        /// <summary>
        /// Builds one framed text block and writes it with a single LogInfo call, so the lines of
        /// one message stay together in the log.
        /// </summary>
        private void LogWaitingCall(AbcaWaitingCallMessage message)
        {
            System.Text.StringBuilder msg = new System.Text.StringBuilder(Environment.NewLine + "------------ Begin Call Waiting Message -------------" + Environment.NewLine);
            // List action and number are written only when the action is defined. CallId and
            // MessageNumber are written only when positive, and text only when non-empty.
            if (message.ListAction != T_LIST_ACTION.E_A_LIST_NOT_DEFINED)
            {
                msg.AppendFormat("ListAction:{0}{1}", message.ListAction, Environment.NewLine);
                msg.AppendFormat("ListNumber:{0}{1}", message.ListNumber, Environment.NewLine);
            }
            if (message.CallId > 0)
            {
                msg.AppendFormat("CallId:{0}{1}", message.CallId, Environment.NewLine);
            }
            if (message.MessageNumber > 0)
            {
                msg.AppendFormat("MessageNumber:{0}{1}", message.MessageNumber, Environment.NewLine);
            }
            if (!string.IsNullOrEmpty(message.TextMessage))
            {
                msg.AppendFormat("TextMessage:{0}{1}", message.TextMessage, Environment.NewLine);
            }

            // Each waiting call, then each wait-list entry, gets its own framed sub-block in the
            // order the message holds them.
            foreach (var call in message.CallList)
            {
                AppendWaitingCall(call, ref msg);
            }

            foreach (var wl in message.WaitList)
            {
                AppendWaitList(wl, ref msg);
            }

            msg.AppendLine("-------------------------------------------------");

            LogInfo(msg.ToString());
        }

        /// <summary>
        /// Writes every counter of one waiting call without filtering, so zero values appear too.
        /// </summary>
        private void AppendWaitingCall(Lormevan.OXE.Abca.Abca.AbcaWaitingCallMessage.TWAIT_CALL call, ref StringBuilder msg)
        {
            msg.AppendLine("------ Call Waiting Call -------");
            msg.AppendFormat("IsPriorityCall:{0}{1}", call.IsPriorityCall, Environment.NewLine);
            msg.AppendFormat("ThresHoldReached:{0}{1}", call.ThresHoldReached, Environment.NewLine);
            msg.AppendFormat("TotalCallsInExtendendTrunkQueue:{0}{1}", call.TotalCallsInExtendendTrunkQueue, Environment.NewLine);
            msg.AppendFormat("TotalCallsInExtensionQueue:{0}{1}", call.TotalCallsInExtensionQueue, Environment.NewLine);
            msg.AppendFormat("TotalCallsInTrunkQueue:{0}{1}", call.TotalCallsInTrunkQueue, Environment.NewLine);
            msg.AppendFormat("TotalNormalWaitingCalls:{0}{1}", call.TotalNormalWaitingCalls, Environment.NewLine);
            msg.AppendFormat("TotalUrgentWaitingCalls:{0}{1}", call.TotalUrgentWaitingCalls, Environment.NewLine);
            msg.AppendLine("---------------------------------");
        }

        /// <summary>
        /// Writes every field of one wait-list entry unconditionally, including the two WParam
        /// values.
        /// </summary>
        private void AppendWaitList(Lormevan.OXE.Abca.Abca.AbcaWaitingCallMessage.TWAIT_LIST list, ref StringBuilder msg)
        {
            msg.AppendLine("------ Call Waiting List -------");
            msg.AppendFormat("ListAction:{0}{1}", list.ListAction, Environment.NewLine);
            msg.AppendFormat("ListNumber:{0}{1}", list.ListNumber, Environment.NewLine);
            msg.AppendFormat("WaitText:{0}{1}", list.WaitText, Environment.NewLine);
            msg.AppendFormat("IsEmergency:{0}{1}", list.IsEmergencyCall, Environment.NewLine);
            msg.AppendFormat("IsVipCall:{0}{1}", list.IsVipCall, Environment.NewLine);
            msg.AppendFormat("WParam1:{0}{1}", list.WParam1, Environment.NewLine);
            msg.AppendFormat("WParam2:{0}{1}", list.WParam2, Environment.NewLine);
            msg.AppendLine("-------------------------------");
        }
    }
}
