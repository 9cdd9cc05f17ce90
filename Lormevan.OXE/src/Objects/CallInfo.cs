/*
 * Carries the details of one call as a mutable object implementing ICallInfo: the alerting,
 * calling, called and redirect numbers, the call ID, a name, an action and a direction. Every
 * member is a plain get/set pair with no validation, so nulls and default values pass through
 * unchanged. The backing fields are hidden from the debugger so that only the properties appear.
 */
using System.Diagnostics;
using static Lormevan.OXE.Abca.Abca;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;

namespace Lormevan.OXE.Objects
{
    public class CallInfo : ICallInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _alertingNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _firstRedirNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _lastRedirNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CallAction _callAction;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CallDirection _callDirection;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _callID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _calledNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _callingNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        /// <summary>
        /// Leaves every field at its default: strings are null, and CallAction and CallDirection
        /// hold their types' default values.
        /// </summary>
        public CallInfo()
        {

        }

        public string AlertingNumber { get { return _alertingNumber; } set { _alertingNumber = value; } }

        public string FirstRedirNumber { get { return _firstRedirNumber; } set { _firstRedirNumber = value; } }

        public string LastRedirNumber { get { return _lastRedirNumber; } set { _lastRedirNumber = value; } }

        public CallAction CallAction { get { return _callAction; } set { _callAction = value; } }

        public CallDirection CallDirection { get { return _callDirection; } set { _callDirection = value; } }

        public string CallID { get { return _callID; } set { _callID = value; } }

        public string CalledNumber { get { return _calledNumber; } set { _calledNumber = value; } }

        public string CallingNumber { get { return _callingNumber; } set { _callingNumber = value; } }

        public string Name { get { return _name; } set { _name = value; } }
    }
}
