/*
 * Declares the nested types used by the OXELib partial class: result codes and session flags for
 * the Abca layer, a device classification, small mutable holder classes for function keys, S keys,
 * status bar items and waiting calls, and a set of private enums. The holder classes are plain
 * get/set wrappers around private fields. Those fields are marked DebuggerBrowsable(Never), so the
 * debugger shows only the properties. FKeyInfo and CallWaitingItem start in an explicit "not set"
 * state, while SKeyInfo and StatusBarItemInfo keep the C# defaults.
 */
using static Lormevan.OXE.Abca.Abca;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using System;
using System.Diagnostics;
namespace Lormevan.OXE
{
	public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
	{
		/// <summary>
		/// Ok is the first member and so has value 0. The error members follow as 1 to 6 in
		/// declared order, with separate open and start codes for each of the two sessions.
		/// </summary>
		public enum AbcaReturnCodes
		{
			Ok,
			Error_NotInitialized,
			Error_Init_Abca,
			Error_OpenSession_SBC,
			Error_OpenSession_BLF,
			Error_StartSesson_SBC,
			Error_StartSesson_BLF
		}
		/// <summary>
		/// ALL is 0x3, the same as SBC | BLF, so a test such as (value &amp; AbcaSessions.BLF) != 0
		/// is also true for ALL.
		/// </summary>
		[Flags]
		public enum AbcaSessions
		{
			SBC = 0x1,
			BLF = 0x2,
			ALL = 0x3
		}
		/// <summary>
		/// None is 0, so an unassigned DeviceType field reads as None.
		/// </summary>
		public enum DeviceType
		{
			None,
			PcxExtension,
			PcxOperator,
			PcxHuntGroup,
			PcxOther,
			Public,
			Other
		}
		public class FKeyInfo
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int keyIndex;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string keyText;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private T_KF_KEY_FUNCT keyFunction;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private T_KT_KEY_TYPE keyType;
			public int KeyIndex
			{
				get
				{
					return this.keyIndex;
				}
				set
				{
					this.keyIndex = value;
				}
			}
			public string KeyText
			{
				get
				{
					return this.keyText;
				}
				set
				{
					this.keyText = value;
				}
			}
			public T_KF_KEY_FUNCT KeyFunction
			{
				get
				{
					return this.keyFunction;
				}
				set
				{
					this.keyFunction = value;
				}
			}
			public T_KT_KEY_TYPE KeyType
			{
				get
				{
					return this.keyType;
				}
				set
				{
					this.keyType = value;
				}
			}
			/// <summary>
			/// Index -1 and the NOT_DEFINED members mark a key that was never filled in, which
			/// keeps it distinct from a real key at index 0.
			/// </summary>
			public FKeyInfo()
			{
				this.KeyIndex = -1;
				this.KeyText = string.Empty;
				this.KeyFunction = T_KF_KEY_FUNCT.E_KF_NOT_DEFINED;
				this.KeyType = T_KT_KEY_TYPE.E_KT_NOT_DEFINED;
			}
		}
		/// <summary>
		/// There is no constructor, so KeyFunction starts at the zero value of T_SBC_FI_FUNCTION
		/// and IsFake starts false.
		/// </summary>
		public class SKeyInfo
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private T_SBC_FI_FUNCTION keyFunction;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private bool isFake;
			public T_SBC_FI_FUNCTION KeyFunction
			{
				get
				{
					return this.keyFunction;
				}
				set
				{
					this.keyFunction = value;
				}
			}
			public bool IsFake
			{
				get
				{
					return this.isFake;
				}
				set
				{
					this.isFake = value;
				}
			}
		}
		/// <summary>
		/// A new item starts inactive, with Value 0.
		/// </summary>
		public class StatusBarItemInfo
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private bool active;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int itemValue;
			public bool Active
			{
				get
				{
					return this.active;
				}
				set
				{
					this.active = value;
				}
			}
			public int Value
			{
				get
				{
					return this.itemValue;
				}
				set
				{
					this.itemValue = value;
				}
			}
		}
		/// <summary>
		/// The members take values from 0 in order, so unassigned fields read as IsNormal here,
		/// IsFree for PresenceMode and Uninitialized for ApiState.
		/// </summary>
		private enum ConnectionState
		{
			IsNormal,
			IsCleared,
			IsFailed,
			Hold,
			IsIntrusion,
			IsLastRedirected,
			IsRedircted
		}
		private enum PresenceMode
		{
			IsFree,
			IsBusy,
			IsTotalBusy,
			IsWaitingCall,
			IsOther
		}
		private enum ApiState
		{
			Uninitialized,
			Initializing,
			Initialized,
			Ready,
			Online,
			Stopped,
			Alert,
			Operation,
			NotSupported,
			OXO3,
			UNAVAILABLE,
			X731_CONNECT,
			Yes
		}
		private enum DisplayMode2
		{
			Normal,
			Compact,
			Wide,
			Full,
			Hidden,
			Dark,
			Light,
			Custom
		}
		/// <summary>
		/// Bits of the status bar items (see SetStatusBarButtonsEnabled): SignOn is IMG_PLUGIN,
		/// Update is IMG_USRMAIL.
		/// </summary>
		[Flags]
		private enum FeatureFlag
		{
			SignOn = 0x1,
			Update = 0x2000,
			/// <summary>
			/// 0x1FFFF sets bits 0 through 16, so All includes both SignOn (bit 0) and Update
			/// (0x2000, bit 13).
			/// </summary>
			All = 0x1FFFF
		}
		/// <summary>
		/// Every enum from here to the end of the file has no member with value 0, so default(T)
		/// for any of them matches no named member.
		/// </summary>
		private enum Direction
		{
			Inbound = 1,
			Outbound,
			Both
		}
		private enum CallEventKind
		{
			Ringing = 1,
			Answered,
			Held,
			Transferred,
			Conferenced,
			Released,
			Dialing,
			Missed
		}
		private enum OperationResult
		{
			Success = 1
		}
		private enum Priority2
		{
			Low = 1,
			High
		}
		private enum Alignment
		{
			Left = 1,
			Center,
			Right
		}
		private enum Visibility
		{
			Visible = 1,
			Collapsed,
			Hidden
		}
		private enum Orientation2
		{
			Horizontal = 1,
			Vertical
		}
		private enum Toggle
		{
			On = 1,
			Off
		}
		private enum Availability
		{
			Available = 1,
			Unavailable
		}
		private enum SortOrder
		{
			Ascending = 1,
			Descending
		}
		private enum ConnectionType
		{
			Wired = 1,
			Wireless
		}
		private enum Protocol
		{
			Tcp = 1,
			Udp,
			Tls
		}
		private enum ZoomLevel
		{
			Small = 1,
			Medium,
			Large,
			Huge
		}
		private enum ToneLength
		{
			Short = 1,
			Long
		}
		private enum DialMode
		{
			Manual = 1,
			Automatic
		}
		private enum MuteState
		{
			Off = 1,
			On
		}
		private enum SpeakerState
		{
			Off = 1,
			On
		}
		/// <summary>
		/// Primary shares the value 1 with Local, and Company shares 7 with Group (Local 1 through
		/// Group 7). Comparisons cannot tell these pairs apart, and ToString on such a value may
		/// return either name.
		/// </summary>
		private enum SearchScope
		{
			Local = 1,
			Remote,
			Global,
			Personal,
			Shared,
			Public2,
			Group,
			Primary = 1,
			Company = 7
		}
		private enum HandsFreeState
		{
			Off = 1,
			On
		}
		private enum Region
		{
			North = 1,
			South,
			East
		}
		private enum ConnectionState2
		{
			Open = 1,
			Closed
		}
		private enum SelectionMode
		{
			Single = 1,
			Multiple
		}
		private enum PingKind
		{
			Request = 1,
			Response
		}
		private enum PowerState
		{
			Off = 1,
			On
		}
		private enum AccessLevel
		{
			ReadOnly = 1,
			ReadWrite
		}
		private enum Theme
		{
			Light = 1,
			Dark
		}
		private enum ScaleMode
		{
			Fit = 1,
			Fill
		}
		private enum ContactType
		{
			Person = 1,
			Group,
			Department,
			Queue,
			Public3,
			Hunt,
			Extension,
			Operator,
			Other2,
			Fax,
			Mobile,
			Pager,
			Voicemail
		}
		/// <summary>
		/// The Tag of the call log group is 3.
		/// </summary>
		private enum PhoneListGroupTag
		{
			CallHistory = 3
		}
		public class CallWaitingItem
		{
			private string waitText;
			private int id;
			/// <summary>
			/// Chains to the two-argument constructor with -1 and an empty string, so an Id of -1
			/// marks an item without an id.
			/// </summary>
			public CallWaitingItem() : this(-1, string.Empty)
			{
			}
			/// <summary>
			/// Both values are stored through the properties unchecked, so a null waitText is kept
			/// as null.
			/// </summary>
			public CallWaitingItem(int id, string waitText)
			{
				this.Id = id;
				this.WaitText = waitText;
			}
			public string WaitText
			{
				get => this.waitText;
				set => this.waitText = value;
			}
			public int Id
			{
				get => this.id;
				set => this.id = value;
			}
		}
	}
}
