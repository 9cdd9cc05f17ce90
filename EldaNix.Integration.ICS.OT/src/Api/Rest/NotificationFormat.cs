namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported notification format.
    /// </summary>
    public enum NotificationFormat
    {
        /// <summary>
        /// JSON notification format.
        /// </summary>
        JSON,

        /// <summary>
        /// Compatibility notification format.
        /// </summary>
        COMPAT_7X
    }
}
