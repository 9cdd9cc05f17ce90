namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported notification modes.
    /// </summary>
    public enum NotificationMode
    {
        /// <summary>
        /// Notification mode chunked.
        /// </summary>
        CHUNK,

        /// <summary>
        /// Notification mode chunked multipart
        /// </summary>
        CHUNK_MULTIPART
    }
}
