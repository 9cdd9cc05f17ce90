namespace EldaNix.Integration.ICS.OT.Settings
{
    /// <summary>
    /// Where the telephony server's web services are found and how to log in to them.
    /// </summary>
    public interface IIcsSettings
    {
        string LocatorHostname { get; }
        bool LocatorUseHttps { get; }
        string AdminUsername { get; }
        string AdminPassword { get; }
        /// <summary>
        /// Port of the local listener for SOAP push notifications; 0 or less starts none.
        /// </summary>
        int NotificationPort { get; }
        /// <summary>
        /// Address the server is told to call back on, when it differs from the local listener.
        /// </summary>
        string NotificationPublicUrl { get; }
        bool UseHttpsForNotification { get; }

        /// <summary>
        /// The SOAP service locator, e.g. "https://ot.example/api/services/IcsLocator".
        /// </summary>
        string GetUrl();

        /// <summary>
        /// The REST entry point, e.g. "https://ot.example/api/rest".
        /// </summary>
        string GetRestUrl();
    }
}
