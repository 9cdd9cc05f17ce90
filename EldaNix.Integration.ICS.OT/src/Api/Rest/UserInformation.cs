/*
 * Holds a user's phone number, login name, names and e-mail; Destination.GetInfoItem prefers this
 * phoneNumber over its own number.
 */
namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class UserInformation
    {
        public string phoneNumber { get; set; }
        public string loginName { get; set; }
        public string lastName { get; set; }
        public string firstName { get; set; }
        public string email { get; set; }
    }
}
