/*
 * Holds major and minor version parts as strings, not numbers.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ProductVersion
    {
        public string major { get; set; }
        public string minor { get; set; }
    }
}
