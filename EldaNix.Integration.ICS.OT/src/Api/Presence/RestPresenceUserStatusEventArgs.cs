/*
 * Event arguments carrying a list of user statuses. The constructor sets only the list, so
 * UserState stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.Api.Rest;

namespace EldaNix.Integration.ICS.OT.Api.Presence
{
    public class RestPresenceUserStatusEventArgs : EventArgs 
    {
        public List<UserStatus> UserStatus { get; set; }
        public object UserState { get; set; }

        public RestPresenceUserStatusEventArgs(List<UserStatus> userStatus)
        {
            UserStatus = userStatus;
        }

    }
}
