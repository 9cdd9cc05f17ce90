using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Request model of notifcation filter.
    /// </summary>
    public class Filter
    {
        /// <summary>
        /// Names to be used for the selection for the provided ids.
        /// </summary>
        /// <value>Names to be used for the selection for the provided ids.</value>
        public List<Selector> selectors { get; set; }
    }
}
