using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Contains call informations
    /// </summary>
    public class CallData
    {
        /// <summary>
        /// Gets or Sets InitialCalled
        /// </summary>
        public PartyInfo initialCalled { get; set; }
        /// <summary>
        /// Gets or Sets DeviceCall
        /// </summary>
        public bool deviceCall { get; set; }
        /// <summary>
        /// Gets or Sets Anonymous
        /// </summary>
        public bool anonymous { get; set; }
        /// <summary>
        /// Gets or Sets CallUUID
        /// </summary>
        public string callUUID { get; set; }
        /// <summary>
        /// Gets or Sets State
        /// </summary>
        public MediaState state { get; set; }
        /// <summary>
        /// Gets or Sets RecordState
        /// </summary>
        public RecordState recordState { get; set; }
        /// <summary>
        /// Gets or Sets Tags
        /// </summary>
        public List<Tag> tags { get; set; }
        /// <summary>
        /// Gets or Sets Capabilities
        /// </summary>
        public CallCapabilities capabilities { get; set; }
    }
}
