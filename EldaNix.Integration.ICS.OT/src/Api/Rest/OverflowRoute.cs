using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Overflow Route 
    /// </summary>
    public class OverflowRoute
    {
        /// <summary>
        /// Gets or Sets OverflowType
        /// </summary>
        public OverflowType overflowType { get; set; }
        /// <summary>
        /// Gets or Sets Destinations
        /// </summary>
        public List<Destination> destinations { get; set; }
    }
}
