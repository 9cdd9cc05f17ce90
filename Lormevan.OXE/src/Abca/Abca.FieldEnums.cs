/*
 * Defines the fixed value sets of the Abca class as nested enums: seventeen public ones that
 * callers name as Abca.T_..., and one private SessionState. Apart from the three aliases in
 * SessionState, no member has an explicit value. Every other member therefore equals its position
 * counted from zero, and each enum's underlying type is int. Every enum except T_SW_SOFTWARE
 * starts with a not-defined member at 0, so default(T) and unassigned fields of these types land
 * on that member. Any value cast to or from an integer depends on this order, so new members
 * belong at the end.
 */
namespace Lormevan.OXE.Abca
{
    using Lormevan.OXE.Culture;
    using System;
    using System.Resources;

    public partial class Abca : IDisposable
    {
        /// <summary>
        /// Eleven members valued 0 to 10. E_DL_UPDATE_NOT_DEFINED is 8, not 0. A zeroed value of
        /// this type is therefore E_DL_NOT_DEFINED, and checks for "not defined" must decide which
        /// of the two members they mean.
        /// </summary>
        public enum T_DL_DOWNLOAD_TYPE
        {
            /// <summary>
            /// Position 0, so default(T_DL_DOWNLOAD_TYPE) yields this member.
            /// </summary>
            E_DL_NOT_DEFINED,
            E_DL_SYS_MINI_MSG,
            E_DL_MENU_DSPLY_TXT,
            E_DL_FEATURE_CODE,
            E_DL_DIRECTORY,
            E_DL_FILE,
            E_DL_TAB_STRINGS,
            E_DL_EXTENSION,
            /// <summary>
            /// The three E_DL_UPDATE_ members sit at 8, 9 and 10, after the eight plain members 0
            /// to 7. Inserting anything before them moves their numbers.
            /// </summary>
            E_DL_UPDATE_NOT_DEFINED,
            E_DL_UPDATE_SYS_MINI_MSG,
            E_DL_UPDATE_TAB_STRINGS
        }

        /// <summary>
        /// Forty-six members valued 0 to 45. For example, E_DS_GP_GROUP_BEGIN is 18 and
        /// E_DS_SS_NEWCALL is 45. Members with different prefixes are interleaved, so the numbers
        /// do not group by prefix.
        /// </summary>
        public enum T_DS_STATUS
        {
            E_DS_NOT_DEFINED,
            E_DS_SS_IDLE,
            E_DS_SS_BUSY_NO_CONV,
            E_DS_SS_BUSY_INT,
            E_DS_SS_BUSY_EXT,
            E_DS_SS_CONN_OPER,
            E_DS_SS_EXT_RING,
            E_DS_SS_HW_OOS,
            E_DS_SS_SW_OOS,
            E_DS_SS_UNOBT,
            E_DS_SS_DND,
            E_DS_TL_TRUNK_FREE,
            E_DS_TL_TRUNK_BUSY,
            E_DS_TG_FREE,
            E_DS_TG_PART_FREE,
            E_DS_TG_TOT_BUSY,
            E_DS_TL_TRUNK_HOLD,
            E_DS_TL_TRUNK_CALL,
            /// <summary>
            /// E_DS_GP_GROUP_BEGIN, END and CONTINUED are consecutive values 18, 19 and 20, so code
            /// can test them as a numeric range only while this order holds.
            /// </summary>
            E_DS_GP_GROUP_BEGIN,
            E_DS_GP_GROUP_END,
            E_DS_GP_GROUP_CONTINUED,
            E_DS_MI_MORE_INFORMATION,
            E_DS_TL_RING_OPERATOR,
            E_DS_SS_BUSY_OPERATOR,
            E_DS_SG_FREE,
            E_DS_SG_PART_FREE,
            E_DS_SG_TOT_BUSY,
            E_DS_ML_FREE,
            E_DS_ML_PART_FREE,
            E_DS_ML_TOT_BUSY,
            E_DS_SS_BUSY_CONV,
            E_DS_SS_UNPLUGGED,
            E_DS_NETWORK,
            E_DS_EXCUSE,
            E_DS_PI_TRF,
            E_DS_PI_NOTRF,
            E_DS_CONNECTED,
            E_DS_SS_BUSY_TOT_INT,
            E_DS_SS_BUSY_TOT_EXT,
            E_DS_DECT_RECH,
            E_DS_CONFERENCE,
            E_DS_ATTENTE,
            E_DS_SS_RING_DND,
            E_DS_SS_CONV_DND,
            E_DS_SS_BUSY_DND,
            E_DS_SS_NEWCALL
        }

