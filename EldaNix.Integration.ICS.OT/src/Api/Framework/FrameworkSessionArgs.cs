using System;

namespace EldaNix.Integration.ICS.OT.Api.Framework
{
    /// <summary>
    /// Outcome of a framework login.
    /// </summary>
    public class FrameworkSessionArgs : EventArgs
    {
        /// <summary>
        /// Every value is set once here and never changes; UserState is handed on unchanged to
        /// whoever handles the event.
        /// </summary>
        public FrameworkSessionArgs(string sessionId, string loginName, bool success, string reason, object userState)
        {
            SessionId = sessionId;
            LoginName = loginName;
            Success = success;
            Reason = reason;
            UserState = userState;
        }

        public string SessionId { get; }
        public string LoginName { get; }
        public bool Success { get; }
        public string Reason { get; }
        public object UserState { get; }
    }
}
