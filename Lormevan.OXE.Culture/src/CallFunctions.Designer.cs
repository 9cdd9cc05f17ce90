namespace Lormevan.OXE.Culture {
    /// <summary>
    ///   Une classe de ressource fortement typée de recherche des chaînes localisées, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis exécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CallFunctions {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CallFunctions() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lormevan.OXE.Culture.CallFunctions", typeof(CallFunctions).Assembly);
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
        ///   Recherche une chaîne localisée semblable à E_FI_ABBRV_NUM.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ABBRV_NUM {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ABBRV_NUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ABORT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ABORT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ABORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ADJ_DISPLAY.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ADJ_DISPLAY {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ADJ_DISPLAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ADJ_RING.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ADJ_RING {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ADJ_RING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ALTERNATE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ALTERNATE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ALTERNATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ANN_AUTO_FWRD.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ANN_AUTO_FWRD {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ANN_AUTO_FWRD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ANN_DECIMA.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ANN_DECIMA {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ANN_DECIMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ANN_DTMF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ANN_DTMF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ANN_DTMF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ANN_MALEVOLENT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ANN_MALEVOLENT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ANN_MALEVOLENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ANNRESFAI.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ANNRESFAI {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ANNRESFAI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_APOLOGY.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_APOLOGY {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_APOLOGY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_APPEL_MEVO.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_APPEL_MEVO {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_APPEL_MEVO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ASSOCIATE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ASSOCIATE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ASSOCIATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ASSOCIATE_DECT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ASSOCIATE_DECT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ASSOCIATE_DECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ATTENTE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ATTENTE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ATTENTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_AUTO_FORWARD.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_AUTO_FORWARD {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_AUTO_FORWARD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_AUTOM_RESV.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_AUTOM_RESV {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_AUTOM_RESV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_BAD_LINE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_BAD_LINE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_BAD_LINE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_BWD_OVERRIDE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_BWD_OVERRIDE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_BWD_OVERRIDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CALL.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CALL {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CALLBACK.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CALLBACK {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CALLBACK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CANCEL.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CANCEL {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CANCEL_ATTENTE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CANCEL_ATTENTE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL_ATTENTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CANCEL_AUTOM_RESV.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CANCEL_AUTOM_RESV {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL_AUTOM_RESV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CANCEL_NEXT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CANCEL_NEXT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL_NEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CANCEL_OPE_CONFERENCE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CANCEL_OPE_CONFERENCE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL_OPE_CONFERENCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CANCEL_SEIZE_OFF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CANCEL_SEIZE_OFF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL_SEIZE_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CANCEL_SEIZE_ON.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CANCEL_SEIZE_ON {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL_SEIZE_ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CANCEL_TR_RESV.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CANCEL_TR_RESV {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL_TR_RESV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CATEGORIES.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CATEGORIES {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CATEGORIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CHAIN_C.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CHAIN_C {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CHAIN_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CHANGE_DATE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CHANGE_DATE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CHANGE_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CHANGE_TIME.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CHANGE_TIME {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CHANGE_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CHARG_C.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CHARG_C {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CHARG_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CHARGING.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CHARGING {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CHARGING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_COM_ROUTING.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_COM_ROUTING {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_COM_ROUTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CONF_PROG_OPE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CONF_PROG_OPE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CONF_PROG_OPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CONSOL.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CONSOL {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CONSOL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_CREATE_SUB.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_CREATE_SUB {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_CREATE_SUB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_DAY.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_DAY {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_DAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_DECT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_DECT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_DECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_DEMANDE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_DEMANDE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_DEMANDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_DISPLAY_LESS.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_DISPLAY_LESS {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_DISPLAY_LESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_DISPLAY_MAIL.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_DISPLAY_MAIL {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_DISPLAY_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_DISPLAY_MORE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_DISPLAY_MORE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_DISPLAY_MORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ENDDIAL.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ENDDIAL {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ENDDIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ERASER.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ERASER {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ERASER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_EXTD_TRUNK.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_EXTD_TRUNK {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_EXTD_TRUNK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_EXTENSION.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_EXTENSION {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_EXTENSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FILT_MIN_CALL_TIME.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FILT_MIN_CALL_TIME {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FILT_MIN_CALL_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FILT_SUBSCRIBER.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FILT_SUBSCRIBER {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FILT_SUBSCRIBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FILT_TAX.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FILT_TAX {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FILT_TAX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FORWARD_OPER.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FORWARD_OPER {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FORWARD_OPER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FORWD_1.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FORWD_1 {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FORWD_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FORWD_2.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FORWD_2 {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FORWD_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FORWD_OP1.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FORWD_OP1 {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FORWD_OP1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FORWD_OP2.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FORWD_OP2 {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FORWD_OP2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FORWD_OP3.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FORWD_OP3 {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FORWD_OP3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FORWD_OP4.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FORWD_OP4 {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FORWD_OP4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FORWD_OP5.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FORWD_OP5 {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FORWD_OP5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FORWD_OP6.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FORWD_OP6 {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FORWD_OP6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_FWD_OVERRIDE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_FWD_OVERRIDE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_FWD_OVERRIDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_GOMME.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_GOMME {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_GOMME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_HOLD.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_HOLD {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_HOLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_INTRUDE_OFF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_INTRUDE_OFF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_INTRUDE_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_INTRUDE_ON.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_INTRUDE_ON {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_INTRUDE_ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_LANGUAGE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_LANGUAGE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_LANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MAIL_BOX.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MAIL_BOX {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MAIL_BOX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MALEVOLENT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MALEVOLENT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MALEVOLENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MENU.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MENU {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MENU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MENU_CANCEL.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MENU_CANCEL {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MENU_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MENU_NEXT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MENU_NEXT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MENU_NEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MMSG_FREE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MMSG_FREE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MMSG_FREE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MMSG_NEXT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MMSG_NEXT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MMSG_NEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MMSG_PCHAR.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MMSG_PCHAR {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MMSG_PCHAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MMSG_PLAIN.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MMSG_PLAIN {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MMSG_PLAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MOD_CHARGING.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MOD_CHARGING {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MOD_CHARGING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MOD_COMMON_OF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MOD_COMMON_OF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MOD_COMMON_OF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MOD_CONNECTION.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MOD_CONNECTION {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MOD_CONNECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MOD_DATE_TIME.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MOD_DATE_TIME {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MOD_DATE_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MOD_FACILITIES.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MOD_FACILITIES {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MOD_FACILITIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MOD_LOCAL_OF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MOD_LOCAL_OF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MOD_LOCAL_OF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MOD_NETWORK.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MOD_NETWORK {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MOD_NETWORK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MOD_TRUNK_OF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MOD_TRUNK_OF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MOD_TRUNK_OF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MODIFY_SUB.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MODIFY_SUB {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MODIFY_SUB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_MOINS.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_MOINS {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_MOINS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_NIGHT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_NIGHT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_NIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_OFF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_OFF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_OFFICE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_OFFICE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_OFFICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_ON.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_ON {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_OPE_CONFERENCE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_OPE_CONFERENCE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_OPE_CONFERENCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_OVERFLOW.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_OVERFLOW {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_OVERFLOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_PAGING.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_PAGING {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_PAGING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_PLUS.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_PLUS {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_PLUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_PRINT_REPORT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_PRINT_REPORT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_PRINT_REPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_PROGRAM_SET.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_PROGRAM_SET {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_PROGRAM_SET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RECORD.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RECORD {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RECORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RECORD_START.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RECORD_START {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RECORD_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RECORD_STOP.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RECORD_STOP {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RECORD_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RECORDOFF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RECORDOFF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RECORDOFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_REDIAL.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_REDIAL {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_REDIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RELEASE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RELEASE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RELEASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RELEASE_CONTROL.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RELEASE_CONTROL {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RELEASE_CONTROL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RESELECT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RESELECT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RESELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RESFAI.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RESFAI {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RESFAI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RESV_NEXT_TRUNK.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RESV_NEXT_TRUNK {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RESV_NEXT_TRUNK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RING_BIP_OFF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RING_BIP_OFF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RING_BIP_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RING_BIP_ON.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RING_BIP_ON {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RING_BIP_ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RING_DELAY_OFF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RING_DELAY_OFF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RING_DELAY_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RING_DELAY_ON.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RING_DELAY_ON {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RING_DELAY_ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RING_LOUDER.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RING_LOUDER {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RING_LOUDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RING_PRG.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RING_PRG {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RING_PRG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_RING_QUIETER.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_RING_QUIETER {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_RING_QUIETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_SAMEAS.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_SAMEAS {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_SAMEAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_SEL_NAME.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_SEL_NAME {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_SEL_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_SEL_NUMBER.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_SEL_NUMBER {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_SEL_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_SEL_TR_RESV.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_SEL_TR_RESV {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_SEL_TR_RESV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_SEND_PULSE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_SEND_PULSE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_SEND_PULSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_SET_WAITING.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_SET_WAITING {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_SET_WAITING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_SHOW_UNIT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_SHOW_UNIT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_SHOW_UNIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_STATUS.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_STATUS {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_SWITCH_DECIMA.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_SWITCH_DECIMA {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_SWITCH_DECIMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_SWITCH_DTMF.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_SWITCH_DTMF {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_SWITCH_DTMF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_TEST.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_TEST {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_TEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_TEXT_MAIL.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_TEXT_MAIL {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_TEXT_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_TONE_NEXT.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_TONE_NEXT {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_TONE_NEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_TONE_PREVIOUS.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_TONE_PREVIOUS {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_TONE_PREVIOUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_TRANS_HOLD.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_TRANS_HOLD {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_TRANS_HOLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_TRANSFER.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_TRANSFER {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_TRANSFER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_TRUNK.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_TRUNK {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_TRUNK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_VALIDATE.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_VALIDATE {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_VALIDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_VERSION.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_VERSION {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_VOICE_MAIL.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_VOICE_MAIL {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_VOICE_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_WHICH_GROUP.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_WHICH_GROUP {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_WHICH_GROUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à E_FI_WHO_AM_I.
        /// </summary>
        public static string Abca_T_SBC_FI_FUNCTION_E_FI_WHO_AM_I {
            get {
                return ResourceManager.GetString("Abca.T_SBC_FI_FUNCTION.E_FI_WHO_AM_I", resourceCulture);
            }
        }
    }
}
