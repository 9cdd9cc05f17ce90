using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Call Tag
    /// </summary>
    public class Tag
    {
        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        public string value { get; set; }
        /// <summary>
        /// Gets or Sets Visibilities
        /// </summary>
        public string visibilities { get; set; }
    }
}