        /// <summary>
        /// Eighty-one members valued 0 to 80. E_DT_SIP_EXTENSION is 75, and the five
        /// E_DT_NOT_DEFINED_n placeholders take 76 to 80.
        /// </summary>
        public enum T_DT_DEV_TYPE
        {
            E_DT_NOT_DEFINED,
            E_DT_ANALOG_TRUNK,
            E_DT_ISDN_T0_TRUNK,
            E_DT_ISDN_T2_TRUNK,
            E_DT_TRUNK_GROUP,
            E_DT_TIE_LINE,
            E_DT_PCM_CHN,
            E_DT_HUNT_GRP,
            E_DT_ACD_GRP,
            E_DT_PICKUP_GRP,
            E_DT_V24_DEV,
            E_DT_ANALOGUE,
            E_DT_ANALOGUE_LED,
            E_DT_UA_VVLE,
            E_DT_UA_VLE,
            E_DT_UA_LE_1,
            E_DT_UA_LE_2,
            E_DT_UA_MR1_1,
            E_DT_UA_MR1_2,
            E_DT_UA_MR2_1,
            E_DT_UA_MR2_2,
            E_DT_UA_HE,
            E_DT_UA_SBC_1,
            E_DT_UA_SBC_2,
            E_DT_UA_FBC,
            E_DT_MODEM,
            E_DT_VT100,
            E_DT_FAX_G3,
            E_DT_FAX_G4,
            E_DT_EXT_PUB_PULSE,
            E_DT_EXT_PUB_DTMF,
            E_DT_EXT_PUB_ISDN,
            E_DT_ISDN,
            E_DT_OPUS_S901,
            E_DT_OPUS_S902,
            E_DT_OPUS_S903,
            E_DT_OPUS_S904,
            E_DT_OPUS_S905,
            E_DT_OPUS_4001,
            E_DT_TELIC_T160,
            E_DT_TELIC_T161,
            E_DT_TELIC_T168,
            E_DT_TELIC_T169,
            E_DT_UA_MR2_2_OPER,
            E_DT_TELIC_TNA,
            E_DT_NETWORK,
            E_DT_DECT,
            E_DT_PI_ACDV2,
            E_DT_UA_SBC_4,
            E_DT_UA_VVLE_3G,
            E_DT_UA_VLE_3G,
            E_DT_UA_LE_3G,
            E_DT_UA_MR2_3G,
            E_DT_UA_VVLE_3G_TSC,
            E_DT_UA_VLE_3G_TSC,
            E_DT_UA_LE_3G_TSC,
            E_DT_UA_MR2_3G_TSC,
            E_DT_UA_VVLE_3G_IP,
            E_DT_UA_VLE_3G_IP,
            E_DT_UA_LE_3G_IP,
            E_DT_UA_MR2_3G_IP,
            E_DT_UA_PAC,
            E_DT_CLICK_PHONE,
            E_DT_PCMM1,
            E_DT_PCMM2,
            E_DT_REMOTE_EXTENSION,
            E_DT_NOE_A_IP,
            E_DT_NOE_B_IP,
            E_DT_NOE_C_IP,
            E_DT_NOE_D_IP,
            E_DT_NOE_A,
            E_DT_NOE_B,
            E_DT_NOE_C,
            E_DT_NOE_D,
            E_DT_MIPT_300,
            E_DT_SIP_EXTENSION,
            /// <summary>
            /// The placeholders E_DT_NOT_DEFINED_1 to _5 are real values 76 to 80, distinct from
            /// E_DT_NOT_DEFINED at 0. A member added after them starts at 81, and one placed before
            /// them shifts all five.
            /// </summary>
            E_DT_NOT_DEFINED_1,
            E_DT_NOT_DEFINED_2,
            E_DT_NOT_DEFINED_3,
            E_DT_NOT_DEFINED_4,
            E_DT_NOT_DEFINED_5
        }

