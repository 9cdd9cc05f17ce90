using System.Collections.Generic;
using EldaNix.Operator.UnifiedDirectory.Search;

namespace Lormevan.OXE.Abca
{
    /// <summary>
    /// Payload builders for the Send* methods of Abca.Requests.cs. Each payload names its real message,
    /// which can differ from the message id it is sent under (see AbcaMessage.cs), and carries
    /// the information elements listed here.
    /// </summary>
    public partial class Abca
    {
        /// <summary>
        /// Elements go into the message in argument order. GetTimeSyncData passes none.
        /// </summary>
        private static byte[] BuildPayload(TABCA_MESSAGES message, params AbcaMessage.AbcaElement[] elements)
        {
            var abca = new AbcaMessage(message);
            foreach (var element in elements)
                abca.AddInfoElement(element);
            return abca.ToBytes();
        }

        /// <summary>
        /// length is the byte width the value is sent in, e.g. 1 for enum codes and 2 or 4 for ids
        /// and numbers.
        /// </summary>
        private static AbcaMessage.AbcaElement IntElement(TABCA_ELEMENTS element, int value, int length)
        {
            return new AbcaMessage.AbcaElement(element, value, length);
        }

        /// <summary>
        /// A null text goes out as an empty string, bounded by MaxDataSize.
        /// </summary>
        private static AbcaMessage.AbcaElement TextElement(TABCA_ELEMENTS element, string value)
        {
            return new AbcaMessage.AbcaElement(element, value ?? string.Empty, MaxDataSize);
        }

        /// <summary>M_MENU_FUNCT_INPUT { E_FUNCTION_ID (2 bytes) }: a soft key of the exchange menu.</summary>
        private static byte[] GetFunctionData(T_SBC_FI_FUNCTION function)
        {
            return BuildPayload(TABCA_MESSAGES.M_MENU_FUNCT_INPUT, IntElement(TABCA_ELEMENTS.E_FUNCTION_ID, (int)function, 2));
        }

        /// <summary>M_DEVICE_FEATURE { E_DEV_FEATURE, E_FEATURE_STATE (1 on, 2 off) }.</summary>
        private static byte[] GetDeviceFeatureData(T_DF_DEV_FEATURE feature, bool on)
        {
            return BuildPayload(TABCA_MESSAGES.M_DEVICE_FEATURE,
                IntElement(TABCA_ELEMENTS.E_DEV_FEATURE, (int)feature, 1),
                IntElement(TABCA_ELEMENTS.E_FEATURE_STATE, (int)(on ? T_FS_FEATURE_STATE.E_FS_ON : T_FS_FEATURE_STATE.E_FS_OFF), 1));
        }

        #region Session
        /// <summary>
        /// With a session this associates the device with it (M_DEVICE_ASSOC). The overload without
        /// one only asks for the device's information (M_DEVICE_INFO).
        /// </summary>
        private static byte[] GetDeviceData(TSESSION_NAME session, string mcdu)
        {
            return BuildPayload(TABCA_MESSAGES.M_DEVICE_ASSOC,
                IntElement(TABCA_ELEMENTS.E_SESSION_ID, (int)session, 2),
                TextElement(TABCA_ELEMENTS.E_ASSOC_DEV, mcdu));
        }

        private static byte[] GetDeviceData(string mcdu)
        {
            return BuildPayload(TABCA_MESSAGES.M_DEVICE_INFO, TextElement(TABCA_ELEMENTS.E_DEV_ID, mcdu));
        }

        /// <summary>
        /// Both session acks always answer with the normal cause.
        /// </summary>
        private static byte[] GetCheckSessionAckData()
        {
            return BuildPayload(TABCA_MESSAGES.M_CHECK_SESSION_ACK, IntElement(TABCA_ELEMENTS.E_CAUSE, (int)T_C_CAUSE.E_C_NORMAL, 1));
        }

        private static byte[] GetTerminateSessionAckData()
        {
            return BuildPayload(TABCA_MESSAGES.M_TERMINATE_SESSION_ACK, IntElement(TABCA_ELEMENTS.E_CAUSE, (int)T_C_CAUSE.E_C_NORMAL, 1));
        }

        private static byte[] GetCloseSessionData(T_AI_APPL_ID applId)
        {
            return BuildPayload(TABCA_MESSAGES.M_STOP_SESSION, IntElement(TABCA_ELEMENTS.E_APPL_ID, (int)applId, 1));
        }

        private static byte[] GetTimeSyncData()
        {
            return BuildPayload(TABCA_MESSAGES.M_TIME_SYNC);
        }

