namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Representation of the different request types.
    /// </summary>
    public enum MainType
    {
        /// <summary>
        /// Unknown request.
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// User specific request.
        /// </summary>
        USER = 1,

        /// <summary>
        /// Device specific request.
        /// </summary>
        DEVICE = 2,

        /// <summary>
        /// Service specific request.
        /// </summary>
        SERVICE = 3,

        /// <summary>
        /// External specific request.
        /// </summary>
        EXTERNAL = 4
    };
}
