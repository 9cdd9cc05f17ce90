/*
 * Names the change reported by a web notification: create, modify or delete.
 */
namespace EldaNix.Types.Enums
{
    public enum WebNotificationActions
    {
        Create = 1,
        Modify = 2,
        Delete = 3
    }
}
