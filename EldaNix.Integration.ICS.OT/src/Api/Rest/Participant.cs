using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Call participant
    /// </summary>
    public class Participant
    {
        /// <summary>
        /// Gets or Sets ParticipantId
        /// </summary>
        public string participantId { get; set; }
        /// <summary>
        /// Gets or Sets Identity
        /// </summary>
        public PartyInfo identity { get; set; }
        /// <summary>
        /// Gets or Sets Anonymous
        /// </summary>
        public bool anonymous { get; set; }
        /// <summary>
        /// Gets or Sets Undroppable
        /// </summary>
        public bool undroppable { get; set; }
        /// <summary>
        /// Gets or Sets State
        /// </summary>
        public MediaState state { get; set; }
        /// <summary>
        /// Gets or Sets MediaCapabilities
        /// </summary>
        public List<MediaCapability> mediaCapabilities { get; set; }
    }
}
