namespace EldaNix.Integration.ICS.OT.Api.Locator
{
    using System;

    /// <summary>
    /// Represents the ICS locator events.
    /// </summary>
    public interface IIcsLocator
    {
        /// <summary>
        /// Initializes the service locator.
        /// </summary>
        /// <remarks>Initializes the service locator according to the parameters given in the constructor or in the properties.</remarks>
        void Init();

        /// <summary>
        /// Fetches server urls.
        /// </summary>
        /// <remarks>Executes a request to query server urls for core ICS services from the service locator.</remarks>
        void FetchUrls();

        /// <summary>
        /// Occurs when server location is completed.
        /// </summary>
        /// <remarks>Triggered when the service locator has successfully located the ICS server addresses.</remarks>
        event EventHandler<LocatorCompletedArgs> LocatorCompleted;

        /// <summary>
        /// Occurs when service location fails.
        /// </summary>
        /// <remarks>Triggered when an error occurs while locating services through the service locator. Retrieves additional information about the error.</remarks>
        event EventHandler<LocatorErrorArgs> LocatorError;

        /// <summary>
        /// Event args for receiving server information.
        /// </summary>
        /// <remarks>Represents the event raised when the server information has been retrieved or updated. Provides information about the ICS server.</remarks>
        event EventHandler<ServerInfoEventArgs> ServerInfo;
    }
}
