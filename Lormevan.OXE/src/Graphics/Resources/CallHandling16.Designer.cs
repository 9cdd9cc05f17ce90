namespace Lormevan.OXE.Graphics.Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class CallHandling16 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal CallHandling16() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager Manager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lormevan.OXE.Graphics.Resources.CallHandling16", typeof(CallHandling16).Assembly);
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
        
        internal static System.Drawing.Bitmap ThreeDots48Icon {
            get {
                object obj = Manager.GetObject("_3_Dots_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Answer32Icon {
            get {
                object obj = Manager.GetObject("Answer_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Chain48Icon {
            get {
                object obj = Manager.GetObject("Chain_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BlueCircle48Icon {
            get {
                object obj = Manager.GetObject("Circle_blue_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GreenCircle48Icon {
            get {
                object obj = Manager.GetObject("Circle_green_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RedCircle48Icon {
            get {
                object obj = Manager.GetObject("Circle_red_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap YellowCircle48Icon {
            get {
                object obj = Manager.GetObject("Circle_Yellow_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Conversation48Icon {
            get {
                object obj = Manager.GetObject("Conversation_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Exclamation48Icon {
            get {
                object obj = Manager.GetObject("Exclamation_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Flash48Icon {
            get {
                object obj = Manager.GetObject("Flash_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Headset48Icon {
            get {
                object obj = Manager.GetObject("Headset_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Note48Icon {
            get {
                object obj = Manager.GetObject("Note_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OffHook48Icon {
            get {
                object obj = Manager.GetObject("Off_hook_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OnHook48Icon {
            get {
                object obj = Manager.GetObject("On_hook_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OperatorExternalWhiteIcon {
            get {
                object obj = Manager.GetObject("Operator_object_icon_64_External_White", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OperatorInformationWhiteIcon {
            get {
                object obj = Manager.GetObject("Operator_object_icon_64_Information_White", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OperatorInternalWhiteIcon {
            get {
                object obj = Manager.GetObject("Operator_object_icon_64_Internal_White", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OperatorOtcsWhiteIcon {
            get {
                object obj = Manager.GetObject("Operator_object_icon_64_OTCS_White_v", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Paused48Icon {
            get {
                object obj = Manager.GetObject("Paus_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Play48Icon {
            get {
                object obj = Manager.GetObject("Play_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Recycle48Icon {
            get {
                object obj = Manager.GetObject("Recycle_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Remove48Icon {
            get {
                object obj = Manager.GetObject("Remove_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowLeftBlue48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_left_blue_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowLeftGreen48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_left_green_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowLeftRed48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_left_red_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowLeftYellow48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_left_yellow_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowRightBlue48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_right_blue_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowRightGreen48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_right_green_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowRightRed48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_right_red_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowRightYellow48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_right_Yellow_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Search48Icon {
            get {
                object obj = Manager.GetObject("Search_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BlueSquare48Icon {
            get {
                object obj = Manager.GetObject("Square_45_blue_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GreenSquare48Icon {
            get {
                object obj = Manager.GetObject("Square_45_Green_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RedSquare48Icon {
            get {
                object obj = Manager.GetObject("Square_45_Red_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap YellowSquare48Icon {
            get {
                object obj = Manager.GetObject("Square_45_Yellow_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ToastAnswer48Icon {
            get {
                object obj = Manager.GetObject("Toast_Answer_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BlueTriangle48Icon {
            get {
                object obj = Manager.GetObject("Triangle_blue_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GreenTriangle48Icon {
            get {
                object obj = Manager.GetObject("Triangle_green_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RedTriangle48Icon {
            get {
                object obj = Manager.GetObject("Triangle_Red_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap YellowTriangle48Icon {
            get {
                object obj = Manager.GetObject("Triangle_Yellow_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap X48Icon {
            get {
                object obj = Manager.GetObject("X_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
