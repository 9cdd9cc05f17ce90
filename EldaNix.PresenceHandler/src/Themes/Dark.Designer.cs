using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace EldaNix.PresenceHandler.Themes {
	/// <summary>
	/// A strongly-typed resource class for the images of the dark theme.
	/// </summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[DebuggerNonUserCode]
	internal class Dark {
		#region Fields

		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		#endregion Fields

		#region Constructors

		internal Dark() {
		}

		#endregion Constructors

		#region Internal Static Properties

		/// <summary>
		/// Gets the cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager {
			get {
				if (resourceMan == null) {
					ResourceManager manager = new ResourceManager("EldaNix.PresenceHandler.Themes.Dark", typeof(Dark).Assembly);
					resourceMan = manager;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Gets or sets the culture used for all resource lookups of this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static Bitmap Grey_Mobile_32 {
			get { return (Bitmap)ResourceManager.GetObject("Grey_Mobile_32", resourceCulture); }
		}

		internal static Bitmap Grey_Phone_32 {
			get { return (Bitmap)ResourceManager.GetObject("Grey_Phone_32", resourceCulture); }
		}

		internal static Bitmap Grey_SIPUser_32 {
			get { return (Bitmap)ResourceManager.GetObject("Grey_SIPUser_32", resourceCulture); }
		}

		internal static Bitmap Grey_Trunk_32 {
			get { return (Bitmap)ResourceManager.GetObject("Grey_Trunk_32", resourceCulture); }
		}

		internal static Bitmap Grey_Trunk_Group_32 {
			get { return (Bitmap)ResourceManager.GetObject("Grey_Trunk_Group_32", resourceCulture); }
		}

		internal static Bitmap Information_64 {
			get { return (Bitmap)ResourceManager.GetObject("Information_64", resourceCulture); }
		}

		internal static Bitmap Mobile_32 {
			get { return (Bitmap)ResourceManager.GetObject("Mobile_32", resourceCulture); }
		}

		internal static Bitmap Mobile_Offline_32 {
			get { return (Bitmap)ResourceManager.GetObject("Mobile_Offline_32", resourceCulture); }
		}

		internal static Bitmap Phone_32 {
			get { return (Bitmap)ResourceManager.GetObject("Phone_32", resourceCulture); }
		}

		internal static Bitmap SIPUser_32 {
			get { return (Bitmap)ResourceManager.GetObject("SIPUser_32", resourceCulture); }
		}

		internal static Bitmap Trunk_32 {
			get { return (Bitmap)ResourceManager.GetObject("Trunk_32", resourceCulture); }
		}

		internal static Bitmap Trunk_Group_32 {
			get { return (Bitmap)ResourceManager.GetObject("Trunk_Group_32", resourceCulture); }
		}

		#endregion Internal Static Properties
	}
}
