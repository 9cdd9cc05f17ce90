using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Call partiy identities object
    /// </summary>
    public class PartyInfo
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        public Identifier id { get; set; }
        /// <summary>
        /// Gets or Sets FirstName
        /// </summary>
        public string firstName { get; set; }
        /// <summary>
        /// Gets or Sets LastName
        /// </summary>
        public string lastName { get; set; }
        /// <summary>
        /// Gets or Sets DisplayName
        /// </summary>
        public string displayName { get; set; }
        /// <summary>
        /// Gets or Sets VcardUrl
        /// </summary>
        public string vcardUrl { get; set; }
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        public ParticipantType type { get; set; }
    }
}
