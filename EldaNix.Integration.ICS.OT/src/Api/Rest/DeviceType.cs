namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported device types.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// Unknown device.
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// Regular desk phone device.
        /// </summary>
        DESKPHONE = 1,

        /// <summary>
        /// Mobile phone device.
        /// </summary>
        MOBILE = 2,

        /// <summary>
        /// DECT phone device.
        /// </summary>
        DECT = 3,

        /// <summary>
        /// SoftPhone device.
        /// </summary>
        SOFTPHONE = 4,

        /// <summary>
        /// Nomadic device.
        /// </summary>
        NOMADIC = 5,
    };
}
