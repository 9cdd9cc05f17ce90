/*
 * Names a user's state in chat; no member is zero, so a default value matches no name.
 */
namespace EldaNix.Types.Enums
{
    public enum UserChatState
    {
        Unknow = -1,
        Online = 1,
        Away = 2,
        Writing = 3,
        SigningOff = 4
    }
}
