namespace EldaNix.Integration.ICS.OT.IcsNotifierService
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents the ICS notifier service.
    /// </summary>
    public interface IIcsNotifierService
    {
        #region Events

        /// <summary>
        /// Event arguments for the subscribe operation.
        /// </summary>
        event subscribeCompletedEventHandler subscribeCompleted;

        /// <summary>
        /// Event arguments for the unsubscribe operation.
        /// </summary>
        event unsubscribeCompletedEventHandler unsubscribeCompleted;

        /// <summary>
        /// Event arguments for the ping operation.
        /// </summary>
        event pingCompletedEventHandler pingCompleted;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the allow auto redirect.
        /// </summary>
        /// <remarks>Indicates whether the request should follow redirect responses.  Returns `true` if the request should automatically follow redirects sent by the server; otherwise, `false`.</remarks>
        bool AllowAutoRedirect { get; set; }

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <remarks>Returns the URL that the request is being sent to.</remarks>
        string Url { get; set; }

        #endregion

        #region Members

        /// <summary>
        /// Subscribes for notifications related to a list of login names.
        /// </summary>
        /// <param name="subscribeRequest">Subscribe request.</param>
        /// <param name="userstate">Additional data.</param>
        void subscribeAsync(subscribeRequest subscribeRequest, object userstate);

        /// <summary>
        /// Unsubscribes the specified notifications.
        /// </summary>
        /// <param name="unsubscribeRequest">Unsubscribe request.</param>
        /// <param name="userstate">Additional data.</param>
        void unsubscribeAsync(unsubscribeRequest unsubscribeRequest, object userstate);

        /// <summary>
        /// Keeps the session alive.
        /// </summary>
        /// <param name="pingRequest">Ping request.</param>
        void pingAsync(pingRequest pingRequest);

        /// <summary>
        /// Aborts the operation of the service.
        /// </summary>
        /// <remarks>Aborts the Web request if the thread that is currently checking a request for a response is terminated abnormally.</remarks>
        void Abort();

        /// <summary>
        /// Releases all resources used by the object..
        /// </summary>
        /// <remarks>Is used to reclaim memory used by objects that are not being used.</remarks>
        void Dispose();

        #endregion
    }
}
