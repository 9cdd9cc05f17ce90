using System;
using EldaNix.Integration.ICS.OT.Api.Rest;

namespace EldaNix.Integration.ICS.OT.Api.Locator
{
    /// <summary>
    /// Carries one ApiServerInfo to handlers; it is set only at construction.
    /// </summary>
    public class ServerInfoEventArgs : EventArgs
    {
        public ServerInfoEventArgs(ApiServerInfo serverInfo)
        {
            ServerInfo = serverInfo;
        }

        public ApiServerInfo ServerInfo { get; }
    }
}
