namespace Lormevan.OXE.Culture {
    /// <summary>
    ///   Classe de ressource fortement typ饋 destin饊 講 des recherches localis饊s, etc.
    /// </summary>
    // Cette classe a 竅 g饊r饋e automatiquement par la classe StronglyTypedResourceBuilder
    // gr鈸e 講 partir d'un fichier XML des ressources, dans le cas o勇 vous ajoutez ou supprimez un membre,
    // ... ex饩utez ResGen avec l'option /str ou recr饊z votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class CallHandling {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CallHandling() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilis饋 par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lormevan.OXE.Culture.CallHandling", typeof(CallHandling).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propri饩 CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources 講 l'aide de cette classe de ressource fortement typ饋.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_ACK_AFTER_TOUT {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_ACK_AFTER_TOUT", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_BAD_IE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_BAD_IE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_DUPLICATE_IE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_DUPLICATE_IE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_EXCESS_MULT_IE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_EXCESS_MULT_IE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_EXECUTE_FAIL {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_EXECUTE_FAIL", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_MISSING_MANDY {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_MISSING_MANDY", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_NO_ACK_BEFORE_TOUT {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_NO_ACK_BEFORE_TOUT", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_NO_RESOURCE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_NO_RESOURCE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_NO_SESSION {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_NO_SESSION", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_NOT_IMPLEMENTED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_NOT_IMPLEMENTED", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_RES_CONFLICT {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_RES_CONFLICT", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_SUSP_SESSION {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_SUSP_SESSION", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_TX_FAIL {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_TX_FAIL", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_UNEXPECTED_IE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_UNEXPECTED_IE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_ABC_UNKNOWN_MSG {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_ABC_UNKNOWN_MSG", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_2ND_DEV_ID_ERROR {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_2ND_DEV_ID_ERROR", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_ACCOUNT_ER {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_ACCOUNT_ER", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_BAD_ASSOC_DEV {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_BAD_ASSOC_DEV", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_BAD_CALLED_DEV {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_BAD_CALLED_DEV", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_BAD_CONN_TYP {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_BAD_CONN_TYP", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_BAD_CR {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_BAD_CR", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_BAD_DEV_ID {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_BAD_DEV_ID", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_BAD_NEW_CP {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_BAD_NEW_CP", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_CALL_BACK {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_CALL_BACK", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_CALL_NOT_ANSWERED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_CALL_NOT_ANSWERED", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_CALL_NOT_ESTAB {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_CALL_NOT_ESTAB", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_CALL_REJECTED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_CALL_REJECTED", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_CALL_REORDERED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_CALL_REORDERED", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_DEV_FEAT_NOT_SUP {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_DEV_FEAT_NOT_SUP", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_DEV_FEAT_REQ_ERR {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_DEV_FEAT_REQ_ERR", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_EXT_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_EXT_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_INACCESS_STN {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_INACCESS_STN", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_INT_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_INT_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_M_NON_AUT {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_M_NON_AUT", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_MBOX_OCC {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_MBOX_OCC", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_MON_DENIED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_MON_DENIED", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_NO_AGENTS {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_NO_AGENTS", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_NO_RIGHTS {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_NO_RIGHTS", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_NO_TICKET {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_NO_TICKET", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_NO_TRUNK {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_NO_TRUNK", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_NO_TSLOTS_OR_CRS {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_NO_TSLOTS_OR_CRS", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_NORMAL_CR {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_NORMAL_CR", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_NW_FAIL {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_NW_FAIL", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_NW_FULL {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_NW_FULL", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_OOS {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_OOS", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_PORT_INCOMING_ONLY {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_PORT_INCOMING_ONLY", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_PORT_OUTGOING_ONLY {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_PORT_OUTGOING_ONLY", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_QUEUES_FULL {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_QUEUES_FULL", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_STOP_MON_DENIED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_STOP_MON_DENIED", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_TEMP_INAC {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_TEMP_INAC", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_TRANSFER {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_TRANSFER", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_VMS_NO_RIGHTS {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_VMS_NO_RIGHTS", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_CH_WRONG_NUM {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_CH_WRONG_NUM", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_DIR_BAD_FIELD {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_DIR_BAD_FIELD", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_DIR_BAD_FLD_NUM {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_DIR_BAD_FLD_NUM", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_DIR_BAD_SEARCH_TYP {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_DIR_BAD_SEARCH_TYP", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_DIR_ERROR {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_DIR_ERROR", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_DIR_EXCESS_ITEMS {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_DIR_EXCESS_ITEMS", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_DIR_NEW_SEQUENCE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_DIR_NEW_SEQUENCE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_DIR_NO_MORE_SUBS {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_DIR_NO_MORE_SUBS", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_DL_PREM_TERMINATE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_DL_PREM_TERMINATE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_DOWNLOAD_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_DOWNLOAD_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_IA_NO_SESS {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_IA_NO_SESS", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_IA_UNDEF_DST_DIR_NUM {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_IA_UNDEF_DST_DIR_NUM", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_IA_UNDEF_SRC_DIR_NUM {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_IA_UNDEF_SRC_DIR_NUM", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_ALREADY_ASSOC {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_ALREADY_ASSOC", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_BAD_ACCESS_CD {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_BAD_ACCESS_CD", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_BAD_APPL_ID {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_BAD_APPL_ID", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_BAD_ASSOC_DEV {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_BAD_ASSOC_DEV", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_BAD_PASSWORD {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_BAD_PASSWORD", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_BAD_USER_ID {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_BAD_USER_ID", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_HW_NOT_READY {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_HW_NOT_READY", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_ILLEGAL_PASSWD {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_ILLEGAL_PASSWD", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_MAX_ASSOC {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_MAX_ASSOC", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_NO_ASSOC_DEV {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_NO_ASSOC_DEV", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_INI_SESS_REFUSED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_INI_SESS_REFUSED", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MAO_BAD_KEY_FUNCTION {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MAO_BAD_KEY_FUNCTION", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MAO_BAD_KEY_NUM {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MAO_BAD_KEY_NUM", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MAO_BAD_KEY_PARAM {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MAO_BAD_KEY_PARAM", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_BAD_ACCESS_CD {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_BAD_ACCESS_CD", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_BAD_CALL_ID {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_BAD_CALL_ID", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_BAD_CRITERIA {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_BAD_CRITERIA", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_BAD_ID {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_BAD_ID", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_BAD_MENU_ITEM {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_BAD_MENU_ITEM", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_BAD_MSG {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_BAD_MSG", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_CAPACITY {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_CAPACITY", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_DISABLED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_DISABLED", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_DUPLICATE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_DUPLICATE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_IN_USE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_IN_USE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_NO_CONNEX {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_NO_CONNEX", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_NO_VOICE_MAIL {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_NO_VOICE_MAIL", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_NON_EXISTANT {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_NON_EXISTANT", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_NORMAL {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_NORMAL", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_NOT_EMPTY {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_NOT_EMPTY", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_NOT_IMPLEMENTED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_NOT_IMPLEMENTED", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_NOT_NORMAL {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_NOT_NORMAL", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MBOX_OVERLOADED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MBOX_OVERLOADED", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_MSG_SEGMENT_ERR {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_MSG_SEGMENT_ERR", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_NO_IMAP_LICENCE {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_NO_IMAP_LICENCE", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_NORMAL {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_NORMAL", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_NOT_BAD_DEV_ID {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_NOT_BAD_DEV_ID", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_NOT_BAD_MSG_TYP {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_NOT_BAD_MSG_TYP", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_OPE_NO_HANDSET {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_OPE_NO_HANDSET", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_OPE_NO_KEYBOARD {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_OPE_NO_KEYBOARD", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_TH_MENU_ABORT {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_TH_MENU_ABORT", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_UNDEF_109 {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_UNDEF_109", resourceCulture);
            }
        }
        
        public static string Abca_T_C_CAUSE_E_C_VUC_ROL_NOT_STARTED {
            get {
                return ResourceManager.GetString("Abca.T_C_CAUSE.E_C_VUC_ROL_NOT_STARTED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_EX_ENQUIRY {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_EX_ENQUIRY", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_EX_FORWARDED {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_EX_FORWARDED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_EX_FORWD_TO_OPER {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_EX_FORWD_TO_OPER", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_EX_NO_PRIVILAGE {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_EX_NO_PRIVILAGE", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_EX_PRIVATE_EXT {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_EX_PRIVATE_EXT", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_NOT_DEFINED {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_NOT_DEFINED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_TR_CHAINED_CALL {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_TR_CHAINED_CALL", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_TR_PARKED_CALL {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_TR_PARKED_CALL", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_TR_PICK_FR_HOLD {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_TR_PICK_FR_HOLD", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_TR_RINGBACK_CALL {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_TR_RINGBACK_CALL", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CHAR_E_CCH_TR_TRANSF_NO_INTRO {
            get {
                return ResourceManager.GetString("Abca.T_CC_CHAR.E_CCH_TR_TRANSF_NO_INTRO", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_CALL_ATTENDT {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_CALL_ATTENDT", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_CALL_BACK {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_CALL_BACK", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_CAMPED_ON_EXT {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_CAMPED_ON_EXT", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_CAMPED_ON_INT {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_CAMPED_ON_INT", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_CHAINED_CALL {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_CHAINED_CALL", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_CHRG_METER {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_CHRG_METER", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_CONFERENCE {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_CONFERENCE", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_CONSL {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_CONSL", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_CONSL_FORWD_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_CONSL_FORWD_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_CONSL_FORWD_IMMED {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_CONSL_FORWD_IMMED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_DATA_CONNECTED {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_DATA_CONNECTED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_DATA_RINGBACK {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_DATA_RINGBACK", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_EXT_DIRECT {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_EXT_DIRECT", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_EXT_FORWD_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_EXT_FORWD_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_EXT_FORWD_FREE {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_EXT_FORWD_FREE", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_EXT_FORWD_IMMED {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_EXT_FORWD_IMMED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_EXT_FORWD_IMMED_PAGER {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_EXT_FORWD_IMMED_PAGER", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_EXT_MBOX {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_EXT_MBOX", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_EXT_PARKED {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_EXT_PARKED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_EXTENS1 {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_EXTENS1", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_EXTENS2 {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_EXTENS2", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_HUNTING_GRP {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_HUNTING_GRP", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_INTRUSION {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_INTRUSION", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_LOCAL_DIRECT {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_LOCAL_DIRECT", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_LOCAL_FORWD {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_LOCAL_FORWD", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_LOCAL_FORWD_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_LOCAL_FORWD_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_LOCAL_FORWD_FREE {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_LOCAL_FORWD_FREE", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_LOCAL_FORWD_IMMED {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_LOCAL_FORWD_IMMED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_LOCAL_FORWD_IMMED_PAGER {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_LOCAL_FORWD_IMMED_PAGER", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_LOCAL_MBOX {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_LOCAL_MBOX", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_LOCAL_WITH_HOLD {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_LOCAL_WITH_HOLD", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_NOT_DEFINED {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_NOT_DEFINED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_OVERFLOW_DND {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_OVERFLOW_DND", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_OVERFLOW_ROOMBARRING {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_OVERFLOW_ROOMBARRING", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_PRIORITY_CALL {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_PRIORITY_CALL", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_RECALL_ATTENDT {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_RECALL_ATTENDT", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_RECONNECTED {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_RECONNECTED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_RECORD_ONLINE {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_RECORD_ONLINE", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_RESERVATION {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_RESERVATION", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_TRANSFERRED {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_TRANSFERRED", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_WAKE_UP_CALL {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_WAKE_UP_CALL", resourceCulture);
            }
        }
        
        public static string Abca_T_CC_CONDIT_E_CC_WAKE_UP_MNGT {
            get {
                return ResourceManager.GetString("Abca.T_CC_CONDIT.E_CC_WAKE_UP_MNGT", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_ATTENTE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_ATTENTE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_CONFERENCE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_CONFERENCE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_CONNECTED {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_CONNECTED", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_DECT_RECH {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_DECT_RECH", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_EXCUSE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_EXCUSE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_GP_GROUP_BEGIN {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_GP_GROUP_BEGIN", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_GP_GROUP_CONTINUED {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_GP_GROUP_CONTINUED", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_GP_GROUP_END {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_GP_GROUP_END", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_MI_MORE_INFORMATION {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_MI_MORE_INFORMATION", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_ML_FREE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_ML_FREE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_ML_PART_FREE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_ML_PART_FREE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_ML_TOT_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_ML_TOT_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_NETWORK {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_NETWORK", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_NOT_DEFINED {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_NOT_DEFINED", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_PI_NOTRF {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_PI_NOTRF", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_PI_TRF {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_PI_TRF", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SG_FREE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SG_FREE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SG_PART_FREE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SG_PART_FREE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SG_TOT_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SG_TOT_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_BUSY_CONV {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_BUSY_CONV", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_BUSY_DND {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_BUSY_DND", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_BUSY_EXT {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_BUSY_EXT", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_BUSY_INT {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_BUSY_INT", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_BUSY_NO_CONV {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_BUSY_NO_CONV", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_BUSY_OPERATOR {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_BUSY_OPERATOR", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_BUSY_TOT_EXT {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_BUSY_TOT_EXT", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_BUSY_TOT_INT {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_BUSY_TOT_INT", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_CONN_OPER {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_CONN_OPER", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_CONV_DND {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_CONV_DND", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_DND {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_DND", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_EXT_RING {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_EXT_RING", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_HW_OOS {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_HW_OOS", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_IDLE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_IDLE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_RING_DND {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_RING_DND", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_SW_OOS {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_SW_OOS", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_UNOBT {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_UNOBT", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_SS_UNPLUGGED {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_SS_UNPLUGGED", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_TG_FREE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_TG_FREE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_TG_PART_FREE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_TG_PART_FREE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_TG_TOT_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_TG_TOT_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_TL_RING_OPERATOR {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_TL_RING_OPERATOR", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_TL_TRUNK_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_TL_TRUNK_BUSY", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_TL_TRUNK_CALL {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_TL_TRUNK_CALL", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_TL_TRUNK_FREE {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_TL_TRUNK_FREE", resourceCulture);
            }
        }
        
        public static string Abca_T_DS_STATUS_E_DS_TL_TRUNK_HOLD {
            get {
                return ResourceManager.GetString("Abca.T_DS_STATUS.E_DS_TL_TRUNK_HOLD", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_CAMP_ON_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_CAMP_ON_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_CLEARED_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_CLEARED_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_DELIVD_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_DELIVD_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_ESTAB_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_FAILED_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_FAILED_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_INITIATED_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_INITIATED_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_ONHOLD_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_ONHOLD_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_ORIGINATED_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_ORIGINATED_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_RECORD_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_RECORD_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_RECVD_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_RECVD_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_RESERV_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_RETRIEV_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_RETRIEV_EVT", resourceCulture);
            }
        }
        
        public static string Abca_TABCA_MESSAGES_M_CALL_TRANSFER_EVT {
            get {
                return ResourceManager.GetString("Abca.TABCA_MESSAGES.M_CALL_TRANSFER_EVT", resourceCulture);
            }
        }
    }
}
