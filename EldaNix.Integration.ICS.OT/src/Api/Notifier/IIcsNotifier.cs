namespace EldaNix.Integration.ICS.OT.Api.Notifier
{
    using EldaNix.Integration.ICS.OT.Api.ContactProfile;

    /// <summary>
    /// Represents the ICS notifier.
    /// </summary>
    /// <remarks>
    /// Interface for notification functionality. Handles notifications and notification listener lifecycle.
    /// </remarks>
    public interface IIcsNotifier
    {
        /// <summary>
        /// Gets or sets the notification url.
        /// </summary>
        /// <remarks>Url of the notifier service.</remarks>
        System.Uri NotificationUrl { get; set; }

        /// <summary>
        /// Gets or sets the url for notifier service. Either set by fetched info through the service locator or a manually set url.
        /// </summary>
        string Url { get; set; }
        /// <summary>
        /// Sets the ping interval in milliseconds for the heartbeat request.
        /// </summary>
        /// <remarks>Time between pings for the service.</remarks>
        double PingInterval { set; }

        /// <summary>
        /// Initializes the notifier.
        /// </summary>
        /// <remarks>
        /// Init the notification listener process.
        /// </remarks>
        void Init();

        /// <summary>
        /// Subscribes to push notification events of for a number of contacts.
        /// </summary>
        /// <param name="session">Active icsSession.</param>
        /// <param name="contactProfiles">List of contact profiles to subscribe to.</param>
        /// <remarks>
        /// Sets up subscriptions for the listed contacts.</remarks>
        void Subscribe(IIcsSession session, ContactProfile[] contactProfiles);

        /// <summary>
        /// Removes the subscription for events of a certain contact.
        /// </summary>
        /// <param name="session">Active icsSession.</param>
        /// <remarks>
        /// Removes subscriptions.
        /// </remarks>
        void UnSubscribe(IIcsSession session);
    }
}
