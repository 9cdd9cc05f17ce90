/*
 * Builds and sends request messages for the Abca session protocol, and decodes a few incoming
 * elements into handler callbacks. Each public SendAbca* method picks a session, a message type
 * and a payload from a Get*Data or Build*Payload helper. All of them then go through SendMessage
 * and SendMessageWithTimeout to SendABCAMessage with the same timeout. Most call-control requests
 * use SS_SBC_EXTENDED and the BLF monitoring requests use SS_SBC_BLF. Several operations send two
 * messages in a fixed order and send the second only if the first reported success. Incoming
 * date/time, message-key and key-info elements are parsed into values and passed to the matching
 * handler if one is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Lormevan.OXE.Abca
{
    using EldaNix.Common;
    using EldaNix.Operator.UnifiedDirectory.Search;

    public partial class Abca : IDisposable
    {



        /// <summary>
        /// Returns the native library's version string, or "-1" if any step throws. A zero pointer
        /// from GetDllVersion makes PtrToStringBSTR throw, so that case also yields "-1".
        /// </summary>
        public string SendAbcaGetDllVersion()
        {
            try
            {
                // The native call returns a BSTR; PtrToStringBSTR copies it into a managed string
                // so that FreeBSTR can release the native buffer before the copy is returned.
                var ptr = GetDllVersion();
                var version = Marshal.PtrToStringBSTR(ptr);
                Marshal.FreeBSTR(ptr);
                return version;
            }
            catch
            {
                return "-1";
            }
        }


        /// <summary>
        /// Sends M_START_SESSION with the payload from BuildStartSessionPayload. For a session that
        /// the builder does not handle, that payload is an empty array, and it is still sent.
        /// </summary>
        private bool StartSession(TSESSION_NAME session, TABCA_VERSION version)
        {
            return SendMessage(session, TABCA_MESSAGES.M_START_SESSION, BuildStartSessionPayload(session, version));
        }

        /// <summary>
        /// Ends a session by sending M_STOP_SESSION with the close data for the given application
        /// id.
        /// </summary>
        private bool StopSession(TSESSION_NAME session, T_AI_APPL_ID applId)
        {
            return SendMessage(session, TABCA_MESSAGES.M_STOP_SESSION, GetCloseSessionData(applId));
        }

        /// <summary>
        /// Every request in this class funnels through here, so all of them share the fixed timeout
        /// value of 20000.
        /// </summary>
        private bool SendMessage(TSESSION_NAME session, TABCA_MESSAGES message, byte[] data)
        {
            return SendMessageWithTimeout(session, message, data, 20000);
        }

        #region Public methods

        /// <summary>
        /// Sends a window extension event on the extended session, carrying the sequence, function
        /// and call id.
        /// </summary>
        public bool SendAbcaOpenRcvMiniMessageDialog(int sequence, int function, int callId)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_EXTENSION_EVT, GetOpenRcvMiniMessageDialogRequestData(sequence, function, callId));
        }
        public bool SendAbcaOpenAppointmentReminderDialog(int sequence, int function, int callId)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_EXTENSION_EVT, GetOpenRcvMiniMessageDialogRequestData(sequence, function, callId));
        }


        public bool SendAbcaAssociateDevice(TSESSION_NAME session, string mcdu)
        {
            return SendMessage(session, TABCA_MESSAGES.M_DEVICE_ASSOC, GetDeviceData(session, mcdu));
        }

        public bool SendAbcaCheckSessionAck(TSESSION_NAME session)
        {
            return SendMessage(session, TABCA_MESSAGES.M_CHECK_SESSION_ACK, GetCheckSessionAckData());
        }

        public bool SendAbcaTerminateSessionAck(TSESSION_NAME session)
        {
            return SendMessage(session, TABCA_MESSAGES.M_TERMINATE_SESSION_ACK, GetTerminateSessionAckData());
        }

        public bool SendAbcaDeviceInfo(TSESSION_NAME session, string mcdu)
        {
            return SendMessage(session, TABCA_MESSAGES.M_DEVICE_INFO, GetDeviceData(mcdu));
        }

        public bool SendAbcaGetDirectoryInfo(int tranId, int dirId)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DIR_GET_INFO, GetDirectoryInfoData(tranId, dirId));
        }

        public bool SendAbcaTimeSync(TSESSION_NAME session)
        {
            return SendMessage(session, TABCA_MESSAGES.M_TIME_SYNC, GetTimeSyncData());
        }

        public bool SendAbcaWaitForCallEvent(TSESSION_NAME session, T_LIST_NUMBER listNum)
        {
            return SendMessage(session, TABCA_MESSAGES.M_WAITING_CALL_EVT, GetWaitForCallEventData(listNum));
        }

        public bool SendAbcaSendKeyPadDigit(int digit)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_KEYPAD_DIGIT, GetSendKeyPadDigitData(digit));
        }

        /// <summary>
        /// Whitespace-only input is rejected before anything is sent, and the trimmed string is
        /// what gets encoded. For example, " 123 " is sent as "123". digits must not be null,
        /// because Trim is called on it directly.
        /// </summary>
        public bool SendAbcaSendKeyPadDigits(string digits)
        {
            if (string.IsNullOrEmpty(digits.Trim()))
                return false;

            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_KEYPAD_DIGIT, GetSendKeyPadDigitsData(digits.Trim()));
        }

        public bool SendAbcaStartCall()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetStartCallData());
        }

        /// <summary>
        /// The destination is trimmed before it is checked, so surrounding spaces do not count
        /// toward the 32-character limit. For example, "  4711 " becomes "4711" (4 characters) and
        /// is sent, while an empty or 33-character result returns false and nothing is sent. A null
        /// destination throws at Trim.
        /// </summary>
        public bool SendAbcaMakeCall(string destination)
        {
            destination = destination.Trim();

            if (string.IsNullOrEmpty(destination) || destination.Length > 32)
                return false;

            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MAKE_CALL, GetMakeCallData(destination));
        }

        public bool SendAbcaAnswerNextCall()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetAnswerNextCallData());
        }

        public bool SendAbcaAnswerInternalCall()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetAnswerInternalCallData());
        }

        public bool SendAbcaAnswerCampedCall()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetAnswerCampedCallData());
        }

        public bool SendAbcaAnswerSpecificCall(T_LIST_NUMBER waitList, int callId)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetAnswerSpecificCallData(waitList, callId));
        }

        public bool SendAbcaHoldCall()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetHoldCallData());
        }

        public bool SendAbcaCancelOperation()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetCancelOperationData());
        }

        public bool SendAbcaCallBack()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetCallBackData());
        }

        /// <summary>
        /// Retrieve, alternate, associate, voicemail and transfer all go out as M_WAITING_CALL_EVT
        /// rather than M_MENU_FUNCT_INPUT; only the payload builder differs between them.
        /// </summary>
        public bool SendAbcaRetrieveCall(int callId)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WAITING_CALL_EVT, GetRetrieveCallData(callId));
        }

        public bool SendAbcaAlternateCall()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WAITING_CALL_EVT, GetAlternateCallData());
        }

        public bool SendAbcaAssociateCall()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WAITING_CALL_EVT, GetAssociateCallData());
        }

        public bool SendAbcaVoicemailCall()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WAITING_CALL_EVT, GetVoicemailCallData());
        }

        public bool SendAbcaTransferCall()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WAITING_CALL_EVT, GetTransferCallData());
        }

        public bool SendAbcaRecord()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetRecordMsgData());
        }

        public bool SendAbcaRecordStartStop(bool start)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetRecordStartStopData(start));
        }

        public bool SendAbcaClearCall()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetClearCallData());
        }

        public bool SendAbcaRedialExternalNumber()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetRedialExternalNumberData());
        }

        public bool SendAbcaIntrude()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetIntrudeData());
        }

        public bool SendAbcaCancelIntrusion()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetCancelIntrusionData());
        }

        public bool SendAbcaBackwardOverride()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetBackwardOverrideData());
        }

        public bool SendAbcaForwardOverride()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetForwardOverrideData());
        }

        public bool SendAbcaSeizeTrunk()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetSeizeTrunkData());
        }

        public bool SendAbcaSwitchToDTMF()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetSwitchToDTMFData());
        }

        public bool SendAbcaSwitchToDecimal()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetSwitchToDecimalData());
        }

        public bool SendAbcaCancelDTMF()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetCancelDTMFData());
        }

        public bool SendAbcaCancelDecimal()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetCancelDecimalData());
        }

        /// <summary>
        /// The BLF monitor overloads send on SS_SBC_BLF instead of the extended session.
        /// </summary>
        public bool SendAbcaStartBLFMonitor(TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType lineType, int[] values)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_BLF, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetStartBLFMonitorData(lineType, values));
        }

        public bool SendAbcaStartBLFMonitor(List<TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE> lineDevices)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_BLF, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetStartBLFMonitorData(lineDevices));
        }

        public bool SendAbcaStopBLFMonitor(List<TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE> lineDevices)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_BLF, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetStopBLFMonitorData(lineDevices));
        }

        /// <summary>
        /// All device strings must have the same length as the first one, or the method returns
        /// false without sending. For example, ["1001","1002","301"] fails at index 2 (length 3 vs
        /// 4). With zero or one entry the check is skipped. An empty list reaches
        /// BuildStartDevMonitorPayload, which returns an empty array that is still sent.
        /// </summary>
        public bool SendAbcaStartBLFMonitor(List<string> devices)
        {
            if (devices.Count > 1)
            {
                var m = devices[0].Length;
                for (var i = 1; i < devices.Count; i++)
                {
                    if (devices[i].Length != m)
                        return false;
                }
            }
            return SendMessage(TSESSION_NAME.SS_SBC_BLF, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, BuildStartDevMonitorPayload(devices));
        }

        public bool SendAbcaGetDeviceStatusRequest(List<string> devices)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_BLF, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetDevIdStatusRequestData(devices));
        }

        /// <summary>
        /// Wraps the single device in a one-element list, so the equal-length check in the list
        /// overload always passes.
        /// </summary>
        public bool SendAbcaStartBLFMonitor(string device)
        {
            var list = new List<string>();
            list.Add(device);
            return SendAbcaStartBLFMonitor(list);
        }

        /// <summary>
        /// Unlike the start path, the stop request is built directly from the single device string
        /// and does not go through the list overload.
        /// </summary>
        public bool SendAbcaStopBLFMonitor(string device)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_BLF, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetStopBLFMonitorData(device));
        }

        /// <summary>
        /// Two-step window sequence: the first screen data is sent, and the shared
        /// GetOutGoingScreen3Data message follows only if that send succeeded. The same pattern is
        /// used by the other SetGrop* methods, which differ only in the first screen builder (02,
        /// 05 or 04).
        /// </summary>
        public bool SendAbcaSetGropForward1()
        {
            if (SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_WINDOW_EVT, GetOutGoingScreen01Data()))
            {
                return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_WINDOW_EVT, GetOutGoingScreen3Data());
            }
            return false;
        }

        public bool SendAbcaSetGropForward2()
        {
            if (SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_WINDOW_EVT, GetOutGoingScreen02Data()))
            {
                return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_WINDOW_EVT, GetOutGoingScreen3Data());
            }
            return false;
        }

        public bool SendAbcaSetGropNight()
        {
            if (SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_WINDOW_EVT, GetOutGoingScreen05Data()))
            {
                return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_WINDOW_EVT, GetOutGoingScreen3Data());
            }
            return false;
        }

        public bool SendAbcaSetGropDay()
        {
            if (SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_WINDOW_EVT, GetOutGoingScreen04Data()))
            {
                return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_WINDOW_EVT, GetOutGoingScreen3Data());
            }
            return false;
        }

        public bool SendAbcaTextMail()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetTextMailData());
        }

        public bool SendAbcaProgKeyUpdate(int keyNum, string mcdu)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_PROG_KEY_UPDATE, GetProgKeyUpdateData(keyNum, mcdu));
        }

        public bool SendAbcaFunction(T_SBC_FI_FUNCTION function)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetFunctionData(function));
        }

        public bool SendAbcaHardKeyInput(int keyNum)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_HARD_KEY_INPUT, GetHardKeyData(keyNum));
        }

        /// <summary>
        /// Day and night mode share the M_DEVICE_FEATURE message type; the flag only selects which
        /// payload builder is used.
        /// </summary>
        public bool SendAbcaSetDayMode(bool setDayMode)
        {
            return setDayMode ?
                SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DEVICE_FEATURE, GetSetDayModeData()) :
                SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DEVICE_FEATURE, GetSetNightModeData());
        }

        public bool SendAbcaSetGuideMode()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DEVICE_FEATURE, GetSetGuideModeData());
        }

        public bool SendAbcaSetServiceMode()
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DEVICE_FEATURE, GetSetServiceModeData());
        }

        /// <summary>
        /// Sends the extension close event first and the window close event only after it succeeds.
        /// A failure at either step returns false.
        /// </summary>
        public bool SendAbcaCloseExtension(int sequence, int function, int callId)
        {
            if (SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_EXTENSION_EVT, GetCloseExtensionData(sequence, function, callId)))
            {
                return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_WINDOW_EVT, GetCloseExtensionWindowData());
            }
            return false;
        }

        public bool SendAbcaSendElt(T_WIN_WINDOW_ACTION_ID action, int sequence, int function, List<E_WIN_WINDOW.WIN_ELT> elts)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_WIN_WINDOW_EVT, GetSendEltData(action, sequence, function, elts));
        }

        public bool SendAbcaSetAutoAnswer(bool on)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DEVICE_FEATURE, GetSetAutoAnswerData(on));
        }

        public bool SendAbcaSetAutoTransfer(bool on)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DEVICE_FEATURE, GetSetAutoTransferData(on));
        }

        public bool SendAbcaSetHandsFree(bool on)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DEVICE_FEATURE, GetSetHandsFreeData(on));
        }

        public bool SendAbcaAdjustRingtoneVolume(TSESSION_NAME session, bool higher)
        {
            return SendMessage(session, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetAdjustRingtoneVolumeData(higher));
        }

        public bool SendAbcaAdjustHandsetVolume(bool higher)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetAdjustHandsetVolumeData(higher));
        }

        public bool SendAbcaSelectRingtone(TSESSION_NAME session)
        {
            return SendMessage(session, TABCA_MESSAGES.M_MENU_FUNCT_INPUT, GetSelectRingtoneData());
        }

        /// <summary>
        /// FirstWord is always required. SecondWord is required only when firstNameFirst is true;
        /// otherwise a single word is enough. A null data argument throws at the first property
        /// access.
        /// </summary>
        public bool SendAbcaCallByName(SearchParserResult data, int tranId, bool firstNameFirst)
        {
            if (string.IsNullOrEmpty(data.FirstWord))
                return false;
            if (string.IsNullOrEmpty(data.SecondWord) & firstNameFirst)
                return false;

            // start alarm
            if (SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_ALARM_EVT, GetAlarmData(T_AT_ALARM_TYPE.E_AT_DIRECTORY, T_ET_EVENT_TYPE.E_ET_OPEN)))
            {
                // The directory query is sent only after the directory alarm open event was sent
                // successfully. tranId is passed into the query payload unchanged.
                return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DIR_QUERY, GetCallByNameData(data, tranId, firstNameFirst));
            }
            else
                return false;
        }

        public bool SendAbcaAlarm(T_AT_ALARM_TYPE alarmType, T_ET_EVENT_TYPE eventType)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_ALARM_EVT, GetAlarmData(alarmType, eventType));
        }

        public bool SendAbcaMiniMessage(string miniMessage)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_MSG_NOTIFY_EVT, GetMiniMessageData(miniMessage));
        }

        public bool SendAbcaDownLoadStartRequest(T_DL_DOWNLOAD_TYPE downloadType, string fileName)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DOWNLOAD_START, GetDownLoadStartRequestData(downloadType, fileName));
        }

        /// <summary>
        /// The block number is encoded with the GetMiniMessageData overload that takes an int, and
        /// sent as M_DOWNLOAD_DATA.
        /// </summary>
        public bool SendAbcaDownloadDataRequest(int blockNumber)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DOWNLOAD_DATA, GetMiniMessageData(blockNumber));
        }

        public bool SendAbcaDownLoadStopRequest(T_DL_DOWNLOAD_TYPE downloadType)
        {
            return SendMessage(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_MESSAGES.M_DOWNLOAD_STOP, GetDownLoadStopRequestData(downloadType));
        }
        #endregion


        #region Event Callbacks

        /// <summary>
        /// Expects exactly 14 bytes in the "yyyyMMddHHmmss" layout: a 4-digit year followed by five
        /// 2-digit fields (4 + 5 × 2 = 14). Any other length returns DateTime.MinValue. Content
        /// that does not match the format makes ParseExact throw FormatException.
        /// </summary>
        private static DateTime ParseTimestamp(byte[] data)
        {
            if (data.Length != 14)
                return DateTime.MinValue;

            return DateTime.ParseExact(DefaultEncoding.GetString(data), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The element data must be a byte array, or the cast throws InvalidCastException. Payloads
        /// that are not 14 bytes long are dropped without calling the handler, so ParseTimestamp's
        /// MinValue result never reaches it from here.
        /// </summary>
        private void OnDateTimeElement(AbcaMessage.AbcaElement data)
        {
            var d = (byte[])data.Data;

            if (d.Length != 14)
                return;
            var value = ParseTimestamp(d);
            dateTimeHandler?.Invoke(this, value);
        }

        /// <summary>
        /// Accepts only a 2-byte payload: byte 0 is the message mode and byte 1 is the key. The
        /// handler receives them in the opposite order, key first and then mode.
        /// </summary>
        private void OnMessageKeyElement(AbcaMessage.AbcaElement data)
        {
            var d = (byte[])data.Data;
            if (d.Length != 2)
                return;

            var msgMode = d[0];
            var key = d[1];
            messageKeyHandler?.Invoke(this, key, msgMode);
        }

        /// <summary>
        /// Layout: byte 0 key number, byte 1 key type, bytes 2–3 key function (decoded by
        /// ToInteger), byte 4 parameter count, then length-prefixed parameters. Payloads shorter
        /// than 5 bytes are dropped without calling the handler.
        /// </summary>
        private void OnKeyInfoElement(AbcaMessage.AbcaElement data)
        {
            var d = (byte[])data.Data;
            int k = d.Length;
            if (k < 5)
                return;

            var info = new TKEY_INFO();
            info.KeyNum = d[0];
            info.KeyType = (T_KT_KEY_TYPE)d[1];
            var keyFunc = new byte[2];
            Array.Copy(d, 2, keyFunc, 0, 2);
            info.KeyFunc = (T_KF_KEY_FUNCT)ToInteger(keyFunc, true);
            var keyNoOfParams = d[4];

            // Parameters are read as [length][bytes]. For example, with d.Length 10 and count 2,
            // length 2 at index 5 reads bytes 6–7 and moves pIdx to 8. Length 1 at index 8 then
            // passes the check 1 > 10-8-1 = 1 as false, reads byte 9, and sets pIdx to 10.
            if (keyNoOfParams > 0)
            {
                var pIdx = 5;
                for (var j = 0; j < keyNoOfParams; j++)
                {
                    // A declared count larger than the data actually holds stops the loop early
                    // instead of failing. The handler still runs with whatever parameters were
                    // read.
                    if (pIdx >= k)
                        break;
                    var paramLen = d[pIdx];
                    // A length prefix longer than the bytes remaining after it ends parsing, so no
                    // read goes past the end of d.
                    if (paramLen > k - pIdx - 1)
                        break;
                    var param = ToIsoLatin1(d, pIdx + 1, paramLen);
                    // Empty decoded parameters are skipped, so KeyParams can hold fewer entries
                    // than the declared count.
                    if (!string.IsNullOrEmpty(param))
                        info.KeyParams.Add(param);
                    pIdx = pIdx + 1 + paramLen;
                }

            }
            keyInfoHandler?.Invoke(this, info);
        }


        #endregion

        public string AssociatedDevice
        {
            get { return associatedDevice; }
        }

        /// <summary>
        /// Returns localAddress; the node name sent in start-session payloads ("SBC_EE" or "SBC_EE
        /// BLF") is built separately in BuildStartSessionPayload.
        /// </summary>
        public string NodeName
        {
            get { return localAddress; }
        }


        #region Private methods      
        /// <summary>
        /// Passes the message on to SendABCAMessage with the given timeout and a final argument of
        /// 0.
        /// </summary>
        private bool SendMessageWithTimeout(TSESSION_NAME session, TABCA_MESSAGES message, byte[] data, int timeout)
        {
            return SendABCAMessage(session, message, data, timeout, 0);
        }
        #endregion

        #region Private Getters
        /// <summary>
        /// Builds a start-session payload for the extended session or either BLF session. Elements
        /// are added in the same order for both: session id, application id, licence, version and
        /// node name.
        /// </summary>
        private byte[] BuildStartSessionPayload(TSESSION_NAME session, TABCA_VERSION version)
        {
            var abca = new AbcaMessage(TABCA_MESSAGES.M_START_SESSION);
            var nodeName = "SBC_EE";
            // The first version byte depends on the session: extendedSessionCode for
            // SS_SBC_EXTENDED, defaultSessionCode for every other session. The second byte is the
            // requested version cast to a byte.
            var versionBytes = new[] { session == TSESSION_NAME.SS_SBC_EXTENDED ? extendedSessionCode : defaultSessionCode, (byte)version };
            if (session == TSESSION_NAME.SS_SBC_EXTENDED)
            {
                // The third argument of each element matches its value's size: 2 for the session
                // id, 1 for the application id, 5 for the five-character licence, 2 for the
                // version pair, and the string length for the node name.
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_SESSION_ID, (int)session, 2));
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_APPL_ID, 1, 1));
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_LICENCE, "00001", 5));
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_VERSION_NUM, versionBytes, 2));
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_NODE_NAME, nodeName, nodeName.Length));
            }
            else if (session == TSESSION_NAME.SS_BLF || session == TSESSION_NAME.SS_SBC_BLF)
            {
                // BLF sessions use application id 5 and the node name "SBC_EE BLF" (10
                // characters), while the extended session uses id 1 and "SBC_EE" (6 characters).
                nodeName += " BLF";
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_SESSION_ID, (int)session, 2));
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_APPL_ID, 5, 1));
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_LICENCE, "00001", 5));
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_VERSION_NUM, versionBytes, 2));
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_NODE_NAME, nodeName, nodeName.Length));
            }
            else
                return new byte[] { };
            // Any other session name falls through to an empty array above instead of producing a
            // message.
            return abca.ToBytes();
        }

        /// <summary>
        /// Packs all device ids into a single E_DEV_ID_LIST element, sized to the packed byte
        /// length. An empty list yields an empty array rather than a message with no devices.
        /// </summary>
        private byte[] BuildStartDevMonitorPayload(List<string> lineDevices)
        {
            if (lineDevices.Count > 0)
            {
                var abca = new AbcaMessage(TABCA_MESSAGES.M_START_DEV_MONITOR);
                var devList = abca.ToLormevanPackedBytes(lineDevices);
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_DEV_ID_LIST, devList, devList.Length));

                return abca.ToBytes();
            }
            return new byte[] { };
        }
        #endregion
    }
}
