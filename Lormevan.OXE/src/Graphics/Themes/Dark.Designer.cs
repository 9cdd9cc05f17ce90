using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
namespace Lormevan.OXE.Graphics.Themes
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[DebuggerNonUserCode]
	internal class Dark
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		internal Dark()
		{
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				bool flag = Dark.resourceMan == null;
				if (flag)
				{
					ResourceManager resourceManager = new ResourceManager("Lormevan.OXE.Graphics.Themes.Dark", typeof(Dark).Assembly);
					Dark.resourceMan = resourceManager;
				}
				return Dark.resourceMan;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Dark.resourceCulture;
			}
			set
			{
				Dark.resourceCulture = value;
			}
		}
		internal static Bitmap ThreeDots48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("_3Dots_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap AbcAConnected22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("ABC_AConnected_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap AbcADisconnected22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("ABC_ADisconnected_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap AutoAnswer22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("AutoAnswer_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap AutoAnswerDisabled22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("AutoAnswerDisabled_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap AutoTransfer22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("AutoTransfer_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap AutoTransferDisabled22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("AutoTransferDisabled_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap CampedOnWaterMark128
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("CampedOnWaterMark_128x128", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Chain48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Chain_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap CircleBlue48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Circle_blue_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap CircleGreen48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Circle_green_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap CircleRed48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Circle_red_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap CircleYellow48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Circle_yellow_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Conversation48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Conversation_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Exclamation48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Exclamation_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap External48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("External_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap External64
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("External_64x64", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Flash48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Flash_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap GuideMode22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("GuideMode_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap GuideModeActive22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("GuideModeActive_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap HeadPhones22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("HeadPhones_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap HeadPhonesDisabled22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("HeadPhonesDiasabled_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Headset48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Headset_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Info64
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Info_64x64", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Information48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Information_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Internal48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Internal_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Internal64
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Internal_64x64", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap KeyboardBravotec22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Keyboard_BRAVOTEC_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap KeyboardStandard22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Keyboard_Standard_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Message22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Message_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap MessageActive22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("MessageActive_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap MicroPhone22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("MicroPhone_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap MicroPhoneMute22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("MicroPhoneMute_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ModeDay22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("ModeDay_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ModeForward1_22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("ModeFwd1_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ModeForward2_22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("ModeFwd2_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ModeNight22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("ModeNight_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap NoConnection128
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("NoConnection_128x128", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Note48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Note_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap OffHook48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("OffHook_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap OnHook48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("OnHook_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Otcs64
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Otcs_64x64", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Pause48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Paus_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Pause22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Pause_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Play22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Play_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Play48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Play_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Question48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Question_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap RoundedArrowLeftBlue48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Rounded_arrow_left_blue_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap RoundedArrowLeftGreen48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Rounded_arrow_left_green_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap RoundedArrowLeftRed48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Rounded_arrow_left_red_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap RoundedArrowLeftYellow48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Rounded_arrow_left_yellow_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap RoundedArrowRightBlue48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Rounded_arrow_right_blue_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap RoundedArrowRightGreen48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Rounded_arrow_right_green_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap RoundedArrowRightRed48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Rounded_arrow_right_red_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap RoundedArrowRightYellow48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Rounded_arrow_right_Yellow_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Search48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Search_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ServiceMode22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("ServiceMode_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ServiceModeActive22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("ServiceModeActive_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Speaker22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Speaker_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap SpeakerMuted22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("SpeakerMuted_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Square45Blue48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Square_45_blue_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Square45Green48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Square_45_Green_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Square45Red48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Square_45_Red_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Square45Yellow48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Square_45_Yellow_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Stop22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Stop_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap TimeOut128
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("TimeOut_128x128", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ToastAnswer48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("ToastAnswer_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap TriangleBlue48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Triangle_blue_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap TriangleGreen48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Triangle_green_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap TriangleRed48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Triangle_Red_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap TriangleYellow48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Triangle_Yellow_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap TrunkReservation22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("TrunkReservation_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap TrunkReservationActive22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("TrunkReservationActive_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Volume1_22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Volume1_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Volume2_22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Volume2_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Volume3_22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Volume3_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Volume4_22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Volume4_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Volume5_22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Volume5_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Volume6_22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("Volume6_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap VolumeDown22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("VolumeDown_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap VolumeUp22
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("VolumeUp_22x22", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap WhiteRefresh48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("WhiteRefresh_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap X48
		{
			get
			{
				object @object = Dark.ResourceManager.GetObject("X_48x48", Dark.resourceCulture);
				return (Bitmap)@object;
			}
		}
	}
}
