namespace EldaNix.Integration.ICS.OT.IcsContactProfile
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Expose events from a type that represents a web service proxy.
    /// </summary>
    public interface IIcsContactProfileService
    {
        #region Events

        /// <summary>
        /// Event arguments for the getContactProfile operation.
        /// </summary>
        event getContactProfileCompletedEventHandler getContactProfileCompleted;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the allow auto redirect.
        /// </summary>
        /// <remarks>Indicates whether the request should follow redirect responses.  Returns `true` if the request should automatically follow redirects sent by the server; otherwise, `false`.</remarks>
        bool AllowAutoRedirect { get; set; }

        /// <summary>
        /// Gets or sets the Url.
        /// </summary>
        /// <remarks>Returns the URL that the request is being sent to.</remarks>
        string Url { get; set; }

        #endregion

        #region Members

        /// <summary>
        /// Gets the contact profile.
        /// </summary>
        /// <param name="request">getContactProfileRequest request.</param>
        void getContactProfileAsync(getContactProfileRequest request);
        
        /// <summary>
        /// Gets the contact profile.
        /// </summary>
        /// <param name="request">getContactProfileRequest request.</param>
        /// <param name="userState">Additional data.</param>
        void getContactProfileAsync(getContactProfileRequest request, object userState);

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
