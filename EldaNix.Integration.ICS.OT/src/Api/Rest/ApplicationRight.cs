namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported application rights.
    /// </summary>
    public enum ApplicationRight
    {
        /// <summary>
        /// Unknown right
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// Business communications;
        /// </summary>
        BUSINESS_COMMUNICATIONS,

        /// <summary>
        /// Conferencing
        /// </summary>
        CONFERENCING,

        /// <summary>
        /// Desktop
        /// </summary>
        DESKTOP,

        /// <summary>
        /// Nomadic
        /// </summary>
        NOMADIC,

        /// <summary>
        /// Sip Nomadic
        /// </summary>
        NOMADIC_SIP,

        /// <summary>
        /// Gsm Nomadic
        /// </summary>
        NOMADIC_GSM,

        /// <summary>
        /// Mobile
        /// </summary>
        MOBILE,

        /// <summary>
        /// Tablet
        /// </summary>
        TABLET,

        /// <summary>
        /// Voice mail
        /// </summary>
        VOICE_MAIL,

        /// <summary>
        /// Flex office
        /// </summary>
        FLEX_OFFICE,

    };
}
