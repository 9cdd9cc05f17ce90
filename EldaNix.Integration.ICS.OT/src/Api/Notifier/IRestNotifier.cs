namespace EldaNix.Integration.ICS.OT.Api.Notifier
{
    using EldaNix.Integration.ICS.OT.Api.Rest;

    using System.Collections.Generic;

    using EldaNix.Extensions;

    using System;
    using System.Net;

    /// <summary>
    /// Represents the rest notifier for notification events.
    /// </summary>
    /// <remarks>
    /// Handles notifications for REST API.
    /// </remarks>
    public interface IRestNotifier : IIcsNotifier, IDisposable
    {
        /// <summary>
        /// Gets or sets the api session details.
        /// </summary>
        /// <remarks>Contains credentials and base url for the ssc api.</remarks>
        ApiSessionDetails ApiSessionDetails { get; set; }

        /// <summary>
        /// Gets or sets the cookies.
        /// </summary>
        /// <remarks>Contains session specific data.</remarks>
        CookieCollection Cookies { get; set; }

        /// <summary>
        /// Triggered when an ssc rest request has completed successfully.
        /// </summary>
        /// <remarks>Occurs when a notification message is received from the ssc api.</remarks>
        event EventHandler<RestNotificationEventArgs> Notification;

        /// <summary>
        /// Updates the cached notification presence.
        /// </summary>
        /// <param name="userStates">List of user status list items.</param>
        /// <remarks>
        /// Synchronises the cached notifier presence list with provided list of user states.
        /// </remarks>
        void UpdateUserStatusCache(List<UserStatus> userStates);
    }
}