        /// <summary>
        /// Twelve members valued 0 to 11. An int cast to this type outside that range does not
        /// throw; it produces an unnamed value that Enum.IsDefined reports as false.
        /// </summary>
        public enum T_ET_EVENT_TYPE
        {
            E_ET_NOT_DEFINED,
            E_ET_HW_DOWN,
            E_ET_HW_OK,
            E_ET_SW_DOWN,
            E_ET_SW_OK,
            E_ET_HW_SW_DOWN,
            E_ET_HW_SW_OK,
            E_ET_CONNECTION_DOWN,
            E_ET_CONNECTION_OK,
            E_ET_OPEN,
            E_ET_CLOSE_ABORT,
            E_ET_CLOSE_DIAL
        }

        /// <summary>
        /// Nine members valued 0 to 8. Unlike most enums here, the prefix is EXT_ACTION_ without
        /// the E_ start, but the zero member is still the not-defined one.
        /// </summary>
        public enum T_EXT_ACTION
        {
            EXT_ACTION_NOT_DEFINED,
            EXT_ACTION_CHANGE_TEXT,
            EXT_ACTION_CHANGE_ATTRIB,
            EXT_ACTION_CHANGE_FORMAT,
            EXT_ACTION_SEND_ELT_ALWAYS,
            EXT_ACTION_SEND_ELT_IF_MODIF,
            EXT_ACTION_DEFAULT_PUSHBUTTON,
            EXT_ACTION_CHECK_EDIT_FORMAT,
            EXT_ACTION_SPIN_UPDATE
        }

        /// <summary>
        /// Three values: 0 is not defined, 1 is E_FS_ON, 2 is E_FS_OFF. A default or zeroed field
        /// is neither on nor off, so it is not equal to a false-like E_FS_OFF.
        /// </summary>
        public enum T_FS_FEATURE_STATE
        {
            E_FS_NOT_DEFINED,
            E_FS_ON,
            E_FS_OFF
        }

        /// <summary>
        /// Five members valued 0 to 4. E_HW_DHS34 is 4, a separate value rather than a combination
        /// of E_HW_DHS3 and another flag. The enum has no [Flags] attribute, and its values are
        /// positional.
        /// </summary>
        public enum T_HW_HARDWARE
        {
            E_HW_NOT_DEFINED,
            E_HW_DHS1,
            E_HW_DHS2,
            E_HW_DHS3,
            E_HW_DHS34
        }

