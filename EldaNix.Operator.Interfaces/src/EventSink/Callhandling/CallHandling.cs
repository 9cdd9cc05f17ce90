/*
 * ICallInfo describes one call for listeners: its numbers, name, direction and call state.
 * CallArrived is the callback type that IOperatorEngine.RegisterCallEventListner registers and
 * NotifyCallArrivedEvent fires. Inside this namespace the local CallAction enum of call states
 * hides Enums.CallAction of commands, so ICallInfo.CallAction takes the local type.
 */
using System;
using EldaNix.SharedStructures;
using System.Xml.Serialization;
using EldaNix.SharedStructures.DataObjects;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces.EventSink.Callhandling
{
    public interface ICallInfo
    {
        String CallID { get; set; }
        String CalledNumber { get; set;}
        String CallingNumber { get; set; }
        String AlertingNumber { get; set; }
        String FirstRedirNumber { get; set; }
        String LastRedirNumber { get; set; }
        String Name { get; set; }
        CallDirection CallDirection { get; set; }
        CallAction CallAction { get; set; }
    }

    public enum CallDirection 
    { 
        None = -1,
        Incoming = 1, 
        Outgoing = 2 
    }

    public enum CallAction
    {
        Unknown = -1,
        Calling = 1,
        Queued = 2,
        Parked = 3,
        Answered = 4,
        DoNotDisturb = 5,
        Connected = 6,
        OutOfService = 100
    }

    public delegate void CallArrived(ICallInfo call);
}
