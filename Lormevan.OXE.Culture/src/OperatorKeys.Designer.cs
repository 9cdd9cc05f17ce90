namespace Lormevan.OXE.Culture {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OperatorKeys {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OperatorKeys() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lormevan.OXE.Culture.OperatorKeys", typeof(OperatorKeys).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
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
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_ALTERNATE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_ALTERNATE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_ALTERNATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_ANSW_NIGHT_SERVICE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_ANSW_NIGHT_SERVICE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_ANSW_NIGHT_SERVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_BIS.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_BIS {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_BIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_BUSINESS_CODE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_BUSINESS_CODE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_BUSINESS_CODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_CALL_PICKUP.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_CALL_PICKUP {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_CALL_PICKUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_CONFERENCE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_CONFERENCE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_CONFERENCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_CONSULTATION.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_CONSULTATION {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_CONSULTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_DATA_SERVICES.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_DATA_SERVICES {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_DATA_SERVICES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_DECADIC_OVERDIAL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_DECADIC_OVERDIAL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_DECADIC_OVERDIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_DIST_FORWD.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_DIST_FORWD {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_DIST_FORWD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_DIST_FORWD_CANCEL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_DIST_FORWD_CANCEL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_DIST_FORWD_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_DO_NOT_DISTURB.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_DO_NOT_DISTURB {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_DO_NOT_DISTURB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_ENQUIRY.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_ENQUIRY {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_ENQUIRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_FAX_MAIL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_FAX_MAIL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_FAX_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_FORWD_BUSY.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_FORWD_BUSY {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_FORWD_BUSY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_FORWD_BUSY_OR_ANSW.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_FORWD_BUSY_OR_ANSW {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_FORWD_BUSY_OR_ANSW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_FORWD_CANCEL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_FORWD_CANCEL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_FORWD_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_FORWD_NO_ANSW.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_FORWD_NO_ANSW {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_FORWD_NO_ANSW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_GROUP_PICKUP.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_GROUP_PICKUP {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_GROUP_PICKUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_GUIDE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_GUIDE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_GUIDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_HANDS_FREE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_HANDS_FREE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_HANDS_FREE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_HUNTING_GRP_IN.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_HUNTING_GRP_IN {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_HUNTING_GRP_IN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_HUNTING_GRP_OUT.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_HUNTING_GRP_OUT {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_HUNTING_GRP_OUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_IMMED_FORWD.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_IMMED_FORWD {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_IMMED_FORWD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_INTERPHONY.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_INTERPHONY {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_INTERPHONY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_INTERPHONY_INTRUSION.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_INTERPHONY_INTRUSION {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_INTERPHONY_INTRUSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_INTRUSION.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_INTRUSION {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_INTRUSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_LEFT.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_LEFT {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_LEFT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_LOCK_UNLOCK.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_LOCK_UNLOCK {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_LOCK_UNLOCK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_LOUDSP_MINUS.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_LOUDSP_MINUS {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_LOUDSP_MINUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_LOUDSP_MODE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_LOUDSP_MODE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_LOUDSP_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_LOUDSP_PLUS.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_LOUDSP_PLUS {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_LOUDSP_PLUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_MF_OVERDIAL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_MF_OVERDIAL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_MF_OVERDIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_MINI_MSG.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_MINI_MSG {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_MINI_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_MUTE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_MUTE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_MUTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_NOT_ANSWD.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_NOT_ANSWD {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_NOT_ANSWD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_NOT_DEFINED.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_NOT_DEFINED {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_NOT_DEFINED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_NUMERIS.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_NUMERIS {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_NUMERIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_OUT_OF_SERVICE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_OUT_OF_SERVICE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_OUT_OF_SERVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_OVERFLOW_ASSOC.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_OVERFLOW_ASSOC {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_OVERFLOW_ASSOC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_PAGING.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_PAGING {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_PAGING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_PAGING_ANSW.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_PAGING_ANSW {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_PAGING_ANSW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_PARK.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_PARK {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_PARK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_PROT_BLEEPS.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_PROT_BLEEPS {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_PROT_BLEEPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_RECALL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_RECALL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_RECALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_RELEASE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_RELEASE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_RELEASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_REPERTORY.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_REPERTORY {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_REPERTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_RIGHT.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_RIGHT {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_RIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_STORE_REDIAL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_STORE_REDIAL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_STORE_REDIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_SUBSTITUTION.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_SUBSTITUTION {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_SUBSTITUTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_TEL_RESOURCE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_TEL_RESOURCE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_TEL_RESOURCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_TEL_SUPERV.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_TEL_SUPERV {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_TEL_SUPERV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_TEXT_MAIL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_TEXT_MAIL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_TEXT_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_TRANSFER.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_TRANSFER {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_TRANSFER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_VOICE_MAIL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_VOICE_MAIL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_VOICE_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KF_WAKE_UP.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KF_WAKE_UP {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KF_WAKE_UP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFL_AUTO_REPLY.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFL_AUTO_REPLY {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFL_AUTO_REPLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFL_AUTO_TRANS.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFL_AUTO_TRANS {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFL_AUTO_TRANS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFL_NIGHT_FWD.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFL_NIGHT_FWD {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFL_NIGHT_FWD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFL_RESERV.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFL_RESERV {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFL_RESERV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFL_SYS_MAIL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFL_SYS_MAIL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFL_SYS_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFL_USER_MAIL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFL_USER_MAIL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFL_USER_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_ABBREV_DIAL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_ABBREV_DIAL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_ABBREV_DIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_ANSW_EXT_CALL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_ANSW_EXT_CALL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_ANSW_EXT_CALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_ANSW_INT_CALL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_ANSW_INT_CALL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_ANSW_INT_CALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_AUTM_TR_GRP_CANCEL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_AUTM_TR_GRP_CANCEL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_AUTM_TR_GRP_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_AUTM_TR_GRP_RESV.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_AUTM_TR_GRP_RESV {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_AUTM_TR_GRP_RESV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_AUTO.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_AUTO {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_CANCEL_REST_DOD.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_CANCEL_REST_DOD {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_CANCEL_REST_DOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_CHAINED_EXTEND.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_CHAINED_EXTEND {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_CHAINED_EXTEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_CHARGED_EXTEND.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_CHARGED_EXTEND {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_CHARGED_EXTEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_FORWD_TO_OPER.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_FORWD_TO_OPER {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_FORWD_TO_OPER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_GENERAL_HOLD.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_GENERAL_HOLD {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_GENERAL_HOLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_IN_CALL_PRVT.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_IN_CALL_PRVT {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_IN_CALL_PRVT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_INDIV_CALL_STN.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_INDIV_CALL_STN {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_INDIV_CALL_STN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_INDIV_HOLD.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_INDIV_HOLD {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_INDIV_HOLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_INDIV_ROUTING.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_INDIV_ROUTING {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_INDIV_ROUTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_MENU.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_MENU {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_MENU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_NETWORK_SUPERV.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_NETWORK_SUPERV {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_NETWORK_SUPERV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_OS_TRUNK_SUPERV.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_OS_TRUNK_SUPERV {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_OS_TRUNK_SUPERV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_PCOT.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_PCOT {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_PCOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_PLUGGED_IN_OUT.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_PLUGGED_IN_OUT {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_PLUGGED_IN_OUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_PRIVILEGE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_PRIVILEGE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_PRIVILEGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_RELEASE_CNTRL.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_RELEASE_CNTRL {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_RELEASE_CNTRL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_RING_ME.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_RING_ME {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_RING_ME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_SERVICE.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_SERVICE {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_SERVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_SND_DTMF_FLASHING.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_SND_DTMF_FLASHING {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_SND_DTMF_FLASHING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_TRUNK.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_TRUNK {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_TRUNK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_KFO_TRUNK_GRP_SUPERV.
        /// </summary>
        public static string Abca_T_KF_KEY_FUNCT_E_KFO_TRUNK_GRP_SUPERV {
            get {
                return ResourceManager.GetString("Abca.T_KF_KEY_FUNCT.E_KFO_TRUNK_GRP_SUPERV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alternate Call.
        /// </summary>
        public static string OXE_AlternateCall {
            get {
                return ResourceManager.GetString("OXE.AlternateCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Answer Camped Call.
        /// </summary>
        public static string OXE_AnswerCampedCall {
            get {
                return ResourceManager.GetString("OXE.AnswerCampedCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Associate Call.
        /// </summary>
        public static string OXE_AssociateCall {
            get {
                return ResourceManager.GetString("OXE.AssociateCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bwd Override Call.
        /// </summary>
        public static string OXE_BwdOverrideCall {
            get {
                return ResourceManager.GetString("OXE.BwdOverrideCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CallBack Call.
        /// </summary>
        public static string OXE_CallBackCall {
            get {
                return ResourceManager.GetString("OXE.CallBackCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Call By Name.
        /// </summary>
        public static string OXE_CallByName {
            get {
                return ResourceManager.GetString("OXE.CallByName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cancel Call.
        /// </summary>
        public static string OXE_CancelCall {
            get {
                return ResourceManager.GetString("OXE.CancelCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clear Call.
        /// </summary>
        public static string OXE_ClearCall {
            get {
                return ResourceManager.GetString("OXE.ClearCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clear Input Id.
        /// </summary>
        public static string OXE_ClearInputID {
            get {
                return ResourceManager.GetString("OXE.ClearInputID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Directory Lookup.
        /// </summary>
        public static string OXE_DirectoryLookup {
            get {
                return ResourceManager.GetString("OXE.DirectoryLookup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fwd Override Call.
        /// </summary>
        public static string OXE_FwdOverrideCall {
            get {
                return ResourceManager.GetString("OXE.FwdOverrideCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guide Mode.
        /// </summary>
        public static string OXE_GuideMode {
            get {
                return ResourceManager.GetString("OXE.GuideMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Intrude Call.
        /// </summary>
        public static string OXE_IntrudeCall {
            get {
                return ResourceManager.GetString("OXE.IntrudeCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F1.
        /// </summary>
        public static string OXE_Key_F1 {
            get {
                return ResourceManager.GetString("OXE.Key.F1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F10.
        /// </summary>
        public static string OXE_Key_F10 {
            get {
                return ResourceManager.GetString("OXE.Key.F10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F11.
        /// </summary>
        public static string OXE_Key_F11 {
            get {
                return ResourceManager.GetString("OXE.Key.F11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F12.
        /// </summary>
        public static string OXE_Key_F12 {
            get {
                return ResourceManager.GetString("OXE.Key.F12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F2.
        /// </summary>
        public static string OXE_Key_F2 {
            get {
                return ResourceManager.GetString("OXE.Key.F2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F3.
        /// </summary>
        public static string OXE_Key_F3 {
            get {
                return ResourceManager.GetString("OXE.Key.F3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F4.
        /// </summary>
        public static string OXE_Key_F4 {
            get {
                return ResourceManager.GetString("OXE.Key.F4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F5.
        /// </summary>
        public static string OXE_Key_F5 {
            get {
                return ResourceManager.GetString("OXE.Key.F5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F6.
        /// </summary>
        public static string OXE_Key_F6 {
            get {
                return ResourceManager.GetString("OXE.Key.F6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F7.
        /// </summary>
        public static string OXE_Key_F7 {
            get {
                return ResourceManager.GetString("OXE.Key.F7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F8.
        /// </summary>
        public static string OXE_Key_F8 {
            get {
                return ResourceManager.GetString("OXE.Key.F8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key F9.
        /// </summary>
        public static string OXE_Key_F9 {
            get {
                return ResourceManager.GetString("OXE.Key.F9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Make Answer Transfer Call.
        /// </summary>
        public static string OXE_MakeAnswerTransferCall {
            get {
                return ResourceManager.GetString("OXE.MakeAnswerTransferCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mute.
        /// </summary>
        public static string OXE_Mute {
            get {
                return ResourceManager.GetString("OXE.Mute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Phone_KB_S1.
        /// </summary>
        public static string OXE_PhoneKB_S1 {
            get {
                return ResourceManager.GetString("OXE.PhoneKB_S1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Phone_KB_S2.
        /// </summary>
        public static string OXE_PhoneKB_S2 {
            get {
                return ResourceManager.GetString("OXE.PhoneKB_S2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Phone_KB_S3.
        /// </summary>
        public static string OXE_PhoneKB_S3 {
            get {
                return ResourceManager.GetString("OXE.PhoneKB_S3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Phone_KB_S4.
        /// </summary>
        public static string OXE_PhoneKB_S4 {
            get {
                return ResourceManager.GetString("OXE.PhoneKB_S4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Phone_KB_S5.
        /// </summary>
        public static string OXE_PhoneKB_S5 {
            get {
                return ResourceManager.GetString("OXE.PhoneKB_S5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Phone_KB_S6.
        /// </summary>
        public static string OXE_PhoneKB_S6 {
            get {
                return ResourceManager.GetString("OXE.PhoneKB_S6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Phone_KB_SLeft.
        /// </summary>
        public static string OXE_PhoneKB_SLeft {
            get {
                return ResourceManager.GetString("OXE.PhoneKB_SLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Phone_KB_SRight.
        /// </summary>
        public static string OXE_PhoneKB_SRight {
            get {
                return ResourceManager.GetString("OXE.PhoneKB_SRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Record.
        /// </summary>
        public static string OXE_RecordCall {
            get {
                return ResourceManager.GetString("OXE.RecordCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Redial.
        /// </summary>
        public static string OXE_Redial {
            get {
                return ResourceManager.GetString("OXE.Redial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ring Extension.
        /// </summary>
        public static string OXE_RingExtension {
            get {
                return ResourceManager.GetString("OXE.RingExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ServiceMode.
        /// </summary>
        public static string OXE_ServiceMode {
            get {
                return ResourceManager.GetString("OXE.ServiceMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Swap to Queues.
        /// </summary>
        public static string OXE_SwapToQueues {
            get {
                return ResourceManager.GetString("OXE.SwapToQueues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Swap to Recent.
        /// </summary>
        public static string OXE_SwapToRecent {
            get {
                return ResourceManager.GetString("OXE.SwapToRecent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tel_Hash.
        /// </summary>
        public static string OXE_TelHash {
            get {
                return ResourceManager.GetString("OXE.TelHash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voicemail Call.
        /// </summary>
        public static string OXE_VoicemailCall {
            get {
                return ResourceManager.GetString("OXE.VoicemailCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Volume Down.
        /// </summary>
        public static string OXE_VolumeDown {
            get {
                return ResourceManager.GetString("OXE.VolumeDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Volume Up.
        /// </summary>
        public static string OXE_VolumeUp {
            get {
                return ResourceManager.GetString("OXE.VolumeUp", resourceCulture);
            }
        }
    }
}