        /// <summary>
        /// Ninety-four members valued 0 to 93. The E_KF_, E_KFO_ and E_KFL_ prefixes are
        /// interleaved. For example, E_KF_STORE_REDIAL is 81, sitting between E_KFO_PCOT at 80 and
        /// E_KFO_PRIVILEGE at 82. A prefix therefore does not mark a contiguous number range.
        /// </summary>
        public enum T_KF_KEY_FUNCT
        {
            E_KF_NOT_DEFINED,
            E_KF_RELEASE,
            E_KF_GUIDE,
            E_KF_LEFT,
            E_KF_RIGHT,
            E_KF_MUTE,
            E_KF_LOUDSP_MODE,
            E_KF_LOUDSP_PLUS,
            E_KF_LOUDSP_MINUS,
            E_KF_HANDS_FREE,
            E_KF_MINI_MSG,
            E_KF_TEXT_MAIL,
            E_KF_FAX_MAIL,
            E_KF_VOICE_MAIL,
            E_KF_NOT_ANSWD,
            E_KF_DATA_SERVICES,
            E_KF_RECALL,
            E_KF_BIS,
            E_KF_CONFERENCE,
            E_KF_NUMERIS,
            E_KF_TRANSFER,
            E_KF_ALTERNATE,
            E_KF_ENQUIRY,
            E_KF_REPERTORY,
            E_KF_TEL_RESOURCE,
            E_KF_TEL_SUPERV,
            E_KF_LOCK_UNLOCK,
            E_KF_DO_NOT_DISTURB,
            E_KF_HUNTING_GRP_IN,
            E_KF_HUNTING_GRP_OUT,
            E_KF_OUT_OF_SERVICE,
            E_KF_OVERFLOW_ASSOC,
            E_KF_PROT_BLEEPS,
            E_KF_CALL_PICKUP,
            E_KF_GROUP_PICKUP,
            E_KF_PAGING,
            E_KF_PAGING_ANSW,
            E_KF_ANSW_NIGHT_SERVICE,
            E_KF_BUSINESS_CODE,
            E_KF_SUBSTITUTION,
            E_KF_PARK,
            E_KF_IMMED_FORWD,
            E_KF_FORWD_BUSY,
            E_KF_FORWD_NO_ANSW,
            E_KF_FORWD_BUSY_OR_ANSW,
            E_KF_DIST_FORWD,
            E_KF_FORWD_CANCEL,
            E_KF_DIST_FORWD_CANCEL,
            E_KF_WAKE_UP,
            E_KF_INTERPHONY,
            E_KF_INTERPHONY_INTRUSION,
            E_KF_INTRUSION,
            E_KF_CONSULTATION,
            E_KF_DECADIC_OVERDIAL,
            E_KF_MF_OVERDIAL,
            /// <summary>
            /// From here E_KFO_ members occupy 55 to 80. The run is broken once by
            /// E_KF_STORE_REDIAL at 81 before E_KFO_PRIVILEGE at 82.
            /// </summary>
            E_KFO_PLUGGED_IN_OUT,
            E_KFO_MENU,
            E_KFO_TRUNK,
            E_KFO_SERVICE,
            E_KFO_AUTO,
            E_KFO_GENERAL_HOLD,
            E_KFO_INDIV_HOLD,
            E_KFO_ANSW_INT_CALL,
            E_KFO_ANSW_EXT_CALL,
            E_KFO_TRUNK_GRP_SUPERV,
            E_KFO_OS_TRUNK_SUPERV,
            E_KFO_INDIV_CALL_STN,
            E_KFO_INDIV_ROUTING,
            E_KFO_ABBREV_DIAL,
            E_KFO_NETWORK_SUPERV,
            E_KFO_IN_CALL_PRVT,
            E_KFO_FORWD_TO_OPER,
            E_KFO_CHAINED_EXTEND,
            E_KFO_CHARGED_EXTEND,
            E_KFO_CANCEL_REST_DOD,
            E_KFO_RING_ME,
            E_KFO_AUTM_TR_GRP_RESV,
            E_KFO_AUTM_TR_GRP_CANCEL,
            E_KFO_SND_DTMF_FLASHING,
            E_KFO_RELEASE_CNTRL,
            E_KFO_PCOT,
            E_KF_STORE_REDIAL,
            E_KFO_PRIVILEGE,
            /// <summary>
            /// The six E_KFL_ members take 83 to 88. The placeholders E_KF_NOT_DEFINED_1 to _5 that
            /// follow are 89 to 93.
            /// </summary>
            E_KFL_NIGHT_FWD,
            E_KFL_AUTO_REPLY,
            E_KFL_AUTO_TRANS,
            E_KFL_RESERV,
            E_KFL_USER_MAIL,
            E_KFL_SYS_MAIL,
            E_KF_NOT_DEFINED_1,
            E_KF_NOT_DEFINED_2,
            E_KF_NOT_DEFINED_3,
            E_KF_NOT_DEFINED_4,
            E_KF_NOT_DEFINED_5
        }

