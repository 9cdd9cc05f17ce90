/*
 * Queue bar counts per urgency, passed to IOperatorEngine.UpdateQueueBar.
 */
namespace EldaNix.Operator.Interfaces
{
    public interface IQueueBarInfo
    {
        int Normal { get; set; }
        int Medium { get; set; }
        int Urgent { get; set; }
    }
}
