/*
 * Kinds of queued call item, numbered implicitly from None = 0.
 */
namespace EldaNix.Operator.Interfaces.Enums
{
    public enum CallQueueItemType
    {
        None = 0,
        Normal,
        Emergency,
        Vip,
        HotLine,
        /// <summary>
        /// VIP is another name for Vip, value 3.
        /// </summary>
        VIP = Vip,
    }
}
