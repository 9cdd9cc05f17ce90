namespace Lormevan.OXE.Graphics.Routing {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Routing {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Routing() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager Manager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lormevan.OXE.Graphics.Routing.Routing", typeof(Routing).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap RoutingHomeIcon {
            get {
                object obj = Manager.GetObject("Routing_Home", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoutingMobileIcon {
            get {
                object obj = Manager.GetObject("Routing_Mobile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoutingOfficeIcon {
            get {
                object obj = Manager.GetObject("Routing_Office", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoutingOtherIcon {
            get {
                object obj = Manager.GetObject("Routing_Other", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoutingPcIcon {
            get {
                object obj = Manager.GetObject("Routing_PC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoutingTabletIcon {
            get {
                object obj = Manager.GetObject("Routing_Tablet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoutingUserIcon {
            get {
                object obj = Manager.GetObject("Routing_User", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoutingVoicemailIcon {
            get {
                object obj = Manager.GetObject("Routing_Voicemail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WhiteRoutingHomeIcon {
            get {
                object obj = Manager.GetObject("Routing_White_Home", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WhiteRoutingMobileIcon {
            get {
                object obj = Manager.GetObject("Routing_White_Mobile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WhiteRoutingOfficeIcon {
            get {
                object obj = Manager.GetObject("Routing_White_Office", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WhiteRoutingOtherIcon {
            get {
                object obj = Manager.GetObject("Routing_White_Other", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WhiteRoutingPcIcon {
            get {
                object obj = Manager.GetObject("Routing_White_PC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WhiteRoutingTabletIcon {
            get {
                object obj = Manager.GetObject("Routing_White_Tablet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WhiteRoutingUserIcon {
            get {
                object obj = Manager.GetObject("Routing_White_User", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WhiteRoutingVoicemailIcon {
            get {
                object obj = Manager.GetObject("Routing_White_Voicemail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