        /// <summary>
        /// Six members valued 0 to 5, with E_KT_LED last at 5.
        /// </summary>
        public enum T_KT_KEY_TYPE
        {
            E_KT_NOT_DEFINED,
            E_KT_DIALPAD,
            E_KT_FIXED,
            E_KT_PROGRAMABLE,
            E_KT_SOFT,
            E_KT_LED
        }

        /// <summary>
        /// Eight members valued 0 to 7. The zero member uses the E_A_LIST_ prefix like the rest, so
        /// E_A_LIST_NOT_DEFINED is the default.
        /// </summary>
        public enum T_LIST_ACTION
        {
            E_A_LIST_NOT_DEFINED,
            E_A_LIST_INSERT,
            E_A_LIST_DELETE,
            E_A_LIST_RESET,
            E_A_LIST_MOVE,
            E_A_LIST_SELECT,
            E_A_LIST_COMPTEUR,
            E_A_LIST_MODIFY
        }

        /// <summary>
        /// Five members valued 0 to 4. Because there is no [Flags] attribute and values are
        /// consecutive, a value names exactly one list and cannot be ORed together meaningfully.
        /// </summary>
        public enum T_LIST_NUMBER
        {
            E_LIST_NOT_DEFINED,
            E_LIST_NEXT_CALL,
            E_LIST_CAMP_ON,
            E_LIST_ROUTING,
            E_LIST_HOLD
        }

        /// <summary>
        /// Five members valued 0 to 4.
        /// </summary>
        public enum T_MI_MENU_ID
        {
            E_MI_NOT_DEFINED,
            E_MI_CALL_HANDLING,
            E_MI_SBC_OPERATOR,
            E_MI_VOICE_PROCESSING,
            E_MI_FAX_MAIL
        }

