/*
 * Wraps a single ServerInfo object under a serverInfo property.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiServerInfo
    {
        public ServerInfo serverInfo { get; set; }
    }
}
