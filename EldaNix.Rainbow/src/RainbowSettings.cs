using EldaNix.Rainbow.Interfaces;
using System.Net;

namespace EldaNix.Rainbow
{
    /// <summary>
    /// Where and as whom RainbowHandler.Start signs in: the system's host, application id and key, the
    /// user's credentials and an optional proxy.
    /// </summary>
    public class RainbowSettings : IRainbowSettings
    {
        public string Host { get; set; }
        public string ApplicationId { get; set; }
        public string ApplicationKey { get; set; }
        public NetworkCredential Credentials { get; set; }
        public string ProxyUrl { get; set; }
        public NetworkCredential ProxyCredentials { get; set; }
    }
}
