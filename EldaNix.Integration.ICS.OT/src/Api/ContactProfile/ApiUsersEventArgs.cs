/*
 * Wraps a list of ApiUser objects as event arguments and keeps the reference it is given as is.
 */
using System;
using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.Api.Rest;

namespace EldaNix.Integration.ICS.OT.Api.ContactProfile
{
    public class ApiUsersEventArgs : EventArgs
    {
        public List<ApiUser> Users { get; }

        public ApiUsersEventArgs(List<ApiUser> users)
        {
            Users = users;
        }
    }
}
