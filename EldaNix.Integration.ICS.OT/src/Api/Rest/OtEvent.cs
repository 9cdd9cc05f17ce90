namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of event types.
    /// </summary>
    public enum OtEvent
    {
        /// <summary>
        /// No event type.
        /// </summary>
        None,

        /// <summary>
        /// User information event type.
        /// </summary>
        onUserInfoChanged,

        /// <summary>
        /// Call created event type.
        /// </summary>
        onCallCreated,

        /// <summary>
        /// Call modified event type.
        /// </summary>
        onCallModified,

        /// <summary>
        /// Call removed event type.
        /// </summary>
        onCallRemoved,

        /// <summary>
        /// Device state modified event type.
        /// </summary>
        onDeviceStateModified,

        /// <summary>
        /// Device capabilities modified event type.
        /// </summary>
        onDeviceCapabilitiesModified,

        /// <summary>
        /// User state modified event type.
        /// </summary>
        onUserStateModified,

        /// <summary>
        /// Com record created event type.
        /// </summary>
        onComRecordCreated,

        /// <summary>
        /// Com record acknowledged event type.
        /// </summary>
        onComRecordsAck,

        /// <summary>
        /// Com record unacknowledged event type.
        /// </summary>
        onComRecordsUnAck,

        /// <summary>
        /// Com record modified event type.
        /// </summary>
        onComRecordModified,

        /// <summary>
        /// Com records deleted event type.
        /// </summary>
        onComRecordsDeleted,

        /// <summary>
        /// Event summary updated event type.
        /// </summary>
        onEventSummaryUpdated,

        /// <summary>
        /// Routing management failed event type.
        /// </summary>
        onRoutingManagementFailed,

        /// <summary>
        /// Routing profiles changed event type.
        /// </summary>
        onRoutingProfilesChanged,

        /// <summary>
        /// Routing state changed event type.
        /// </summary>
        onRoutingStateChanged,

        /// <summary>
        /// Message event type.
        /// </summary>
        message
    };
}
