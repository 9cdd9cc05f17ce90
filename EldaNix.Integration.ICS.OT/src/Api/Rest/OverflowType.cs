namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported overflow types.
    /// </summary>
    public enum OverflowType
    {
        /// <summary>
        /// No overflow.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// Overflow on busy.
        /// </summary>
        BUSY = 1,

        /// <summary>
        /// Overflow on no answer.
        /// </summary>
        NO_ANSWER = 2,

        /// <summary>
        /// Overflow on busy or no answer.
        /// </summary>
        BUSY_NO_ANSWER = 3
    };
}
