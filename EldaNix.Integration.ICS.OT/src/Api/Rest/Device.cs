using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Device describes a physical device
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        public DeviceType type { get; set; }
        /// <summary>
        /// Unique identifier of the device
        /// </summary>
        /// <value>Unique identifier of the device</value>
        public string id { get; set; }

        /// <summary>
        /// Friendly name of the device
        /// </summary>
        /// <value>Friendly name of the device</value>
        public string label { get; set; }

        /// <summary>
        /// platform-dependent device sub type. For BRAVOTEC devices set to:
        /// - ALC_CLIENT
        /// - 8001
        /// - 8002
        /// - 8004
        /// - 9002
        /// - GENERIC_SIP
        /// </summary>
        /// <value>platform-dependent device sub type. For BRAVOTEC devices set to:
        /// - ALC_CLIENT
        /// - 8001
        /// - 8002
        /// - 8004
        /// - 9002
        /// - GENERIC_SIP</value>
        public string subType { get; set; }

        /// <summary>
        /// The telephone number associated to the device
        /// </summary>
        /// <value>The telephone number associated to the device</value>
        public string associatedNumber { get; set; }
    }
}
