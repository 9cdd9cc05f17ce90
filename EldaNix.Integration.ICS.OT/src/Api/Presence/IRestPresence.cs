namespace EldaNix.Integration.ICS.OT.Api.Presence
{
    using EldaNix.Integration.ICS.OT.Api.Rest;

    using System.Collections.Generic;
    using System.Net;

    using EldaNix.Extensions;

    using System;

    /// <summary>
    /// Represents a rest presence.
    /// </summary>
    /// <remarks>
    /// Handles presence functionality.
    /// </remarks>
    public interface IRestPresence : IIcsPresence
    {
        /// <summary>
        /// Gets or sets the api session details.
        /// </summary>
        /// <remarks>Contains credentials and base url for the ssc rest api.</remarks>
        ApiSessionDetails ApiSessionDetails { get; set; }

        /// <summary>
        /// Gets or sets the cookies.
        /// </summary>
        /// <remarks>Contains session specific data.</remarks>
        CookieCollection Cookies { get; set; }

        /// <summary>
        /// Triggered upon device state received.
        /// </summary>
        /// <remarks>
        /// Event is triggered when device state is received.
        /// </remarks>
        event EventHandler<DeviceStateCompleteArg> DeviceStateReceived;

        /// <summary>
        /// Triggered upon user status received.
        /// </summary>
        /// <remarks>
        /// Event is triggered when user status is received.
        /// </remarks>
        event EventHandler<RestPresenceUserStatusEventArgs> UserStatusReceived;

        /// <summary>
        /// Initializes the REST presence.
        /// </summary>
        /// <remarks>
        /// Initializes state of this object.
        /// </remarks>
        void Init();

        /// <summary>
        /// Query for telephonic status for a collection of contacts.
        /// </summary>
        /// <param name="logins">List of contacts to query presence status for.</param>
        /// <remarks>Queries for telephonic status.</remarks>
        void QueryTelephonicPresence(List<RestPresence.UserState> logins);
    }
}
