/*
 * Sender details attached to each message, serialized under the two-letter JSON names shown.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using EldaNix.Operator.ImportExport.Common.Interfaces;

namespace EldaNix.Operator.ImportExport.Common
{
    public class PeerInformation : IPeerInformation
    {
        [JsonProperty(PropertyName = "an")]
        public string ApplicationName { get; set; }

        [JsonProperty(PropertyName = "av")]
        public string ApplicationVersion { get; set; }

        [JsonProperty(PropertyName = "un")]
        public string Username { get; set; }

        [JsonProperty(PropertyName = "mn")]
        public string Machinename { get; set; }

        [JsonProperty(PropertyName = "ha")]
        public string HostAddress { get; set; }

        [JsonProperty(PropertyName = "hp")]
        public int HostPort { get; set; }

        /// <summary>
        /// Every string starts empty rather than null, and HostPort starts at zero.
        /// </summary>
        public PeerInformation()
        {
            ApplicationName = string.Empty;
            ApplicationVersion = string.Empty;
            Username = string.Empty;
            Machinename = string.Empty;
            HostAddress = string.Empty;
        }

        /// <summary>
        /// Fills in details from the current process: the Windows user name, the machine name, and
        /// the WinForms product name and version. The given address is stored as text. localAddress
        /// must not be null, because ToString is called on it, and Helpers.LocalIpAddress is null
        /// when no IPv4 address was found.
        /// </summary>
        public static PeerInformation CreatePeerInformation(IPAddress localAddress, int port)
        {
            return new PeerInformation
            {
                Username = Environment.UserName,
                Machinename = Environment.MachineName,
                ApplicationName = Application.ProductName,
                ApplicationVersion = Application.ProductVersion,
                HostAddress = localAddress.ToString(),
                HostPort = port
            };
        }
    }
}
