using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Destination
    /// </summary>
    public class Destination
    {
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        public DestinationType type { get; set; }
        /// <summary>
        /// Gets or Sets DeviceId
        /// </summary>
        public string deviceId { get; set; }
        /// <summary>
        /// Gets or Sets Number
        /// </summary>
        public string number { get; set; }
        /// <summary>
        /// Gets or Sets Acceptable
        /// </summary>
        public bool acceptable { get; set; }
        /// <summary>
        /// Gets or Sets Selected
        /// </summary>
        public bool selected { get; set; }
        /// <summary>
        /// Gets or Sets Information
        /// </summary>
        public UserInformation information { get; set; }
    }
}
