/*
 * Holds session data: ApiSession carries a credential with public and internal URLs, and
 * ApiSessionDetails carries a time-to-live, public and private base URLs, a services list and
 * capability strings.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiSession
    {
        public string credential { get; set; }
        public string publicUrl { get; set; }
        public string internalUrl { get; set; }
    }

    public class ApiSessionDetails
    {
        public int timeToLive { get; set; }
        public string publicBaseUrl { get; set; }
        public string privateBaseUrl { get; set; }
        public ApiServices[] services { get; set; }
        public string[] capabilities { get; set; }
    }
}
