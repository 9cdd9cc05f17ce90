/*
 * Names a chat participant's role.
 */
namespace EldaNix.Types.Enums
{
    public enum ChatUserType
    {
        Normal = 1,
        Administrator = 10,
    }
}
