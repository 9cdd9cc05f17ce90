using System;

namespace EldaNix.Integration.ICS.OT.Api
{
    public class RichPresenceLoginFailedEventArg : EventArgs
    {
        public RichPresenceLoginFailedEventArg(string reason, bool isAuthError)
        {
            Reason = reason;
            IsAuthError = isAuthError;
        }

        public string Reason { get; }

        /// <summary>
        /// True when the server refused the credentials, as opposed to a transport failure.
        /// </summary>
        public bool IsAuthError { get; }
    }
}
