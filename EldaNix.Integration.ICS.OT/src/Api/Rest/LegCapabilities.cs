using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// possible actions on the Leg
    /// </summary>
    public class LegCapabilities
    {
        /// <summary>
        /// Gets or Sets Answer
        /// </summary>
        public bool answer { get; set; }
        /// <summary>
        /// Gets or Sets Drop
        /// </summary>
        public bool drop { get; set; }
        /// <summary>
        /// Gets or Sets Hold
        /// </summary>
        public bool hold { get; set; }
        /// <summary>
        /// Gets or Sets Retrieve
        /// </summary>
        public bool retrieve { get; set; }
        /// <summary>
        /// Gets or Sets Reconnect
        /// </summary>
        public bool reconnect { get; set; }
        /// <summary>
        /// Gets or Sets Mute
        /// </summary>
        public bool mute { get; set; }
        /// <summary>
        /// Gets or Sets UnMute
        /// </summary>
        public bool unMute { get; set; }
        /// <summary>
        /// Gets or Sets SendDtmf
        /// </summary>
        public bool sendDtmf { get; set; }
        /// <summary>
        /// Gets or Sets SwitchDevice
        /// </summary>
        public bool switchDevice { get; set; }
    }
}
