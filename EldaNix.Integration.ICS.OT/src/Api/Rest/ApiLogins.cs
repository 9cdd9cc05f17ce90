/*
 * Wraps an array of login names in a single object.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiLogins
    {
        public string[] loginNames { get; set; }
    }
}