        private static byte[] GetWaitForCallEventData(T_LIST_NUMBER listNum)
        {
            return BuildPayload(TABCA_MESSAGES.M_WAITING_CALL_EVT, IntElement(TABCA_ELEMENTS.E_LISTE_NUM, (int)listNum, 1));
        }
        #endregion

        #region Calls
        /// <summary>
        /// A single digit goes as a one-byte E_DIGIT. A string of digits goes under the same
        /// message as E_DIGIT_STR.
        /// </summary>
        private static byte[] GetSendKeyPadDigitData(int digit)
        {
            return BuildPayload(TABCA_MESSAGES.M_KEYPAD_DIGIT, IntElement(TABCA_ELEMENTS.E_DIGIT, digit, 1));
        }

        private static byte[] GetSendKeyPadDigitsData(string digits)
        {
            return BuildPayload(TABCA_MESSAGES.M_KEYPAD_DIGIT, TextElement(TABCA_ELEMENTS.E_DIGIT_STR, digits));
        }

        private static byte[] GetMakeCallData(string destination)
        {
            return BuildPayload(TABCA_MESSAGES.M_MAKE_CALL, TextElement(TABCA_ELEMENTS.E_CALLED_DEV, destination));
        }

        /// <summary>
        /// Sent as a menu input, but it carries the wait list and the 2-byte position in it rather
        /// than a function id.
        /// </summary>
        private static byte[] GetAnswerSpecificCallData(T_LIST_NUMBER waitList, int position)
        {
            return BuildPayload(TABCA_MESSAGES.M_MENU_FUNCT_INPUT,
                IntElement(TABCA_ELEMENTS.E_LISTE_NUM, (int)waitList, 1),
                IntElement(TABCA_ELEMENTS.E_NUMBER, position, 2));
        }

        private static byte[] GetRetrieveCallData(int callId)
        {
            return BuildPayload(TABCA_MESSAGES.M_RETRIEVE_CALL, IntElement(TABCA_ELEMENTS.E_CALL_ID, callId, 2));
        }

