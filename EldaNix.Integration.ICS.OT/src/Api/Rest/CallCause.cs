namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Supported call causes.
    /// </summary>
    public enum CallCause
    {
        /// <summary>
        /// Call abandoned.
        /// </summary>
        ABANDONED = 0,

        /// <summary>
        /// Call could not be established as no trunk was available.
        /// </summary>
        ALL_TRUNK_BUSY = 1,

        /// <summary>
        /// Call rejected (target busy).
        /// </summary>
        BUSY = 2,

        /// <summary>
        /// The call has been terminated (by remote party).
        /// </summary>
        CLEARED = 3,

        /// <summary>
        /// Call conferenced (on this equipment).
        /// </summary>
        CONFERENCED = 4,

        /// <summary>
        /// Invalid/unknown directory number.
        /// </summary>
        INVALID_NUMBER = 5,

        /// <summary>
        /// Call forwarded (to forwarded address).
        /// </summary>
        FORWARDED = 6,

        /// <summary>
        /// Call picked up (by this equipment, from another device).
        /// </summary>
        PICKED_UP = 7,

        /// <summary>
        /// Call redirected (to another device).
        /// </summary>
        REDIRECTED = 8,

        /// <summary>
        /// Call transferred (to another device).
        /// </summary>
        TRANSFERRED = 9,

        /// <summary>
        /// No information on the call cause.
        /// </summary>
        UNKNOWN = 10,

        /// <summary>
        /// The target user answered the call through a tandem call.
        /// </summary>
        PICKED_UP_TANDEM = 11
    }
}
