namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported subscription states.
    /// </summary>
    public enum SubscriptionState
    {
        /// <summary>
        /// Unknown subscription state.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// All subscriptions have been accepted.
        /// </summary>
        ACCEPTED,

        /// <summary>
        /// Some subscriptions have been accepted.
        /// </summary>
        PARTIAL,

        /// <summary>
        /// All subscriptions have been refused.
        /// </summary>
        REFUSED
    };
}
