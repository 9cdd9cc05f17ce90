namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// ProfileSummary
    /// </summary>
    public class ProfileSummary
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// Gets or Sets DefaultProfile
        /// </summary>
        public bool defaultProfile { get; set; }
    }
}
