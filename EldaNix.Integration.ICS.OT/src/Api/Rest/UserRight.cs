namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported user rights.
    /// </summary>
    public enum UserRight
    {
        /// <summary>
        /// No user rights.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// Basic telephony right.
        /// </summary>
        TELEPHONY_BASIC,

        /// <summary>
        /// Advanced telephony right.
        /// </summary>
        TELEPHONY_ADVANCED,

        /// <summary>
        /// Messaging right.
        /// </summary>
        MESSAGING,

        /// <summary>
        /// Conferencing right.
        /// </summary>
        CONFERENCING
    };
}
