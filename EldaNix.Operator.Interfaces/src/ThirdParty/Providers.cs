using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.Objects;

namespace EldaNix.Operator.Interfaces.ThirdParty
{
    /// <summary>
    /// Receives every call event the console is notified of.
    /// </summary>
    public interface ICallNotification : IEldaNixPlugin
    {
        void OnCallNotification(CallNotification call);
    }

    /// <summary>
    /// Looks up a name for a number; the answer goes back through the lookup's callback.
    /// </summary>
    public interface INameNumberLookupProvider : IEldaNixPlugin
    {
        void PerformNumberLookup(NumberLookup lookupInfo);
    }

    /// <summary>
    /// Looks up presence for a number; the answer goes back through the lookup's callback.
    /// </summary>
    public interface IPresenceLookupProvider : IEldaNixPlugin
    {
        void PerformPresenceLookup(NumberLookup lookupInfo);
    }

    /// <summary>
    /// Receives the statistics the feature set posts to the console.
    /// </summary>
    public interface IStatisticsCollector : IEldaNixPlugin
    {
        void CollectStatistics(Objects.Statistics stats);
    }

    /// <summary>
    /// A contact-center connection: agent state, queue, sign on and off, and the call actions the
    /// feature set hands over to it.
    /// </summary>
    public interface IContactCenter : IEldaNixPlugin
    {
        IContactCenterAgentState AgentState { get; }
        string ContactCenterQueue { get; }
        bool InvokeCallAction(ICallAction action);
        void SignOn();
        void SignOff();
        bool IsSafeToSignOff(out string caption, out string message);
    }
}
