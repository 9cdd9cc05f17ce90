/*
 * One call entry for the queue bar, passed to IOperatorEngine.UpdateQueueBar with its queue,
 * action, item type and text.
 */
using System;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces
{
    public interface IQueueBarCallInfo
    {
        CallQueue Queue { get; set; }
        CallQueueAction Action { get; set; }
        CallQueueItemType Type { get; set; }
        string Text { get; set; }
    }
}
