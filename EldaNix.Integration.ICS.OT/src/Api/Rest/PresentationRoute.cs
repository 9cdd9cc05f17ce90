using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Presentation Route (SRO)
    /// </summary>
    public class PresentationRoute
    {
        /// <summary>
        /// Gets or Sets Destinations
        /// </summary>
        public List<Destination> destinations { get; set; }
    }
}
