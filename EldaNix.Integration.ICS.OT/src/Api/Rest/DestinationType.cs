namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported destination types.
    /// </summary>
    public enum DestinationType
    {
        /// <summary>
        /// Unknown destination type.
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// The office destination type.
        /// </summary>
        OFFICE = 1,

        /// <summary>
        /// The mobile destination type.
        /// </summary>
        MOBILE = 2,

        /// <summary>
        /// The pc destination type.
        /// </summary>
        PC = 3,

        /// <summary>
        /// The tablet destination type.
        /// </summary>
        TABLET = 4,

        /// <summary>
        /// The video destination type.
        /// </summary>
        VIDEO = 5,

        /// <summary>
        /// The home destination type.
        /// </summary>
        HOME = 6,

        /// <summary>
        /// The other destination type.
        /// </summary>
        OTHER = 7,

        /// <summary>
        /// The voicemail destination type.
        /// </summary>
        VOICEMAIL = 8,

        /// <summary>
        /// The user destination type.
        /// </summary>
        USER = 9,

        /// <summary>
        /// The number destination type.
        /// </summary>
        NUMBER = 10,

        /// <summary>
        /// The associate destination type.
        /// </summary>
        ASSOCIATE = 11,

        /// <summary>
        /// A registered device.
        /// </summary>
        REGISTERED = 12,

        /// <summary>
        /// An unregistered device.
        /// </summary>
        UNREGISTERED = 13,

        /// <summary>
        /// The mailbox destination type.
        /// </summary>
        MAILBOX = 14,

        /// <summary>
        /// The fixed telephone destination type.
        /// </summary>
        TELEPHONE_FIXED = 15,

        /// <summary>
        /// The mobile telephone destination type.
        /// </summary>
        TELEPHONE_MOBILE = 16,

        /// <summary>
        /// The personal telephone destination type.
        /// </summary>
        TELEPHONE_PERSONAL = 17,

        /// <summary>
        /// The other telephone destination type.
        /// </summary>
        TELEPHONE_OTHER = 18,

        /// <summary>
        /// The follow-me destination type.
        /// </summary>
        FOLLOW_ME = 19
    };
}
