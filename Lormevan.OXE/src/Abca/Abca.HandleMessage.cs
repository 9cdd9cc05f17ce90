/*
 * Decodes one received frame and turns it into session-state changes, follow-up requests and
 * subscriber callbacks. HandleMessage first looks at the header alone. An open-session
 * acknowledgement drives the two-session startup: the extended session opens, then the BLF session
 * opens, then both are started. Any non-OK status is reported through sessionStateHandler and,
 * outside monitoring and directory replies, marks the named session closed. Only then is the
 * payload parsed into an AbcaMessage and dispatched by message id, with most cases folding the
 * elements into one result object for a single handler. protocolState tracks the extended session
 * and pendingState the BLF session, while sessionOpen, connected, associatedDevice and hostPort
 * carry state from one message to the next.
 */
using System;

namespace Lormevan.OXE.Abca
{
    public partial class Abca : IDisposable
    {
        #region private methods
        /// <summary>
        /// Header handling returns early only for the extended session's open acknowledgement with
        /// L3OK or L3OPNBADDEVICE, so for most frames both stages run. For example, a
        /// M_TERMINATE_SESSION frame with a non-OK status and monitoring off marks the session
        /// closed and reaches HandleSessionClosed in the header stage, and then again in its own
        /// case below.
        /// </summary>
        private unsafe void HandleMessage(MessageFrame frame)
        {
            // The header is logged before any decision, so a frame that ends early for an empty
            // payload or an unknown id still leaves a trace of its session, status and transaction
            // id.
            Log("ABCA MsgHeader: appName:{0}, msgId:{1}, sessState:{2}, sessStatus:{3}, transId:{4}",
                frame.Header.app_name,
                frame.Header.message_id,
                frame.Header.sess_state,
                frame.Header.sess_status,
                frame.Header.trans_id);

            // The open acknowledgement is judged from the header only, and the keep-alive timer is
            // stopped first whichever session name it carries.
            if (frame.Header.message_id == TABCA_MESSAGES.M_OPEN_SESSION_ACK)
            {
                StopKeepAliveTimer();
                Log("M_OPEN_SESSION_ACK::Session:{0}, L3Status:{1}", frame.Header.app_name, frame.Header.sess_status);
                // Session names other than SS_SBC_EXTENDED and SS_SBC_BLF change no state here and
                // go on to the status check below.
                switch (frame.Header.app_name)
                {
                    case TSESSION_NAME.SS_SBC_EXTENDED:
                        // protocolState becomes Opened before the status is examined. A status
                        // other than L3OK or L3OPNBADDEVICE breaks out to the non-OK check below,
                        // which sets it back to Closed unless monitoring is on.
                        protocolState = SessionState.Opened;
                        switch (frame.Header.sess_status)
                        {
                            case L3STATUS.L3OK:
                                // Once the extended session is open, the BLF session is opened
                                // with the same log and config paths, and the return skips the
                                // status check and any payload for this frame.
                                OpenSessionToHost(TSESSION_NAME.SS_SBC_BLF, logFilePath, configPath);
                                return;
                            case L3STATUS.L3OPNBADDEVICE:
                                // A bad-device status is reported only through sessionEventHandler
                                // with empty arguments. Returning here bypasses the non-OK
                                // handling below, so protocolState stays Opened and
                                // sessionStateHandler is not called.
                                sessionEventHandler?.Invoke(this, EventArgs.Empty);
                                return;
                        }
                        break;
                    case TSESSION_NAME.SS_SBC_BLF:
                        // The BLF open acknowledgement starts both sessions, the extended one
                        // first. The BLF start is sent only when StartSession for the extended
                        // session returns true. Neither depends on sess_status, and because there
                        // is no return, a non-OK status on this frame still goes through the check
                        // below.
                        pendingState = SessionState.Opened;
                        if (StartSession(TSESSION_NAME.SS_SBC_EXTENDED, TABCA_VERSION.E_VN_ABCA_V_1))
                        {
                            StartSession(TSESSION_NAME.SS_SBC_BLF, TABCA_VERSION.E_VN_ABCA_V_1);
                        }
                        break;
                }
            }

            // Runs for any message whose header carries a non-OK status, including the open
            // acknowledgements that did not return above.
            if (frame.Header.sess_status != L3STATUS.L3OK)
            {
                // While monitoring, and for directory query or get-info replies, a bad status is
                // only reported and the session is left as it is, so a failed directory lookup
                // does not tear down a running session.
                if (!monitoring
                    && frame.Header.message_id != TABCA_MESSAGES.M_DIR_QUERY_ACK
                    && frame.Header.message_id != TABCA_MESSAGES.M_DIR_GET_INFO_ACK)
                {
                    switch (frame.Header.app_name)
                    {
                        case TSESSION_NAME.SS_SBC_EXTENDED:
                            protocolState = SessionState.Closed;
                            break;
                        case TSESSION_NAME.SS_SBC_BLF:
                            pendingState = SessionState.Closed;
                            break;
                    }
                    // HandleSessionClosed runs after the matching state field is set to Closed.
                    // For any other session name it runs with neither field changed.
                    HandleSessionClosed();
                }
                // Every non-OK frame reaches sessionStateHandler with its full header, whatever
                // the monitoring flag or message id, and processing then goes on to the payload.
                sessionStateHandler?.Invoke(this, frame.Header);
            }

            // The first payload byte is the message length, the same value logged as Msglen below.
            // A missing payload or a zero length ends processing after the header stage, with
            // nothing dispatched by message id.
            if (frame.Payload == null || frame.Payload.Length == 0 || frame.Payload[0] == 0)
                return;

            // AbcaMessage splits the payload into a message id and a list of elements. Every case
            // below reads values from that list, casting each element's Data to a byte array.
            var message = new AbcaMessage(oxeLibrary, frame.Payload);
            Log("OnABCA::MessageId:{0}, Msglen:{1}", message.MessageId, frame.Payload[0]);

            // Most cases take single-byte enum values from data[0] and multi-byte numbers through
            // BytesToInt. When an element id repeats, the later element overwrites the earlier
            // value, except where a case appends to a list.
            switch (message.MessageId)
            {
                case TABCA_MESSAGES.M_TERMINATE_SESSION:
                    {
                        // The cause stays E_C_NORMAL unless an E_CAUSE element is present. If
                        // several are present, only the first byte of the last one is used.
                        var cause = T_C_CAUSE.E_C_NORMAL;
                        Log("M_TERMINATE_SESSION");
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            Log("M_TERMINATE_SESSION::IE:{0}", element.InfoElement);
                            if (element.InfoElement == TABCA_ELEMENTS.E_CAUSE)
                                cause = (T_C_CAUSE)((byte[])element.Data)[0];
                        }
                        // The session's state field is set to Closed before anything else, so
                        // handlers that run during the acknowledgement or the callback already see
                        // it closed.
                        switch (frame.Header.app_name)
                        {
                            case TSESSION_NAME.SS_SBC_EXTENDED:
                                protocolState = SessionState.Closed;
                                break;
                            case TSESSION_NAME.SS_SBC_BLF:
                                pendingState = SessionState.Closed;
                                break;
                        }
                        // The acknowledgement goes to the peer first, then subscribers get the
                        // cause and header, and only after that does the local close run.
                        SendAbcaTerminateSessionAck(frame.Header.app_name);
                        terminateSessionHandler?.Invoke(this, cause, frame.Header);
                        HandleSessionClosed();
                        break;
                    }

                case TABCA_MESSAGES.M_START_SESSION_ACK:
                    {
                        // The session name comes from the frame header, not from any element, so
                        // the acknowledgement is always tied to the session it arrived on.
                        var info = new TABCA_STARTSESSION_ACK_INFO { Session = frame.Header.app_name };
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            // Elements without data are skipped here, and any field without a
                            // matching element keeps the value the TABCA_STARTSESSION_ACK_INFO
                            // initializer leaves.
                            if (element.Data == null)
                                continue;

                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_CAUSE:
                                    info.Cause = (T_C_CAUSE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_SESSION_ID:
                                    // Identifiers and version numbers may span several bytes and
                                    // are combined by BytesToInt. Hardware and software types are
                                    // read from their first byte only.
                                    info.SessionId = BytesToInt(data);
                                    break;
                                case TABCA_ELEMENTS.E_LICENCE:
                                    info.License = DefaultEncoding.GetString(data);
                                    break;
                                case TABCA_ELEMENTS.E_VERSION_NUM:
                                    info.AbcaVersion = BytesToInt(data);
                                    break;
                                case TABCA_ELEMENTS.E_PBX_HW_TYPE:
                                    info.PbxHwType = (T_HW_HARDWARE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_PBX_SW_TYPE:
                                    info.PbxSwType = (T_SW_SOFTWARE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_NODE_NAME:
                                    info.NodeName = DefaultEncoding.GetString(data);
                                    break;
                            }
                        }

                        // Only a normal cause goes on to association and the state change. Any
                        // other cause skips straight to startSessionAckHandler and leaves the
                        // state fields as they are.
                        if (info.Cause == T_C_CAUSE.E_C_NORMAL)
                        {
                            if (info.Session == TSESSION_NAME.SS_SBC_EXTENDED)
                            {
                                // The extended session accepts only E_SW_VERSION_4. For any other
                                // software type, sessionOpen is set, subscribers get the expected
                                // and the reported type, and the session is stopped under
                                // E_AI_SBC. The return means startSessionAckHandler does not fire
                                // for this acknowledgement.
                                if (info.PbxSwType != T_SW_SOFTWARE.E_SW_VERSION_4)
                                {
                                    sessionOpen = true;
                                    invalidPCXVersionHandler?.Invoke(this, T_SW_SOFTWARE.E_SW_VERSION_4, info.PbxSwType);
                                    StopSession(info.Session, T_AI_APPL_ID.E_AI_SBC);
                                    return;
                                }
                            }
                            else if (info.Session == TSESSION_NAME.SS_SBC_BLF)
                            {
                                // When sessionOpen is true, as it is after the version rejection
                                // above, the BLF start acknowledgement is answered by stopping
                                // that session under E_AI_BLF. This also returns before
                                // startSessionAckHandler.
                                if (sessionOpen)
                                {
                                    StopSession(info.Session, T_AI_APPL_ID.E_AI_BLF);
                                    return;
                                }
                            }

                            // Association is requested before the state becomes Started, using
                            // whatever associatedDevice holds at this point. The reply arrives as
                            // M_DEVICE_ASSOC_ACK and continues the startup chain.
                            SendAbcaAssociateDevice(frame.Header.app_name, associatedDevice);
                            switch (frame.Header.app_name)
                            {
                                case TSESSION_NAME.SS_SBC_EXTENDED:
                                    protocolState = SessionState.Started;
                                    break;
                                case TSESSION_NAME.SS_SBC_BLF:
                                    pendingState = SessionState.Started;
                                    break;
                            }
                            // readyHandler fires here for the BLF side once it has started; the
                            // extended side is ready on its first waiting-call event.
                            if (frame.Header.app_name == TSESSION_NAME.SS_SBC_BLF)
                            {
                                readyHandler?.Invoke(this, frame.Header.app_name);
                            }
                        }
                        // Reached both for a normal cause that passed the checks and for any other
                        // cause. It is skipped only by the two early returns above.
                        startSessionAckHandler?.Invoke(this, info);
                        break;
                    }

                case TABCA_MESSAGES.M_STOP_SESSION_ACK:
                    Log("M_STOP_SESSION_ACK::" + frame.Header.app_name.ToString());
                    switch (frame.Header.app_name)
                    {
                        // The stop acknowledgement drives the actual close of the matching
                        // session. Other session names are ignored, and so is the late
                        // acknowledgement of a stop that Stop closed itself (es_undef): the session
                        // may have been opened again since, e.g. by a restart on another device.
                        case TSESSION_NAME.SS_SBC_EXTENDED when protocolState != SessionState.es_undef:
                            // The state field is updated before CloseSession runs, so the close
                            // happens with the session already marked Closed.
                            protocolState = SessionState.Closed;
                            CloseSession(TSESSION_NAME.SS_SBC_EXTENDED);
                            break;
                        case TSESSION_NAME.SS_SBC_BLF when pendingState != SessionState.es_undef:
                            pendingState = SessionState.Closed;
                            CloseSession(TSESSION_NAME.SS_SBC_BLF);
                            break;
                    }
                    break;

                // The feature acknowledgement is consumed with no action. Feature changes are
                // reported through M_DEVICE_FEATURE_EVT below.
                case TABCA_MESSAGES.M_DEVICE_FEATURE_ACK:
                    break;

                case TABCA_MESSAGES.M_DEVICE_ASSOC_ACK:
                    {
                        var cause = T_C_CAUSE.E_C_NORMAL;
                        // With a non-OK status, no element is read and nothing follows from this
                        // acknowledgement. The status itself was already reported in the header
                        // stage.
                        if (frame.Header.sess_status == L3STATUS.L3OK)
                        {
                            foreach (AbcaMessage.AbcaElement element in message.Elements)
                            {
                                if (element.Data == null)
                                    continue;

                                var data = (byte[])element.Data;
                                switch (element.InfoElement)
                                {
                                    case TABCA_ELEMENTS.E_CAUSE:
                                        // The cause is checked while elements are walked in order.
                                        // An E_CAUSE placed before E_ASSOC_DEV holds back the
                                        // device-info request, while one placed after it only
                                        // changes this log line.
                                        cause = (T_C_CAUSE)data[0];
                                        Log("AssociatedDevice[{0}] :: Cause is {1}", frame.Header.app_name, cause);
                                        break;
                                    case TABCA_ELEMENTS.E_ASSOC_DEV:
                                        // On the extended session, the reported device is stored
                                        // in associatedDevice, which later device-info requests
                                        // and the next association use. With a normal cause so
                                        // far, the device-info request is sent, continuing the
                                        // startup chain.
                                        if (frame.Header.app_name == TSESSION_NAME.SS_SBC_EXTENDED)
                                        {
                                            associatedDevice = DefaultEncoding.GetString(data);
                                            Log("AssociatedDevice :: {0}", associatedDevice);
                                            if (cause == T_C_CAUSE.E_C_NORMAL)
                                                SendAbcaDeviceInfo(frame.Header.app_name, associatedDevice);
                                        }
                                        else if (frame.Header.app_name == TSESSION_NAME.SS_SBC_BLF || frame.Header.app_name == TSESSION_NAME.SS_BLF)
                                        {
                                            // On the BLF or SS_BLF session, the device string is
                                            // stored as hostPort and passed to
                                            // associatedDeviceHandler whatever cause was seen.
                                            hostPort = DefaultEncoding.GetString(data);
                                            Log("AssociatedBLFDevice :: {0}", hostPort);
                                            associatedDeviceHandler?.Invoke(this, hostPort);
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    }

                case TABCA_MESSAGES.M_DEVICE_INFO_ACK:
                    {
                        // keyItems stays 0 when no E_MSG_KEY_ITM element arrives, which leads
                        // straight to the time-sync request below.
                        int keyItems = 0;
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_MSG_KEY_ITM:
                                    keyItems = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_KEY_INFO:
                                    // Every E_KEY_INFO element goes to OnKeyInfoElement, even when
                                    // the header status is not OK.
                                    OnKeyInfoElement(element);
                                    break;
                            }
                        }
                        // The device-info request repeats while the acknowledgement still reports
                        // key items. For example, an ack with E_MSG_KEY_ITM of 3 sends another
                        // SendAbcaDeviceInfo for the same device, and the next ack with 0, or with
                        // no count element, moves on to SendAbcaTimeSync. A non-OK status ends the
                        // chain here.
                        if (frame.Header.sess_status == L3STATUS.L3OK)
                        {
                            if (keyItems > 0)
                                SendAbcaDeviceInfo(frame.Header.app_name, associatedDevice);
                            else
                                SendAbcaTimeSync(frame.Header.app_name);
                        }
                        break;
                    }

                case TABCA_MESSAGES.M_TIME_SYNC_ACK:
                    // Each E_DATE_TIME element is passed to OnDateTimeElement, and the other
                    // elements are ignored.
                    foreach (AbcaMessage.AbcaElement element in message.Elements)
                    {
                        if (element.InfoElement == TABCA_ELEMENTS.E_DATE_TIME)
                            OnDateTimeElement(element);
                    }
                    // A successful time sync asks for waiting-call events from the next-call list.
                    // The first M_WAITING_CALL_EVT that comes back completes startup in its case
                    // below.
                    if (frame.Header.sess_status == L3STATUS.L3OK)
                        SendAbcaWaitForCallEvent(frame.Header.app_name, T_LIST_NUMBER.E_LIST_NEXT_CALL);
                    break;

                case TABCA_MESSAGES.M_DIR_QUERY_ACK:
                case TABCA_MESSAGES.M_DIR_GET_INFO_ACK:
                    {
                        // Query and get-info replies share one parse and one handler. Each reply
                        // yields one TABCA_DIRECTORY, and a later element with the same id
                        // overwrites the earlier value.
                        var directory = new TABCA_DIRECTORY();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_DIRECTORY_ID:
                                    directory.DirectoryId = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_CAUSE:
                                    directory.Cause = (T_C_CAUSE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_TOT_SUB_ITM:
                                    directory.TotalSubscriberItems = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_SURNAME:
                                    // Surname and first name are decoded with ToIsoLatin1, while
                                    // phone number, site, department and subscriber info use
                                    // DefaultEncoding.
                                    directory.Surname = ToIsoLatin1(data);
                                    break;
                                case TABCA_ELEMENTS.E_FIRST_NAME:
                                    directory.Firstname = ToIsoLatin1(data);
                                    break;
                                case TABCA_ELEMENTS.E_PHONE_NUM:
                                    directory.PhoneNumber = DefaultEncoding.GetString(data);
                                    break;
                                case TABCA_ELEMENTS.E_SITE:
                                    directory.Site = DefaultEncoding.GetString(data);
                                    break;
                                case TABCA_ELEMENTS.E_DEPARTMENT:
                                    directory.Department = DefaultEncoding.GetString(data);
                                    break;
                                case TABCA_ELEMENTS.E_DEV_TYPE:
                                    directory.DeviceType = (T_DT_DEV_TYPE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_SUB_INFO:
                                    directory.SubscriberInfo = DefaultEncoding.GetString(data);
                                    break;
                                case TABCA_ELEMENTS.E_DIR_INFO:
                                    // The combined directory-info element is handed whole to
                                    // ParseDirInfo, which fills the fields it carries.
                                    directory.ParseDirInfo(data);
                                    break;
                                case TABCA_ELEMENTS.E_TRANSACTION:
                                    directory.TransactionId = BytesToInt(data);
                                    break;
                            }
                        }
                        // The handler fires whatever cause was read. A non-OK status on a
                        // directory reply was only reported in the header stage, not treated as a
                        // session close.
                        directoryHandler?.Invoke(this, directory);
                        break;
                    }

                case TABCA_MESSAGES.M_PROG_KEY_UPDATE_ACK:
                    // generalCauseHandler fires once for each E_CAUSE element. An acknowledgement
                    // without one produces no callback.
                    foreach (AbcaMessage.AbcaElement element in message.Elements)
                    {
                        var data = (byte[])element.Data;
                        if (element.InfoElement == TABCA_ELEMENTS.E_CAUSE)
                            generalCauseHandler?.Invoke(this, (T_C_CAUSE)data[0]);
                    }
                    break;

                case TABCA_MESSAGES.M_DEVICE_STATUS_ACK:
                    {
                        Log("M_DEVICE_STATUS_ACK::" + frame.Header.app_name.ToString());
                        var statusAck = new TABCA_DEVICE_STATUS_ACK_INFO();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            Log("M_DEVICE_STATUS_ACK:{0}", element.InfoElement);
                            // Each element's id and every raw byte are logged before decoding, so
                            // the device status reply can be read back from the log.
                            foreach (byte b in (byte[])element.Data)
                                Log("M_DEVICE_STATUS_ACK:Byte:{0}", b);

                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_CAUSE:
                                    statusAck.Cause = (T_C_CAUSE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_TOT_DEV_ITM:
                                    // Totals and counts are single bytes, so they range from 0 to
                                    // 255.
                                    statusAck.DeviceCountTotal = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_DEV_ITM:
                                    statusAck.DeviceCount = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_DEV_INFO:
                                    // If E_DEV_INFO or E_LINE_NUM_INFO appears more than once,
                                    // only the last one is kept in statusAck.
                                    statusAck.DeviceInfo = new TABCA_DEVICE_INFO(data);
                                    break;
                                case TABCA_ELEMENTS.E_LINE_NUM_INFO:
                                    statusAck.LineInfo = new TABCA_LINE_INFO(data);
                                    break;
                            }
                        }
                        deviceStatusAckHandler?.Invoke(this, statusAck);
                        break;
                    }

                // The monitor acknowledgement and the monitor event share this parse and both go
                // to startMonitorAckHandler. Nothing set here records which of the two arrived.
                case TABCA_MESSAGES.M_START_DEV_MONITOR_ACK:
                case TABCA_MESSAGES.M_START_DEV_MONITOR_EVT:
                    {
                        var monitorAck = new TABCA_DEV_MONITOR_ACK_INFO();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_CAUSE:
                                    monitorAck.Cause = (T_C_CAUSE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_TOT_DEV_ITM:
                                    monitorAck.ItemCountTotal = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_DEV_ITM:
                                    monitorAck.ItemCount = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_DEV_INFO:
                                    monitorAck.DeviceInfo = new TABCA_DEVICE_INFO(data);
                                    break;
                                case TABCA_ELEMENTS.E_NEW_DEV_INFO:
                                    monitorAck.NewDeviceInfo = new TABCA_NEW_DEVICE_INFO(data);
                                    break;
                                case TABCA_ELEMENTS.E_LINE_NUM_INFO:
                                    monitorAck.LineInfo = new TABCA_LINE_INFO(data);
                                    break;
                                case TABCA_ELEMENTS.E_NEW_LINE_NUM_INFO:
                                    monitorAck.NewLineNumInfo = new TABCA_NEW_LINE_NUM_INFO(data);
                                    break;
                            }
                        }
                        startMonitorAckHandler?.Invoke(this, monitorAck);
                        break;
                    }

                // The stop-monitor acknowledgement is consumed with no state change or callback.
                case TABCA_MESSAGES.M_STOP_DEV_MONITOR_ACK:
                    break;

                case TABCA_MESSAGES.M_CALL_DELIVD_EVT:
                case TABCA_MESSAGES.M_CALL_RECVD_EVT:
                case TABCA_MESSAGES.M_CALL_ESTAB_EVT:
                case TABCA_MESSAGES.M_CALL_FAILED_EVT:
                case TABCA_MESSAGES.M_CALL_RESERV_EVT:
                case TABCA_MESSAGES.M_CALL_CLEARED_EVT:
                case TABCA_MESSAGES.M_CALL_ONHOLD_EVT:
                case TABCA_MESSAGES.M_CALL_RETRIEV_EVT:
                case TABCA_MESSAGES.M_CALL_TRANSFER_EVT:
                case TABCA_MESSAGES.M_CALL_INITIATED_EVT:
                case TABCA_MESSAGES.M_CALL_ORIGINATED_EVT:
                case TABCA_MESSAGES.M_CALL_RECORD_EVT:
                case TABCA_MESSAGES.M_CALL_CAMP_ON_EVT:
                    // Each call event becomes a new AbcaCallHandlingMessage built from the whole
                    // parsed message, and its element decoding is done there rather than here.
                    callHandlingHandler?.Invoke(this, new AbcaCallHandlingMessage(message));
                    break;

                case TABCA_MESSAGES.M_ALTERNATE_CALL_EVT:
                    {
                        // -1 marks a call id whose element was missing, so the handler can tell an
                        // absent active or held call from a real id.
                        int heldCallId = -1;
                        int activeCallId = -1;
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_CALL_ID_ACTIVE:
                                    activeCallId = BytesToInt((byte[])element.Data);
                                    break;
                                case TABCA_ELEMENTS.E_CALL_ID_HELD:
                                    heldCallId = BytesToInt((byte[])element.Data);
                                    break;
                            }
                        }
                        alternateCallHandler?.Invoke(this, activeCallId, heldCallId);
                        break;
                    }

