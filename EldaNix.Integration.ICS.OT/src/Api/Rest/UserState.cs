namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Represents the state of the user.
    /// </summary>
    public enum UserState
    {
        /// <summary>
        /// The state is not known.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// User is free.
        /// </summary>
        FREE,

        /// <summary>
        /// User is busy.
        /// </summary>
        BUSY
    };
}
