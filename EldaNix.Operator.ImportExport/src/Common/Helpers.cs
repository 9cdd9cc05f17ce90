/*
 * Shared helpers for exchanging settings packages between peers. Messages become JSON encoded as
 * UTF-8 bytes and back, a local IPv4 address is chosen for peer information, and package lists are
 * built from the settings the operator engine reads. Deserialize parses the payload once as
 * RequestResponseBase only to read its type tag, then parses the same text again into the matching
 * concrete class. LocalIpAddress is computed once, on first use of the class, and Request and
 * Response read it when they stamp their peer. Both package builders filter every setting through
 * GetSettings, so only ids it knows for that context become packages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using EldaNix.Extensions;
using EldaNix.Operator.ImportExport.Common.Enums;
using EldaNix.Operator.ImportExport.Common.Interfaces;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces;

namespace EldaNix.Operator.ImportExport.Common
{
    public static class Helpers
    {
        /// <summary>
        /// Multicast group address; its port number is shared with request traffic.
        /// </summary>
        public const string MulticastAddress = "224.55.55.56";

        public const int MulticastPort = 55566;

        /// <summary>
        /// Same value as MulticastPort, so both kinds of traffic use one port number.
        /// </summary>
        public const int RequestPort = 55566;

        /// <summary>
        /// Serialize and Deserialize both use this encoding, so sender and receiver agree on UTF-8.
        /// </summary>
        private static readonly Encoding Encoder = Encoding.UTF8;

        /// <summary>
        /// Set by the static initializer on first use of Helpers. It is null when no IPv4 address
        /// is found, and an exception thrown while computing it surfaces as a
        /// TypeInitializationException.
        /// </summary>
        public static IPAddress LocalIpAddress = GetDefaultLocalAddress();

        /// <summary>
        /// Any exception during JSON conversion or encoding is swallowed and yields an empty array,
        /// so a zero-length result marks a failed conversion.
        /// </summary>
        public static byte[] Serialize(object o)
        {
            try
            {
                var serializedString = o.ToJson();
                return Encoder.GetBytes(serializedString);
            }
            catch
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Returns the concrete message class chosen by the type tag. A tag of None or an unlisted
        /// value returns the base object itself, and null bytes or unparseable JSON return null
        /// because every exception is caught.
        /// </summary>
        [SuppressMessage("ReSharper", "CyclomaticComplexity")]
        public static IRequestResponseBase Deserialize(byte[] payload)
        {
            try
            {
                var deserializedString = Encoder.GetString(payload);
                var requestResponse = deserializedString.FromJson<RequestResponseBase>();
                // A JSON literal null parses to null, skips the switch and is returned as null.
                if (requestResponse != null)
                {
                    switch (requestResponse.RequestResponseType)
                    {
                        case RequestResponseType.Discover:
                            return deserializedString.FromJson<Discover>();
                        case RequestResponseType.Offer:
                            return deserializedString.FromJson<Offer>();
                        case RequestResponseType.Request:
                            return deserializedString.FromJson<Request>();
                        case RequestResponseType.Response:
                            return deserializedString.FromJson<Response>();
                    }
                }
                return requestResponse;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Walks interfaces in the order the system lists them and returns the first IPv4 unicast
        /// address of the first interface that is up and has a gateway entry. If none qualifies, it
        /// falls back to DNS.
        /// </summary>
        private static IPAddress GetDefaultLocalAddress()
        {
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up)
                {
                    continue;
                }
                var properties = nic.GetIPProperties();
                var gateway = properties.GatewayAddresses.FirstOrDefault();
                if (gateway == null)
                {
                    continue;
                }
                foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
                {
                    if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return ip.Address;
                    }
                }
            }
            // Fallback: the first IPv4 address resolved for the host name, or null if there is
            // none.
            var addreses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            return addreses.FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork);
        }

        /// <summary>
        /// Returns the first IPv4 address of the qualifying Ethernet or Wi-Fi interface with the
        /// lowest IPv4 index, or null when none qualifies or any call throws.
        /// </summary>
        private static IPAddress GetMultiCastSupportedAddress()
        {
            try
            {
                var nicEthernet = NetworkInterface.GetAllNetworkInterfaces().Where(IsValidInterface).OrderBy(x => x.GetIPProperties().GetIPv4Properties().Index).FirstOrDefault();
                return nicEthernet?.GetIPProperties()?.UnicastAddresses?.FirstOrDefault(x => x.Address.AddressFamily == AddressFamily.InterNetwork)?.Address;
            }
            catch
            {
                // ignored
            }
            return null;
        }

        /// <summary>
        /// All conditions must hold: Ethernet or Wi-Fi, up, a positive IPv4 interface index, IPv4
        /// support and multicast support.
        /// </summary>
        private static bool IsValidInterface(NetworkInterface nic)
        {
            return (nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet || nic.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) &&
                   nic.OperationalStatus == OperationalStatus.Up && nic.GetIPProperties().GetIPv4Properties().Index > 0 &&
                   nic.Supports(NetworkInterfaceComponent.IPv4) && nic.SupportsMulticast;
        }

        /// <summary>
        /// Lists user settings first, then machine settings, keeping only those GetSettings
        /// recognizes and copying its name and description; Payload stays empty from the
        /// LocalPackage constructor. For example, a user setting named LdapId gives Name
        /// UserSettings.Ldap, while a machine setting with the same id gives MachineSettings.Ldap.
        /// </summary>
        public static List<IPackageInfo> CreateLocalPackages(IOperatorEngine operatorEngine)
        {
            var userPackages = operatorEngine.ReadAllUserSettings();
            var machinePackages = operatorEngine.ReadAllMachineSettings();

            var packages = new List<IPackageInfo>();
            foreach (var userSettings in userPackages)
            {
                string name;
                string description;
                if (GetSettings(userSettings.Name, Context.User, out name, out description))
                {
                    packages.Add(new LocalPackage()
                    {
                        Context = Context.User,
                        Id = userSettings.Name,
                        Name = name,
                        Description = description
                    });
                }
            }

            foreach (var machineSettings in machinePackages)
            {
                string name;
                string description;
                if (GetSettings(machineSettings.Name, Context.System, out name, out description))
                {
                    packages.Add(new LocalPackage()
                    {
                        Context = Context.System,
                        Id = machineSettings.Name,
                        Name = name,
                        Description = description
                    });
                }
            }
            return packages;
        }

        /// <summary>
        /// Same filter and order as CreateLocalPackages, but produces wire-format Package objects
        /// holding only Id and Context; the name and description outputs are discarded.
        /// </summary>
        public static List<Package> CreatePackages(IOperatorEngine operatorEngine)
        {
            var usetSettings = operatorEngine.ReadAllUserSettings();
            var machineSettings = operatorEngine.ReadAllMachineSettings();

            var packages = new List<Package>();
            foreach (var userSettings in usetSettings)
            {
                string name;
                string description;
                if (GetSettings(userSettings.Name, Context.User, out name, out description))
                {
                    packages.Add(new Package()
                    {
                        Context = Context.User,
                        Id = userSettings.Name
                    });
                }
            }

            foreach (var machineSettings1 in machineSettings)
            {
                string name;
                string description;
                if (GetSettings(machineSettings1.Name, Context.System, out name, out description))
                {
                    packages.Add(new Package()
                    {
                        Context = Context.System,
                        Id = machineSettings1.Name
                    });
                }
            }
            return packages;
        }

        /// <summary>
        /// Returns true with the name and description for a known id in the given context, else
        /// false with both empty. RainbowId, UnifiedDirId and PresenceHandlerId count only for User
        /// and PamId only for System, while OxeLibId and LdapId map to different strings in each.
        /// None and Unknown contexts always return false.
        /// </summary>
        private static bool GetSettings(string settingName, Context context, out string name, out string description)
        {
            // Out parameters must be assigned on every path, including the false result.
            name = string.Empty;
            description = string.Empty;
            if (context == Context.User)
            {
                // The string switch is case-sensitive, so a setting name must match a constant
                // exactly, such as the lowercase OxeLibId.
                switch (settingName)
                {
                    case Package.UserSettingsGeneralId:
                        name = "UserSettings.General";
                        description = "UserSettings.General.Description";
                        return true;
                    case Package.OxeLibId:
                        name = "UserSettings.CallHandling";
                        description = "UserSettings.CallHandling.Description";
                        return true;
                    case Package.LdapId:
                        name = "UserSettings.Ldap";
                        description = "UserSettings.Ldap.Description";
                        return true;
                    case Package.RainbowId:
                        name = "UserSettings.Rainbow";
                        description = "UserSettings.Rainbow.Description";
                        return true;
                    case Package.UnifiedDirId:
                        name = "UserSettings.Ud";
                        description = "UserSettings.Ud.Description";
                        return true;
                    case Package.PresenceHandlerId:
                        name = "UserSettings.Blf";
                        description = "UserSettings.Blf.Description";
                        return true;
                }
            }
            else if (context == Context.System)
            {
                switch (settingName)
                {
                    case Package.MachineSettingsGeneralId:
                        name = "MachineSettings.General";
                        description = "MachineSettings.General.Description";
                        return true;
                    case Package.OxeLibId:
                        name = "MachineSettings.CallHandling";
                        description = "MachineSettings.CallHandling.Description";
                        return true;
                    case Package.LdapId:
                        name = "MachineSettings.Ldap";
                        description = "MachineSettings.Ldap.Description";
                        return true;
                    case Package.PamId:
                        name = "MachineSettings.Pam";
                        description = "MachineSettings.Pam.Description";
                        return true;
                }
            }
            return false;
        }
    }
}
