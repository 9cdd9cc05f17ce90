namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported media states.
    /// </summary>
    public enum MediaState
    {
        /// <summary>
        /// Unknown state.
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// Device is off hook.
        /// </summary>
        OFF_HOOK = 1,

        /// <summary>
        /// Device is idle.
        /// </summary>
        IDLE = 2,

        /// <summary>
        /// Device is releasing.
        /// </summary>
        RELEASING = 3,

        /// <summary>
        /// Device is dialing.
        /// </summary>
        DIALING = 4,

        /// <summary>
        /// Device is in the held state.
        /// </summary>
        HELD = 5,

        /// <summary>
        /// Device is ringing (incoming).
        /// </summary>
        RINGING_INCOMING = 6,

        /// <summary>
        /// Device is ringing (outgoing).
        /// </summary>
        RINGING_OUTGOING = 7,

        /// <summary>
        /// Device is in an active state.
        /// </summary>
        ACTIVE = 8,

        /// <summary>
        /// Device is retrieving a held call.
        /// </summary>
        UNHOLDING = 9,

        /// <summary>
        /// The call is being modified.
        /// </summary>
        IN_MODIFY = 10,

        /// <summary>
        /// Device is subscribed only (not in service).
        /// </summary>
        SUBSCRIBED = 11,

        /// <summary>
        /// Device is in a private call.
        /// </summary>
        IN_PRIVATE = 12
    };
}
