using System.Collections.Generic;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// UserStatus detects changes here only through the counts of calls and deviceCapabilities.
    /// </summary>
    public class TelephonicState
    {
        /// <summary>
        /// Gets or Sets Calls
        /// </summary>
        public List<Call> calls { get; set; }
        /// <summary>
        /// Gets or Sets DeviceCapabilities
        /// </summary>
        public List<DeviceCapabilities> deviceCapabilities { get; set; }
    }
}
