/*
 * Maps ABCA element ids to value types and decodes received ABCA messages into call-handling and
 * waiting-call objects. ElementValueType picks int, string or byte[] for an element from its id,
 * unless forceIntType forces int. AbcaCallHandlingMessage and AbcaWaitingCallMessage each take an
 * AbcaMessage, copy its message id and set defaults for every field. Each then walks the message's
 * element list once, decoding every non-empty byte payload into a field chosen by element id.
 * Unknown ids are ignored, and a later duplicate overwrites an earlier one for single-valued
 * fields, while each wait-call and wait-list element adds a new list entry. The finished objects
 * are property bags whose setters can replace parsed values afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using System.Text;

namespace Lormevan.OXE.Abca
{
    /// <summary>
    /// Manage the ABCAPI protocol
    /// This class permit:
    ///  - login/logout to the host
    ///  - Send messages to the host
    ///  - Receive messages from the host
    /// </summary>
    public partial class Abca : IDisposable
    {
        #region packet

        public partial class AbcaMessage
        {
            public partial class AbcaElement
            {
                /// <summary>
                /// Operation data type.
                /// </summary>
                /// <returns>The operation data type.</returns>
                private Type ElementValueType()
                {
                    // Returns the CLR type used to hold this element's value, decided only from
                    // forceIntType and infoElement; no payload bytes are inspected.
                    Type result;
                    // When forceIntType is set it wins over the id-based mapping, so even an
                    // element whose id is in the string or byte[] group below is treated as int.
                    if (forceIntType)
                    {
                        return typeof(int);
                    }
                    // The id is copied into a local once and every case below compares against
                    // that copy.
                    TABCA_ELEMENTS id_info_elt = infoElement;
                    switch (id_info_elt)
                    {
                        // Ids in this group are numeric scalars and map to int, including
                        // E_NOT_USED.
                        case TABCA_ELEMENTS.E_NOT_USED:
                        case TABCA_ELEMENTS.E_CALL_ID:
                        case TABCA_ELEMENTS.E_TICKET_ID:
                        case TABCA_ELEMENTS.E_TRUNK_ID:
                        case TABCA_ELEMENTS.E_SESSION_ID:
                        case TABCA_ELEMENTS.E_APPL_DATA:
                        case TABCA_ELEMENTS.E_FUNCTION:
                        case TABCA_ELEMENTS.E_MSG_SIZE:
                        case TABCA_ELEMENTS.E_MBOX_SIZE:
                        case TABCA_ELEMENTS.E_SEQUENCE:
                        case TABCA_ELEMENTS.E_NUMBER:
                        case TABCA_ELEMENTS.E_KEY_INFO:
                        case TABCA_ELEMENTS.E_KEY_FUNCT:
                        case TABCA_ELEMENTS.E_ACC_CHARGE_UNITS:
                        case TABCA_ELEMENTS.E_ACC_DURATION:
                        case TABCA_ELEMENTS.E_ACC_CALL_REF:
                        case TABCA_ELEMENTS.E_ACC_SEG_RATE_1:
                        case TABCA_ELEMENTS.E_ACC_SEG_RATE_2:
                        case TABCA_ELEMENTS.E_ACC_SEG_RATE_3:
                        case TABCA_ELEMENTS.E_VERSION_NUM:
                        case TABCA_ELEMENTS.E_UA_CHANNEL:
                        case TABCA_ELEMENTS.E_MENU_TEXT_ID_LONG:
                        case TABCA_ELEMENTS.E_CLASS_OF_SERVICE:
                        case TABCA_ELEMENTS.E_PROB_MSG_TID:
                        case TABCA_ELEMENTS.E_CALL_ID_ACTIVE:
                        case TABCA_ELEMENTS.E_CALL_ID_HELD:
                        case TABCA_ELEMENTS.E_TOTAL_BLOCKS:
                        case TABCA_ELEMENTS.E_BLOCK_NUM:
                        case TABCA_ELEMENTS.E_OPS_CAPA_FEATURE:
                        case TABCA_ELEMENTS.E_PBX_NODE_NUMBER:
                        case TABCA_ELEMENTS.E_MSG_KEY:
                        case TABCA_ELEMENTS.E_BARRING_CAT:
                        case TABCA_ELEMENTS.E_CALL_PRIOR:
                        case TABCA_ELEMENTS.E_CALL_CONDIT:
                        case TABCA_ELEMENTS.E_CAUSE:
                        case TABCA_ELEMENTS.E_LISTE_NUM:
                        case TABCA_ELEMENTS.E_DEV_STATUS:
                        case TABCA_ELEMENTS.E_DEV_TYPE:
                        case TABCA_ELEMENTS.E_CALL_CHAR:
                        case TABCA_ELEMENTS.E_ALARM_TYPE:
                        case TABCA_ELEMENTS.E_KEY_NUM:
                        case TABCA_ELEMENTS.E_KEY_TYPE:
                        case TABCA_ELEMENTS.E_LANGUAGE:
                        case TABCA_ELEMENTS.E_DEV_ITM:
                        case TABCA_ELEMENTS.E_MSG_KEY_ITM:
                        case TABCA_ELEMENTS.E_MSG_NUM:
                        case TABCA_ELEMENTS.E_MSG_TYPE:
                        case TABCA_ELEMENTS.E_SEARCH_TYPE:
                        case TABCA_ELEMENTS.E_TOT_KEY_ITM:
                        case TABCA_ELEMENTS.E_TOT_MBOX_ITM:
                        case TABCA_ELEMENTS.E_TOT_SUB_ITM:
                        case TABCA_ELEMENTS.E_APPL_ID:
                        case TABCA_ELEMENTS.E_DIGIT:
                        case TABCA_ELEMENTS.E_MBOX_ACTION_ID:
                        case TABCA_ELEMENTS.E_DIRECTORY_ID:
                        case TABCA_ELEMENTS.E_MBOX_TYPE:
                        case TABCA_ELEMENTS.E_PRIORITY:
                        case TABCA_ELEMENTS.E_CONFIDENTIAL:
                        case TABCA_ELEMENTS.E_CALL_TYPE:
                        case TABCA_ELEMENTS.E_MENU_TEXT_ID:
                        case TABCA_ELEMENTS.E_LISTE_ACTION:
                        case TABCA_ELEMENTS.E_PBX_HW_TYPE:
                        case TABCA_ELEMENTS.E_PBX_SW_TYPE:
                        case TABCA_ELEMENTS.E_NEW_MBOX_ITM:
                        case TABCA_ELEMENTS.E_DST_APP_ID:
                        case TABCA_ELEMENTS.E_SRC_APP_ID:
                        case TABCA_ELEMENTS.E_SESSION_USAGE:
                        case TABCA_ELEMENTS.E_EVENT_TYPE:
                        case TABCA_ELEMENTS.E_ALARM_CONF_EXP:
                        case TABCA_ELEMENTS.E_VUC_ACTION_ID:
                        case TABCA_ELEMENTS.E_TOT_DEV_ITM:
                        case TABCA_ELEMENTS.E_TOT_VOICE_MBOX_ITM:
                        case TABCA_ELEMENTS.E_NEW_VOICE_MBOX_ITM:
                        case TABCA_ELEMENTS.E_TOT_FAX_MBOX_ITM:
                        case TABCA_ELEMENTS.E_NEW_FAX_MBOX_ITM:
                        case TABCA_ELEMENTS.E_TOT_EMAIL_MBOX_ITM:
                        case TABCA_ELEMENTS.E_NEW_EMAIL_MBOX_ITM:
                        case TABCA_ELEMENTS.E_COMMUNITY_GROUP:
                        case TABCA_ELEMENTS.E_DOWNLOAD_TYPE:
                        case TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID:
                        case TABCA_ELEMENTS.E_FEATURE_STATE:
                        case TABCA_ELEMENTS.E_IE_ID:
                        case TABCA_ELEMENTS.E_SOFTKEY_INPUT_COUNT:
                        case TABCA_ELEMENTS.E_OPS_MODE_FEATURE:
                        case TABCA_ELEMENTS.E_VM_NODE_NUMBER:
                            {
                                result = typeof(int);
                                break;
                            }
                        // Ids in this group carry text such as numbers, names and dates, and map
                        // to string.
                        case TABCA_ELEMENTS.E_ACCESS_CD:
                        case TABCA_ELEMENTS.E_ANSW_DEV:
                        case TABCA_ELEMENTS.E_ASSOC_DEV:
                        case TABCA_ELEMENTS.E_CALLED_DID:
                        case TABCA_ELEMENTS.E_CALLED_DEV:
                        case TABCA_ELEMENTS.E_CALLED_USR:
                        case TABCA_ELEMENTS.E_CALLED_GRP:
                        case TABCA_ELEMENTS.E_CALLING_DEV:
                        case TABCA_ELEMENTS.E_CALLING_USR:
                        case TABCA_ELEMENTS.E_DATE_TIME:
                        case TABCA_ELEMENTS.E_DEV_ID:
                        case TABCA_ELEMENTS.E_FIRST_NAME:
                        case TABCA_ELEMENTS.E_LAST_REDIR:
                        case TABCA_ELEMENTS.E_PHONE_NUM:
                        case TABCA_ELEMENTS.E_SURNAME:
                        case TABCA_ELEMENTS.E_SUB_INFO:
                        case TABCA_ELEMENTS.E_TEXT:
                        case TABCA_ELEMENTS.E_TRUNK_GRP:
                        case TABCA_ELEMENTS.E_USER_DATA:
                        case TABCA_ELEMENTS.E_USER_ID:
                        case TABCA_ELEMENTS.E_NODE_NAME:
                        case TABCA_ELEMENTS.E_LAST_REDIR_NAME:
                        case TABCA_ELEMENTS.E_MENU_TEXT:
                        case TABCA_ELEMENTS.E_PROBLEM_MSG:
                        case TABCA_ELEMENTS.E_DIGIT_STR:
                        case TABCA_ELEMENTS.E_MBOX_NEW_ID:
                        case TABCA_ELEMENTS.E_MBOX_ESCAPE:
                        case TABCA_ELEMENTS.E_SITE:
                        case TABCA_ELEMENTS.E_DEPARTMENT:
                        case TABCA_ELEMENTS.E_DEST_DIR_NUM:
                        case TABCA_ELEMENTS.E_SRC_DIR_NUM:
                        case TABCA_ELEMENTS.E_SUBJECT:
                        case TABCA_ELEMENTS.E_NEW_ACCESS_CD:
                        case TABCA_ELEMENTS.E_ANSW_USER:
                        case TABCA_ELEMENTS.E_FIRST_REDIR:
                        case TABCA_ELEMENTS.E_FIRST_REDIR_NAME:
                        case TABCA_ELEMENTS.E_NOTIFY_DEV:
                        case TABCA_ELEMENTS.E_ACC_CHRG_NUMBER:
                        case TABCA_ELEMENTS.E_ACC_CHRG_SUBADDR:
                        case TABCA_ELEMENTS.E_ACC_CALLING_NUM:
                        case TABCA_ELEMENTS.E_ACC_END_DATE_TIME:
                        case TABCA_ELEMENTS.E_ACC_COST_INFO:
                        case TABCA_ELEMENTS.E_ACC_EXT_FACILITY:
                        case TABCA_ELEMENTS.E_ACC_INT_FACILITY:
                        case TABCA_ELEMENTS.E_LINE_NUM:
                        case TABCA_ELEMENTS.E_MINI_MESSAGE:
                        case TABCA_ELEMENTS.E_TRUNK_SELECTOR:
                        case TABCA_ELEMENTS.E_GRP_DIR_NUM:
                        case TABCA_ELEMENTS.E_ENTITY:
                            {
                                result = typeof(string);
                                break;
                            }
                        // Ids in this group are structured or list payloads kept as raw byte[];
                        // the default branch returns the same type, so moving an id between this
                        // list and the default changes nothing.
                        case TABCA_ELEMENTS.E_KEY_PARAM:
                        case TABCA_ELEMENTS.E_DEV_ID_LIST:
                        case TABCA_ELEMENTS.E_FUNCT_ID_LIST:
                        case TABCA_ELEMENTS.E_DEV_INFO:
                        case TABCA_ELEMENTS.E_LINE_NUM_LIST:
                        case TABCA_ELEMENTS.E_FUNCT_LABEL_LIST:
                        case TABCA_ELEMENTS.E_LINE_NUM_INFO:
                        case TABCA_ELEMENTS.E_PCM_CHN_LIST:
                        case TABCA_ELEMENTS.E_GROUP_INFO:
                        case TABCA_ELEMENTS.E_DEV_CAPABILITIES:
                        case TABCA_ELEMENTS.E_MENU_RUNTIME_INDEX:
                        case TABCA_ELEMENTS.E_MENU_RUNTIME_STRING:
                        case TABCA_ELEMENTS.E_FUNCT_ID_LIST_LONG:
                        case TABCA_ELEMENTS.E_OCTEL_CONFIG_DATA:
                        case TABCA_ELEMENTS.E_WINDOW_ELT:
                        case TABCA_ELEMENTS.E_SK_DTMF_LIST:
                        case TABCA_ELEMENTS.E_OPS_BITS_FEATURE:
                        case TABCA_ELEMENTS.E_NEW_DEV_INFO:
                        case TABCA_ELEMENTS.E_NEW_LINE_NUM_LIST:
                        case TABCA_ELEMENTS.E_NEW_LINE_NUM_INFO:
                        case TABCA_ELEMENTS.E_WAIT_LIST:
                        case TABCA_ELEMENTS.E_DIR_INFO:
                        case TABCA_ELEMENTS.E_TREE_INFO:
                        case TABCA_ELEMENTS.E_MBOX_CRIT:
                            {
                                result = typeof(byte[]);
                                break;
                            }
                        // Any id not named above also yields byte[]. For example, E_WAIT_CALL and
                        // E_VM_MAX_REPEAT_MAILBOX, which the parsers below read byte by byte, land
                        // here.
                        default:
                            {
                                result = typeof(byte[]);
                                break;
                            }
                    }
                    // Every switch path assigns result before breaking, so it is always set at
                    // this point.
                    return result;
                }
            }

            /// <summary>
            /// Groups a message id, session name, transaction id, session state and session status;
            /// as a struct it is copied by value on assignment.
            /// </summary>
            public struct T_MSG_API_HEADER
            {
                public TABCA_MESSAGES message_id;
                public TSESSION_NAME app_name;
                public int trans_id;
                public TSESS_API_STATE sess_state;
                public L3STATUS sess_status;
            }
        }

        // Structure du message API_ABCA_TE_CALL
        // (utilisée pour les appels API_ABCA_TE_CALL_FAILURE)
        public class AbcaCallHandlingMessage
        {
            private TABCA_MESSAGES messageId; // Message type
            private T_C_CAUSE cause;            // Error message
            private T_CT_CALL_TYPE callType;    // Call type (for Prefix<> )
            private T_CC_CONDIT callCondition;  // Call condition
            private T_CC_CHAR callCharacteristics;         // Call characteristics
            private T_DT_DEV_TYPE deviceType;   // Device type
            private T_DS_STATUS deviceStatus;   // Device status
            private int callId;             // Universal call identifier (for Communication Server)
            private int maxRepeatMailbox;          // Maximum number of time we can reach the same mailbox during voice mail forwarding
            private string calledDevice;           // Called device
            private string calledUsername;           // Called user ident
            private string callingDevice;          // Calling device
            private string callingUsername;          // Calling user ident
            private string calledGroupNumber;           // Called Ring Group number
            private string firstRedirNumber;       // First redirection number
            private string firstRedirName;      // First redirection name
            private string lastRedirNumber;        // Last redirection number
            private string lastRedirName;       // Last redirection name
            private string answeringNumber;              // Answering device
            private string answeringName;             // Answering user ident
            private string trunkGroupName;              // Trunk Group Name
            private string trunkGroupSelector;         // Trunk Group Selector
            private string entity;              // Entity Name
            private string userData;                  // VTBox related data
            /// <summary>
            /// Like callId and maxRepeatMailbox, these three ints start at -1 in the constructor
            /// and keep it unless a matching element arrives, so -1 means the element was not
            /// received.
            /// </summary>
            private int barringCat;          // Barring Category
            private int trunkId;                          // Trunk ID
            private int language;                       // Language
            private string accessCode;                  // A set of digits sent BEFORE the called dir number (LAST_REDIR/CALLED_DID/CALLED_USR)

            /// <summary>
            /// Builds the object from a received message: every field gets a default first and
            /// ParseElements then overwrites only what the message carries. A null abcaMsg throws
            /// NullReferenceException at the first access.
            /// </summary>
            public AbcaCallHandlingMessage(AbcaMessage abcaMsg)
            {
                // The message id comes from the message itself, not from any element, so it is set
                // even when the element list is empty.
                messageId = abcaMsg.mMessageId;

                // Cause defaults to E_C_NORMAL rather than to a not-defined value, so a message
                // without an E_CAUSE element reads as a normal cause.
                cause = T_C_CAUSE.E_C_NORMAL;
                callCondition = T_CC_CONDIT.E_CC_NOT_DEFINED;
                callType = T_CT_CALL_TYPE.E_CT_DEFAULT;
                callCharacteristics = T_CC_CHAR.E_CCH_NOT_DEFINED;
                deviceStatus = T_DS_STATUS.E_DS_NOT_DEFINED;
                deviceType = T_DT_DEV_TYPE.E_DT_NOT_DEFINED;
                // -1 is the not-received sentinel for the int fields; string fields use
                // string.Empty instead, so neither kind is null after construction.
                callId = -1;
                maxRepeatMailbox = -1;
                calledDevice = string.Empty;
                calledUsername = string.Empty;
                callingDevice = string.Empty;
                callingUsername = string.Empty;
                calledGroupNumber = string.Empty;
                firstRedirName = string.Empty;
                firstRedirNumber = string.Empty;
                lastRedirName = string.Empty;
                lastRedirNumber = string.Empty;
                answeringName = string.Empty;
                answeringNumber = string.Empty;
                barringCat = -1;
                trunkId = -1;
                language = -1;
                trunkGroupName = string.Empty;
                trunkGroupSelector = string.Empty;
                userData = string.Empty;
                entity = string.Empty;
                accessCode = string.Empty;

                // Must stay after the defaults; running it earlier would let the default
                // assignments wipe the parsed values.
                ParseElements(abcaMsg);
            }

            /// <summary>
            /// Walks the element list once, in order; for a repeated element id the last non-empty
            /// payload wins, because each case simply assigns its field.
            /// </summary>
            private void ParseElements(AbcaMessage message)
            {
                foreach (var v in message.mListElement)
                {
                    // Elements without data are skipped, leaving the field at its default or at an
                    // earlier duplicate's value.
                    if (v.Data == null)
                    {
                        continue;
                    }

                    // Every non-null Data is expected to be a byte[]; any other object makes this
                    // cast throw InvalidCastException, which nothing here catches.
                    var data = (byte[])v.Data;
                    // Skipping empty payloads guarantees data[0] exists for every single-byte case
                    // below.
                    if (data.Length == 0)
                    {
                        continue;
                    }

                    // Ids without a case, such as E_DATE_TIME or E_TEXT, fall out of the switch
                    // and leave no trace on this object.
                    switch (v.InfoElement)
                    {
                        case TABCA_ELEMENTS.E_CALL_ID:
                            // The whole payload goes to ConvertToInt32, not just its first byte.
                            callId = ConvertToInt32(data);
                            break;
                        case TABCA_ELEMENTS.E_CALL_TYPE:
                            // Enum-valued elements read only the first byte and ignore the rest; a
                            // payload of {3, 9} gives (T_CT_CALL_TYPE)3.
                            callType = (T_CT_CALL_TYPE)data[0];
                            break;
                        case TABCA_ELEMENTS.E_CALLED_DEV:
                            // String elements decode the entire payload with DefaultEncoding, so
                            // any trailing bytes in the payload become part of the string.
                            calledDevice = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_CALLED_USR:
                            calledUsername = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_CALLING_DEV:
                            callingDevice = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_CALLING_USR:
                            callingUsername = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_CALLED_GRP:
                            calledGroupNumber = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_FIRST_REDIR:
                            firstRedirNumber = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_FIRST_REDIR_NAME:
                            firstRedirName = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_LAST_REDIR:
                            lastRedirNumber = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_LAST_REDIR_NAME:
                            lastRedirName = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_ANSW_DEV:
                            answeringNumber = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_ANSW_USER:
                            answeringName = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_BARRING_CAT:
                            // Barring category, trunk id and language use ConvertToInt32 on the
                            // full payload, like callId.
                            barringCat = ConvertToInt32(data);
                            break;
                        case TABCA_ELEMENTS.E_CALL_CHAR:
                            callCharacteristics = (T_CC_CHAR)data[0];
                            break;
                        case TABCA_ELEMENTS.E_TRUNK_ID:
                            trunkId = ConvertToInt32(data);
                            break;
                        case TABCA_ELEMENTS.E_LANGUAGE:
                            language = ConvertToInt32(data);
                            break;
                        case TABCA_ELEMENTS.E_TRUNK_GRP:
                            trunkGroupName = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_TRUNK_SELECTOR:
                            trunkGroupSelector = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_DEV_STATUS:
                            deviceStatus = (T_DS_STATUS)data[0];
                            break;
                        case TABCA_ELEMENTS.E_DEV_TYPE:
                            deviceType = (T_DT_DEV_TYPE)data[0];
                            break;
                        case TABCA_ELEMENTS.E_USER_DATA:
                            userData = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_ENTITY:
                            entity = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_ACCESS_CD:
                            accessCode = DefaultEncoding.GetString(data);
                            break;
                        case TABCA_ELEMENTS.E_CAUSE:
                            // Only the first byte is taken as the cause; a payload {5} sets Cause
                            // to (T_C_CAUSE)5 and replaces the E_C_NORMAL default.
                            cause = (T_C_CAUSE)data[0];
                            break;
                        case TABCA_ELEMENTS.E_CALL_CONDIT:
                            callCondition = (T_CC_CONDIT)data[0];
                            break;
                        case TABCA_ELEMENTS.E_VM_MAX_REPEAT_MAILBOX:
                            // Only the first byte is read, so the value lands in 0..255; a payload
                            // {4} gives 4, replacing the -1 default.
                            maxRepeatMailbox = data[0];
                            break;
                    }
                }
            }

            // Public properties
            internal TABCA_MESSAGES MessageId
            {
                // Internal, unlike the other properties, so only code in this assembly can read or
                // change the message id.
                get { return (this.messageId); }
                set { this.messageId = value; }
            }
            /// <summary>
            /// These properties are plain pass-throughs without validation; setting one after
            /// construction replaces the parsed value.
            /// </summary>
            public int CallId
            {
                get { return (this.callId); }
                set { this.callId = value; }
            }
            public T_C_CAUSE Cause
            {
                get { return (this.cause); }
                set { this.cause = value; }
            }
            /// <summary>
            /// Stays -1 when the message carried no E_VM_MAX_REPEAT_MAILBOX element.
            /// </summary>
            public int MaxRepeatMailbox
            {
                get
                {
                    return this.maxRepeatMailbox;
                }
                set
                {
                    this.maxRepeatMailbox = value;
                }
            }
            public T_CT_CALL_TYPE CallType
            {
                get { return (this.callType); }
                set { this.callType = value; }
            }

            /// <summary>
            /// The string properties read string.Empty when the element was absent, but their
            /// setters store whatever is given, null included.
            /// </summary>
            public string CalledDevice
            {
                get { return (this.calledDevice); }
                set { this.calledDevice = value; }
            }
            public string CalledUsername
            {
                get { return (this.calledUsername); }
                set { this.calledUsername = value; }
            }
            public string CallingDevice
            {
                get { return (this.callingDevice); }
                set { this.callingDevice = value; }
            }
            public string CallingUsername
            {
                get { return (this.callingUsername); }
                set { this.callingUsername = value; }
            }
            public string CalledGroupNumber
            {
                get { return (this.calledGroupNumber); }
                set { this.calledGroupNumber = value; }
            }
            public string FirstRedirNumber
            {
                get
                {
                    return this.firstRedirNumber;
                }
                set
                {
                    this.firstRedirNumber = value;
                }
            }
            public string FirstRedirName
            {
                get
                {
                    return this.firstRedirName;
                }
                set
                {
                    this.firstRedirName = value;
                }
            }
            public string LastRedirNumber
            {
                get
                {
                    return this.lastRedirNumber;
                }
                set
                {
                    this.lastRedirNumber = value;
                }
            }
            public string LastRedirName
            {
                get
                {
                    return this.lastRedirName;
                }
                set
                {
                    this.lastRedirName = value;
                }
            }
            public string AnsweringNumber
            {
                get
                {
                    return this.answeringNumber;
                }
                set
                {
                    this.answeringNumber = value;
                }
            }
            public string AnsweringName
            {
                get
                {
                    return this.answeringName;
                }
                set
                {
                    this.answeringName = value;
                }
            }
            /// <summary>
            /// -1 when no E_BARRING_CAT element was received.
            /// </summary>
            public int BarringCat
            {
                get
                {
                    return this.barringCat;
                }
                set
                {
                    this.barringCat = value;
                }
            }
            public T_CC_CHAR CallCharacteristics
            {
                get { return (this.callCharacteristics); }
                set { this.callCharacteristics = value; }
            }
            public T_CC_CONDIT CallCondition
            {
                get
                {
                    return (this.callCondition);
                }
                set
                {
                    this.callCondition = value;
                }
            }
            /// <summary>
            /// -1 when no E_TRUNK_ID element was received.
            /// </summary>
            public int TrunkId
            {
                get
                {
                    return this.trunkId;
                }
                set
                {
                    this.trunkId = value;
                }
            }
            /// <summary>
            /// -1 when no E_LANGUAGE element was received.
            /// </summary>
            public int Language
            {
                get
                {
                    return this.language;
                }
                set
                {
                    this.language = value;
                }
            }
            public string TrunkGroupName
            {
                get
                {
                    return this.trunkGroupName;
                }
                set
                {
                    this.trunkGroupName = value;
                }
            }
            /// <summary>
            /// Filled from E_TRUNK_SELECTOR, while TrunkGroupName comes from E_TRUNK_GRP.
            /// </summary>
            public string TrunkGroupSelector
            {
                get { return this.trunkGroupSelector; }
                set
                {
                    this.trunkGroupSelector = value;
                }
            }
            public T_DT_DEV_TYPE DeviceType
            {
                get
                {
                    return this.deviceType;
                }
                set
                {
                    this.deviceType = value;
                }
            }
            public T_DS_STATUS DeviceStatus
            {
                get
                {
                    return this.deviceStatus;
                }
                set
                {
                    this.deviceStatus = value;
                }
            }
            public string UserData
            {
                get { return this.userData; }
                set { this.userData = value; }
            }
            public string Entity
            {
                get { return this.entity; }
                set
                {
                    this.entity = value;
                }
            }
            /// <summary>
            /// Filled from the E_ACCESS_CD element; empty when the message carried none.
            /// </summary>
            public string AccessCode
            {
                get { return accessCode; }
                set { accessCode = value; }
            }
        }

        public partial class AbcaWaitingCallMessage
        {
            private TABCA_MESSAGES messageId;
            /// <summary>
            /// One entry is appended per well-formed E_WAIT_LIST element, in arrival order.
            /// </summary>
            private List<TWAIT_LIST> waitList;
            /// <summary>
            /// One entry is appended per E_WAIT_CALL element whose payload is exactly 7 bytes.
            /// </summary>
            private List<TWAIT_CALL> callList;
            private T_LIST_NUMBER listNumber;
            private T_LIST_ACTION listAction;
            private int messageNumber;
            private string textMessage;
            /// <summary>
            /// Backs the CallId property; it stays 0 unless an E_CALL_ID payload of exactly 2 bytes
            /// arrives.
            /// </summary>
            private int callIdentifier;        //Universal call identifier

            public partial class TWAIT_LIST
            {
                /// <summary>
                /// The parser fills these from the first two payload bytes of an E_WAIT_LIST
                /// element: byte 0 for the list number, byte 1 for the action.
                /// </summary>
                private T_LIST_NUMBER listNumber;
                private T_LIST_ACTION listAction;
                /// <summary>
                /// Both parameters come from 2-byte slices of the payload, bytes 2–3 and 4–5, each
                /// passed to ConvertToInt32.
                /// </summary>
                private int wParam1;
                private int wParam2;
                /// <summary>
                /// Holds the text read after byte 6, with any "[ER]" or "[VIP]" marker removed by
                /// the parser.
                /// </summary>
                private string waitText;
                /// <summary>
                /// The parser sets at most one of these two flags, because the "[VIP]" check runs
                /// only when "[ER]" is absent.
                /// </summary>
                private bool isEmergencyCall;
                private bool isVipCall;
            }

            /// <summary>
            /// Sets defaults and then parses, like AbcaCallHandlingMessage, but CallId defaults to
            /// 0 here rather than -1. Both lists are created fresh, so they are empty, not null,
            /// when nothing matches.
            /// </summary>
            public AbcaWaitingCallMessage(AbcaMessage abcaMsg)
            {
                messageId = abcaMsg.mMessageId;

                CallId = 0;
                MessageNumber = 0;
                TextMessage = string.Empty;

                ListNumber = T_LIST_NUMBER.E_LIST_NOT_DEFINED;
                ListAction = T_LIST_ACTION.E_A_LIST_NOT_DEFINED;
                WaitList = new List<TWAIT_LIST>();
                CallList = new List<TWAIT_CALL>();

                // Runs last so parsed values are not overwritten by the defaults above.
                ParseWaitElements(abcaMsg);
            }

            /// <summary>
            /// Single pass over the elements: scalar fields take the last non-empty duplicate,
            /// while E_WAIT_CALL and E_WAIT_LIST add a new entry each time.
            /// </summary>
            private void ParseWaitElements(AbcaMessage message)
            {
                foreach (var v in message.mListElement)
                {
                    // Casting a null Data yields null, which the next check skips; a non-null
                    // object that is not a byte[] throws InvalidCastException here.
                    var data = (byte[])v.Data;

                    if (data == null || data.Length == 0)
                    {
                        continue;
                    }

                    switch (v.InfoElement)
                    {
                        case TABCA_ELEMENTS.E_LISTE_NUM: //ListNumber
                            // Only the first byte is used for the list number; any further bytes
                            // are ignored.
                            ListNumber = (T_LIST_NUMBER)data[0];
                            break;

                        case TABCA_ELEMENTS.E_LISTE_ACTION: //ListAction
                            ListAction = (T_LIST_ACTION)data[0];
                            break;

                        case TABCA_ELEMENTS.E_MSG_NUM://MessageNumber
                            // MessageNumber takes only the first byte, so it ranges 0..255.
                            MessageNumber = data[0];
                            break;

                        case TABCA_ELEMENTS.E_TEXT: //TextMessage
                            // The full payload is decoded as the text message.
                            TextMessage = DefaultEncoding.GetString(data, 0, data.Length);
                            break;

                        case TABCA_ELEMENTS.E_CALL_ID: //CallId
                            // Only a payload of exactly 2 bytes is accepted; any other length is
                            // ignored and CallId keeps its earlier value. The bytes are copied
                            // into a fresh 2-byte array before conversion.
                            if (data.Length == 2)
                            {
                                var TempCallIdByte = new byte[2];
                                Array.Copy(data, 0, TempCallIdByte, 0, 2);
                                CallId = ConvertToInt32(TempCallIdByte);
                            }
                            break;

                        case TABCA_ELEMENTS.E_WAIT_CALL:
                            var mTWAIT_CALL = new TWAIT_CALL();

                            // The payload must be exactly 7 bytes, one count or flag per byte, or
                            // the entry is dropped without notice. Each count is 0..255, and a
                            // flag is true only when its byte equals 1, so 2 reads as false.
                            if (data.Length == 7)
                            {
                                mTWAIT_CALL.TotalNormalWaitingCalls = data[0];
                                mTWAIT_CALL.TotalUrgentWaitingCalls = data[1];
                                mTWAIT_CALL.ThresHoldReached = data[2] == 1;
                                mTWAIT_CALL.TotalCallsInTrunkQueue = data[3];
                                mTWAIT_CALL.TotalCallsInExtensionQueue = data[4];
                                mTWAIT_CALL.TotalCallsInExtendendTrunkQueue = data[5];
                                mTWAIT_CALL.IsPriorityCall = data[6] == 1;
                                CallList.Add(mTWAIT_CALL);
                            }

                            break;

                        case TABCA_ELEMENTS.E_WAIT_LIST:
                            var tmpWaitList = new TWAIT_LIST();

                            // The fixed header is 7 bytes: list number, action, two 2-byte
                            // parameters and a text-length byte; the text follows from index 7.
                            if (data.Length >= 7)
                            {
                                // Any exception while decoding this entry, such as a text length
                                // running past the payload, is swallowed. The half-filled entry is
                                // discarded and parsing goes on with the next element.
                                try
                                {
                                    tmpWaitList.ListNumber = (T_LIST_NUMBER)data[0];
                                    tmpWaitList.ListAction = (T_LIST_ACTION)data[1];
                                    var tempParam1 = new byte[2];
                                    var tempParam2 = new byte[2];
                                    Array.Copy(data, 2, tempParam1, 0, 2);
                                    Array.Copy(data, 4, tempParam2, 0, 2);
                                    tmpWaitList.WParam1 = ConvertToInt32(tempParam1);
                                    tmpWaitList.WParam2 = ConvertToInt32(tempParam2);
                                    // Worked case: data = {1, 2, 0, 5, 0, 7, 3, x, y, z} has
                                    // length 10, so textLength is 3 and the text is read from
                                    // indexes 7 through 9.
                                    int textLength = data[6];

                                    if (textLength >= 0)
                                    {
                                        // If 7 + textLength exceeds data.Length, GetString throws
                                        // ArgumentOutOfRangeException, the catch below drops the
                                        // entry, and bytes past 7 + textLength are ignored.
                                        tmpWaitList.WaitText = DefaultEncoding.GetString(data, 7, textLength);

                                        // "[ER]" is tested first, so a text holding both markers
                                        // gets only IsEmergencyCall and keeps its "[VIP]". Replace
                                        // removes every occurrence of the matched marker, not just
                                        // the first.
                                        if (tmpWaitList.WaitText.Contains("[ER]"))
                                        {
                                            tmpWaitList.IsEmergencyCall = true;
                                            tmpWaitList.WaitText = tmpWaitList.WaitText.Replace("[ER]", string.Empty);
                                        }
                                        else if (tmpWaitList.WaitText.Contains("[VIP]"))
                                        {
                                            tmpWaitList.IsVipCall = true;
                                            tmpWaitList.WaitText = tmpWaitList.WaitText.Replace("[VIP]", string.Empty);
                                        }

                                        // The entry is added only after its text has been decoded
                                        // and cleaned, so a failure above never leaves a partial
                                        // entry in WaitList.
                                        WaitList.Add(tmpWaitList);
                                    }
                                }
                                catch
                                {
                                    //Nothing To Do Here
                                }
                            }

                            break;
                    }
                }
            }
            #region Properties

            /// <summary>
            /// The setter can replace the list the constructor created, null included, so code that
            /// reads it after such a call cannot rely on it being non-null.
            /// </summary>
            public List<TWAIT_LIST> WaitList
            {
                get => waitList;
                set => waitList = value;
            }

            /// <summary>
            /// Same as WaitList: the constructor's list can be swapped out, or set to null, through
            /// this setter.
            /// </summary>
            public List<TWAIT_CALL> CallList
            {
                get => callList;
                set => callList = value;
            }

            public T_LIST_NUMBER ListNumber
            {
                get => listNumber;
                set => listNumber = value;
            }

            public T_LIST_ACTION ListAction
            {
                get => listAction;
                set => listAction = value;
            }

            /// <summary>
            /// Set from the first byte of E_MSG_NUM, so parsed values stay within 0..255; 0 when
            /// absent.
            /// </summary>
            public int MessageNumber
            {
                get => messageNumber;
                set => messageNumber = value;
            }

            /// <summary>
            /// string.Empty when no non-empty E_TEXT element was received.
            /// </summary>
            public string TextMessage
            {
                get => textMessage;
                set => textMessage = value;
            }

            #endregion
            /// <summary>
            /// Reads and writes callIdentifier; after parsing it holds the converted 2-byte
            /// E_CALL_ID value, or 0 when none of that length arrived.
            /// </summary>
            public int CallId { get => callIdentifier; set => callIdentifier = value; }

        }

        #endregion
    }
}
