/*
 * Queue positions a call can be in, reported to the queue bar through IQueueBarCallInfo.Queue.
 */
namespace EldaNix.Operator.Interfaces.Enums
{
    public enum CallQueue
    {
        None = 0,
        Next,
        Camped,
        Routing,
        Parked,
        ArrivalQueue,
        CampOnQueue,
        RoutingQueue,
        HoldQueue,
    }
}
