namespace Lormevan.OXE.Culture {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class General {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal General() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lormevan.OXE.Culture.General", typeof(General).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AppClosing_MsgBox_Caption {
            get {
                return ResourceManager.GetString("AppClosing.MsgBox.Caption", resourceCulture);
            }
        }
        
        public static string AppClosing_MsgBox_Message {
            get {
                return ResourceManager.GetString("AppClosing.MsgBox.Message", resourceCulture);
            }
        }

        public static string Application_Description {
            get {
                return ResourceManager.GetString("Application.Description", resourceCulture);
            }
        }

        public static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button.Cancel", resourceCulture);
            }
        }

        public static string Button_No {
            get {
                return ResourceManager.GetString("Button.No", resourceCulture);
            }
        }

        public static string Button_OK {
            get {
                return ResourceManager.GetString("Button.OK", resourceCulture);
            }
        }

        public static string Button_Yes {
            get {
                return ResourceManager.GetString("Button.Yes", resourceCulture);
            }
        }

        public static string CallNotification_AnswerMessage {
            get {
                return ResourceManager.GetString("CallNotification.AnswerMessage", resourceCulture);
            }
        }

        public static string CallNotification_CallInfoMessage {
            get {
                return ResourceManager.GetString("CallNotification.CallInfoMessage", resourceCulture);
            }
        }

        public static string CallNotification_Title {
            get {
                return ResourceManager.GetString("CallNotification.Title", resourceCulture);
            }
        }

        public static string CallQueue_HeldQueue {
            get {
                return ResourceManager.GetString("CallQueue.HeldQueue", resourceCulture);
            }
        }

        public static string CallQueue_LeftQueue {
            get {
                return ResourceManager.GetString("CallQueue.LeftQueue", resourceCulture);
            }
        }

        public static string CallQueue_RightQueue {
            get {
                return ResourceManager.GetString("CallQueue.RightQueue", resourceCulture);
            }
        }

        public static string ContextMenu_FKey_Edit {
            get {
                return ResourceManager.GetString("ContextMenu.FKey.Edit", resourceCulture);
            }
        }

        public static string ContextMenu_PhoneLists_AddNewToSaved {
            get {
                return ResourceManager.GetString("ContextMenu.PhoneLists.AddNewToSaved", resourceCulture);
            }
        }

        public static string ContextMenu_PhoneLists_AddRecentToSaved {
            get {
                return ResourceManager.GetString("ContextMenu.PhoneLists.AddRecentToSaved", resourceCulture);
            }
        }

        public static string ContextMenu_PhoneLists_Edit {
            get {
                return ResourceManager.GetString("ContextMenu.PhoneLists.Edit", resourceCulture);
            }
        }

        public static string ContextMenu_PhoneLists_Export {
            get {
                return ResourceManager.GetString("ContextMenu.PhoneLists.Export", resourceCulture);
            }
        }

        public static string ContextMenu_PhoneLists_Remove {
            get {
                return ResourceManager.GetString("ContextMenu.PhoneLists.Remove", resourceCulture);
            }
        }

        public static string ContextMenu_PhoneLists_RemoveAll {
            get {
                return ResourceManager.GetString("ContextMenu.PhoneLists.RemoveAll", resourceCulture);
            }
        }

        public static string ContextMenu_PhoneLists_SelectedItems {
            get {
                return ResourceManager.GetString("ContextMenu.PhoneLists.SelectedItems", resourceCulture);
            }
        }

        public static string DeviceSelectionDialog_Caption {
            get {
                return ResourceManager.GetString("DeviceSelectionDialog.Caption", resourceCulture);
            }
        }

        public static string DownloadProgressBar_ToolTipText {
            get {
                return ResourceManager.GetString("DownloadProgressBar.ToolTipText", resourceCulture);
            }
        }

        public static string FKeyEditDialog_Caption {
            get {
                return ResourceManager.GetString("FKeyEditDialog.Caption", resourceCulture);
            }
        }

        public static string FKeyEditDialog_Message {
            get {
                return ResourceManager.GetString("FKeyEditDialog.Message", resourceCulture);
            }
        }

        public static string GuideServiceDialog_Caption {
            get {
                return ResourceManager.GetString("GuideServiceDialog.Caption", resourceCulture);
            }
        }

        public static string Licence_LicenseViolationMessage {
            get {
                return ResourceManager.GetString("Licence.LicenseViolationMessage", resourceCulture);
            }
        }

        public static string MainMenu_SignOff {
            get {
                return ResourceManager.GetString("MainMenu.SignOff", resourceCulture);
            }
        }

        public static string MainMenu_SignOn {
            get {
                return ResourceManager.GetString("MainMenu.SignOn", resourceCulture);
            }
        }

        public static string MiniMessageDialog_Caption {
            get {
                return ResourceManager.GetString("MiniMessageDialog.Caption", resourceCulture);
            }
        }

        public static string MiniMessageDialog_ReplyText {
            get {
                return ResourceManager.GetString("MiniMessageDialog.ReplyText", resourceCulture);
            }
        }

        public static string MiniMessageDialog_SuccessText {
            get {
                return ResourceManager.GetString("MiniMessageDialog.SuccessText", resourceCulture);
            }
        }

        public static string MiniMessageDialog_WatermarkText {
            get {
                return ResourceManager.GetString("MiniMessageDialog.WatermarkText", resourceCulture);
            }
        }

        public static string OXE_VersionConflict {
            get {
                return ResourceManager.GetString("OXE.VersionConflict", resourceCulture);
            }
        }

        public static string OXEMenu_OXE {
            get {
                return ResourceManager.GetString("OXEMenu.OXE", resourceCulture);
            }
        }

        public static string OXEMenu_Settings {
            get {
                return ResourceManager.GetString("OXEMenu.Settings", resourceCulture);
            }
        }

        public static string PhoneListDialog_Caption {
            get {
                return ResourceManager.GetString("PhoneListDialog.Caption", resourceCulture);
            }
        }

        public static string PhoneListDialog_ConfirmDeleteCaption {
            get {
                return ResourceManager.GetString("PhoneListDialog.ConfirmDeleteCaption", resourceCulture);
            }
        }

        public static string PhoneListDialog_ConfirmDeleteMessage {
            get {
                return ResourceManager.GetString("PhoneListDialog.ConfirmDeleteMessage", resourceCulture);
            }
        }

        public static string PhoneListDialog_Name {
            get {
                return ResourceManager.GetString("PhoneListDialog.Name", resourceCulture);
            }
        }

        public static string PhoneListDialog_Number {
            get {
                return ResourceManager.GetString("PhoneListDialog.Number", resourceCulture);
            }
        }

        public static string PhoneLists_CallLog {
            get {
                return ResourceManager.GetString("PhoneLists.CallLog", resourceCulture);
            }
        }

        public static string PhoneLists_Caption {
            get {
                return ResourceManager.GetString("PhoneLists.Caption", resourceCulture);
            }
        }

        public static string PhoneLists_ColumnEntity_Caption {
            get {
                return ResourceManager.GetString("PhoneLists.ColumnEntity.Caption", resourceCulture);
            }
        }

        public static string PhoneLists_ColumnName_Caption {
            get {
                return ResourceManager.GetString("PhoneLists.ColumnName.Caption", resourceCulture);
            }
        }

        public static string PhoneLists_ColumnNumber_Caption {
            get {
                return ResourceManager.GetString("PhoneLists.ColumnNumber.Caption", resourceCulture);
            }
        }

        public static string PhoneLists_ColumnStatus_Caption {
            get {
                return ResourceManager.GetString("PhoneLists.ColumnStatus.Caption", resourceCulture);
            }
        }

        public static string PhoneLists_ColumnTimestamp_Caption {
            get {
                return ResourceManager.GetString("PhoneLists.ColumnTimestamp.Caption", resourceCulture);
            }
        }

        public static string PhoneLists_Recent {
            get {
                return ResourceManager.GetString("PhoneLists.Recent", resourceCulture);
            }
        }

        public static string PhoneLists_Saved {
            get {
                return ResourceManager.GetString("PhoneLists.Saved", resourceCulture);
            }
        }

        public static string ToolBar_CallQueue {
            get {
                return ResourceManager.GetString("ToolBar.CallQueue", resourceCulture);
            }
        }

        public static string ToolBar_NextCall {
            get {
                return ResourceManager.GetString("ToolBar.NextCall", resourceCulture);
            }
        }
    }
}
