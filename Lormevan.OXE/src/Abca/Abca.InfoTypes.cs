/*
 * Holds the data objects that carry decoded ABCA message content: waiting-call lists and counters,
 * key and device-feature settings, alarms, directory entries, and session, monitoring and status
 * acknowledgements. It also holds a small frame that pairs a message header with a payload byte
 * array. Most types are property bags whose constructors set fields to NOT_DEFINED enum members,
 * empty strings, zero, -1 or null, so a field that no message has filled reads as that default.
 * The directory, device and line types also decode raw byte arrays: they check the length against
 * a fixed layout, then slice length-prefixed strings and single-byte codes out of it, and keep the
 * defaults when the layout does not match. The NEW_ variants derive from the device and line
 * types, write the base's protected fields and read extra location bytes; the acknowledgement
 * objects hold these decoded parts by reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Lormevan.OXE.Abca
{
    public partial class Abca : IDisposable
    {
        #region Class EventArgs

        #region AbcaWaitingCall

        /// <summary>
        /// Services:
        /// - Calls Queuing (End To End signaling)
        ///   
        /// References:
        /// - ReferenceGuide PUW ABCA: chp 22.2.1 "Waiting call message"
        /// </summary>
        public partial class AbcaWaitingCallMessage
        {
            public partial class TWAIT_LIST
            {
                /// <summary>
                /// Gives every field a neutral starting value: NOT_DEFINED list number and action,
                /// zero parameters, an empty wait text and both flags false, so an entry that is
                /// built but never filled prints as an empty string.
                /// </summary>
                public TWAIT_LIST()
                {
                    listNumber = T_LIST_NUMBER.E_LIST_NOT_DEFINED;
                    listAction = T_LIST_ACTION.E_A_LIST_NOT_DEFINED;
                    wParam1 = 0;
                    wParam2 = 0;
                    waitText = String.Empty;
                    isEmergencyCall = false;
                    isVipCall = false;
                }

                public T_LIST_NUMBER ListNumber { get { return listNumber; } set { listNumber = value; } }
                public T_LIST_ACTION ListAction { get { return listAction; } set { listAction = value; } }
                public int WParam1 { get { return wParam1; } set { wParam1 = value; } }
                public int WParam2 { get { return wParam2; } set { wParam2 = value; } }
                public string WaitText { get { return waitText; } set { waitText = value; } }
                public bool IsEmergencyCall { get { return isEmergencyCall; } set { isEmergencyCall = value; } }
                public bool IsVipCall { get { return isVipCall; } set { isVipCall = value; } }

                /// <summary>
                /// Returns only the wait text, so any list control or log that shows this object
                /// displays that text; if WaitText was set to null, the result is null.
                /// </summary>
                public override string ToString()
                {
                    return waitText;
                }
            }

            /// <summary>
            /// Counters and flags from a waiting-call message; the class only stores what its
            /// caller assigns and checks nothing, so negative or inconsistent counts are kept as
            /// given.
            /// </summary>
            public class TWAIT_CALL
            {
                /// <summary>
                /// Starts all queue counters at zero and both flags false, so a fresh instance
                /// reports empty queues with no threshold reached.
                /// </summary>
                public TWAIT_CALL()
                {
                    totalNormalWaitingCalls = 0;
                    totalUrgentWaitingCalls = 0;
                    totalCallsInTrunkQueue = 0;
                    totalCallsInExtensionQueue = 0;
                    totalCallsInExtendendTrunkQueue = 0;
                    thresHoldReached = false;
                    isPriorityCall = false;
                }

                /// <summary>
                /// The attribute hides each backing field from the debugger's variable windows, so
                /// only the matching public properties show there; it has no effect at run time.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                private int totalNormalWaitingCalls;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                private int totalUrgentWaitingCalls;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                private int totalCallsInTrunkQueue;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                private int totalCallsInExtensionQueue;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                private int totalCallsInExtendendTrunkQueue;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                private bool thresHoldReached;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                private bool isPriorityCall;

                public int TotalNormalWaitingCalls { get => totalNormalWaitingCalls; set => totalNormalWaitingCalls = value; }

                public int TotalUrgentWaitingCalls { get => totalUrgentWaitingCalls; set => totalUrgentWaitingCalls = value; }

                public int TotalCallsInTrunkQueue { get => totalCallsInTrunkQueue; set => totalCallsInTrunkQueue = value; }

                public int TotalCallsInExtensionQueue { get => totalCallsInExtensionQueue; set => totalCallsInExtensionQueue = value; }

                public int TotalCallsInExtendendTrunkQueue { get => totalCallsInExtendendTrunkQueue; set => totalCallsInExtendendTrunkQueue = value; }

                public bool ThresHoldReached { get => thresHoldReached; set => thresHoldReached = value; }

                public bool IsPriorityCall { get => isPriorityCall; set => isPriorityCall = value; }
            }
        }
        #endregion AbcaWaitingCall
        #endregion Class EventsArgs

        #region internal classes

        /// <summary>
        /// Pairs one API header with a raw payload buffer; the buffer length is set at
        /// construction, but the Payload setter can swap in an array of any size, or null.
        /// </summary>
        class MessageFrame
        {
            AbcaMessage.T_MSG_API_HEADER header;
            byte[] payload;

            /// <summary>
            /// Allocates a zero-filled payload of exactly size bytes and a fresh header; a size of
            /// 0 gives an empty array, and a negative size makes the array creation throw
            /// OverflowException.
            /// </summary>
            public MessageFrame(int size)
            {
                header = new AbcaMessage.T_MSG_API_HEADER();
                payload = new byte[size];
            }

            public AbcaMessage.T_MSG_API_HEADER Header
            {
                get
                {
                    return header;
                }
                set
                {
                    header = value;
                }
            }

            public byte[] Payload
            {
                get
                {
                    return payload;
                }
                set
                {
                    payload = value;
                }
            }
        }
        

        #endregion

        #region Enums/TABCA_xxx

        #region TKEY_INFO

        /// <summary>
        /// Describes one key: its number, its type and function codes, and a list of string
        /// parameters that starts empty rather than null.
        /// </summary>
        public class TKEY_INFO
        {
            public TKEY_INFO()
            {
                keyNum = 0;
                keyType = T_KT_KEY_TYPE.E_KT_NOT_DEFINED;
                keyFunc = T_KF_KEY_FUNCT.E_KF_NOT_DEFINED;
                // Created here so callers can add parameters at once without a null check; the
                // public setter can still replace the list with null.
                keyParams = new List<string>();
            }

            private int keyNum;
            private T_KT_KEY_TYPE keyType;
            private T_KF_KEY_FUNCT keyFunc;
            private List<string> keyParams;

            public int KeyNum
            {
                get
                {
                    return keyNum;
                }
                set
                {
                    keyNum = value;
                }
            }

            public T_KT_KEY_TYPE KeyType
            {
                get
                {
                    return keyType;
                }
                set
                {
                    keyType = value;
                }
            }

            public T_KF_KEY_FUNCT KeyFunc
            {
                get
                {
                    return keyFunc;
                }
                set
                {
                    keyFunc = value;
                }
            }

            public List<string> KeyParams
            {
                get { return keyParams; }
                set { keyParams = value; }
            }
        }

        #endregion

        #region TDEVICE_FEATURE

        public class TDEVICE_FEATURE
        {
            /// <summary>
            /// Device starts as an empty string and both enums as NOT_DEFINED, so an unfilled
            /// instance names no device and no feature.
            /// </summary>
            public TDEVICE_FEATURE()
            {
                device = string.Empty;
                deviceFeature = T_DF_DEV_FEATURE.E_DF_NOT_DEFINED;
                featureState = T_FS_FEATURE_STATE.E_FS_NOT_DEFINED;
            }

            private string device;
            private T_DF_DEV_FEATURE deviceFeature;
            private T_FS_FEATURE_STATE featureState;

            public string Device
            {
                get
                {
                    return device;
                }
                set
                {
                    device = value;
                }
            }

            public T_DF_DEV_FEATURE DeviceFeature
            {
                get
                {
                    return deviceFeature;
                }
                set
                {
                    deviceFeature = value;
                }
            }

            public T_FS_FEATURE_STATE FeatureState
            {
                get
                {
                    return featureState;
                }
                set
                {
                    featureState = value;
                }
            }

        }

        #endregion

        #region TABCA_ALARM

        /// <summary>
        /// Carries one alarm: its type code, the time it was raised and its text, each replaceable
        /// through a plain setter.
        /// </summary>
        public class TABCA_ALARM
        {
            public TABCA_ALARM()
            {
                alarmType = T_AT_ALARM_TYPE.E_AT_NOT_DEFINED;
                // DateTime.MinValue stays here until a date is assigned, so any real alarm time
                // compares later than an unset one.
                alarmDate = DateTime.MinValue;
                alarmText = String.Empty;
            }

            private T_AT_ALARM_TYPE alarmType;
            private DateTime alarmDate;
            private string alarmText;

            /// <summary>
            /// The codes run from 0x0 to 0x10 without gaps; casting a number outside that range
            /// still yields an enum value, but one with no named member, which ToString prints as a
            /// number.
            /// </summary>
            public enum T_AT_ALARM_TYPE
            {
                E_AT_NOT_DEFINED = 0x0,
                E_AT_EXCESS_ERR = 0x1,
                E_AT_MINOR = 0x2,
                E_AT_MAJOR = 0x03,
                E_AT_DISK_FULL = 0x4,
                E_AT_MINI_MSG = 0x5,
                E_AT_LINK_LINE = 0x6,
                E_AT_DIRECTORY = 0x7,
                E_AT_TIME_SYNC = 0x8,
                E_AT_NOTIFICATION = 0x9,
                E_AT_NEW_LANG = 0xA,
                E_AT_PASSWORD = 0xB,
                E_AT_EXTENS2 = 0xC,
                E_AT_EXTENS3 = 0xD,
                E_AT_EXTENS4 = 0xE,
                E_AT_EXTENS5 = 0xF,
                E_AT_EXTENS6 = 0x10
            }

            public T_AT_ALARM_TYPE AlarmType
            {
                get
                {
                    return alarmType;
                }
                set
                {
                    alarmType = value;
                }
            }

            public DateTime AlarmDate
            {
                get
                {
                    return alarmDate;
                }
                set
                {
                    alarmDate = value;
                }
            }

            public string AlarmText
            {
                get
                {
                    return alarmText;
                }
                set
                {
                    alarmText = value;
                }
            }
        }

        #endregion TABCA_ALARM

        #region TABCA_DIRECTORY

        /// <summary>
        /// Gathers one directory transaction: identifiers, the search fields, the cause, and the
        /// list of matching entries that ParseDirInfo decodes.
        /// </summary>
        public class TABCA_DIRECTORY
        {
            public TABCA_DIRECTORY()
            {
                // Cause starts as E_C_NORMAL, not a not-defined member, so an instance that never
                // receives a cause reports normal.
                cause = T_C_CAUSE.E_C_NORMAL;
                deviceType = T_DT_DEV_TYPE.E_DT_NOT_DEFINED;
                transactionId = 0;
                directoryId = 0;
                totalSubscriberItems = 0;
                functionCode = 0;
                surname = string.Empty;
                firstname = string.Empty;
                phoneNumber = string.Empty;
                site = string.Empty;
                department = string.Empty;
                subscriberInfo = String.Empty;
                directory = new List<DirInfo>();
            }

            private T_C_CAUSE cause;
            private T_DT_DEV_TYPE deviceType;
            private int transactionId;
            private int directoryId;
            private int totalSubscriberItems;
            private int functionCode;
            private string surname;
            private string firstname;
            private string phoneNumber;
            private string site;
            private string department;
            private string subscriberInfo;
            /// <summary>
            /// Exposed through a getter only and created in the constructor, so it is never null;
            /// ParseDirInfo appends to it, and callers read or clear it through the same reference.
            /// </summary>
            private List<DirInfo> directory;

            /// <summary>
            /// One decoded directory entry holding three strings taken from a length-prefixed
            /// record; all three start empty.
            /// </summary>
            public class DirInfo
            {
                public DirInfo()
                {
                    firstName = string.Empty;
                    surName = string.Empty;
                    extension = string.Empty;
                }

                private string firstName;
                private string surName;
                private string extension;

                public string FirstName
                {
                    get { return firstName; }
                    set { firstName = value; }
                }

                public string SurName
                {
                    get { return surName; }
                    set { surName = value; }
                }

                public string Extension
                {
                    get { return extension; }
                    set { extension = value; }
                }

                public override string ToString()
                {
                    // Formats as surname, first name and extension separated by single spaces; for
                    // surname A, first name B and extension 12 this gives "A B 12".
                    return String.Format("{0} {1} {2}",surName, firstName, extension);
                }
            }

            /// <summary>
            /// Decodes one record laid out as [surname length][surname][first-name length][first
            /// name][extension length][extension], each length one byte, and appends it to
            /// Directory. For the 12-byte record 3,s,s,s,4,f,f,f,f,2,e,e the surname comes from
            /// bytes 1–3, the first name from 5–8 and the extension from 10–11. The loop body runs
            /// at most once, so each call adds zero or one entry.
            /// </summary>
            public void ParseDirInfo(byte[] ie)
            {
                // Null arrays and arrays shorter than two bytes are ignored and leave Directory
                // unchanged.
                if (ie != null && ie.Length >= 2)
                {
                    while (true)
                    {
                        // A zero surname length ends parsing with nothing added; the value comes
                        // from a byte, so it is never negative.
                        int surNameLen = ie[0];                     
                        if (surNameLen <= 0)
                        {
                            return;
                        }

                        // The first-name length byte sits right after the surname, at index
                        // surNameLen + 1; if the array ends before it, no entry is added.
                        if (ie.Length <= (surNameLen + 1))
                        {                           
                            break;
                        }
                        int firstNameLen = ie[surNameLen + 1];

                        // The same test for the extension length byte at surNameLen + firstNameLen
                        // + 2; passing it also shows that all first-name bytes lie inside the
                        // array.
                        if (ie.Length <= (surNameLen + firstNameLen + 2))
                        {                            
                            break;
                        }
                        int extensionLen = ie[surNameLen + firstNameLen + 2];

                        DirInfo newDir = new DirInfo();
                        // Offsets follow the layout: the surname starts after the first length
                        // byte, the first name after the surname and its length byte, and the
                        // extension after both names and all three length bytes.
                        newDir.SurName = ToIsoLatin1(ie, 1, surNameLen);
                        newDir.FirstName = ToIsoLatin1(ie, surNameLen + 2, firstNameLen);
                        newDir.Extension = ToIsoLatin1(ie, surNameLen + firstNameLen + 3, extensionLen);

                        directory.Add(newDir);
                        // Leaves after one record; any bytes after the extension are not read.
                        break;
                    }
                }
            }
            public int TransactionId
            {
                get
                {
                    return transactionId;
                }
                set
                {
                    transactionId = value;
                }
            }

            public T_C_CAUSE Cause
            {
                get
                {
                    return cause;
                }
                set
                {
                    cause = value;
                }
            }

            public T_DT_DEV_TYPE DeviceType
            {
                get
                {
                    return deviceType;
                }
                set
                {
                    deviceType = value;
                }
            }

            public int DirectoryId
            {
                get
                {
                    return directoryId;
                }
                set
                {
                    directoryId = value;
                }
            }

            public int TotalSubscriberItems
            {
                get
                {
                    return totalSubscriberItems;
                }
                set
                {
                    totalSubscriberItems = value;
                }
            }

            public string Surname
            {
                get
                {
                    return surname;
                }
                set
                {
                    surname = value;
                }
            }

            public string Firstname
            {
                get
                {
                    return firstname;
                }
                set
                {
                    firstname = value;
                }
            }

            public string PhoneNumber
            {
                get
                {
                    return phoneNumber;
                }
                set
                {
                    phoneNumber = value;
                }
            }

            public string Site
            {
                get
                {
                    return site;
                }
                set
                {
                    site = value;
                }
            }

            public string Department
            {
                get
                {
                    return department;
                }
                set
                {
                    department = value;
                }
            }

            public int Function
            {
                get
                {
                    return functionCode;
                }
                set
                {
                    functionCode = value;
                }
            }

            public string SubscriberInfo
            {
                get
                {
                    return subscriberInfo;
                }
                set
                {
                    subscriberInfo = value;
                }
            }

            public List<DirInfo> Directory
            {
                get { return directory; }
            }
        }

        #endregion TABCA_DIRECTORY
      

        #region TABCA_STARTSESSION_ACK_INFO

        /// <summary>
        /// Holds the result of a session start acknowledgement: session name, cause, id, license,
        /// version, node name, and the PBX hardware and software types.
        /// </summary>
        public class TABCA_STARTSESSION_ACK_INFO
        {
            public TABCA_STARTSESSION_ACK_INFO()
            {
                session = TSESSION_NAME.SS_NULL;
                cause = T_C_CAUSE.E_C_NORMAL;
                // SessionId and AbcaVersion stay -1, and NodeName and License stay empty, until
                // assigned; pbxHwType and pbxSwType are not set here, so they start at their
                // enum's zero value.
                sessionId = -1;
                nodeName = string.Empty;
                abcaVersion = -1;
                license = string.Empty;
            }

            private TSESSION_NAME session;
            private T_C_CAUSE cause;
            private int sessionId;
            private string license;
            private int abcaVersion;
            private string nodeName;
            private T_HW_HARDWARE pbxHwType;
            private T_SW_SOFTWARE pbxSwType;

            public TSESSION_NAME Session
            {
                get
                {
                    return session;
                }
                set
                {
                    session = value;
                }
            }

            public T_C_CAUSE Cause
            {
                get
                {
                    return cause;
                }
                set
                {
                    cause = value;
                }
            }

            public int SessionId
            {
                get
                {
                    return sessionId;
                }
                set
                {
                    sessionId = value;
                }
            }

            public string License
            {
                get
                {
                    return license;
                }
                set
                {
                    license = value;
                }
            }

            public int AbcaVersion
            {
                get
                {
                    return abcaVersion;
                }
                set
                {
                    abcaVersion = value;
                }
            }

            public string NodeName
            {
                get
                {
                    return nodeName;
                }
                set
                {
                    nodeName = value;
                }
            }

            public T_HW_HARDWARE PbxHwType
            {
                get
                {
                    return pbxHwType;
                }
                set
                {
                    pbxHwType = value;
                }
            }

            public T_SW_SOFTWARE PbxSwType
            {
                get
                {
                    return pbxSwType;
                }
                set
                {
                    pbxSwType = value;
                }
            }
        }

        #endregion

        #region TABCA_DEV_MONITOR_ACK_INFO

        /// <summary>
        /// The four detail objects start as null and change only through their setters, so readers
        /// must check each one for null before use; ItemCount and ItemCountTotal are plain counters
        /// filled by the caller.
        /// </summary>
        public class TABCA_DEV_MONITOR_ACK_INFO
        {
            public TABCA_DEV_MONITOR_ACK_INFO()
            {
                cause = T_C_CAUSE.E_C_NORMAL;
                itemCount = 0;
                itemCountTotal = 0;
                deviceInfo = null;
                groupInfo = null;
                lineInfo = null;
                newDeviceInfo = null;
                newLineNumInfo = null;
            }

            private T_C_CAUSE cause;
            private int itemCount;
            private int itemCountTotal;
            private TABCA_DEVICE_INFO deviceInfo;
            private TABCA_LINE_INFO lineInfo;
            private TABCA_NEW_DEVICE_INFO newDeviceInfo;
            private TABCA_NEW_LINE_NUM_INFO newLineNumInfo;
            private List<string> groupInfo;

            public void ParseGroupInfo(byte[] ieData)
            {
                if (groupInfo == null) groupInfo = new List<string>();
            }

            public T_C_CAUSE Cause
            {
                get
                {
                    return cause;
                }
                set
                {
                    cause = value;
                }
            }

            public TABCA_DEVICE_INFO DeviceInfo
            {
                get
                {
                    return deviceInfo;
                }
                set
                {
                    deviceInfo = value;
                }
            }

            public TABCA_LINE_INFO LineInfo
            {
                get
                {
                    return lineInfo;
                }
                set
                {
                    lineInfo = value;
                }
            }

            public TABCA_NEW_DEVICE_INFO NewDeviceInfo
            {
                get
                {
                    return newDeviceInfo;
                }
                set
                {
                    newDeviceInfo = value;
                }
            }

            public TABCA_NEW_LINE_NUM_INFO NewLineNumInfo
            {
                get
                {
                    return newLineNumInfo;
                }
                set
                {
                    newLineNumInfo = value;
                }
            }

            public int ItemCountTotal
            {
                get
                {
                    return itemCountTotal;
                }
                set
                {
                    itemCountTotal = value;
                }
            }

            public int ItemCount
            {
                get
                {
                    return itemCount;
                }
                set
                {
                    itemCount = value;
                }
            }
        }

        #endregion TABCA_DEV_MONITOR_ACK_INFO

        #region TABCA_DEVICE_STATUS_ACK_INFO

        /// <summary>
        /// Only Cause is set here; DeviceInfo and LineInfo stay null and both counts stay zero
        /// until assigned.
        /// </summary>
        public class TABCA_DEVICE_STATUS_ACK_INFO
        {
            public TABCA_DEVICE_STATUS_ACK_INFO()
            {
                cause = T_C_CAUSE.E_C_NORMAL;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private T_C_CAUSE cause;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private TABCA_DEVICE_INFO deviceInfo;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private TABCA_LINE_INFO lineInfo;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private int deviceCountTotal;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private int deviceCount;

            public T_C_CAUSE Cause { get => cause; set => cause = value; }

            public TABCA_DEVICE_INFO DeviceInfo { get => deviceInfo; set => deviceInfo = value; }

            public TABCA_LINE_INFO LineInfo { get => lineInfo; set => lineInfo = value; }

            public int DeviceCountTotal { get => deviceCountTotal; set => deviceCountTotal = value; }

            public int DeviceCount { get => deviceCount; set => deviceCount = value; }
        }

        #endregion TABCA_DEVICE_STATUS_ACK_INFO
       
        #region TABCA_DEVICE_INFO

        /// <summary>
        /// A decoded device record; the fields are protected so that TABCA_NEW_DEVICE_INFO can fill
        /// them from its own layout, while the public properties are read-only.
        /// </summary>
        public class TABCA_DEVICE_INFO
        {
            /// <summary>
            /// Chains to the byte-array constructor with null, which sets the defaults and skips
            /// parsing; the derived class reaches this constructor implicitly.
            /// </summary>
            public TABCA_DEVICE_INFO() : this(null) { }

            public TABCA_DEVICE_INFO(byte[] ieData)
            {
                _deviceId = string.Empty;
                _deviceType = T_DT_DEV_TYPE.E_DT_NOT_DEFINED;
                _deviceStatus = T_DS_STATUS.E_DS_NOT_DEFINED;

                if ( ieData != null )
                {
                    this.ParseDeviceInfo(ieData);
                }
            }

            public override string ToString()
            {
                return string.Format("DeviceId:{0}, Type:{1}, Status:{2}", this._deviceId, this._deviceType, this._deviceStatus);
            }

            /// <summary>
            /// Accepts only the exact layout [id length][id bytes][type][status], so the array must
            /// be id length + 3 bytes and at least 12 bytes long, which means an id of 9 bytes or
            /// more. For a 12-byte array that starts with 9, bytes 1–9 form the id, byte 10 the
            /// type and byte 11 the status. Any other shape keeps the defaults.
            /// </summary>
            private void ParseDeviceInfo(byte[] data)
            {
                try
                {
                    // DeviceInfo::{ Len_(8bits) + DeviceId(ABDst_t) + Type(8bits) + Status(8bits) }
                    while (data.Length >= 4)
                    {
                        // Rejects arrays of 11 bytes or fewer; together with the exact-length test
                        // below, this requires an id of at least 9 bytes.
                        if (data.Length <= 11) break;

                        int len = data[0];
                        // A zero length, or a length that does not account for exactly the id,
                        // type and status bytes, stops parsing; a length of 9 needs 12 bytes and a
                        // length of 10 needs 13.
                        if (len <= 0 || data.Length != len + 3) break;

                        _deviceId = DefaultEncoding.GetString(data, 1, len);
                        // Because the length is exact, Length - 2 and Length - 1 are the two bytes
                        // right after the id, the same positions as len + 1 and len + 2.
                        _deviceType = (T_DT_DEV_TYPE)data[data.Length - 2];
                        _deviceStatus = (T_DS_STATUS)data[data.Length - 1];
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // Decoding failures are written to Trace and swallowed, so parsing never makes
                    // the constructor throw.
                    Trace.WriteLine(ex.Message + ex.StackTrace);
                }
            }

            protected string _deviceId;
            protected T_DT_DEV_TYPE _deviceType;
            protected T_DS_STATUS _deviceStatus;

            /// <summary>
            /// There are no setters: values come only from parsing in the constructor or from a
            /// derived class writing the protected fields.
            /// </summary>
            public string DeviceId { get { return _deviceId; } }
            public T_DT_DEV_TYPE DeviceType { get { return _deviceType; } }
            public T_DS_STATUS DeviceStatus { get { return _deviceStatus; } }
        }

        #endregion TABCA_DEVICE_INFO
        #region TABCA_NEW_DEVICE_INFO

        /// <summary>
        /// Extends the device record with five location numbers read after the type and status
        /// bytes.
        /// </summary>
        public class TABCA_NEW_DEVICE_INFO : TABCA_DEVICE_INFO
        {
            /// <summary>
            /// The implicit base constructor runs first and sets the id, type and status defaults
            /// without parsing; the location fields then start at -1 and keep that value when the
            /// data is rejected.
            /// </summary>
            public TABCA_NEW_DEVICE_INFO(byte[] ieData)
            {
                network = -1;
                node = -1;
                crystal = -1;
                coupler = -1;
                term = -1;
                ParseNewDeviceInfo(ieData);
            }

            /// <summary>
            /// Expects [id length][id][type][status][network][node][crystal][coupler][term], which
            /// is id length + 8 bytes, and at least 17 bytes in all. For 17 bytes that start with
            /// 9, the id is bytes 1–9, type 10, status 11, network 12, node 13, crystal 14, coupler
            /// 15 and term 16. Unlike the base parser, this one does not require an exact length,
            /// so trailing bytes are ignored.
            /// </summary>
            private void ParseNewDeviceInfo(byte[] data)
            {
                try
                {
                    while (data.Length >= 4)
                    {
                        // Arrays of 16 bytes or fewer are rejected, and all fields keep their
                        // defaults.
                        if (data.Length <= 16) break;

                        int len = data[0];
                        if (len <= 0) break;

                        _deviceId = DefaultEncoding.GetString(data, 1, len);
                        _deviceType = (T_DT_DEV_TYPE)data[len + 1];
                        _deviceStatus = (T_DS_STATUS)data[len + 2];
                        // Each location value is a single unsigned byte, so a parsed value lies in
                        // 0–255, while -1 still means not parsed.
                        network = data[len + 3];
                        node = data[len + 4];
                        crystal = data[len + 5];
                        coupler = data[len + 6];
                        term = data[len + 7];
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are traced and not rethrown, so fields assigned before the
                    // failing read keep their new values.
                    Trace.WriteLine(ex.Message + ex.StackTrace);
                }
            }

            private int network;
            private int node;
            private int crystal;
            private int coupler;
            private int term;

            public int Network { get { return network; } }
            public int Node { get { return node; } }
            public int Crystal { get { return crystal; } }
            public int Coupler { get { return coupler; } }
            public int Term { get { return term; } }

            public override string ToString()
            {
                return string.Format("DeviceId:{0}, Type:{1}, Status:{2}, Nw:{3}, Node:{4}, Cr:{5}, Cpl:{6}, Term:{7}",
                    this._deviceId, this._deviceType, this._deviceStatus, this.network, this.node, this.crystal, this.coupler, this.term);
            }
        }
        #endregion TABCA_NEW_DEVICE_INFO

        #region TABCA_LINE_INFO

        /// <summary>
        /// A decoded line record with group id, line id, type and status; the fields are protected
        /// so that TABCA_NEW_LINE_NUM_INFO can fill them.
        /// </summary>
        public class TABCA_LINE_INFO
        {
            /// <summary>
            /// Chains with null, which gives -1 ids and NOT_DEFINED enums without parsing.
            /// </summary>
            public TABCA_LINE_INFO() : this(null) { }
            public TABCA_LINE_INFO(byte[] ieData)
            {
                _lineId = -1;
                _groupId = -1;
                _deviceType = T_DT_DEV_TYPE.E_DT_NOT_DEFINED;
                _deviceStatus = T_DS_STATUS.E_DS_NOT_DEFINED;

                if (ieData != null)
                {
                    this.ParseLineInfo(ieData);
                }
            }

            public override string ToString()
            {
                return string.Format("LineInfo::Group:{0}, Line:{1}, Type:{2}, Status:{3}", this._groupId, this._lineId, this._deviceType, this._deviceStatus);
            }

            /// <summary>
            /// Decodes only an array of exactly 6 bytes: two bytes of group id, two of line id,
            /// then one type byte and one status byte, with ConvertToInt turning each pair into an
            /// id. Any other length keeps the defaults. The loop runs at most once because of the
            /// break below.
            /// </summary>
            private void ParseLineInfo(byte[] value)
            {
                while (value.Length == 6)
                {
                    try
                    {
                        _groupId = ConvertToInt(new byte[] { value[0], value[1] });
                        _lineId = ConvertToInt(new byte[] { value[2], value[3] });
                        _deviceType = (T_DT_DEV_TYPE)value[4];
                        _deviceStatus = (T_DS_STATUS)value[5];
                    }
                    catch (Exception ex)
                    {
                        // Errors from ConvertToInt or from indexing are traced and swallowed, and
                        // the loop still exits through the following break.
                        Trace.WriteLine(ex.Message + ex.StackTrace);
                    }
                    break;
                }
            }

            protected int _lineId;
            protected int _groupId;

            protected T_DT_DEV_TYPE _deviceType;
            protected T_DS_STATUS _deviceStatus;

            public int LineId { get { return _lineId; } }
            public int GroupId { get { return _groupId; } }
            public T_DT_DEV_TYPE DeviceType { get { return _deviceType; } }
            public T_DS_STATUS DeviceStatus { get { return _deviceStatus; } }
        }

        #endregion TABCA_LINE_INFO
        #region TABCA_NEW_LINE_NUM_INFO

        /// <summary>
        /// A line-number record with location data; it never assigns the group id, so GroupId keeps
        /// -1 from the base constructor.
        /// </summary>
        public class TABCA_NEW_LINE_NUM_INFO : TABCA_LINE_INFO
        {
            /// <summary>
            /// Filled by casting a single byte, so any value other than 0, 1 or 2 yields an unnamed
            /// LineType.
            /// </summary>
            public enum LineType { None, Line, Group };
            /// <summary>
            /// The implicit base constructor sets the id and enum defaults first; the line type and
            /// the location fields are then reset before parsing.
            /// </summary>
            public TABCA_NEW_LINE_NUM_INFO(byte[] ieData)
            {
                lineType = LineType.None;
                network = -1;
                node = -1;
                crystal = -1;
                coupler = -1;
                term = -1;
                ParseNewLineNumInfo(ieData);
            }

            /// <summary>
            /// Needs exactly 10 bytes: the line id in bytes 0–1, then network, node, line type,
            /// device type, status, crystal, coupler and term, one byte each at 2–9. A null array
            /// or one of any other size keeps all the defaults.
            /// </summary>
            private void ParseNewLineNumInfo(byte[] value)
            {
                while (value != null && value.Length == 10)
                {
                    try
                    {
                        _lineId = ConvertToInt(new byte[] { value[0], value[1] });
                        network = value[2];
                        node = value[3];
                        // Byte 4 sits between node and device type, so this order differs from
                        // TABCA_NEW_DEVICE_INFO, where type and status come before the location
                        // bytes.
                        lineType = (LineType)value[4];
                        _deviceType = (T_DT_DEV_TYPE)value[5];
                        _deviceStatus = (T_DS_STATUS)value[6];
                        crystal = value[7];
                        coupler = value[8];
                        term = value[9];
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message + ex.StackTrace);
                    }
                    break;
                }
            }

            public LineType Type { get { return lineType; } }
            public int Network { get { return network; } }
            public int Node { get { return node; } }
            public int Crystal { get { return crystal; } }
            public int Coupler { get { return coupler; } }
            public int Term { get { return term; } }

            public override string ToString()
            {
                return string.Format("NewLineNumInfo::Id:{0}, Type:{1} DevType:{2}, Status:{3}, Netw:{4}, Cr:{5}, Cpl:{6}, Term:{7}",
                    this._lineId, this.lineType, this._deviceType, this._deviceStatus, this.network, this.crystal, this.coupler, this.term);
            }
 
            private LineType lineType;
            private int network;
            private int node;
            private int crystal;
            private int coupler;
            private int term;
        }
        #endregion TABCA_NEW_LINE_NUM_INFO

        #endregion
    }
}
