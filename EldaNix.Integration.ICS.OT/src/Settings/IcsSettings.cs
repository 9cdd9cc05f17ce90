namespace EldaNix.Integration.ICS.OT.Settings
{
    /// <summary>
    /// Strings start empty, never null. The host name may carry a port ("host:8080").
    /// </summary>
    public class IcsSettings : IMutableIcsSettings
    {
        public IcsSettings()
        {
            LocatorHostname = string.Empty;
            AdminUsername = string.Empty;
            AdminPassword = string.Empty;
            NotificationPublicUrl = string.Empty;
        }

        public string LocatorHostname { get; set; }
        public bool LocatorUseHttps { get; set; }
        public string AdminUsername { get; set; }
        public string AdminPassword { get; set; }
        public int NotificationPort { get; set; }
        public string NotificationPublicUrl { get; set; }
        public bool UseHttpsForNotification { get; set; }

        /// <summary>
        /// The URL is rebuilt on every call, so later changes to these settings show up in the next
        /// URL.
        /// </summary>
        public string GetUrl()
        {
            return $"{BaseUrl}/api/services/IcsLocator";
        }

        public string GetRestUrl()
        {
            return $"{BaseUrl}/api/rest";
        }

        private string BaseUrl => $"http{(LocatorUseHttps ? "s" : string.Empty)}://{LocatorHostname}";
    }
}
