using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Forward Route (Renvoi)
    /// </summary>
    public class ForwardRoute
    {
        /// <summary>
        /// Gets or Sets Destinations
        /// </summary>
        public List<Destination> destinations { get; set; }
    }
}
