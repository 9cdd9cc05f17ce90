/*
 * Message service that sends a message, with an optional template choice, and builds message text
 * from call info and a template.
 */
using EldaNix.Operator.Interfaces.EventSink.Callhandling;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IMessageManager
    {
        bool SendMessage(bool selectTemplate = false);
        string GetMessage(ICallInfo callInfo, string template);
    }
}