        /// <summary>
        /// The method names give the operator's action and the enum gives the menu key pressed. For
        /// example, answering the next call presses E_FI_TRUNK and transfer presses
        /// E_FI_TRANS_HOLD.
        /// </summary>
        private static byte[] GetStartCallData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_CALL); }
        private static byte[] GetAnswerNextCallData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_TRUNK); }
        private static byte[] GetAnswerInternalCallData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_EXTENSION); }
        private static byte[] GetAnswerCampedCallData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_EXTD_TRUNK); }
        private static byte[] GetHoldCallData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_HOLD); }
        private static byte[] GetCancelOperationData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_CANCEL); }
        private static byte[] GetCallBackData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_CALLBACK); }
        private static byte[] GetAlternateCallData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_ALTERNATE); }
        private static byte[] GetAssociateCallData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_ASSOCIATE); }
        private static byte[] GetVoicemailCallData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_VOICE_MAIL); }
        private static byte[] GetTransferCallData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_TRANS_HOLD); }
        private static byte[] GetRecordMsgData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_RECORD); }
        private static byte[] GetRecordStartStopData(bool start) { return GetFunctionData(start ? T_SBC_FI_FUNCTION.E_FI_RECORD_START : T_SBC_FI_FUNCTION.E_FI_RECORD_STOP); }
        private static byte[] GetClearCallData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_RELEASE); }
        private static byte[] GetRedialExternalNumberData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_REDIAL); }
        private static byte[] GetIntrudeData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_INTRUDE_ON); }
        private static byte[] GetCancelIntrusionData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_INTRUDE_OFF); }
        private static byte[] GetBackwardOverrideData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_BWD_OVERRIDE); }
        private static byte[] GetForwardOverrideData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_FWD_OVERRIDE); }
        private static byte[] GetSeizeTrunkData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_RESV_NEXT_TRUNK); }
        private static byte[] GetSwitchToDTMFData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_SWITCH_DTMF); }
        private static byte[] GetSwitchToDecimalData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_SWITCH_DECIMA); }
        private static byte[] GetCancelDTMFData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_ANN_DTMF); }
        private static byte[] GetCancelDecimalData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_ANN_DECIMA); }
        private static byte[] GetTextMailData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_TEXT_MAIL); }
        private static byte[] GetAdjustRingtoneVolumeData(bool higher) { return GetFunctionData(higher ? T_SBC_FI_FUNCTION.E_FI_RING_LOUDER : T_SBC_FI_FUNCTION.E_FI_RING_QUIETER); }
        private static byte[] GetAdjustHandsetVolumeData(bool higher) { return GetFunctionData(higher ? T_SBC_FI_FUNCTION.E_FI_PLUS : T_SBC_FI_FUNCTION.E_FI_MOINS); }
        private static byte[] GetSelectRingtoneData() { return GetFunctionData(T_SBC_FI_FUNCTION.E_FI_ADJ_RING); }
        #endregion

        #region Busy lamps
        /// <summary>E_LINE_NUM_LIST: 4 bytes a device, group then line, each 16 bits low byte first.</summary>
        private static byte[] GetStartBLFMonitorData(TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType lineType, int[] values)
        {
            // Each device takes 4 bytes and only half of them is filled. Only the low 16 bits of
            // each value are sent. An empty array gives an empty list.
            var list = new byte[values.Length * 4];
            for (int i = 0; i < values.Length; i++)
            {
                int offset = lineType == TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType.Group ? 0 : 2;
                list[i * 4 + offset] = (byte)values[i];
                list[i * 4 + offset + 1] = (byte)(values[i] >> 8);
            }
            return BuildPayload(TABCA_MESSAGES.M_START_DEV_MONITOR, new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_LINE_NUM_LIST, list, list.Length));
        }

        /// <summary>E_NEW_LINE_NUM_LIST: 5 bytes a device, as E_NEW_LINE_NUM: value (low byte first), network, node, type.</summary>
        private static AbcaMessage.AbcaElement NewLineNumList(List<TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE> lineDevices)
        {
            // Example: Value 0x0234, Network 1, Node 7, Type 2 gives 34 02 01 07 02. Network, node
            // and type keep only their low byte.
            var list = new byte[lineDevices.Count * 5];
            for (int i = 0; i < lineDevices.Count; i++)
            {
                list[i * 5] = (byte)lineDevices[i].Value;
                list[i * 5 + 1] = (byte)(lineDevices[i].Value >> 8);
                list[i * 5 + 2] = (byte)lineDevices[i].Network;
                list[i * 5 + 3] = (byte)lineDevices[i].Node;
                list[i * 5 + 4] = (byte)lineDevices[i].Type;
            }
            return new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_NEW_LINE_NUM_LIST, list, list.Length);
        }

        private static byte[] GetStartBLFMonitorData(List<TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE> lineDevices)
        {
            return BuildPayload(TABCA_MESSAGES.M_START_DEV_MONITOR, NewLineNumList(lineDevices));
        }

        private static byte[] GetStopBLFMonitorData(List<TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE> lineDevices)
        {
            return BuildPayload(TABCA_MESSAGES.M_STOP_DEV_MONITOR, NewLineNumList(lineDevices));
        }

        /// <summary>
        /// Stopping by device name sends a one-entry device id list, not a line number list.
        /// </summary>
        private static byte[] GetStopBLFMonitorData(string device)
        {
            return GetDeviceListData(TABCA_MESSAGES.M_STOP_DEV_MONITOR, new List<string> { device });
        }

        private static byte[] GetDevIdStatusRequestData(List<string> devices)
        {
            return GetDeviceListData(TABCA_MESSAGES.M_DEVICE_STATUS, devices);
        }

        /// <summary>
        /// The packing is done by the message instance, so the message exists before the list is
        /// built. The whole list is then a single E_DEV_ID_LIST element.
        /// </summary>
        private static byte[] GetDeviceListData(TABCA_MESSAGES message, List<string> devices)
        {
            var abca = new AbcaMessage(message);
            var devList = abca.ToLormevanPackedBytes(devices);
            abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_DEV_ID_LIST, devList, devList.Length));
            return abca.ToBytes();
        }
        #endregion

        #region Keys and device features
        private static byte[] GetHardKeyData(int keyNum)
        {
            return BuildPayload(TABCA_MESSAGES.M_HARD_KEY_INPUT, IntElement(TABCA_ELEMENTS.E_KEY_NUM, keyNum, 1));
        }

        private static byte[] GetProgKeyUpdateData(int keyNum, string mcdu)
        {
            return BuildPayload(TABCA_MESSAGES.M_PROG_KEY_UPDATE,
                IntElement(TABCA_ELEMENTS.E_KEY_NUM, keyNum, 1),
                TextElement(TABCA_ELEMENTS.E_KEY_PARAM, mcdu));
        }

        /// <summary>
        /// Day and night share one feature: day is on, night is off.
        /// </summary>
        private static byte[] GetSetDayModeData() { return GetDeviceFeatureData(T_DF_DEV_FEATURE.E_DF_PLUG_IN_OUT, true); }
        private static byte[] GetSetNightModeData() { return GetDeviceFeatureData(T_DF_DEV_FEATURE.E_DF_PLUG_IN_OUT, false); }
        /// <summary>
        /// Guide and service mode are only ever switched on here.
        /// </summary>
        private static byte[] GetSetGuideModeData() { return GetDeviceFeatureData(T_DF_DEV_FEATURE.E_DF_GUIDE, true); }
        private static byte[] GetSetServiceModeData() { return GetDeviceFeatureData(T_DF_DEV_FEATURE.E_DF_SERVICE, true); }
        private static byte[] GetSetAutoAnswerData(bool on) { return GetDeviceFeatureData(T_DF_DEV_FEATURE.E_DF_AUTO_ANSWER, on); }
        private static byte[] GetSetAutoTransferData(bool on) { return GetDeviceFeatureData(T_DF_DEV_FEATURE.E_DF_TRANS_AUTO, on); }
        private static byte[] GetSetHandsFreeData(bool on) { return GetDeviceFeatureData(T_DF_DEV_FEATURE.E_DF_HANDS_FREE, on); }
        #endregion

        #region Exchange windows
        /// <summary>
        /// Element order is action, sequence, function, call id. The open and close requests below
        /// differ only in the action.
        /// </summary>
        private static byte[] GetExtensionData(T_WIN_WINDOW_ACTION_ID action, int sequence, int function, int callId)
        {
            return BuildPayload(TABCA_MESSAGES.M_WIN_EXTENSION_EVT,
                IntElement(TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID, (int)action, 1),
                IntElement(TABCA_ELEMENTS.E_SEQUENCE, sequence, 2),
                IntElement(TABCA_ELEMENTS.E_FUNCTION, function, 2),
                IntElement(TABCA_ELEMENTS.E_CALL_ID, callId, 2));
        }

        private static byte[] GetCloseExtensionData(int sequence, int function, int callId)
        {
            return GetExtensionData(T_WIN_WINDOW_ACTION_ID.E_WIN_CLOSE_EXTENSION, sequence, function, callId);
        }

        private static byte[] GetOpenRcvMiniMessageDialogRequestData(int sequence, int function, int callId)
        {
            return GetExtensionData(T_WIN_WINDOW_ACTION_ID.E_WIN_OPEN_EXTENSION, sequence, function, callId);
        }

        private static byte[] GetCloseExtensionWindowData()
        {
            return BuildPayload(TABCA_MESSAGES.M_WIN_WINDOW_EVT, IntElement(TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID, (int)T_WIN_WINDOW_ACTION_ID.E_WIN_DELETE_WINDOW, 1));
        }

        /// <summary>
        /// Three fixed elements come first, then one E_WINDOW_ELT per window element in list order.
        /// An empty list sends only the three.
        /// </summary>
        private static byte[] GetSendEltData(T_WIN_WINDOW_ACTION_ID action, int sequence, int function, List<E_WIN_WINDOW.WIN_ELT> elts)
        {
            var abca = new AbcaMessage(TABCA_MESSAGES.M_WIN_WINDOW_EVT);
            abca.AddInfoElement(IntElement(TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID, (int)action, 1));
            abca.AddInfoElement(IntElement(TABCA_ELEMENTS.E_SEQUENCE, sequence, 2));
            abca.AddInfoElement(IntElement(TABCA_ELEMENTS.E_FUNCTION, function, 2));
            foreach (var elt in elts)
            {
                var bytes = elt.ToBytes();
                abca.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_WINDOW_ELT, bytes, bytes.Length));
            }
            return abca.ToBytes();
        }

        /// <summary>The outgoing-call window's screens: a button on screen n, then saving on screen 3.</summary>
        private static byte[] GetOutGoingScreenData(T_WIN_WINDOW_ACTION_ID action, int screen)
        {
            return BuildPayload(TABCA_MESSAGES.M_WIN_WINDOW_EVT,
                IntElement(TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID, (int)action, 1),
                IntElement(TABCA_ELEMENTS.E_NUMBER, screen, 2));
        }

        /// <summary>
        /// Screens 1, 2, 4 and 5 are button clicks. Screen 3 is the save.
        /// </summary>
        private static byte[] GetOutGoingScreen01Data() { return GetOutGoingScreenData(T_WIN_WINDOW_ACTION_ID.E_WIN_BUTTON_CLICKED, 1); }
        private static byte[] GetOutGoingScreen02Data() { return GetOutGoingScreenData(T_WIN_WINDOW_ACTION_ID.E_WIN_BUTTON_CLICKED, 2); }
        private static byte[] GetOutGoingScreen04Data() { return GetOutGoingScreenData(T_WIN_WINDOW_ACTION_ID.E_WIN_BUTTON_CLICKED, 4); }
        private static byte[] GetOutGoingScreen05Data() { return GetOutGoingScreenData(T_WIN_WINDOW_ACTION_ID.E_WIN_BUTTON_CLICKED, 5); }
        private static byte[] GetOutGoingScreen3Data() { return GetOutGoingScreenData(T_WIN_WINDOW_ACTION_ID.E_WIN_SAVE_MODIF, 3); }
        #endregion

        #region Directory, alarms, messages, downloads
        /// <summary>M_DIR_QUERY { E_TRANSACTION, E_SEARCH_TYPE prefix, E_SURNAME, E_FIRST_NAME }.</summary>
        private static byte[] GetCallByNameData(SearchParserResult data, int tranId, bool firstNameFirst)
        {
            // SearchParserResult gives the words in typed order. When the first name was typed
            // first, the second word is the surname: "a b" gives surname "b" and first name "a".
            var surname = firstNameFirst ? data.SecondWord : data.FirstWord;
            var firstName = firstNameFirst ? data.FirstWord : data.SecondWord;
            // The transaction id takes 4 bytes, and the query is a prefix search.
            return BuildPayload(TABCA_MESSAGES.M_DIR_QUERY,
                IntElement(TABCA_ELEMENTS.E_TRANSACTION, tranId, 4),
                IntElement(TABCA_ELEMENTS.E_SEARCH_TYPE, (int)T_ST_SEARCH.E_ST_PREFIX, 1),
                TextElement(TABCA_ELEMENTS.E_SURNAME, surname),
                TextElement(TABCA_ELEMENTS.E_FIRST_NAME, firstName));
        }

        private static byte[] GetDirectoryInfoData(int tranId, int dirId)
        {
            return BuildPayload(TABCA_MESSAGES.M_DIR_GET_INFO,
                IntElement(TABCA_ELEMENTS.E_TRANSACTION, tranId, 4),
                IntElement(TABCA_ELEMENTS.E_DIRECTORY_ID, dirId, 4));
        }

        private static byte[] GetAlarmData(T_AT_ALARM_TYPE alarmType, T_ET_EVENT_TYPE eventType)
        {
            return BuildPayload(TABCA_MESSAGES.M_ALARM_EVT,
                IntElement(TABCA_ELEMENTS.E_ALARM_TYPE, (int)alarmType, 1),
                IntElement(TABCA_ELEMENTS.E_EVENT_TYPE, (int)eventType, 1));
        }

        private static byte[] GetMiniMessageData(string miniMessage)
        {
            // The message type is always the mini message one.
            return BuildPayload(TABCA_MESSAGES.M_MSG_NOTIFY_EVT,
                IntElement(TABCA_ELEMENTS.E_MSG_TYPE, (int)MAX_T_MS_MSG_TYP.E_MS_MINI_MSG, 1),
                TextElement(TABCA_ELEMENTS.E_MINI_MESSAGE, miniMessage));
        }

        /// <summary>M_DOWNLOAD_DATA { E_BLOCK_NUM }: asks for one block of the running download.</summary>
        private static byte[] GetMiniMessageData(int blockNumber)
        {
            return BuildPayload(TABCA_MESSAGES.M_DOWNLOAD_DATA, IntElement(TABCA_ELEMENTS.E_BLOCK_NUM, blockNumber, 2));
        }

        private static byte[] GetDownLoadStartRequestData(T_DL_DOWNLOAD_TYPE downloadType, string fileName)
        {
            return BuildPayload(TABCA_MESSAGES.M_DOWNLOAD_START,
                IntElement(TABCA_ELEMENTS.E_DOWNLOAD_TYPE, (int)downloadType, 1),
                TextElement(TABCA_ELEMENTS.E_TEXT, fileName));
        }

        private static byte[] GetDownLoadStopRequestData(T_DL_DOWNLOAD_TYPE downloadType)
        {
            return BuildPayload(TABCA_MESSAGES.M_DOWNLOAD_STOP, IntElement(TABCA_ELEMENTS.E_DOWNLOAD_TYPE, (int)downloadType, 1));
        }
        #endregion
    }
}