        /// <summary>
        /// Two hundred fifteen members valued 0 to 214. The E_FI_NOT_USED_n and
        /// E_FI_SEL_L_NOT_USEDn entries still occupy positions. For example, E_FI_NOT_USED_26 is
        /// 111 and E_FI_SEL_L_NOT_USED10 is 214. Deleting any of them would renumber every later
        /// member.
        /// </summary>
        public enum T_SBC_FI_FUNCTION
        {
            E_FI_NOT_DEFINED,
            E_FI_TEXT_MAIL,
            E_FI_VOICE_MAIL,
            E_FI_PAGING,
            E_FI_APOLOGY,
            E_FI_CANCEL,
            E_FI_RESELECT,
            E_FI_REDIAL,
            E_FI_ALTERNATE,
            E_FI_CALL,
            E_FI_INTRUDE_ON,
            E_FI_HOLD,
            E_FI_ENDDIAL,
            E_FI_EXTD_TRUNK,
            E_FI_APPEL_MEVO,
            E_FI_TRUNK,
            E_FI_RELEASE,
            E_FI_EXTENSION,
            E_FI_CONSOL,
            E_FI_CATEGORIES,
            E_FI_STATUS,
            E_FI_OVERFLOW,
            E_FI_SET_WAITING,
            E_FI_ABBRV_NUM,
            E_FI_BAD_LINE,
            E_FI_CHARGING,
            E_FI_ASSOCIATE,
            E_FI_LANGUAGE,
            E_FI_ADJ_RING,
            E_FI_OFFICE,
            E_FI_ADJ_DISPLAY,
            E_FI_MOD_DATE_TIME,
            E_FI_TEST,
            E_FI_DECT,
            E_FI_RING_QUIETER,
            E_FI_RING_LOUDER,
            E_FI_COM_ROUTING,
            E_FI_RECORD,
            E_FI_DISPLAY_MORE,
            E_FI_DISPLAY_LESS,
            E_FI_VALIDATE,
            E_FI_CHANGE_DATE,
            E_FI_CHANGE_TIME,
            E_FI_ERASER,
            E_FI_BWD_OVERRIDE,
            E_FI_DEMANDE,
            E_FI_MALEVOLENT,
            E_FI_RECORDOFF,
            E_FI_NIGHT,
            E_FI_DAY,
            E_FI_FORWD_1,
            E_FI_FORWD_2,
            E_FI_MOD_FACILITIES,
            E_FI_MOD_NETWORK,
            E_FI_MOD_CHARGING,
            E_FI_MOD_CONNECTION,
            E_FI_MOD_LOCAL_OF,
            E_FI_MOD_TRUNK_OF,
            E_FI_MOD_COMMON_OF,
            E_FI_ANN_MALEVOLENT,
            E_FI_ANN_AUTO_FWRD,
            E_FI_GOMME,
            E_FI_FILT_SUBSCRIBER,
            E_FI_PRINT_REPORT,
            E_FI_SHOW_UNIT,
            E_FI_CONF_PROG_OPE,
            E_FI_RESFAI,
            E_FI_ANNRESFAI,
            E_FI_TRANS_HOLD,
            E_FI_ASSOCIATE_DECT,
            E_FI_FILT_TAX,
            E_FI_FILT_MIN_CALL_TIME,
            E_FI_RECORD_START,
            E_FI_RECORD_STOP,
            E_FI_CREATE_SUB,
            E_FI_MODIFY_SUB,
            E_FI_SAMEAS,
            E_FI_UA_LE,
            E_FI_UA_MR1,
            E_FI_UA_MR2,
            E_FI_UA_HE,
            E_FI_SEL_NAME,
            E_FI_SEL_NUMBER,
            E_FI_ANN_DTMF,
            E_FI_ANN_DECIMA,
            E_FI_PLUS,
            E_FI_CHAIN_C,
            E_FI_CHARG_C,
            E_FI_RELEASE_CONTROL,
            E_FI_FORWARD_OPER,
            E_FI_SWITCH_DTMF,
            E_FI_SWITCH_DECIMA,
            E_FI_FORWD_OP1,
            E_FI_FORWD_OP2,
            E_FI_FORWD_OP3,
            E_FI_SEND_PULSE,
            E_FI_MOINS,
            E_FI_AUTOM_RESV,
            E_FI_CANCEL_AUTOM_RESV,
            E_FI_ABORT,
            E_FI_CANCEL_SEIZE_ON,
            E_FI_CANCEL_SEIZE_OFF,
            E_FI_SEL_TR_RESV,
            E_FI_RESV_NEXT_TRUNK,
            E_FI_CANCEL_TR_RESV,
            E_FI_CANCEL_NEXT,
            E_FI_CALLBACK,
            E_FI_ATTENTE,
            E_FI_CANCEL_ATTENTE,
            E_FI_OPE_CONFERENCE,
            E_FI_CANCEL_OPE_CONFERENCE,
            /// <summary>
            /// E_FI_NOT_USED_26 and _27 are 111 and 112. They keep E_FI_MMSG_PLAIN at 113, and so
            /// keep everything after it in place.
            /// </summary>
            E_FI_NOT_USED_26,
            E_FI_NOT_USED_27,
            E_FI_MMSG_PLAIN,
            E_FI_MMSG_PCHAR,
            E_FI_MMSG_FREE,
            E_FI_MMSG_NEXT,
            E_FI_MENU,
            E_FI_NOT_USED_28,
            E_FI_NOT_USED_29,
            E_FI_NOT_USED_30,
            E_FI_TONE_NEXT,
            E_FI_TONE_PREVIOUS,
            E_FI_MAIL_BOX,
            E_FI_DISPLAY_MAIL,
            E_FI_MENU_NEXT,
            E_FI_MENU_PREV,
            E_FI_MENU_CANCEL,
            E_FI_FWD_OVERRIDE,
            E_FI_NOT_USED_31,
            E_FI_FORWD_OP4,
            E_FI_FORWD_OP5,
            E_FI_FORWD_OP6,
            E_FI_NOT_USED_32,
            E_FI_NOT_USED_33,
            E_FI_WHO_AM_I,
            E_FI_PROGRAM_SET,
            /// <summary>
            /// The E_FI_SEL_L_ members are not one contiguous block. They start at 137 here, are
            /// interrupted by E_FI_TRANSFER and E_FI_INTRUDE_OFF, resume, and reappear after
            /// E_FI_SEL_L_NOT_USED2 near the end.
            /// </summary>
            E_FI_SEL_L_FRENCH,
            E_FI_SEL_L_BRIT_ENGL,
            E_FI_SEL_L_AMER_ENGL,
            E_FI_SEL_L_GERMAN,
            E_FI_SEL_L_SPANISH,
            E_FI_SEL_L_ITALIAN,
            E_FI_SEL_L_DUTCH,
            E_FI_SEL_L_PORTUGUESE,
            E_FI_SEL_L_RUSSIAN,
            E_FI_SEL_L_JAPANESE,
            E_FI_SEL_L_FLEMISH,
            E_FI_TRANSFER,
            E_FI_INTRUDE_OFF,
            E_FI_SEL_L_AUSTRIAN,
            E_FI_SEL_L_SV0,
            E_FI_SEL_L_NOR,
            E_FI_SEL_L_SUI,
            E_FI_SEL_L_TCH,
            E_FI_SEL_L_POL,
            E_FI_SEL_L_HON,
            E_FI_SEL_L_FIN,
            E_FI_SEL_L_BRA,
            E_FI_SEL_L_HOL,
            E_FI_SEL_L_ROU,
            E_FI_SEL_L_SK0,
            E_FI_NOT_USED_34,
            E_FI_NOT_USED_35,
            E_FI_RING_DELAY_ON,
            E_FI_RING_DELAY_OFF,
            E_FI_RING_BIP_ON,
            E_FI_RING_BIP_OFF,
            E_FI_ON,
            E_FI_OFF,
            E_FI_WHICH_GROUP,
            E_FI_VERSION,
            E_FI_RING_PRG,
            E_FI_AUTO_FORWARD,
            E_FI_NOT_USED_36,
            E_FI_SEL_L_NOT_USED2,
            E_FI_SEL_L_AS0,
            E_FI_SEL_L_NOT_USED3,
            E_FI_SEL_L_ES1,
            E_FI_SEL_L_EE0,
            E_FI_SEL_L_LT0,
            E_FI_SEL_L_LV0,
            E_FI_SEL_L_HR0,
            E_FI_SEL_L_SI0,
            E_FI_SEL_L_GR0,
            E_FI_SEL_L_TR0,
            E_FI_SEL_L_YU0,
            E_FI_SEL_L_DE2,
            E_FI_SEL_L_IT1,
            E_FI_SEL_L_REF,
            E_FI_SEL_L_US0,
            E_FI_SEL_L_FR2,
            E_FI_SEL_L_AR0,
            E_FI_SEL_L_AR1,
            E_FI_SEL_L_BG0,
            E_FI_SEL_L_CA0,
            E_FI_SEL_L_KR0,
            E_FI_SEL_L_EG0,
            E_FI_SEL_L_EG1,
            E_FI_SEL_L_EN3,
            E_FI_SEL_L_IL0,
            E_FI_SEL_L_IE0,
            E_FI_SEL_L_IS0,
            E_FI_SEL_L_MY0,
            E_FI_SEL_L_MY1,
            E_FI_SEL_L_CN0,
            E_FI_SEL_L_CN1,
            E_FI_SEL_L_ES2,
            E_FI_SEL_L_VN0,
            E_FI_SEL_L_NOT_USED5,
            E_FI_SEL_L_ES3,
            E_FI_SEL_L_NOT_USED7,
            E_FI_SEL_L_NOT_USED8,
            E_FI_SEL_L_NOT_USED9,
            E_FI_SEL_L_NOT_USED10
        }

