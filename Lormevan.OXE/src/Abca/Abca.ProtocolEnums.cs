/*
 * Declares the protocol's numeric code tables as int-backed enums nested inside the partial Abca
 * class, so code outside the class names them as Abca.TABCA_MESSAGES, Abca.T_C_CAUSE and so on.
 * The tables cover element identifiers, message types, feature state, version, session names and
 * states, application ids, alarm types, monitoring types, call characteristics and conditions,
 * priorities, call types, causes, device features and digits. There is no logic or shared state
 * here. Every member is given an explicit value, so reordering or inserting members never shifts
 * an existing number, and any new member needs its own value. Most tables give zero to a member
 * named as not used, not defined, null, none, default or normal, and that member is what an
 * unassigned field of the type reads as.
 */
using EldaNix.Extensions;
using EldaNix.Operator.Interfaces;
using System;
namespace Lormevan.OXE.Abca
{
    public partial class Abca : IDisposable
    {
        #region Public enums

        /// <summary>
        /// Element identifiers run without holes from 0 to 216, and one more member sits at 255. A
        /// cast from int is never checked in C#, so (TABCA_ELEMENTS)217 or (TABCA_ELEMENTS)300
        /// still produces a value. Enum.IsDefined reports such a value as undefined, and ToString
        /// prints it as the bare number. Code that turns arbitrary integers into this type has to
        /// test membership itself if it depends on a named member.
        /// </summary>
        public enum TABCA_ELEMENTS : int
        {
            /// <summary>
            /// Zero is the value of default(TABCA_ELEMENTS) and of any unassigned field of this
            /// type, so an element id that was never set reads as E_NOT_USED rather than as a real
            /// element.
            /// </summary>
            E_NOT_USED = 0,
            E_ACCESS_CD = 1,
            E_ANSW_DEV = 2,
            E_ASSOC_DEV = 3,
            E_TRANSACTION = 4,
            E_CALL_ID = 5,
            E_CALLED_DID = 6,
            E_CALLED_DEV = 7,
            E_CALLED_USR = 8,
            E_CALLED_GRP = 9,
            E_CALLING_DEV = 10,
            E_CALLING_USR = 11,
            E_DATE_TIME = 12,
            E_DEV_ID = 13,
            E_FIRST_NAME = 14,
            E_KEY_PARAM = 15,
            E_LAST_REDIR = 16,
            E_MBOX_ID = 17,
            E_PHONE_NUM = 18,
            E_SURNAME = 19,
            E_SUB_INFO = 20,
            E_TEXT = 21,
            E_TICKET_ID = 22,
            E_TRUNK_ID = 23,
            E_TRUNK_GRP = 24,
            E_USER_DATA = 25,
            E_USER_ID = 26,
            E_WAIT_CALL = 27,
            E_LICENCE = 28,
            E_NODE_NAME = 29,
            E_LAST_REDIR_NAME = 30,
            E_MENU_TEXT = 31,
            E_PROBLEM_MSG = 32,
            E_DIGIT_STR = 33,
            E_MBOX_NEW_ID = 34,
            E_MBOX_ESCAPE = 35,
            E_DEV_ID_LIST = 36,
            E_FUNCT_ID_LIST = 37,
            E_SESSION_ID = 38,
            E_APPL_DATA = 39,
            E_SITE = 40,
            E_DEPARTMENT = 41,
            E_FUNCTION = 42,
            E_DEST_DIR_NUM = 43,
            E_SRC_DIR_NUM = 44,
            E_SUBJECT = 45,
            E_MSG_SIZE = 46,
            E_MBOX_SIZE = 47,
            E_NEW_ACCESS_CD = 48,
            E_ANSW_USER = 49,
            E_FIRST_REDIR = 50,
            E_FIRST_REDIR_NAME = 51,
            E_SEQUENCE = 52,
            E_NUMBER = 53,
            E_KEY_INFO = 54,
            E_DEV_INFO = 55,
            E_NOTIFY_DEV = 56,
            E_KEY_FUNCT = 57,
            E_LINE_NUM_LIST = 58,
            E_VM_OPERATOR_KEY = 59,
            E_ACC_CHRG_NUMBER = 60,
            E_VM_OUTCALL_SCRIPT_1 = 61,
            E_VM_OUTCALL_SCRIPT_2 = 62,
            E_VM_LANGUAGE_TABLE = 63,
            E_VM_KEEP_ARCHIVED_MESSAGES = 64,
            E_ACC_CHRG_SUBADDR = 65,
            E_ACC_CALLING_NUM = 66,
            E_ACC_END_DATE_TIME = 67,
            E_ACC_CHARGE_UNITS = 68,
            E_ACC_COST_INFO = 69,
            E_ACC_DURATION = 70,
            E_VM_MAX_GREETING_LENGTH = 71,
            E_VM_MAX_MESSAGE_LENGTH = 72,
            E_VM_KEEP_UNHEARD_MESSAGES = 73,
            E_ACC_ACCESS_CD = 74,
            E_VM_MAX_RECORD_ONLINE_LENGTH = 75,
            E_VM_PASSWORD_VALID = 76,
            E_ACC_EXT_FACILITY = 77,
            E_ACC_INT_FACILITY = 78,
            E_ACC_CALL_REF = 79,
            E_ACC_SEG_RATE_1 = 80,
            E_ACC_SEG_RATE_2 = 81,
            E_ACC_SEG_RATE_3 = 82,
            E_VERSION_NUM = 83,
            E_FUNCT_LABEL_LIST = 84,
            E_LINE_NUM = 85,
            E_LINE_NUM_INFO = 86,
            E_MINI_MESSAGE = 87,
            E_UA_CHANNEL = 88,
            E_PCM_CHN_LIST = 89,
            E_GROUP_INFO = 90,
            E_DEV_CAPABILITIES = 91,
            E_MENU_RUNTIME_INDEX = 92,
            E_MENU_RUNTIME_STRING = 93,
            E_MENU_TEXT_ID_LONG = 94,
            E_FUNCT_ID_LIST_LONG = 95,
            E_OCTEL_CONFIG_DATA = 96,
            E_CLASS_OF_SERVICE = 97,
            E_TRUNK_SELECTOR = 98,
            E_GRP_DIR_NUM = 99,
            E_PROB_MSG_TID = 100,
            E_WINDOW_ELT = 101,
            E_CALL_ID_ACTIVE = 102,
            E_CALL_ID_HELD = 103,
            E_TOTAL_BLOCKS = 104,
            E_BLOCK_NUM = 105,
            E_FUNCTION_LONG = 106,
            E_SK_DTMF_LIST = 107,
            E_ENTITY = 108,
            E_OPS_BITS_FEATURE = 109,
            E_OPS_CAPA_FEATURE = 110,
            E_STATUS = 111,
            E_NEW_DEV_INFO = 112,
            E_NEW_LINE_NUM_LIST = 113,
            E_NEW_LINE_NUM = 114,
            E_NEW_LINE_NUM_INFO = 115,
            E_TOPOLOGIE = 116,
            E_PBX_NODE_NUMBER = 117,
            E_MSG_KEY = 118,
            E_WAIT_LIST = 119,
            E_DIR_INFO = 120,
            E_TREE_INFO = 121,
            /// <summary>
            /// Members 122 through 127 carry NOT_IMPLEMENTED names with the number in the name,
            /// which keeps the sequence continuous from 0 to 216. Every member has an explicit
            /// value, so deleting these six would leave E_BARRING_CAT at 128 and only open a hole.
            /// Renaming them changes what ToString returns and what Enum.Parse accepts, but not the
            /// numbers.
            /// </summary>
            E_NOT_IMPLEMENTED_122 = 122,
            E_NOT_IMPLEMENTED_123 = 123,
            E_NOT_IMPLEMENTED_124 = 124,
            E_NOT_IMPLEMENTED_125 = 125,
            E_NOT_IMPLEMENTED_126 = 126,
            E_NOT_IMPLEMENTED_127 = 127,
            E_BARRING_CAT = 128,
            E_CALL_PRIOR = 129,
            E_CALL_CONDIT = 130,
            E_CAUSE = 131,
            E_LISTE_NUM = 132,
            E_DEV_STATUS = 133,
            E_DEV_TYPE = 134,
            E_CALL_CHAR = 135,
            E_FUNCTION_ID = 136,
            E_ALARM_TYPE = 137,
            E_KEY_NUM = 138,
            E_KEY_TYPE = 139,
            E_LANGUAGE = 140,
            E_MBOX_CRIT = 141,
            E_DEV_ITM = 142,
            E_MSG_KEY_ITM = 143,
            E_MBOX_ITM = 144,
            E_MSG_NUM = 145,
            E_MSG_TYPE = 146,
            E_SEARCH_TYPE = 147,
            E_TOT_KEY_ITM = 148,
            E_TOT_MBOX_ITM = 149,
            E_TOT_PARAM_ITM = 150,
            E_TOT_SUB_ITM = 151,
            E_APPL_ID = 152,
            E_FUNCTION_STATE = 153,
            E_DIGIT = 154,
            E_MBOX_ACTION_ID = 155,
            E_DIRECTORY_ID = 156,
            E_MENU_ID = 157,
            E_MBOX_TYPE = 158,
            E_PRIORITY = 159,
            E_CONFIDENTIAL = 160,
            E_MSG_ID = 161,
            E_CALL_TYPE = 162,
            E_MENU_TEXT_ID = 163,
            E_LISTE_ACTION = 164,
            E_PBX_HW_TYPE = 165,
            E_PBX_SW_TYPE = 166,
            E_NEW_MBOX_ITM = 167,
            E_DST_APP_ID = 168,
            E_SRC_APP_ID = 169,
            E_VM_WAIT_SUPERVISED_TRANSFER = 170,
            E_VM_FIRST_NOTIFICATION_REPETITION = 171,
            E_VM_SECOND_NOTIFICATION_REPETITION = 172,
            E_VM_AUTO_PLAY = 173,
            E_VM_GREETING = 174,
            E_VM_OUTCALL_TYPE = 175,
            E_SESSION_USAGE = 176,
            E_EVENT_TYPE = 177,
            E_ALARM_CONF_EXP = 178,
            E_VUC_ACTION_ID = 179,
            E_TOT_DEV_ITM = 180,
            E_TOT_VOICE_MBOX_ITM = 181,
            E_NEW_VOICE_MBOX_ITM = 182,
            E_TOT_FAX_MBOX_ITM = 183,
            E_NEW_FAX_MBOX_ITM = 184,
            E_TOT_EMAIL_MBOX_ITM = 185,
            E_NEW_EMAIL_MBOX_ITM = 186,
            E_COMMUNITY_GROUP = 187,
            E_DOWNLOAD_TYPE = 188,
            E_WIN_WINDOW_ACTION_ID = 189,
            E_DEV_FEATURE = 190,
            E_FEATURE_STATE = 191,
            E_VM_MAX_MESSAGES = 192,
            E_IE_ID = 193,
            E_VM_MAX_PERS_DISTR_LISTS = 194,
            E_VM_MAX_PERS_DISTR_LIST_MEMBERS = 195,
            E_VM_ACCESS_TO_SYS_DISTR_LIST = 196,
            E_SOFTKEY_INPUT_COUNT = 197,
            E_OPS_MODE_FEATURE = 198,
            E_VM_TYPE = 199,
            E_VM_NODE_NUMBER = 200,
            E_VM_SKIP_PASSWORD = 201,
            E_VM_CONSULTATION_ENABLED = 202,
            E_VPIM_DEST_TYPE = 203,
            E_VPIM_MIN_DIGIT = 204,
            E_VPIM_MAX_DIGIT = 205,
            E_VPIM_AUDIO_ENCOD = 206,
            E_VPIM_EMAIL_ENCOD = 207,
            E_VM_IMAP = 208,
            E_VM_AA_TRANSFER_TYPE = 209,
            E_VM_MAX_REPEAT_AA_ENTRY = 210,
            E_VM_MAX_REPEAT_AA_MENU = 211,
            E_VM_MAX_REPEAT_MAILBOX = 212,
            E_VM_ENVELOP = 213,
            E_SEGMENT_NUM = 214,
            E_SEGMENT_INDEX = 215,
            /// <summary>
            /// E_NOT_IMPLEMENTED_216 follows E_SEGMENT_INDEX at 215, so a new element added after
            /// it needs 217 or above.
            /// </summary>
            E_NOT_IMPLEMENTED_216 = 216,
            /// <summary>
            /// E_DISCRIMINATOR stands alone at 255, the largest value a byte can hold. Values 217
            /// to 254 have no member, so a cast from any of them gives an unnamed value.
            /// </summary>
            E_DISCRIMINATOR = 255
        }
        /// <summary>
        /// Message type codes run from 0 to 141 with no holes; NOT_IMPLEMENTED members hold 100,
        /// 115 and 129 to 138. A request and its acknowledgement are separate members. In the early
        /// range the _ACK follows at the next value, for example M_START_SESSION 1 and
        /// M_START_SESSION_ACK 2. Later acknowledgements sit far from their request, for example
        /// M_ANSWER_CALL at 35 and M_ANSWER_CALL_ACK at 92. The ack code therefore can't be
        /// computed by adding one; it has to be looked up by name.
        /// </summary>
        public enum TABCA_MESSAGES : int
        {
            /// <summary>
            /// Zero reads as M_NOT_USED, so a message type field left unassigned never matches a
            /// real message code.
            /// </summary>
            M_NOT_USED = 0,
            M_START_SESSION = 1,
            M_START_SESSION_ACK = 2,
            M_STOP_SESSION = 3,
            M_STOP_SESSION_ACK = 4,
            M_TERMINATE_SESSION = 5,
            M_TERMINATE_SESSION_ACK = 6,
            M_SUSPEND_SESSION = 7,
            M_SUSPEND_SESSION_ACK = 8,
            M_RESUME_SESSION = 9,
            M_RESUME_SESSION_ACK = 10,
            M_CHECK_SESSION = 11,
            M_CHECK_SESSION_ACK = 12,
            M_TIME_SYNC = 13,
            M_TIME_SYNC_ACK = 14,
            M_PROT_ERROR_EVT = 15,
            M_CHANGE_PASSWORD = 16,
            M_CHANGE_PASSWORD_ACK = 17,
            M_DEVICE_ASSOC = 18,
            M_DEVICE_ASSOC_ACK = 19,
            M_DEVICE_DISASSOC = 20,
            M_DEVICE_DISASSOC_ACK = 21,
            M_DEVICE_INFO = 22,
            M_DEVICE_INFO_ACK = 23,
            M_CALL_DELIVD_EVT = 24,
            M_CALL_RECVD_EVT = 25,
            M_CALL_ESTAB_EVT = 26,
            M_CALL_FAILED_EVT = 27,
            M_CALL_RESERV_EVT = 28,
            M_CALL_CLEARED_EVT = 29,
            M_CALL_ONHOLD_EVT = 30,
            M_CALL_RETRIEV_EVT = 31,
            M_CALL_TRANSFER_EVT = 32,
            /// <summary>
            /// M_MAKE_CALL and M_TRANSFER_CALL keep the adjacent pattern at 33/34 and 40/41. The
            /// five requests between them, 35 to 39, have their acknowledgements at 92 to 96 in the
            /// same order, each 57 higher. For example, M_HOLD_CALL 38 + 57 = 95 = M_HOLD_CALL_ACK.
            /// </summary>
            M_MAKE_CALL = 33,
            M_MAKE_CALL_ACK = 34,
            M_ANSWER_CALL = 35,
            M_REJECT_CALL = 36,
            M_CLEAR_CALL = 37,
            M_HOLD_CALL = 38,
            M_RETRIEVE_CALL = 39,
            M_TRANSFER_CALL = 40,
            M_TRANSFER_CALL_ACK = 41,
            M_WAITING_CALL_EVT = 42,
            /// <summary>
            /// Device monitoring uses scattered codes: M_START_DEV_MONITOR 43 has its
            /// acknowledgement at 83 and its event at 111. M_STOP_DEV_MONITOR 44 has its
            /// acknowledgement at 122.
            /// </summary>
            M_START_DEV_MONITOR = 43,
            M_STOP_DEV_MONITOR = 44,
            M_DEVICE_MONITOR_EVT = 45,
            M_DEVICE_STATUS = 46,
            M_DEVICE_STATUS_ACK = 47,
            /// <summary>
            /// The account ticket requests are split in the same way: M_CREATE_ACCOUNT_TKT 48 has
            /// its acknowledgement at 140, M_DELETE_ACCOUNT_TKT 49 at 121, and
            /// M_RECV_ACCOUNT_TKT_EVT sits at 139.
            /// </summary>
            M_CREATE_ACCOUNT_TKT = 48,
            M_DELETE_ACCOUNT_TKT = 49,
            M_MENU_DISPLAY = 50,
            M_MENU_FUNCT_INPUT = 51,
            M_MENU_FUNCT_EVT = 52,
            M_HARD_KEY_INPUT = 53,
            M_HARD_KEY_EVT = 54,
            M_KEYPAD_DIGIT = 55,
            M_KEYPAD_INPUT = 56,
            M_KEYPAD_EVT = 57,
            M_TEXT_INPUT = 58,
            M_TEXT_OUTPUT = 59,
            M_MSG_NOTIFY_EVT = 60,
            M_DIR_QUERY = 61,
            M_DIR_QUERY_ACK = 62,
            M_DIR_GET_INFO = 63,
            M_DIR_GET_INFO_ACK = 64,
            M_DIR_STATUS = 65,
            M_DIR_STATUS_ACK = 66,
            M_PROG_KEY_UPDATE = 67,
            M_PROG_KEY_UPDATE_ACK = 68,
            M_PROG_KEY_UPDATE_EVT = 69,
            M_ALARM_EVT = 70,
            M_ALARM_CONFIRM = 71,
            M_MBOX_STATUS = 72,
            M_MBOX_STATUS_ACK = 73,
            M_MBOX_CONTENTS = 74,
            M_MBOX_CONTENTS_ACK = 75,
            M_MBOX_SELECT = 76,
            M_MBOX_SELECT_ACK = 77,
            M_MBOX_DESELECT = 78,
            M_MBOX_DESELECT_ACK = 79,
            M_MBOX_CONFIG = 80,
            M_MBOX_CONFIG_ACK = 81,
            M_INTER_APPL_MSG = 82,
            M_START_DEV_MONITOR_ACK = 83,
            M_CALL_INITIATED_EVT = 84,
            M_CALL_ORIGINATED_EVT = 85,
            M_RECORD_CALL = 86,
            M_RECORD_CALL_ACK = 87,
            M_CALL_RECORD_EVT = 88,
            M_CAMP_ON_CALL = 89,
            M_CAMP_ON_CALL_ACK = 90,
            M_CALL_CAMP_ON_EVT = 91,
            M_ANSWER_CALL_ACK = 92,
            M_REJECT_CALL_ACK = 93,
            M_CLEAR_CALL_ACK = 94,
            M_HOLD_CALL_ACK = 95,
            M_RETRIEVE_CALL_ACK = 96,
            M_ENQUIRY_CALL = 97,
            M_ENQUIRY_CALL_ACK = 98,
            M_ALTERNATE_CALL_EVT = 99,
            /// <summary>
            /// Value 100 holds a NOT_IMPLEMENTED name between M_ALTERNATE_CALL_EVT 99 and
            /// M_ALARM_CONFIRM_ACK 101, so the sequence has no hole here.
            /// </summary>
            M_NOT_IMPLEMENTED_100 = 100,
            M_ALARM_CONFIRM_ACK = 101,
            M_MSG_NOTIFICATION = 102,
            M_MSG_NOTIFICATION_ACK = 103,
            M_DOWNLOAD_START = 104,
            M_DOWNLOAD_START_ACK = 105,
            M_DOWNLOAD_DATA = 106,
            M_DOWNLOAD_DATA_ACK = 107,
            M_DOWNLOAD_STOP = 108,
            M_DOWNLOAD_STOP_ACK = 109,
            M_TERMINATE_SESSION_EVT = 110,
            M_START_DEV_MONITOR_EVT = 111,
            M_MBOX_CONFIG_EVENT = 112,
            M_WIN_EXTENSION_EVT = 113,
            M_WIN_WINDOW_EVT = 114,
            /// <summary>
            /// Value 115 is held the same way between M_WIN_WINDOW_EVT 114 and M_DEVICE_FEATURE
            /// 116.
            /// </summary>
            M_NOT_IMPLEMENTED_115 = 115,
            M_DEVICE_FEATURE = 116,
            M_DEVICE_FEATURE_ACK = 117,
            M_DEVICE_FEATURE_EVT = 118,
            M_OPS_FEATURE_REQ = 119,
            M_OPS_FEATURE_ACK = 120,
            M_DELETE_ACCOUNT_TKT_ACK = 121,
            M_STOP_DEV_MONITOR_ACK = 122,
            M_VM_SYSTEM_CONFIG_REQ = 123,
            M_VM_SYSTEM_CONFIG_ACK = 124,
            M_VM_COS_CONFIG_REQ = 125,
            M_VM_COS_CONFIG_ACK = 126,
            M_VM_VPIM_CONFIG_REQ = 127,
            M_VM_VPIM_CONFIG_ACK = 128,
            /// <summary>
            /// Ten NOT_IMPLEMENTED members fill 129 to 138, which places the last three named
            /// messages at 139, 140 and 141.
            /// </summary>
            M_NOT_IMPLEMENTED_129 = 129,
            M_NOT_IMPLEMENTED_130 = 130,
            M_NOT_IMPLEMENTED_131 = 131,
            M_NOT_IMPLEMENTED_132 = 132,
            M_NOT_IMPLEMENTED_133 = 133,
            M_NOT_IMPLEMENTED_134 = 134,
            M_NOT_IMPLEMENTED_135 = 135,
            M_NOT_IMPLEMENTED_136 = 136,
            M_NOT_IMPLEMENTED_137 = 137,
            M_NOT_IMPLEMENTED_138 = 138,
            M_RECV_ACCOUNT_TKT_EVT = 139,
            M_CREATE_ACCOUNT_TKT_ACK = 140,
            /// <summary>
            /// At 141 this is the highest message code, so a range check over named messages ends
            /// here. This enum has no member named M_OPEN_SESSION.
            /// </summary>
            M_OPEN_SESSION_ACK = 141
        }
        /// <summary>
        /// Three-state flag in which the zero value, Undefined, is separate from Off at 2, so an
        /// unassigned state does not read as off. Mapping a bool onto it needs an explicit choice:
        /// true maps to On (1) and false to Off (2), never to 0, which is Undefined.
        /// </summary>
        public enum TABCA_FEATURE_STATE : int
        {
            Undefined = 0,
            On = 1,
            Off = 2
        }
        /// <summary>
        /// There is no zero member here. default(TABCA_VERSION) is 0, which Enum.IsDefined rejects
        /// and ToString prints as "0", so an unassigned version field matches neither named
        /// version.
        /// </summary>
        public enum TABCA_VERSION : int
        {
            E_VN_ABCA_V_1 = 1,
            E_VN_ABCA_V_2 = 2
        }
        /// <summary>
        /// Session names run from 0 to 10. SS_NULL is the zero default, and values 7 to 10 carry
        /// NOT_USED names numbered 2 to 5, so name suffix and value differ by five: SS_NOT_USED_3
        /// is 8.
        /// </summary>
        public enum TSESSION_NAME : int
        {
            SS_NULL = 0,
            SS_SBC = 1,
            SS_SBC_BLF = 2,
            SS_BLF = 3,
            SS_POPUP = 4,
            SS_UAPIPE = 5,
            SS_SBC_EXTENDED = 6,
            SS_NOT_USED_2 = 7,
            SS_NOT_USED_3 = 8,
            SS_NOT_USED_4 = 9,
            SS_NOT_USED_5 = 10
        }
        /// <summary>
        /// SN_OPEN is the zero value, so default(TSESS_API_STATE) and an unassigned field read as
        /// open rather than as SN_NOT_INIT at 2. Code that needs an uninitialised state must assign
        /// SN_NOT_INIT explicitly.
        /// </summary>
        public enum TSESS_API_STATE : int
        {
            SN_OPEN = 0,
            SN_RECV = 1,
            SN_NOT_INIT = 2,
            SN_ERROR = 3
        }
        /// <summary>
        /// Application ids run from 0 to 7. Zero is E_AI_NOT_DEFINED, the default for an unassigned
        /// id, and 7 carries a NOT_USED name.
        /// </summary>
        public enum T_AI_APPL_ID : int
        {
            E_AI_NOT_DEFINED = 0,
            E_AI_SBC = 1,
            E_AI_PCBT = 2,
            E_AI_OCTEL_VPS = 3,
            E_AI_FMS = 4,
            E_AI_BLF = 5,
            E_AI_POPUP = 6,
            E_AI_NOT_USED = 7
        }
        /// <summary>
        /// Alarm types run from 0 to 16. The trailing EXTENS members follow value = suffix + 10, so
        /// E_AT_EXTENS2 is 12 and E_AT_EXTENS6 is 16, and there is no EXTENS1 member.
        /// </summary>
        public enum T_AT_ALARM_TYPE : int
        {
            E_AT_NOT_DEFINED = 0,
            E_AT_EXCESS_ERR = 1,
            E_AT_MINOR = 2,
            E_AT_MAJOR = 3,
            E_AT_DISK_FULL = 4,
            E_AT_MINI_MSG = 5,
            E_AT_LINK_LINE = 6,
            E_AT_DIRECTORY = 7,
            E_AT_TIME_SYNC = 8,
            E_AT_NOTIFICATION = 9,
            E_AT_NEW_LANG = 10,
            E_AT_PASSWORD = 11,
            E_AT_EXTENS2 = 12,
            E_AT_EXTENS3 = 13,
            E_AT_EXTENS4 = 14,
            E_AT_EXTENS5 = 15,
            E_AT_EXTENS6 = 16
        }
        /// <summary>
        /// E_BLF_NONE is the zero default, so a monitoring type that was never set selects neither
        /// device nor trunk.
        /// </summary>
        public enum T_BLF_MON_TYPE : int
        {
            E_BLF_NONE = 0,
            E_BLF_DEVICE = 1,
            E_BLF_TRUNK = 2
        }
        /// <summary>
        /// Apart from zero, the prefixes split the values into two continuous runs: TR_ covers 1 to
        /// 6 and EX_ covers 7 to 11. A prefix group can therefore be tested with a numeric range,
        /// for example value &gt;= 7 and value &lt;= 11 for the EX_ members.
        /// </summary>
        public enum T_CC_CHAR : int
        {
            E_CCH_NOT_DEFINED = 0,
            E_CCH_TR_PICK_FR_HOLD = 1,
            E_CCH_TR_TRANSF_NO_INTRO = 2,
            E_CCH_TR_TRANSF_W_INTRO = 3,
            E_CCH_TR_CHAINED_CALL = 4,
            E_CCH_TR_PARKED_CALL = 5,
            E_CCH_TR_RINGBACK_CALL = 6,
            E_CCH_EX_PRIVATE_EXT = 7,
            E_CCH_EX_NO_PRIVILAGE = 8,
            E_CCH_EX_FORWARDED = 9,
            E_CCH_EX_FORWD_TO_OPER = 10,
            E_CCH_EX_ENQUIRY = 11
        }
        /// <summary>
        /// Call conditions run from 0 to 42 with no holes, followed by six aliases that reuse
        /// existing values. The enum therefore has 49 names but only 43 distinct numbers, so
        /// Enum.GetValues lists a shared number more than once while Enum.GetNames lists each name
        /// once.
        /// </summary>
        public enum T_CC_CONDIT : int
        {
            E_CC_NOT_DEFINED = 0,
            E_CC_LOCAL_DIRECT = 1,
            E_CC_LOCAL_FORWD_IMMED = 2,
            E_CC_LOCAL_FORWD_BUSY = 3,
            E_CC_LOCAL_FORWD_FREE = 4,
            E_CC_LOCAL_MBOX = 5,
            E_CC_EXT_DIRECT = 6,
            E_CC_EXT_FORWD_IMMED = 7,
            E_CC_EXT_FORWD_BUSY = 8,
            E_CC_EXT_FORWD_FREE = 9,
            E_CC_EXT_PARKED = 10,
            E_CC_EXT_MBOX = 11,
            E_CC_CONSL = 12,
            E_CC_CONSL_FORWD_IMMED = 13,
            E_CC_CONSL_FORWD_BUSY = 14,
            E_CC_CALL_BACK = 15,
            E_CC_CHAINED_CALL = 16,
            E_CC_CAMPED_ON_INT = 17,
            E_CC_CAMPED_ON_EXT = 18,
            E_CC_INTRUSION = 19,
            E_CC_RESERVATION = 20,
            E_CC_RECONNECTED = 21,
            E_CC_TRANSFERRED = 22,
            E_CC_CONFERENCE = 23,
            E_CC_CALL_ATTENDT = 24,
            E_CC_RECALL_ATTENDT = 25,
            E_CC_RECORD_ONLINE = 26,
            E_CC_PRIORITY_CALL = 27,
            E_CC_DATA_RINGBACK = 28,
            E_CC_DATA_CONNECTED = 29,
            E_CC_CHRG_METER = 30,
            E_CC_EXT_FORWD_IMMED_PAGER = 31,
            E_CC_LOCAL_FORWD_IMMED_PAGER = 32,
            E_CC_LOCAL_FORWD = 33,
            E_CC_LOCAL_WITH_HOLD = 34,
            E_CC_CTRL_LIB = 35,
            E_CC_HUNTING_GRP = 36,
            E_CC_WAKE_UP_CALL = 37,
            E_CC_WAKE_UP_MNGT = 38,
            E_CC_EXTENS1 = 39,
            E_CC_EXTENS2 = 40,
            E_CC_OVERFLOW_DND = 41,
            E_CC_OVERFLOW_ROOMBARRING = 42,
            /// <summary>
            /// The six aliases are E_CC_LOCAL_FIXED 2, E_CC_LOCAL_BUSY 3, E_CC_LOCAL_NO_ANSWER 4,
            /// E_CC_REMOTE_FIXED 7, E_CC_REMOTE_BUSY 8 and E_CC_REMOTE_NO_ANSWER 9. Each compares
            /// equal to its original, and a switch can't carry case labels for both an alias and
            /// its original. ToString on such a value may return either name, so text made from
            /// these values is not a stable key.
            /// </summary>
            E_CC_LOCAL_FIXED = E_CC_LOCAL_FORWD_IMMED,
            E_CC_LOCAL_BUSY = E_CC_LOCAL_FORWD_BUSY,
            E_CC_LOCAL_NO_ANSWER = E_CC_LOCAL_FORWD_FREE,
            E_CC_REMOTE_FIXED = E_CC_EXT_FORWD_IMMED,
            E_CC_REMOTE_BUSY = E_CC_EXT_FORWD_BUSY,
            E_CC_REMOTE_NO_ANSWER = E_CC_EXT_FORWD_FREE
        }
        /// <summary>
        /// Priorities are declared in ascending numeric order, and relational operators on an enum
        /// compare the underlying ints. For example, E_CP_EMERGENCY (3) &gt; E_CP_URGENT (2) is
        /// true, and E_CP_NOT_DEFINED at 0 sorts below every named priority.
        /// </summary>
        public enum T_CP_PRIORITY : int
        {
            E_CP_NOT_DEFINED = 0,
            E_CP_NORMAL = 1,
            E_CP_URGENT = 2,
            E_CP_EMERGENCY = 3
        }
        /// <summary>
        /// E_CT_DEFAULT is the zero value, so an unassigned call type field holds it without being
        /// set.
        /// </summary>
        public enum T_CT_CALL_TYPE : int
        {
            E_CT_DEFAULT = 0,
            E_CT_SIGNALLING = 1,
            E_CT_VOICE_SIG = 2,
            E_CT_DATA_SIG = 3,
            E_CT_MULTIMEDIA = 4,
            E_CT_VISUAL_MESS = 5
        }
        /// <summary>
        /// Cause codes run without holes from 0 to 112, with E_C_UNDEF_109 holding 109. Zero is
        /// E_C_NORMAL, so an unassigned cause field reads as normal and can't be told apart from a
        /// cause that was set to normal on purpose.
        /// </summary>
        public enum T_C_CAUSE : int
        {
            E_C_NORMAL = 0,
            E_C_ABC_NO_SESSION = 1,
            E_C_ABC_UNKNOWN_MSG = 2,
            E_C_ABC_NOT_IMPLEMENTED = 3,
            E_C_ABC_EXECUTE_FAIL = 4,
            E_C_ABC_NOT_AVAILABLE = 5,
            E_C_ABC_NO_RESOURCE = 6,
            E_C_ABC_NO_BANDWIDTH = 7,
            E_C_ABC_RES_CONFLICT = 8,
            E_C_ABC_DUPLICATE_IE = 9,
            E_C_ABC_UNEXPECTED_IE = 10,
            E_C_ABC_BAD_IE = 11,
            E_C_ABC_MISSING_MANDY = 12,
            E_C_INI_BAD_APPL_ID = 13,
            E_C_INI_BAD_USER_ID = 14,
            E_C_INI_BAD_ACCESS_CD = 15,
            E_C_INI_SESS_REFUSED = 16,
            E_C_INI_NO_ASSOC_DEV = 17,
            E_C_INI_BAD_ASSOC_DEV = 18,
            E_C_INI_ALREADY_ASSOC = 19,
            E_C_INI_MAX_ASSOC = 20,
            E_C_INI_BAD_PASSWORD = 21,
            E_C_INI_ILLEGAL_PASSWD = 22,
            E_C_CH_WRONG_NUM = 23,
            E_C_CH_BUSY = 24,
            E_C_CH_INT_BUSY = 25,
            E_C_CH_EXT_BUSY = 26,
            E_C_CH_NO_TRUNK = 27,
            E_C_CH_INACCESS_STN = 28,
            E_C_CH_OOS = 29,
            E_C_CH_NO_RIGHTS = 30,
            E_C_CH_NW_FAIL = 31,
            E_C_CH_NW_FULL = 32,
            E_C_CH_NORMAL_CR = 33,
            E_C_CH_BAD_CR = 34,
            E_C_CH_TRANSFER = 35,
            E_C_CH_CALL_BACK = 36,
            E_C_CH_BAD_ASSOC_DEV = 37,
            E_C_CH_BAD_CALLED_DEV = 38,
            E_C_CH_BAD_CONN_TYP = 39,
            E_C_CH_CALL_NOT_ESTAB = 40,
            E_C_CH_MON_DENIED = 41,
            E_C_CH_BAD_DEV_ID = 42,
            E_C_CH_STOP_MON_DENIED = 43,
            E_C_CH_NO_TICKET = 44,
            E_C_CH_BAD_NEW_CP = 45,
            E_C_CH_ACCOUNT_ER = 46,
            E_C_TH_MENU_ABORT = 47,
            E_C_NOT_BAD_DEV_ID = 48,
            E_C_NOT_BAD_MSG_TYP = 49,
            E_C_DIR_BAD_SEARCH_TYP = 50,
            E_C_DIR_BAD_FLD_NUM = 51,
            E_C_DIR_BAD_FIELD = 52,
            E_C_DIR_NO_MORE_SUBS = 53,
            E_C_DIR_ERROR = 54,
            E_C_DIR_NEW_SEQUENCE = 55,
            E_C_DIR_EXCESS_ITEMS = 56,
            E_C_MAO_BAD_KEY_NUM = 57,
            E_C_MAO_BAD_KEY_FUNCTION = 58,
            E_C_MAO_BAD_KEY_PARAM = 59,
            E_C_MBOX_BAD_ID = 60,
            E_C_MBOX_BAD_ACCESS_CD = 61,
            E_C_MBOX_BAD_CRITERIA = 62,
            E_C_MBOX_BAD_CALL_ID = 63,
            E_C_MBOX_NON_EXISTANT = 64,
            E_C_MBOX_DISABLED = 65,
            E_C_MBOX_OVERLOADED = 66,
            E_C_IA_UNDEF_SRC_DIR_NUM = 67,
            E_C_IA_UNDEF_DST_DIR_NUM = 68,
            E_C_IA_NO_SESS = 69,
            E_C_ABC_ACK_AFTER_TOUT = 70,
            E_C_INI_HW_NOT_READY = 71,
            E_C_CH_NO_AGENTS = 72,
            E_C_CH_QUEUES_FULL = 73,
            E_C_CH_CALL_NOT_ANSWERED = 74,
            E_C_CH_CALL_REORDERED = 75,
            E_C_CH_NO_TSLOTS_OR_CRS = 76,
            E_C_VUC_ROL_NOT_STARTED = 77,
            E_C_ABC_TX_FAIL = 78,
            E_C_ABC_SUSP_SESSION = 79,
            E_C_ABC_EXCESS_MULT_IE = 80,
            E_C_DL_PREM_TERMINATE = 81,
            E_C_ABC_NO_ACK_BEFORE_TOUT = 82,
            E_C_CH_CALL_REJECTED = 83,
            E_C_CH_DEV_FEAT_NOT_SUP = 84,
            E_C_CH_2ND_DEV_ID_ERROR = 85,
            E_C_CH_DEV_FEAT_REQ_ERR = 86,
            E_C_CH_PORT_OUTGOING_ONLY = 87,
            E_C_CH_PORT_INCOMING_ONLY = 88,
            E_C_CH_VMS_NO_RIGHTS = 89,
            E_C_MBOX_NOT_NORMAL = 90,
            E_C_MBOX_IN_USE = 91,
            E_C_MBOX_DUPLICATE = 92,
            E_C_MBOX_NOT_EMPTY = 93,
            E_C_MBOX_NORMAL = 94,
            E_C_MBOX_NOT_IMPLEMENTED = 95,
            E_C_MBOX_BAD_MSG = 96,
            E_C_MBOX_NO_VOICE_MAIL = 97,
            E_C_MBOX_NO_CONNEX = 98,
            E_C_MBOX_CAPACITY = 99,
            E_C_DOWNLOAD_BUSY = 100,
            E_C_CH_M_NON_AUT = 101,
            E_C_CH_TEMP_INAC = 102,
            E_C_CH_MBOX_OCC = 103,
            E_C_MBOX_BAD_MENU_ITEM = 104,
            E_C_OPE_NO_HANDSET = 105,
            E_C_OPE_NO_KEYBOARD = 106,
            E_C_NO_IMAP_LICENCE = 107,
            E_C_MSG_SEGMENT_ERR = 108,
            E_C_UNDEF_109 = 109,
            E_C_CH_BAD_CODE = 110,
            E_C_CH_INACCESS_MOBILE = 111,
            E_C_CH_ATTENTE = 112
        }
        /// <summary>
        /// Device features run from 0 to 26. The OPE members follow value = suffix + 9,
        /// E_DF_FEATURE_OPE1 10 to E_DF_FEATURE_OPE8 17. The RESERVED members follow value = suffix
        /// + 22, 23 to 26.
        /// </summary>
        public enum T_DF_DEV_FEATURE : int
        {
            E_DF_NOT_DEFINED = 0,
            E_DF_DO_NOT_DISTURB = 1,
            E_DF_HANDS_FREE = 2,
            E_DF_CF_IMMEDIATE = 3,
            E_DF_CF_TIMEOUT = 4,
            E_DF_CF_ON_BUSY = 5,
            E_DF_CF_ON_REQUEST = 6,
            E_DF_LR_INCOMING_ONLY = 7,
            E_DF_LR_OUTGOING_ONLY = 8,
            E_DF_POPUP = 9,
            E_DF_FEATURE_OPE1 = 10,
            E_DF_FEATURE_OPE2 = 11,
            E_DF_FEATURE_OPE3 = 12,
            E_DF_FEATURE_OPE4 = 13,
            E_DF_FEATURE_OPE5 = 14,
            E_DF_FEATURE_OPE6 = 15,
            E_DF_FEATURE_OPE7 = 16,
            E_DF_FEATURE_OPE8 = 17,
            E_DF_PLUG_IN_OUT = 18,
            E_DF_SERVICE = 19,
            E_DF_GUIDE = 20,
            E_DF_AUTO_ANSWER = 21,
            E_DF_TRANS_AUTO = 22,
            E_DF_RESERVED_1 = 23,
            E_DF_RESERVED_2 = 24,
            E_DF_RESERVED_3 = 25,
            E_DF_RESERVED_4 = 26
        }
        /// <summary>
        /// For the ten decimal digits the value equals the digit, so a character c from '0' to '9'
        /// maps by casting c - '0'; for example '7' - '0' = 7 = E_DG_7. Zero is E_DG_0, so an
        /// unassigned digit field reads as the digit zero, not as an empty value.
        /// </summary>
        public enum T_DG_DIGIT : int
        {
            E_DG_0 = 0,
            E_DG_1 = 1,
            E_DG_2 = 2,
            E_DG_3 = 3,
            E_DG_4 = 4,
            E_DG_5 = 5,
            E_DG_6 = 6,
            E_DG_7 = 7,
            E_DG_8 = 8,
            E_DG_9 = 9,
            /// <summary>
            /// From here on the values follow no character arithmetic. Star is 10, hash 11, A to D
            /// 12 to 15, and the last four members 16 to 19, so each of these needs an explicit
            /// mapping.
            /// </summary>
            E_DG_STAR = 10,
            E_DG_HASH = 11,
            E_DG_A = 12,
            E_DG_B = 13,
            E_DG_C = 14,
            E_DG_D = 15,
            E_DG_BEEP = 16,
            E_DG_PWD = 17,
            E_DG_RAZ = 18,
            E_DG_DEL = 19
        }

        #endregion
    }
}
