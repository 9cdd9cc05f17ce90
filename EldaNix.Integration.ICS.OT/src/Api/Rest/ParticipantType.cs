using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Type of the participant
    /// </summary>
    public class ParticipantType
    {
        /// <summary>
        /// type
        /// </summary>
        public MainType main { get; set; }
        /// <summary>
        /// Gets or Sets SubType
        /// </summary>
        public string subType { get; set; }
    }
}
