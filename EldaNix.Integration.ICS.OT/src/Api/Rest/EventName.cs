namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of supported event names.
    /// </summary>
    public enum EventName
    {
        /// <summary>
        /// Represents no event.
        /// </summary>
        None,

        /// <summary>
        /// Triggered when a channel information has been modified.
        /// </summary>
        OnChannelInformation,

        /// <summary>
        /// Triggered when a call has been created.
        /// </summary>
        OnCallCreated,

        /// <summary>
        /// Triggered when a call has been created or when the call attributes have been updated.
        /// </summary>
        OnCallModified,

        /// <summary>
        /// Triggered when a call has been removed.
        /// </summary>
        OnCallRemoved,

        /// <summary>
        /// Triggered when the device state has been modified.
        /// </summary>
        OnDeviceStateModified,

        /// <summary>
        /// Triggered when the device capabilities have been modified.
        /// </summary>
        OnDeviceCapabilitiesModified,

        /// <summary>
        /// Triggered when user state has been modified.
        /// </summary>
        OnUserStateModified,

        /// <summary>
        /// Triggered when a communication record has been created.
        /// </summary>
        OnComRecordCreated,

        /// <summary>
        /// Triggered when communication records have been acknowledged.
        /// </summary>
        OnComRecordsAck,

        /// <summary>
        /// Triggered when communication records have been unacknowledged.
        /// </summary>
        OnComRecordsUnAck,

        /// <summary>
        /// Triggered when a communication record has been modified.
        /// </summary>
        OnComRecordModified,

        /// <summary>
        /// Triggered when communication records have been deleted.
        /// </summary>
        OnComRecordsDeleted,

        /// <summary>
        /// Triggered when the event summary has been updated.
        /// </summary>
        OnEventSummaryUpdated,

        /// <summary>
        /// Triggered when the application failed to update user routing states.
        /// </summary>
        OnRoutingManagementFailed,

        /// <summary>
        /// Triggered when the user's routing profiles have changed.
        /// </summary>
        OnRoutingProfilesChanged,

        /// <summary>
        /// Triggered when the user's routing state has changed.
        /// </summary>
        OnRoutingStateChanged,

        /// <summary>
        /// Event emitted when own user`s presence was updated.
        /// </summary>
        OnUserPresenceUpdated,

        /// <summary>
        /// Event emitted when contact`s presence was updated.
        /// </summary>
        OnContactPresenceUpdated,

        /// <summary>
        /// Triggered when a message has been sent.
        /// </summary>
        Message
    }; // end of EventName
}
