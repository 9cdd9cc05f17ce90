namespace Lormevan.OXE.Graphics.Themes {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class Rainbow {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Rainbow() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager Manager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lormevan.OXE.Graphics.Themes.Rainbow", typeof(Rainbow).Assembly);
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
                object obj = Manager.GetObject("_3Dots_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AbcAConnected22Icon {
            get {
                object obj = Manager.GetObject("ABC_A_Connected_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap AbcADisconnected22Icon {
            get {
                object obj = Manager.GetObject("ABC_A_Disconnected_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap AutoAnswer22Icon {
            get {
                object obj = Manager.GetObject("AutoAnswer_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AutoAnswerDisabled22Icon {
            get {
                object obj = Manager.GetObject("AutoAnswer_Disabled_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AutoTransfer22Icon {
            get {
                object obj = Manager.GetObject("AutoTransfer_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AutoTransferDisabled22Icon {
            get {
                object obj = Manager.GetObject("AutoTransfer_Disabled_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Chain48Icon {
            get {
                object obj = Manager.GetObject("Chain_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BlueCircle48Icon {
            get {
                object obj = Manager.GetObject("Circle_blue_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GreenCircle48Icon {
            get {
                object obj = Manager.GetObject("Circle_green_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RedCircle48Icon {
            get {
                object obj = Manager.GetObject("Circle_red_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap YellowCircle48Icon {
            get {
                object obj = Manager.GetObject("Circle_yellow_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Conversation48Icon {
            get {
                object obj = Manager.GetObject("Conversation_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Exclamation48Icon {
            get {
                object obj = Manager.GetObject("Exclamation_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap External48Icon {
            get {
                object obj = Manager.GetObject("External_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap External64Icon {
            get {
                object obj = Manager.GetObject("External_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Flash48Icon {
            get {
                object obj = Manager.GetObject("Flash_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GuideMode22Icon {
            get {
                object obj = Manager.GetObject("GuideMode_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GuideModeActive22Icon {
            get {
                object obj = Manager.GetObject("GuideModeActive_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Headphones22Icon {
            get {
                object obj = Manager.GetObject("Headphones_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap HeadphonesDisabled22Icon {
            get {
                object obj = Manager.GetObject("Headphones_Disabled_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Headset48Icon {
            get {
                object obj = Manager.GetObject("Headset_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Info64Icon {
            get {
                object obj = Manager.GetObject("Info_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Information48Icon {
            get {
                object obj = Manager.GetObject("Information_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Internal48Icon {
            get {
                object obj = Manager.GetObject("Internal_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Internal64Icon {
            get {
                object obj = Manager.GetObject("Internal_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap KeyboardBravotec22Icon {
            get {
                object obj = Manager.GetObject("Keyboard_BRAVOTEC_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap KeyboardStandard22Icon {
            get {
                object obj = Manager.GetObject("Keyboard_Standard_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Message22Icon {
            get {
                object obj = Manager.GetObject("Message_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap MessageActive22Icon {
            get {
                object obj = Manager.GetObject("MessageActive_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Microphone22Icon {
            get {
                object obj = Manager.GetObject("Microphone_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap MicrophoneMute22Icon {
            get {
                object obj = Manager.GetObject("Microphone_Mute_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ModeDay22Icon {
            get {
                object obj = Manager.GetObject("ModeDay_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ModeFwd1Icon22 {
            get {
                object obj = Manager.GetObject("ModeFwd1_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ModeFwd2Icon22 {
            get {
                object obj = Manager.GetObject("ModeFwd2_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ModeNight22Icon {
            get {
                object obj = Manager.GetObject("ModeNight_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NoConnection128Icon {
            get {
                object obj = Manager.GetObject("NoConnection_128x128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Note48Icon {
            get {
                object obj = Manager.GetObject("Note_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OffHook48Icon {
            get {
                object obj = Manager.GetObject("OffHook_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OnHook48Icon {
            get {
                object obj = Manager.GetObject("OnHook_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Otcs64Icon {
            get {
                object obj = Manager.GetObject("Otcs_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Paused48Icon {
            get {
                object obj = Manager.GetObject("Paus_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Pause22Icon {
            get {
                object obj = Manager.GetObject("Pause_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Play22Icon {
            get {
                object obj = Manager.GetObject("Play_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Play48Icon {
            get {
                object obj = Manager.GetObject("Play_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Question48Icon {
            get {
                object obj = Manager.GetObject("Question_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RoundedArrowLeftBlue48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_left_blue_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowLeftGreen48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_left_green_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowLeftRed48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_left_red_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowLeftYellow48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_left_yellow_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowRightBlue48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_right_blue_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowRightGreen48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_right_green_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowRightRed48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_right_red_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RoundedArrowRightYellow48Icon {
            get {
                object obj = Manager.GetObject("Rounded_arrow_right_Yellow_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Search48Icon {
            get {
                object obj = Manager.GetObject("Search_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ServiceMode22Icon {
            get {
                object obj = Manager.GetObject("ServiceMode_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ServiceModeActive22Icon {
            get {
                object obj = Manager.GetObject("ServiceModeActive_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Speaker22Icon {
            get {
                object obj = Manager.GetObject("Speaker_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SpeakerMuted22Icon {
            get {
                object obj = Manager.GetObject("Speaker_Muted_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BlueSquare48Icon {
            get {
                object obj = Manager.GetObject("Square_45_blue_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GreenSquare48Icon {
            get {
                object obj = Manager.GetObject("Square_45_Green_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RedSquare48Icon {
            get {
                object obj = Manager.GetObject("Square_45_Red_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap YellowSquare48Icon {
            get {
                object obj = Manager.GetObject("Square_45_Yellow_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stop22Icon {
            get {
                object obj = Manager.GetObject("Stop_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TimeOut128Icon {
            get {
                object obj = Manager.GetObject("TimeOut_128x128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ToastAnswer48Icon {
            get {
                object obj = Manager.GetObject("ToastAnswer_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BlueTriangle48Icon {
            get {
                object obj = Manager.GetObject("Triangle_blue_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GreenTriangle48Icon {
            get {
                object obj = Manager.GetObject("Triangle_green_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RedTriangle48Icon {
            get {
                object obj = Manager.GetObject("Triangle_Red_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap YellowTriangle48Icon {
            get {
                object obj = Manager.GetObject("Triangle_Yellow_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TrunkReservation22Icon {
            get {
                object obj = Manager.GetObject("TrunkReservation_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TrunkReservationActive22Icon {
            get {
                object obj = Manager.GetObject("TrunkReservationActive_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Volume1Icon22 {
            get {
                object obj = Manager.GetObject("Volume1_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Volume2Icon22 {
            get {
                object obj = Manager.GetObject("Volume2_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Volume3Icon22 {
            get {
                object obj = Manager.GetObject("Volume3_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Volume4Icon22 {
            get {
                object obj = Manager.GetObject("Volume4_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Volume5Icon22 {
            get {
                object obj = Manager.GetObject("Volume5_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Volume6Icon22 {
            get {
                object obj = Manager.GetObject("Volume6_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VolumeDown22Icon {
            get {
                object obj = Manager.GetObject("VolumeDown_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VolumeUp22Icon {
            get {
                object obj = Manager.GetObject("VolumeUp_22x22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WhiteRefresh48Icon {
            get {
                object obj = Manager.GetObject("WhiteRefresh_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap X48Icon {
            get {
                object obj = Manager.GetObject("X_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
