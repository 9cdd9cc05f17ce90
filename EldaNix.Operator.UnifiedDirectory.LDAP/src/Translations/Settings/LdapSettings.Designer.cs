using System.Globalization;
using System.Resources;

namespace EldaNix.Operator.UnifiedDirectory.LDAP.Translations.Settings {
	using System.ComponentModel;
	using System.Diagnostics;
	using System.CodeDom.Compiler;
	using System.Reflection;
	
	
	/// A strongly-typed resource class, for looking up localized strings, etc.
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[DebuggerNonUserCodeAttribute()]
	public class LdapSettings {
		
		private static ResourceManager resourceMan;
		
		private static CultureInfo resourceCulture;
		
		internal LdapSettings() {
		}
		
		/// Returns the cached ResourceManager instance used by this class.
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					ResourceManager temp = new ResourceManager("EldaNix.Operator.UnifiedDirectory.LDAP.Translations.Settings.LdapSettings", typeof(LdapSettings).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		/// Overrides the current thread's CurrentUICulture property for all
		/// resource lookups using this strongly typed resource class.
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		public static string Approximate {
			get {
				return ResourceManager.GetString("Approximate", resourceCulture);
			}
		}
		
		public static string AttributeMappingDlg_AttributeSelection_Text {
			get {
				return ResourceManager.GetString("AttributeMappingDlg.AttributeSelection.Text", resourceCulture);
			}
		}
		
		public static string AttributeMappingDlg_ColAssignedAttribute {
			get {
				return ResourceManager.GetString("AttributeMappingDlg.ColAssignedAttribute", resourceCulture);
			}
		}
		
		public static string AttributeMappingDlg_ColAttribute {
			get {
				return ResourceManager.GetString("AttributeMappingDlg.ColAttribute", resourceCulture);
			}
		}
		
		public static string AttributeMappingDlg_ColDescription {
			get {
				return ResourceManager.GetString("AttributeMappingDlg.ColDescription", resourceCulture);
			}
		}
		
		public static string AttributeMappingDlg_ColFieldName {
			get {
				return ResourceManager.GetString("AttributeMappingDlg.ColFieldName", resourceCulture);
			}
		}
		
		public static string AttributeMappingDlg_ColObjectClass {
			get {
				return ResourceManager.GetString("AttributeMappingDlg.ColObjectClass", resourceCulture);
			}
		}
		
		public static string AttributeMappingDlg_MappingGroup_Text {
			get {
				return ResourceManager.GetString("AttributeMappingDlg.MappingGroup.Text", resourceCulture);
			}
		}
		
		public static string AttributeMappingDlg_ObjectClassesInfo_Text {
			get {
				return ResourceManager.GetString("AttributeMappingDlg.ObjectClassesInfo.Text", resourceCulture);
			}
		}
		
		public static string AttributeMappingDlg_Text {
			get {
				return ResourceManager.GetString("AttributeMappingDlg.Text", resourceCulture);
			}
		}
		
		public static string BaseDNLabel_Text {
			get {
				return ResourceManager.GetString("BaseDNLabel.Text", resourceCulture);
			}
		}
		
		public static string ButtonCancel_Text {
			get {
				return ResourceManager.GetString("ButtonCancel.Text", resourceCulture);
			}
		}
		
		public static string ButtonClearAll_Text {
			get {
				return ResourceManager.GetString("ButtonClearAll.Text", resourceCulture);
			}
		}
		
		public static string ButtonClearSelected_Text {
			get {
				return ResourceManager.GetString("ButtonClearSelected.Text", resourceCulture);
			}
		}
		
		public static string ButtonConnect_Text {
			get {
				return ResourceManager.GetString("ButtonConnect.Text", resourceCulture);
			}
		}
		
		public static string ButtonDefineBaseDn_Text {
			get {
				return ResourceManager.GetString("ButtonDefineBaseDn.Text", resourceCulture);
			}
		}
		
		public static string ButtonExport_Text {
			get {
				return ResourceManager.GetString("ButtonExport.Text", resourceCulture);
			}
		}
		
		public static string ButtonFetchBase_Text {
			get {
				return ResourceManager.GetString("ButtonFetchBase.Text", resourceCulture);
			}
		}
		
		public static string ButtonImport_Text {
			get {
				return ResourceManager.GetString("ButtonImport.Text", resourceCulture);
			}
		}
		
		public static string ButtonMappings_Text {
			get {
				return ResourceManager.GetString("ButtonMappings.Text", resourceCulture);
			}
		}
		
		public static string ButtonOK_Text {
			get {
				return ResourceManager.GetString("ButtonOK.Text", resourceCulture);
			}
		}
		
		public static string ButtonSetDefault_Text {
			get {
				return ResourceManager.GetString("ButtonSetDefault.Text", resourceCulture);
			}
		}
		
		public static string CheckApproxMatch_Text {
			get {
				return ResourceManager.GetString("CheckApproxMatch.Text", resourceCulture);
			}
		}
		
		public static string CheckNormalizeAccentedChars_Text {
			get {
				return ResourceManager.GetString("CheckNormalizeAccentedChars.Text", resourceCulture);
			}
		}
		
		public static string CheckSearchEnabled_Text {
			get {
				return ResourceManager.GetString("CheckSearchEnabled.Text", resourceCulture);
			}
		}
		
		public static string HostLabel_Text {
			get {
				return ResourceManager.GetString("HostLabel.Text", resourceCulture);
			}
		}
		
		public static string HostText_Watermark {
			get {
				return ResourceManager.GetString("HostText.Watermark", resourceCulture);
			}
		}
		
		public static string IsSearchable {
			get {
				return ResourceManager.GetString("IsSearchable", resourceCulture);
			}
		}
		
		public static string IsSelectable {
			get {
				return ResourceManager.GetString("IsSelectable", resourceCulture);
			}
		}
		
		public static string PasswordLabel_Text {
			get {
				return ResourceManager.GetString("PasswordLabel.Text", resourceCulture);
			}
		}
		
		public static string PasswordText_Watermark {
			get {
				return ResourceManager.GetString("PasswordText.Watermark", resourceCulture);
			}
		}
		
		public static string SearchFilter {
			get {
				return ResourceManager.GetString("SearchFilter", resourceCulture);
			}
		}
		
		public static string SearchFilter_BeginsWith {
			get {
				return ResourceManager.GetString("SearchFilter.BeginsWith", resourceCulture);
			}
		}
		
		public static string SearchFilter_Contains {
			get {
				return ResourceManager.GetString("SearchFilter.Contains", resourceCulture);
			}
		}
		
		public static string SearchFilter_EndsWith {
			get {
				return ResourceManager.GetString("SearchFilter.EndsWith", resourceCulture);
			}
		}
		
		public static string SearchFilter_Equals {
			get {
				return ResourceManager.GetString("SearchFilter.Equals", resourceCulture);
			}
		}
		
		public static string SearchType {
			get {
				return ResourceManager.GetString("SearchType", resourceCulture);
			}
		}
		
		public static string ServerInfo_Text {
			get {
				return ResourceManager.GetString("ServerInfo.Text", resourceCulture);
			}
		}
		
		public static string SetBaseDnDlg_Text {
			get {
				return ResourceManager.GetString("SetBaseDnDlg.Text", resourceCulture);
			}
		}
		
		public static string SettingsDialog_Text {
			get {
				return ResourceManager.GetString("SettingsDialog.Text", resourceCulture);
			}
		}
		
		public static string SizeLimitLabel_Text {
			get {
				return ResourceManager.GetString("SizeLimitLabel.Text", resourceCulture);
			}
		}
		
		public static string TimeLimitLabel_Text {
			get {
				return ResourceManager.GetString("TimeLimitLabel.Text", resourceCulture);
			}
		}
		
		public static string UsernameLabel_Text {
			get {
				return ResourceManager.GetString("UsernameLabel.Text", resourceCulture);
			}
		}
		
		public static string UsernameText_Watermark {
			get {
				return ResourceManager.GetString("UsernameText.Watermark", resourceCulture);
			}
		}
	}
}