                case TABCA_MESSAGES.M_MSG_NOTIFY_EVT:
                    {
                        var notification = new TMESSAGE_NOTIFICATION();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_DEV_ID:
                                    notification.DeviceId = ToIsoLatin1(data);
                                    break;
                                case TABCA_ELEMENTS.E_APPL_ID:
                                    notification.ApplicationId = (T_AI_APPL_ID)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_MSG_TYPE:
                                    notification.MessageType = (MAX_T_MS_MSG_TYP)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_SUBJECT:
                                    notification.MsgSubject = ToIsoLatin1(data);
                                    break;
                                case TABCA_ELEMENTS.E_DATE_TIME:
                                    // TryParse reads the ISO Latin-1 text with the current
                                    // culture's rules. When the text does not parse, MsgTime keeps
                                    // the value it already had.
                                    DateTime msgTime = DateTime.MinValue;
                                    if (DateTime.TryParse(ToIsoLatin1(data), out msgTime))
                                        notification.MsgTime = msgTime;
                                    break;
                                case TABCA_ELEMENTS.E_PRIORITY:
                                    notification.Priority = (T_CP_PRIORITY)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_CONFIDENTIAL:
                                    notification.Confidentiallity = (MAX_T_CF_CONFIDENTIAL)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_FIRST_NAME:
                                    notification.FirstName = ToIsoLatin1(data);
                                    break;
                                case TABCA_ELEMENTS.E_SURNAME:
                                    notification.SurName = ToIsoLatin1(data);
                                    break;
                                case TABCA_ELEMENTS.E_PHONE_NUM:
                                    notification.PhoneNumber = ToIsoLatin1(data);
                                    break;
                                case TABCA_ELEMENTS.E_MSG_SIZE:
                                    notification.MsgSize = BytesToInt(data);
                                    break;
                                case TABCA_ELEMENTS.E_TEXT:
                                    notification.MsgText = ToIsoLatin1(data);
                                    break;
                                case TABCA_ELEMENTS.E_NOTIFY_DEV:
                                    notification.NotificationDevice = ToIsoLatin1(data);
                                    break;
                                case TABCA_ELEMENTS.E_MINI_MESSAGE:
                                    notification.MiniMessage = ToIsoLatin1(data);
                                    break;
                                case TABCA_ELEMENTS.E_TOT_MBOX_ITM:
                                    // Mailbox totals and new-item counts are single bytes, from 0
                                    // to 255 each.
                                    notification.TotMsgItems = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_NEW_MBOX_ITM:
                                    notification.NewMsgItems = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_TOT_VOICE_MBOX_ITM:
                                    notification.TotVoiceMailMsgItems = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_TOT_FAX_MBOX_ITM:
                                    notification.TotFaxMsgItems = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_TOT_EMAIL_MBOX_ITM:
                                    notification.TotEmailMsgItems = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_NEW_VOICE_MBOX_ITM:
                                    notification.NewVoiceMailMsgItems = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_NEW_FAX_MBOX_ITM:
                                    notification.NewFaxMsgItems = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_NEW_EMAIL_MBOX_ITM:
                                    notification.NewEmailMsgItems = data[0];
                                    break;
                            }
                        }
                        messageNotificationHandler?.Invoke(this, notification);
                        break;
                    }

                case TABCA_MESSAGES.M_WAITING_CALL_EVT:
                    // The first waiting-call event ends the startup chain and is not passed to
                    // waitingCallHandler. It sets connected, asks the extended session for camp-on
                    // list events, and fires readyHandler with this frame's session name. Every
                    // later event is forwarded as an AbcaWaitingCallMessage.
                    if (connected)
                    {
                        waitingCallHandler?.Invoke(this, new AbcaWaitingCallMessage(message));
                    }
                    else
                    {
                        connected = true;
                        SendAbcaWaitForCallEvent(TSESSION_NAME.SS_SBC_EXTENDED, T_LIST_NUMBER.E_LIST_CAMP_ON);
                        readyHandler?.Invoke(this, frame.Header.app_name);
                    }
                    break;

                case TABCA_MESSAGES.M_DEVICE_FEATURE_EVT:
                    {
                        // Device, feature and state from one event are gathered into a single
                        // TDEVICE_FEATURE, which is passed to deviceFeatureHandler.
                        var feature = new TDEVICE_FEATURE();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_ASSOC_DEV:
                                    feature.Device = DefaultEncoding.GetString(data);
                                    break;
                                case TABCA_ELEMENTS.E_DEV_FEATURE:
                                    feature.DeviceFeature = (T_DF_DEV_FEATURE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_FEATURE_STATE:
                                    feature.FeatureState = (T_FS_FEATURE_STATE)data[0];
                                    break;
                            }
                        }
                        deviceFeatureHandler?.Invoke(this, feature);
                        break;
                    }

                case TABCA_MESSAGES.M_HARD_KEY_EVT:
                    foreach (AbcaMessage.AbcaElement element in message.Elements)
                    {
                        var data = (byte[])element.Data;
                        // Only E_MSG_KEY elements act here, each one passed on to
                        // OnMessageKeyElement in arrival order.
                        if (element.InfoElement == TABCA_ELEMENTS.E_MSG_KEY)
                            OnMessageKeyElement(element);
                    }
                    break;

                case TABCA_MESSAGES.M_PROG_KEY_UPDATE_EVT:
                    {
                        var keyInfo = new TKEY_INFO();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_KEY_NUM:
                                    keyInfo.KeyNum = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_KEY_TYPE:
                                    keyInfo.KeyType = (T_KT_KEY_TYPE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_KEY_FUNCT:
                                    // The key function is built from all bytes of the element by
                                    // ToInteger with its flag set to true, then cast to
                                    // T_KF_KEY_FUNCT.
                                    keyInfo.KeyFunc = (T_KF_KEY_FUNCT)ToInteger(data, true);
                                    break;
                                case TABCA_ELEMENTS.E_KEY_PARAM:
                                    // Each E_KEY_PARAM element is appended, so several parameters
                                    // are kept in the order they arrived.
                                    keyInfo.KeyParams.Add(ToIsoLatin1(data));
                                    break;
                            }
                        }
                        keyInfoHandler?.Invoke(this, keyInfo);
                        break;
                    }

                case TABCA_MESSAGES.M_ALARM_EVT:
                    {
                        var alarm = new TABCA_ALARM();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_ALARM_TYPE:
                                    alarm.AlarmType = (TABCA_ALARM.T_AT_ALARM_TYPE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_DATE_TIME:
                                    // The alarm time comes from ParseTimestamp on the raw bytes,
                                    // not from the text parse used for message notifications.
                                    alarm.AlarmDate = ParseTimestamp(data);
                                    break;
                                case TABCA_ELEMENTS.E_TEXT:
                                    alarm.AlarmText = DefaultEncoding.GetString(data);
                                    break;
                            }
                        }
                        alarmHandler?.Invoke(this, alarm);
                        break;
                    }

                case TABCA_MESSAGES.M_DEVICE_MONITOR_EVT:
                    {
                        var deviceStatus = new TABCA_DEVICE_STATUS();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            // Each element is decoded in its own try block, so a failure on one
                            // element does not stop the others.
                            try
                            {
                                var data = (byte[])element.Data;
                                // Elements with no data are skipped, so every decode below can
                                // read data[0] without an index error.
                                if (data == null || data.Length == 0)
                                    continue;

                                switch (element.InfoElement)
                                {
                                    case TABCA_ELEMENTS.E_DEV_ID:
                                        deviceStatus.Device = DefaultEncoding.GetString(data);
                                        break;
                                    case TABCA_ELEMENTS.E_LINE_NUM:
                                    // Both line-number ids go to ParseLineDevice, and the element
                                    // id is passed along so it can tell the current line from the
                                    // new one.
                                    case TABCA_ELEMENTS.E_NEW_LINE_NUM:
                                        deviceStatus.ParseLineDevice(data, element.InfoElement);
                                        break;
                                    case TABCA_ELEMENTS.E_DEV_STATUS:
                                        deviceStatus.DeviceStatus = (T_DS_STATUS)data[0];
                                        break;
                                    case TABCA_ELEMENTS.E_TOPOLOGIE:
                                        deviceStatus.ParseTopology(data);
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // The exception is logged through oxeLibrary and the loop
                                // continues. deviceStatusHandler still fires with whatever fields
                                // were filled.
                                oxeLibrary.LogException(ex);
                            }
                        }
                        deviceStatusHandler?.Invoke(this, deviceStatus);
                        break;
                    }

                case TABCA_MESSAGES.M_TEXT_OUTPUT:
                    {
                        var textOutput = new TTEXT_OUTPUT();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_CALL_ID:
                                    // The call id may span several bytes and is combined by
                                    // BytesToInt, while the text is decoded with DefaultEncoding.
                                    textOutput.CallId = BytesToInt(data);
                                    break;
                                case TABCA_ELEMENTS.E_TEXT:
                                    textOutput.Text = DefaultEncoding.GetString(data);
                                    break;
                            }
                        }
                        textOutputHandler?.Invoke(this, textOutput);
                        break;
                    }

                case TABCA_MESSAGES.M_MENU_DISPLAY:
                    {
                        var menu = new TMENU_DISPLAY();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_MENU_ID:
                                    menu.MenuId = (T_MI_MENU_ID)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_CALL_ID:
                                    // The menu's call id is taken from the first data byte only.
                                    menu.CallId = data[0];
                                    break;
                                case TABCA_ELEMENTS.E_DEV_ID:
                                    menu.DeviceId = DefaultEncoding.GetString(data);
                                    break;
                                case TABCA_ELEMENTS.E_MENU_TEXT_ID:
                                    menu.MenuTextId = (T_SBC_MT_TEXT_ID)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_FUNCT_ID_LIST_LONG:
                                    // The long function-id list is handed whole to SetFunctionIds,
                                    // which decodes it into the menu.
                                    menu.SetFunctionIds(data);
                                    break;
                            }
                        }
                        menuDisplayHandler?.Invoke(this, menu);
                        break;
                    }

                case TABCA_MESSAGES.M_KEYPAD_DIGIT:
                    foreach (AbcaMessage.AbcaElement element in message.Elements)
                    {
                        // Each digit element causes its own digitHandler call, in arrival order.
                        if (element.InfoElement == TABCA_ELEMENTS.E_DIGIT)
                        {
                            // The try covers both the cast and the handler call. Any exception,
                            // including one thrown by a subscriber, is swallowed and the next
                            // element is still processed.
                            try
                            {
                                var digit = (T_DG_DIGIT)((byte[])element.Data)[0];
                                digitHandler?.Invoke(this, digit);
                            }
                            catch
                            {
                            }
                        }
                    }
                    break;

                case TABCA_MESSAGES.M_WIN_EXTENSION_EVT:
                    {
                        var extension = new E_WIN_EXTENSION();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID:
                                    // The action id is read from a single byte, while call id,
                                    // function and sequence may span several bytes and use
                                    // BytesToInt.
                                    extension.ActionId = (T_WIN_WINDOW_ACTION_ID)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_CALL_ID:
                                    extension.CallId = BytesToInt(data);
                                    break;
                                case TABCA_ELEMENTS.E_FUNCTION:
                                    extension.Function = BytesToInt(data);
                                    break;
                                case TABCA_ELEMENTS.E_SEQUENCE:
                                    extension.Sequence = BytesToInt(data);
                                    break;
                            }
                        }
                        winExtensionHandler?.Invoke(this, extension);
                        break;
                    }

                case TABCA_MESSAGES.M_WIN_WINDOW_EVT:
                    {
                        var window = new E_WIN_WINDOW();
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID:
                                    window.ActionId = (T_WIN_WINDOW_ACTION_ID)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_FUNCTION:
                                    window.Function = BytesToInt(data);
                                    break;
                                case TABCA_ELEMENTS.E_SEQUENCE:
                                    window.Sequence = BytesToInt(data);
                                    break;
                                case TABCA_ELEMENTS.E_WINDOW_ELT:
                                    // Each E_WINDOW_ELT element is added to the window in turn, so
                                    // one event can carry several window elements.
                                    window.AddWindowElt(data);
                                    break;
                            }
                        }
                        winWindowHandler?.Invoke(this, window);
                        break;
                    }

                case TABCA_MESSAGES.M_DOWNLOAD_START_ACK:
                case TABCA_MESSAGES.M_DOWNLOAD_DATA_ACK:
                case TABCA_MESSAGES.M_DOWNLOAD_STOP_ACK:
                    {
                        var download = new DOWNLOAD_INFO();
                        // Msg records which of the three download acknowledgements arrived, so one
                        // handler can tell start, data and stop apart.
                        download.Msg = message.MessageId;
                        foreach (AbcaMessage.AbcaElement element in message.Elements)
                        {
                            var data = (byte[])element.Data;
                            switch (element.InfoElement)
                            {
                                case TABCA_ELEMENTS.E_CAUSE:
                                    download.Cause = (T_C_CAUSE)data[0];
                                    break;
                                case TABCA_ELEMENTS.E_APPL_DATA:
                                    // Data is assigned the element's byte array itself, not a
                                    // copy, so the handler receives the same bytes the parsed
                                    // message holds.
                                    download.Data = data;
                                    break;
                                case TABCA_ELEMENTS.E_TOTAL_BLOCKS:
                                    download.TotalBlocks = BytesToInt(data);
                                    break;
                                case TABCA_ELEMENTS.E_BLOCK_NUM:
                                    download.BlockNumber = BytesToInt(data);
                                    break;
                            }
                        }
                        downloadHandler?.Invoke(this, download);
                        break;
                    }

                case TABCA_MESSAGES.M_CHECK_SESSION:
                    // A session check is answered with an acknowledgement on the same session
                    // name, and no state changes.
                    SendAbcaCheckSessionAck(frame.Header.app_name);
                    break;

                default:
                    // Unknown message ids are only logged, and no handler fires for them.
                    Log("!!!! UNHANDLED ABC-A Message: {0} !!!!", message.MessageId);
                    break;
            }
        }
        #endregion
    }
}
