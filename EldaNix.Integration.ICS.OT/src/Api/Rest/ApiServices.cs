/*
 * Describes one service by name and version with a relative URL; ApiSessionDetails lists these
 * alongside its base URLs.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiServices
    {
        public string serviceName { get; set; }
        public string serviceVersion { get; set; }
        public string relativeUrl { get; set; }
    }
}
