/*
 * Pairs a login name with the UserState reported for that user.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class UserStateModifiedRequest
    {
        public string loginName { get; set; }
        public UserState state { get; set; }
    }
}