        /// <summary>
        /// Twenty-eight members valued 0 to 27, with E_MT_FORWARD_2 last at 27.
        /// </summary>
        public enum T_SBC_MT_TEXT_ID
        {
            E_MT_NOT_DEFINED,
            E_MT_ABSENT_OPER,
            E_MT_CALL_WAITING,
            E_MT_CNX_DSERVER,
            E_MT_SETUP_CBACK,
            E_MT_SURNUM_ON,
            E_MT_SURNUM_OFF,
            E_MT_PRIORITY,
            E_MT_BAD_TRUNK,
            E_MT_FACILITIES_CAT,
            E_MT_NETWORK_CAT,
            E_MT_CHARGING_CAT,
            E_MT_CONNECTION_CAT,
            E_MT_TRUNK_NUM,
            E_MT_STN_NUM,
            E_MT_COMMON_OFLW,
            E_MT_ABBRV_NUM,
            E_MT_ASSOC_NUM,
            E_MT_DATE_ENTRY,
            E_MT_TIME_ENTRY,
            E_MT_WAITING_THLD,
            E_MT_TRUNK_RES_NUM,
            E_MT_CANCEL_RES_NUM,
            E_MT_ACTIVE_SERVICE,
            E_MT_DAY_SERVICE,
            E_MT_NIGHT_SERVICE,
            E_MT_FORWARD_1,
            E_MT_FORWARD_2
        }

