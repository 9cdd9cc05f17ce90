using System;

namespace EldaNix.Presence.Base.Enums
{
	/// <summary>
	/// Telephone state of a device. None (0) means the update carries no telephone state.
	/// </summary>
	public enum TelStatus
	{
		None = 0,
		_0_UNKNOWN = None,
		// The telephony server's states are the panel's states under their wire names.
		_1_AVAILABLE = Available,
		_2_BUSY = Busy,
		_8_FORWARDING = Forwarding,
		_13_OUT_OF_SERVICE = OutOfService,
		_15_BUSY_WITH_NEXT = 15,
		_DND = DND,
		Tel_Unknown = 17, Tel_Idle, Tel_Busy, Tel_BusyExternal, Tel_BusyInternal, Tel_Custom, Tel_Dialing, Tel_Dnd,
		Tel_Fwd, Tel_FwdExternal, Tel_FwdToText, Tel_FwdUnconditional, Tel_Offline, Tel_OutOfService,
		Tel_PartiallyBusy, Tel_PartiallyBusyExt, Tel_PartiallyBusyInt, Tel_Ringing, Tel_Unobtainable,
		NotSet, Idle, Busy, Ringing, RingingSilently, DND, Hold, Held, Meeting, ProcessingCall, Speaking,
		OutOfOffice, PresentingInMeeting, Unavailable, Breakfast, Lunch, Dinner, BRB, IncomingCall,
		OutGoingCall, Outgoing, ActiveCall, Conference, PartialConference, AlertedConference, ConsultInit,
		DeskShareConsult, DeskShareBusy, DesktopBusy, NotRegistered, Preview,
		Free, OffHook, OnHook, OfflineOfNetwork, OnTelephone, OutOfService, RERouting, Reserved, AgentLogout,
		DoNotDisturb, Available, Unknown, OnThePhone, InCall, OnMobile, Undefined,
		ARingingB, AfterCallWork, Calling, Forwarding, Holding, InConversation, InconversationInternal,
		NotReady, ObserverMode, OffHookProtected, PickedTransfer, Ready, SwitchedOff, Talking,
		WaitingForHolding, WithCaller
	}

	/// <summary>
	/// Availability (data/IM) state. None (0) means the update carries no data state. The
	/// telephony server's states are the panel's states under their wire names.
	/// </summary>
	public enum DataStatus
	{
		None = 0,
		_0_UNKNOWN = None,
		_1_OFFLINE = Offline,
		_2_AVAILABLE = Available,
		_4_NOT_AVAILABLE = 4,
		_5_BUSY = Busy,
		_7_OUT_FOR_LUNCH = OutToLunch,
		_9_BE_BACK = BeRightBack,
		Data_Unknown = 16, Data_Away, Data_BeRightBack, Data_Busy, Data_Custom, Data_Dnd, Data_Idle,
		Data_Invisible, Data_Lunch, Data_Offline, Data_OnLine,
		NotSet, Online, Idle, Busy, DND, Away, BRB, OutOfOffice, Offline, Available, BeRightBack,
		DoNotDisturb, InAMeeting, Lunch, Void, OutToLunch, OnThePhone,
		Active, Holiday, IdleAway, Locked, LoggedOff, LunchAway, Meeting, NoInternetAccess, Off, Disabled,
		Undefined, Unknown
	}

	/// <summary>
	/// Call forwarding state. None (0) means the update carries no forwarding state. The
	/// numbered names carry their number as value.
	/// </summary>
	public enum ForwardStatus
	{
		None = 0,
		Disable_1 = 1,
		EnableLevel1_2 = 2,
		ToVoiceMail_7 = 7,
		Fwd_Unknown = 16, Fwd_All, Fwd_ExtenstionOnly, Fwd_Endpoint,
		NotSet, Off, Always, BusyIntern, BusyExtern, NoAnswerIntern, NoAnswerExtern, Reserved1
	}

	/// <summary>
	/// Kind of device a status belongs to; flags, so a provider can name the set it supports.
	/// </summary>
	[Flags]
	public enum StatusType : long
	{
		None = 0,
		_1_SEMANTIC = 1L << 0,
		Softphone = 1L << 1,
		PCX = 1L << 2,
		PVX = 1L << 3,
		SpearFish = 1L << 4,
		LyncPhone = 1L << 5,
		TaskPhone = 1L << 6,
		Voice = 1L << 7,
		VoiceMobile = 1L << 8,
		Device = 1L << 9,
		IpPhone = 1L << 10,
		Mobile = 1L << 11,
		User = 1L << 12,
		Queue = 1L << 13,
		Trunk = 1L << 14,
		TrunkGroup = 1L << 15,
		DiDevice = 1L << 16,
		DiExternal = 1L << 17,
		DiUser = 1L << 18,
		DiTrunkLine = 1L << 19,
		DiTrunkGroup = 1L << 20,
		BLF = 1L << 21,
		Busy = 1L << 22,
		Custom1 = 1L << 23,
		Group = 1L << 24,
		In_a_call = 1L << 25,
		Line = 1L << 26,
		On_The_Phone = 1L << 27,
		Phone = 1L << 28,
		PhoneNumberPresence = 1L << 29,
		Terminal = 1L << 30,
		ThirdPartyWithPresence = 1L << 31,
		Unknown = 1L << 32
	}

	/// <summary>
	/// Actions a presence provider offers on a device; flags.
	/// </summary>
	[Flags]
	public enum DeviceActions
	{
		None = 0,
		Forward = 1 << 0,
		ForwardToText = 1 << 1,
		DoNotDisturb = 1 << 2,
		SetDnd = 1 << 3,
		SetCallForward = 1 << 4,
		SetCallForwardTellUser = 1 << 5,
		NumberCallability = 1 << 6,
		StartMonitor = 1 << 7
	}

	/// <summary>
	/// Presence kind a provider supports.
	/// </summary>
	public enum PresenceType
	{
		None
	}

	/// <summary>
	/// Source of presence data reported to the console.
	/// </summary>
	public enum ProviderType
	{
		OXE
	}

	public enum ItemImportance
	{
		None
	}

	public enum ItemSensitivity
	{
		None, Personal, Private, Secret
	}

	public enum ItemLegacyFreeBusyStatus
	{
		None, Busy, Free, OutOfOffice, Tentative
	}
}
