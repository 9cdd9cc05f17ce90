namespace EldaNix.Integration.ICS.OT.Api.Presence
{
    using System;

    /// <summary>
    /// Represents the ICS presence.
    /// </summary>
    /// <remarks>
    /// Handles presence functionality.
    /// </remarks>
    public interface IIcsPresence
    {
        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <remarks>Url of the presence service.</remarks>
        string Url { get; set; }

        /// <summary>
        /// Triggered after login has been completed.
        /// </summary>
        /// <remarks>
        /// Event is triggered when the user logs in through presence.
        /// </remarks>
        event EventHandler<PresenceCompleteArg> LoginCompleted;

        /// <summary>
        /// Triggered after logout has been completed.
        /// </summary>
        /// <remarks>
        /// Event is triggered when the user logs out through presence.
        /// </remarks>
        event EventHandler<PresenceCompleteArg> LogoutCompleted;

        /// <summary>
        /// Triggered upon rich presence received.
        /// </summary>
        /// <remarks>
        /// Event is triggered when rich presence is received.
        /// </remarks>
        event EventHandler<PresenceRichPresenceCompleteArg> RichPresenceReceived;

        /// <summary>
        /// Triggered upon telephonic availability received.
        /// </summary>
        /// <remarks>
        /// Event is triggered when the server receives telephonic availability.
        /// </remarks>
        event EventHandler<PresenceTelephonicAvailabilityCompleteArg> TelephonicAvailabilityReceived;

        /// <summary>
        /// Starts an query for rich presence for a contact.
        /// </summary>
        /// <param name="session">Active session for asynchronous queries.</param>
        /// <param name="loginName">Login name of contact to query RichPresence on.</param>
        /// <param name="phoneNumbers">Phone numbers.</param>
        /// <param name="userState">Additional state that is reflected in the reply.</param>
        /// <remarks>Starts a query for rich presence status of selected contact.</remarks>
        void QueryRichPresence(IIcsSession session, string loginName, string[] phoneNumbers, Object userState);

        /// <summary>
        /// Query for telephonic status for a contact.
        /// </summary>
        /// <param name="session">Active session for asynchronous queries.</param>
        /// <param name="loginName">Login name of contact.</param>
        /// <param name="phoneNumbers">Phone numbers.</param>
        /// <param name="userState">State that is reflected in the reply.</param>
        /// <remarks>
        /// Queries for telephonic status for the current user. The result is broadcast
        /// trough the TelephonicAvailabilityReceived event.
        /// </remarks>
        void QueryTelephonicPresence(IIcsSession session, string loginName, string[] phoneNumbers, object userState);
    }
}
