/*
 * Kinds of queue change, numbered implicitly from None = 0: item actions first, then list actions.
 */
namespace EldaNix.Operator.Interfaces.Enums
{
    public enum CallQueueAction
    {
        None = 0,
        Insert,
        Move,
        Delete,
        Clear,
        ListInsert,
        ListMove,
        ListDelete,
        ListReset,
    }
}
