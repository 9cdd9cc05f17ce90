using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
namespace Lormevan.OXE.Graphics.OxeWindow
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class OxeWindow
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				bool flag = OxeWindow.resourceMan == null;
				if (flag)
				{
					ResourceManager resourceManager = new ResourceManager("Lormevan.OXE.Graphics.OxeWindow.OxeWindow", typeof(OxeWindow).Assembly);
					OxeWindow.resourceMan = resourceManager;
				}
				return OxeWindow.resourceMan;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return OxeWindow.resourceCulture;
			}
			set
			{
				OxeWindow.resourceCulture = value;
			}
		}
		internal static Bitmap ApplicationIcon32
		{
			get
			{
				object @object = OxeWindow.ResourceManager.GetObject("Application_32", OxeWindow.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ErrorIcon32
		{
			get
			{
				object @object = OxeWindow.ResourceManager.GetObject("Error_32", OxeWindow.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap InfoIcon32
		{
			get
			{
				object @object = OxeWindow.ResourceManager.GetObject("Info_32", OxeWindow.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap QuestionIcon32
		{
			get
			{
				object @object = OxeWindow.ResourceManager.GetObject("Question_32", OxeWindow.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap WarningIcon32
		{
			get
			{
				object @object = OxeWindow.ResourceManager.GetObject("Warning_32", OxeWindow.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal OxeWindow()
		{
		}
	}
}
