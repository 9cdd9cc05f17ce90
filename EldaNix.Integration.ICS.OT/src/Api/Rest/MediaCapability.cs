using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// MediaCapability
    /// </summary>
    public class MediaCapability
    {
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        public MediaType type { get; set; }
    }
}
