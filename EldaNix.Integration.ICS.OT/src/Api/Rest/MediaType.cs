namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported media types.
    /// </summary>
    public enum MediaType
    {
        /// <summary>
        /// Audio media type.
        /// </summary>
        AUDIO,
        
        /// <summary>
        /// Video media type.
        /// </summary>
        VIDEO,

        /// <summary>
        /// Instant messaging media type.
        /// </summary>
        IM
    };
}
