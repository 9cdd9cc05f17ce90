using System.Collections.Generic;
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
        /// <summary>
        /// Gets or Sets Purpose: the <see cref="Purpose" /> names the destination serves (e.g. "Tel").
        /// </summary>
        public List<string> purpose { get; set; } = new List<string>();

        /// <summary>
        /// What a destination serves.
        /// </summary>
        public enum Purpose
        {
            Tel
        }

        /// <summary>
        /// The number to show for this destination: the one in its information, else its own; empty when neither is set.
        /// </summary>
        public string GetInfoItem()
        {
            if (!string.IsNullOrEmpty(information?.phoneNumber))
                return information.phoneNumber;
            return number ?? string.Empty;
        }
    }
}
