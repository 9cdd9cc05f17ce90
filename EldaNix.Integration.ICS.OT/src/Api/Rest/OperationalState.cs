namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Represents the state of the device.
    /// </summary>
    public enum OperationalState
    {
        /// <summary>
        /// The state is not known.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// Device state is in service.
        /// </summary>
        IN_SERVICE,

        /// <summary>
        /// Device state is out of service or not registered.
        /// </summary>
        OUT_OF_SERVICE
    };
}
