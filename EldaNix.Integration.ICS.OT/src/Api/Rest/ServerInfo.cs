/*
 * Describes the server: an haMode flag, product type and name strings, and a ProductVersion with
 * major and minor parts.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ServerInfo
    {
        public bool haMode { get; set; }
        public string productType { get; set; }
        public string productName { get; set; }
        public ProductVersion productVersion { get; set; }
    }
}
