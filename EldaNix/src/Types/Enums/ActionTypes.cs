/*
 * Action codes; Transfer aliases Forward at 3, and no member takes 9.
 */
namespace EldaNix.Types.Enums
{
	public enum ActionTypes
	{
		None 				= 0,
		Open 				= 1,
		Close 				= 2,
		Forward 			= 3,
		Transfer			= Forward,
		MsgWaitOn 			= 4,
		MsgWaitOff			= 5,
		NameUpdate			= 6,
		DisplayNameUpdate	= 7,
		CategoryUpdate		= 8,
		ChangeProfile		= 10,

		Default = 99
	}
}
