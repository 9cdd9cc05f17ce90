/*
 * Names the kind of chat by who takes part in it.
 */
namespace EldaNix.Types.Enums
{
    public enum ChatType
    {
        PerToPer = 1,
        PerToAdmin = 2,
        GroupChat = 10
    }
}
