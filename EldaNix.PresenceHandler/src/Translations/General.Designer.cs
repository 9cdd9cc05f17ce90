using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace EldaNix.PresenceHandler.Translations {
	/// <summary>
	/// A strongly-typed resource class for looking up localized strings.
	/// </summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[DebuggerNonUserCode]
	public class General {
		#region Fields

		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		#endregion Fields

		#region Constructors

		internal General() {
		}

		#endregion Constructors

		#region Public Static Properties

		/// <summary>
		/// Gets the cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager {
			get {
				if (resourceMan == null) {
					ResourceManager manager = new ResourceManager("EldaNix.PresenceHandler.Translations.General", typeof(General).Assembly);
					resourceMan = manager;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Gets or sets the culture used for all resource lookups of this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		public static string BLFAddTabDialog_Caption {
			get { return ResourceManager.GetString("BLFAddTabDialog.Caption", resourceCulture); }
		}

		public static string BLFAddTabDialog_Message {
			get { return ResourceManager.GetString("BLFAddTabDialog.Message", resourceCulture); }
		}

		public static string BLFCloseTabDialog_Caption {
			get { return ResourceManager.GetString("BLFCloseTabDialog.Caption", resourceCulture); }
		}

		public static string BLFCloseTabDialog_Message {
			get { return ResourceManager.GetString("BLFCloseTabDialog.Message", resourceCulture); }
		}

		public static string BLFDialog_Caption {
			get { return ResourceManager.GetString("BLFDialog.Caption", resourceCulture); }
		}

		public static string BLFDialog_DefaultDialledNumber {
			get { return ResourceManager.GetString("BLFDialog.DefaultDialledNumber", resourceCulture); }
		}

		public static string BLFDialog_ItemTypeExtApp {
			get { return ResourceManager.GetString("BLFDialog.ItemTypeExtApp", resourceCulture); }
		}

		public static string BLFDialog_ItemTypeExtension {
			get { return ResourceManager.GetString("BLFDialog.ItemTypeExtension", resourceCulture); }
		}

		public static string BLFDialog_ItemTypeMobile {
			get { return ResourceManager.GetString("BLFDialog.ItemTypeMobile", resourceCulture); }
		}

		public static string BLFDialog_ItemTypeTrunkGroup {
			get { return ResourceManager.GetString("BLFDialog.ItemTypeTrunkGroup", resourceCulture); }
		}

		public static string BLFDialog_ItemTypeTrunkLine {
			get { return ResourceManager.GetString("BLFDialog.ItemTypeTrunkLine", resourceCulture); }
		}

		public static string BLFDialog_ItemTypeUser {
			get { return ResourceManager.GetString("BLFDialog.ItemTypeUser", resourceCulture); }
		}

		public static string BLFDialog_WaterMarkDescription {
			get { return ResourceManager.GetString("BLFDialog.WaterMarkDescription", resourceCulture); }
		}

		public static string BLFDialog_WaterMarkExtApp {
			get { return ResourceManager.GetString("BLFDialog.WaterMarkExtApp", resourceCulture); }
		}

		public static string BLFDialog_WaterMarkExtension {
			get { return ResourceManager.GetString("BLFDialog.WaterMarkExtension", resourceCulture); }
		}

		public static string BLFDialog_WaterMarkIdentifier {
			get { return ResourceManager.GetString("BLFDialog.WaterMarkIdentifier", resourceCulture); }
		}

		public static string BLFDialog_WaterMarkMobile {
			get { return ResourceManager.GetString("BLFDialog.WaterMarkMobile", resourceCulture); }
		}

		public static string BLFDialog_WaterMarkNetwork {
			get { return ResourceManager.GetString("BLFDialog.WaterMarkNetwork", resourceCulture); }
		}

		public static string BLFDialog_WaterMarkNode {
			get { return ResourceManager.GetString("BLFDialog.WaterMarkNode", resourceCulture); }
		}

		public static string BLFDialog_WaterMarkTrunkGroup {
			get { return ResourceManager.GetString("BLFDialog.WaterMarkTrunkGroup", resourceCulture); }
		}

		public static string BLFDialog_WaterMarkTrunkLine {
			get { return ResourceManager.GetString("BLFDialog.WaterMarkTrunkLine", resourceCulture); }
		}

		public static string BLFRemoveItemDialog_Caption {
			get { return ResourceManager.GetString("BLFRemoveItemDialog.Caption", resourceCulture); }
		}

		public static string BLFRemoveItemDialog_Message {
			get { return ResourceManager.GetString("BLFRemoveItemDialog.Message", resourceCulture); }
		}

		public static string BLFRenameItemDialog_Caption {
			get { return ResourceManager.GetString("BLFRenameItemDialog.Caption", resourceCulture); }
		}

		public static string BLFRenameItemDialog_Message {
			get { return ResourceManager.GetString("BLFRenameItemDialog.Message", resourceCulture); }
		}

		public static string BLFRenameTabDialog_Caption {
			get { return ResourceManager.GetString("BLFRenameTabDialog.Caption", resourceCulture); }
		}

		public static string BLFRenameTabDialog_Message {
			get { return ResourceManager.GetString("BLFRenameTabDialog.Message", resourceCulture); }
		}

		public static string BLFSetDNDDialog_Message {
			get { return ResourceManager.GetString("BLFSetDNDDialog.Message", resourceCulture); }
		}

		public static string BLFSetDNDDialog_Title {
			get { return ResourceManager.GetString("BLFSetDNDDialog.Title", resourceCulture); }
		}

		public static string BLFSetFwdDialog_Message {
			get { return ResourceManager.GetString("BLFSetFwdDialog.Message", resourceCulture); }
		}

		public static string BLFSetFwdDialog_Title {
			get { return ResourceManager.GetString("BLFSetFwdDialog.Title", resourceCulture); }
		}

		public static string BLFSetFwdToTextDialog_Message {
			get { return ResourceManager.GetString("BLFSetFwdToTextDialog.Message", resourceCulture); }
		}

		public static string BLFSetFwdToTextDialog_Title {
			get { return ResourceManager.GetString("BLFSetFwdToTextDialog.Title", resourceCulture); }
		}

		public static string Button_Cancel {
			get { return ResourceManager.GetString("Button.Cancel", resourceCulture); }
		}

		public static string Button_OK {
			get { return ResourceManager.GetString("Button.OK", resourceCulture); }
		}

		public static string Button_Send {
			get { return ResourceManager.GetString("Button.Send", resourceCulture); }
		}

		public static string ContextMenu_BLF_AddBgImage {
			get { return ResourceManager.GetString("ContextMenu.BLF.AddBgImage", resourceCulture); }
		}

		public static string ContextMenu_BLF_AddItem {
			get { return ResourceManager.GetString("ContextMenu.BLF.AddItem", resourceCulture); }
		}

		public static string ContextMenu_BLF_AddTab {
			get { return ResourceManager.GetString("ContextMenu.BLF.AddTab", resourceCulture); }
		}

		public static string ContextMenu_BLF_AlignItems {
			get { return ResourceManager.GetString("ContextMenu.BLF.AlignItems", resourceCulture); }
		}

		public static string ContextMenu_BLF_AlignTabBottom {
			get { return ResourceManager.GetString("ContextMenu.BLF.AlignTabBottom", resourceCulture); }
		}

		public static string ContextMenu_BLF_AlignTabLeft {
			get { return ResourceManager.GetString("ContextMenu.BLF.AlignTabLeft", resourceCulture); }
		}

		public static string ContextMenu_BLF_AlignTabRight {
			get { return ResourceManager.GetString("ContextMenu.BLF.AlignTabRight", resourceCulture); }
		}

		public static string ContextMenu_BLF_AlignTabTop {
			get { return ResourceManager.GetString("ContextMenu.BLF.AlignTabTop", resourceCulture); }
		}

		public static string ContextMenu_BLF_AttachWindow {
			get { return ResourceManager.GetString("ContextMenu.BLF.AttachWindow", resourceCulture); }
		}

		public static string ContextMenu_BLF_AutoAlignItems {
			get { return ResourceManager.GetString("ContextMenu.BLF.AutoAlignItems", resourceCulture); }
		}

		public static string ContextMenu_BLF_ClearBgImage {
			get { return ResourceManager.GetString("ContextMenu.BLF.ClearBgImage", resourceCulture); }
		}

		public static string ContextMenu_BLF_DetachWindow {
			get { return ResourceManager.GetString("ContextMenu.BLF.DetachWindow", resourceCulture); }
		}

		public static string ContextMenu_BLF_ExportItems {
			get { return ResourceManager.GetString("ContextMenu.BLF.ExportItems", resourceCulture); }
		}

		public static string ContextMenu_BLF_ImportItems {
			get { return ResourceManager.GetString("ContextMenu.BLF.ImportItems", resourceCulture); }
		}

		public static string ContextMenu_BLF_RenameTab {
			get { return ResourceManager.GetString("ContextMenu.BLF.RenameTab", resourceCulture); }
		}

		public static string ContextMenu_BLF_SingleLineTabs {
			get { return ResourceManager.GetString("ContextMenu.BLF.SingleLineTabs", resourceCulture); }
		}

		public static string ContextMenu_BLF_SortAndAlignItems {
			get { return ResourceManager.GetString("ContextMenu.BLF.SortAndAlignItems", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Color {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Color", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_DefaultColor {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.DefaultColor", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_DeviceColor {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.DeviceColor", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Dial {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Dial", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Dnd {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Dnd", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Edit {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Edit", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Fwd {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Fwd", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_FwdToText {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.FwdToText", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Invite {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Invite", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Lock {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Lock", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Move {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Move", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Remove {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Remove", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Rename {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Rename", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_SendMessage {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.SendMessage", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_TextColor {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.TextColor", resourceCulture); }
		}

		public static string ContextMenu_BLFItem_Unlock {
			get { return ResourceManager.GetString("ContextMenu.BLFItem.Unlock", resourceCulture); }
		}

		public static string DataStatus_Data_Away {
			get { return ResourceManager.GetString("DataStatus.Data_Away", resourceCulture); }
		}

		public static string DataStatus_Data_BeRightBack {
			get { return ResourceManager.GetString("DataStatus.Data_BeRightBack", resourceCulture); }
		}

		public static string DataStatus_Data_Busy {
			get { return ResourceManager.GetString("DataStatus.Data_Busy", resourceCulture); }
		}

		public static string DataStatus_Data_Custom {
			get { return ResourceManager.GetString("DataStatus.Data_Custom", resourceCulture); }
		}

		public static string DataStatus_Data_Dnd {
			get { return ResourceManager.GetString("DataStatus.Data_Dnd", resourceCulture); }
		}

		public static string DataStatus_Data_Idle {
			get { return ResourceManager.GetString("DataStatus.Data_Idle", resourceCulture); }
		}

		public static string DataStatus_Data_Invisible {
			get { return ResourceManager.GetString("DataStatus.Data_Invisible", resourceCulture); }
		}

		public static string DataStatus_Data_Lunch {
			get { return ResourceManager.GetString("DataStatus.Data_Lunch", resourceCulture); }
		}

		public static string DataStatus_Data_Offline {
			get { return ResourceManager.GetString("DataStatus.Data_Offline", resourceCulture); }
		}

		public static string DataStatus_Data_OnLine {
			get { return ResourceManager.GetString("DataStatus.Data_OnLine", resourceCulture); }
		}

		public static string DataStatus_Data_Unknown {
			get { return ResourceManager.GetString("DataStatus.Data_Unknown", resourceCulture); }
		}

		public static string InviteDlg_Caption {
			get { return ResourceManager.GetString("InviteDlg.Caption", resourceCulture); }
		}

		public static string InviteDlg_Message {
			get { return ResourceManager.GetString("InviteDlg.Message", resourceCulture); }
		}

		public static string MenuItem_PresenceHandler {
			get { return ResourceManager.GetString("MenuItem.PresenceHandler", resourceCulture); }
		}

		public static string MenuItem_PresenceHandler_Settings {
			get { return ResourceManager.GetString("MenuItem.PresenceHandler.Settings", resourceCulture); }
		}

		public static string MessagePriority_Important {
			get { return ResourceManager.GetString("MessagePriority.Important", resourceCulture); }
		}

		public static string MessagePriority_Information {
			get { return ResourceManager.GetString("MessagePriority.Information", resourceCulture); }
		}

		public static string MessagePriority_Standard {
			get { return ResourceManager.GetString("MessagePriority.Standard", resourceCulture); }
		}

		public static string MessagePriority_Urgent {
			get { return ResourceManager.GetString("MessagePriority.Urgent", resourceCulture); }
		}

		public static string SettingsDlg_ButtonCancel {
			get { return ResourceManager.GetString("SettingsDlg.ButtonCancel", resourceCulture); }
		}

		public static string SettingsDlg_ButtonOK {
			get { return ResourceManager.GetString("SettingsDlg.ButtonOK", resourceCulture); }
		}

		public static string SettingsDlg_Caption {
			get { return ResourceManager.GetString("SettingsDlg.Caption", resourceCulture); }
		}

		public static string SettingsDlg_GridSize {
			get { return ResourceManager.GetString("SettingsDlg.GridSize", resourceCulture); }
		}

		public static string SettingsDlg_GroupBLFWindowPropertiesCaption {
			get { return ResourceManager.GetString("SettingsDlg.GroupBLFWindowPropertiesCaption", resourceCulture); }
		}

		public static string SettingsDlg_GroupPresenceServerCaption {
			get { return ResourceManager.GetString("SettingsDlg.GroupPresenceServerCaption", resourceCulture); }
		}

		public static string SettingsDlg_MCastAddress {
			get { return ResourceManager.GetString("SettingsDlg.MCastAddress", resourceCulture); }
		}

		public static string SettingsDlg_MCastEnabled {
			get { return ResourceManager.GetString("SettingsDlg.MCastEnabled", resourceCulture); }
		}

		public static string SettingsDlg_MCastPort {
			get { return ResourceManager.GetString("SettingsDlg.MCastPort", resourceCulture); }
		}

		public static string SettingsDlg_NetworInterface_SystemDefault_Text {
			get { return ResourceManager.GetString("SettingsDlg.NetworInterface.SystemDefault.Text", resourceCulture); }
		}

		public static string SettingsDlg_NetworkInterface_Text {
			get { return ResourceManager.GetString("SettingsDlg.NetworkInterface.Text", resourceCulture); }
		}

		public static string SettingsDlg_TabGeneral {
			get { return ResourceManager.GetString("SettingsDlg.TabGeneral", resourceCulture); }
		}

		public static string SettingsDlg_TabPresenceServer {
			get { return ResourceManager.GetString("SettingsDlg.TabPresenceServer", resourceCulture); }
		}

		public static string TelStatus_Tel_Busy {
			get { return ResourceManager.GetString("TelStatus.Tel_Busy", resourceCulture); }
		}

		public static string TelStatus_Tel_BusyExternal {
			get { return ResourceManager.GetString("TelStatus.Tel_BusyExternal", resourceCulture); }
		}

		public static string TelStatus_Tel_BusyInternal {
			get { return ResourceManager.GetString("TelStatus.Tel_BusyInternal", resourceCulture); }
		}

		public static string TelStatus_Tel_Custom {
			get { return ResourceManager.GetString("TelStatus.Tel_Custom", resourceCulture); }
		}

		public static string TelStatus_Tel_Dialing {
			get { return ResourceManager.GetString("TelStatus.Tel_Dialing", resourceCulture); }
		}

		public static string TelStatus_Tel_Dnd {
			get { return ResourceManager.GetString("TelStatus.Tel_Dnd", resourceCulture); }
		}

		public static string TelStatus_Tel_Fwd {
			get { return ResourceManager.GetString("TelStatus.Tel_Fwd", resourceCulture); }
		}

		public static string TelStatus_Tel_FwdExternal {
			get { return ResourceManager.GetString("TelStatus.Tel_FwdExternal", resourceCulture); }
		}

		public static string TelStatus_Tel_FwdToText {
			get { return ResourceManager.GetString("TelStatus.Tel_FwdToText", resourceCulture); }
		}

		public static string TelStatus_Tel_Idle {
			get { return ResourceManager.GetString("TelStatus.Tel_Idle", resourceCulture); }
		}

		public static string TelStatus_Tel_Offline {
			get { return ResourceManager.GetString("TelStatus.Tel_Offline", resourceCulture); }
		}

		public static string TelStatus_Tel_OutOfService {
			get { return ResourceManager.GetString("TelStatus.Tel_OutOfService", resourceCulture); }
		}

		public static string TelStatus_Tel_PartiallyBusy {
			get { return ResourceManager.GetString("TelStatus.Tel_PartiallyBusy", resourceCulture); }
		}

		public static string TelStatus_Tel_PartiallyBusyExt {
			get { return ResourceManager.GetString("TelStatus.Tel_PartiallyBusyExt", resourceCulture); }
		}

		public static string TelStatus_Tel_PartiallyBusyInt {
			get { return ResourceManager.GetString("TelStatus.Tel_PartiallyBusyInt", resourceCulture); }
		}

		public static string TelStatus_Tel_Ringing {
			get { return ResourceManager.GetString("TelStatus.Tel_Ringing", resourceCulture); }
		}

		public static string TelStatus_Tel_Unknown {
			get { return ResourceManager.GetString("TelStatus.Tel_Unknown", resourceCulture); }
		}

		public static string TelStatus_Tel_Unobtainable {
			get { return ResourceManager.GetString("TelStatus.Tel_Unobtainable", resourceCulture); }
		}

		public static string Templates {
			get { return ResourceManager.GetString("Templates", resourceCulture); }
		}

		public static string ToolTip_Appointment {
			get { return ResourceManager.GetString("ToolTip.Appointment", resourceCulture); }
		}

		public static string ToolTip_Status {
			get { return ResourceManager.GetString("ToolTip.Status", resourceCulture); }
		}

		#endregion Public Static Properties
	}
}