        /// <summary>
        /// Seven members valued 0 to 6. Each search mode is a single value; without [Flags], modes
        /// cannot be combined by bitwise OR.
        /// </summary>
        public enum T_ST_SEARCH
        {
            E_ST_NOT_DEFINED,
            E_ST_EXACT,
            E_ST_PREFIX,
            E_ST_DIGIT,
            E_ST_REGULAR,
            E_ST_PHONEM,
            E_ST_INITIALS
        }

        /// <summary>
        /// Five members valued 0 to 4. This is the only enum here without a not-defined member, so
        /// default(T_SW_SOFTWARE) and an unassigned field both read as E_SW_VERSION_0.
        /// </summary>
        public enum T_SW_SOFTWARE
        {
            E_SW_VERSION_0,
            E_SW_VERSION_1,
            E_SW_VERSION_2,
            E_SW_VERSION_3,
            E_SW_VERSION_4
        }

        /// <summary>
        /// Eighteen members valued 0 to 17. E_WIN_RESERVED_1 and _2 hold 16 and 17, so a new action
        /// added at the end becomes 18.
        /// </summary>
        public enum T_WIN_WINDOW_ACTION_ID
        {
            E_WIN_NOT_DEFINED,
            E_WIN_OPEN_EXTENSION,
            E_WIN_CLOSE_EXTENSION,
            E_WIN_SET_FOCUS,
            E_WIN_SHOW_WINDOW,
            E_WIN_PREPARE_WINDOW,
            E_WIN_LIST_ADD,
            E_WIN_LIST_DELETE,
            E_WIN_LIST_REPLACE,
            E_WIN_LIST_DELETE_ALL,
            E_WIN_CHANGE_ATTRIB,
            E_WIN_BUTTON_CLICKED,
            E_WIN_LIST_DBL_CLICK,
            E_WIN_LIST_SEL_CHANGE,
            E_WIN_SAVE_MODIF,
            E_WIN_DELETE_WINDOW,
            E_WIN_RESERVED_1,
            E_WIN_RESERVED_2
        }

        /// <summary>
        /// This enum is private, so only members of Abca can name these slots. Its default value is
        /// _Unspecified. Opened, Started and Closed name the same states as es_initialized,
        /// es_sessionstarted and es_error.
        /// </summary>
        private enum SessionState
        {
            _Unspecified,
            es_undef,
            es_initialized,
            es_sessionstarted,
            es_error,
            es_recuperating,
            /// <summary>
            /// Because Opened, Started and Closed share the constants 2, 3 and 4, a switch cannot
            /// list both a name and its alias as separate case labels. ToString on such a value
            /// returns one of the two names, and the language does not fix which one.
            /// </summary>
            Opened = es_initialized,
            Started = es_sessionstarted,
            Closed = es_error
        }
    }
}
