using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Call
    /// </summary>
    public class Call
    {
        /// <summary>
        /// Gets or Sets CallRef
        /// </summary>
        public string callRef { get; set; }
        /// <summary>
        /// Gets or Sets CallData
        /// </summary>
        public CallData callData { get; set; }
        /// <summary>
        /// Gets or Sets Legs
        /// </summary>
        public List<Leg> legs { get; set; }
        /// <summary>
        /// Gets or Sets Participants
        /// </summary>
        public List<Participant> participants { get; set; }
    }
}
