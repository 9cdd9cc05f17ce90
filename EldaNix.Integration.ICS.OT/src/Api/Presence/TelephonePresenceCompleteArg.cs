/*
 * Two event argument types. The first extends the completion result with an array of device
 * presences and a not-logged-in flag. The second wraps a status data array and has no success
 * flag.
 */
using System;
using EldaNix.Integration.ICS.OT.Api.Login;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Integration.ICS.OT.Api.Presence
{


    public class PresenceTelephonicAvailabilityCompleteArg : PresenceCompleteArg
    {
        public PresenceTelephonicAvailabilityCompleteArg(bool success, object userState, DevicePresence[] devicePresences, bool notLoggedIn)
            : base(success, userState)
        {
            NotLoggedIn = notLoggedIn;
            DevicePresences = devicePresences;
        }

        /// <summary>
        /// The private setters mean these values come only from the constructor and cannot change
        /// afterwards.
        /// </summary>
        public bool NotLoggedIn { get; private set; }
        public DevicePresence[] DevicePresences { get; private set; }
    }


    public class TelephonicPresenceCompleteArg : EventArgs
    {
        public TelephonicPresenceCompleteArg(StatusData[] presences)
        {
            Presences = presences;   
        }

        public StatusData[] Presences { get; set; }
    }
}
