/*
 * Event arguments that report whether an operation completed. The base type holds a success flag
 * and a caller-supplied state object. The subclass adds one device presence, fixed at construction
 * alongside the flag.
 */
using System;
using EldaNix.Integration.ICS.OT.Api.Login;

namespace EldaNix.Integration.ICS.OT.Api.Presence
{
    public class PresenceCompleteArg : EventArgs
    {
        private readonly bool _success;
        
        public PresenceCompleteArg(bool success, object userState)
        {
            _success = success;
            UserState = userState;
        }

        public bool Success
        {
            get { return _success; }
        }

        /// <summary>
        /// Unlike Success, which is fixed at construction, this state object can be replaced after
        /// the arguments are created.
        /// </summary>
        public object UserState { get; set; }
    }


    public class PresencePresenceCompleteArg : PresenceCompleteArg
    {
        private readonly DevicePresence _presence;

        public PresencePresenceCompleteArg(bool success, DevicePresence presence, object userState)
            : base(success, userState)
        {
            _presence = presence;
        }

        public DevicePresence Presence
        {
            get { return _presence; }
        }
    }

}
