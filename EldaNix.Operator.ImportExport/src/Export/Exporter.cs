/*
 * Answers import peers on the local network with this machine's settings. A UDP listener joined to
 * a multicast group on port 55566 receives Discover messages. A Discover from another machine
 * whose application version matches in major, minor and build gets an Offer sent straight back to
 * its sender, listing the cached packages and this host's address. The peer then connects to the
 * IpServer on the same port, sends a Request, receives one Response carrying the package's
 * settings as XML, and is disconnected. When the engine runs multi-instance, neither listener is
 * created, so the instance stays silent.
 */
using EldaNix.Operator.ImportExport.Common;
using EldaNix.Operator.ImportExport.Common.Enums;
using EldaNix.Operator.ImportExport.Common.Interfaces;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Sockets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace EldaNix.Operator.ImportExport.Export
{
    using Branevo.Operator.Settings;

    public class Exporter : IDisposable
    {
        #region Private Fields

        private UdpServer _discoverServer;

        private IpServer _requestServer;

        /// <summary>
        /// Package list advertised in offers. It stays empty until the first accepted Discover,
        /// then is built once and reused for every later offer.
        /// </summary>
        private List<Package> _packages;

        private readonly IOperatorEngine _operatorEngine;

        /// <summary>
        /// Captured once at construction and advertised in offers and responses. When it is null,
        /// the multicast join falls back to IPAddress.Any.
        /// </summary>
        private readonly IPAddress _localIpAddress;

        private bool _isDisposed;
        #endregion Private Fields

        public Exporter(IOperatorEngine operatorEngine)
        {
            _operatorEngine = operatorEngine;
            // Read before the servers are set up, since SetupDiscoverServer joins the multicast
            // group on this address.
            _localIpAddress = Helpers.LocalIpAddress;
            _packages = new List<Package>();
            SetupDiscoverServer();
            SetupRequestServer();
        }

        /// <summary>
        /// The flag makes repeated calls harmless. The null checks cover multi-instance engines,
        /// where neither server was created.
        /// </summary>
        public void Dispose()
        {
            if (!_isDisposed)
            {
                _isDisposed = true;
                _discoverServer?.Stop();
                _requestServer?.Stop();
            }
        }

        #region Discover Requests

        private void SetupDiscoverServer()
        {
            try
            {
                if (_operatorEngine.IsMultiInstance)
                {
                    return;
                }
                if (_discoverServer == null)
                {
                    // Binds port 55566 on every interface; the request server listens on the same
                    // port number.
                    _discoverServer = new UdpServer(new IPEndPoint(IPAddress.Any, 55566))
                    {
                        UseNativeSocketImplementation = true,
                        AutomaticReset = false,
                        ReceiveTimeout = 10000
                    };

                    _discoverServer.OnDataReceived += (sender, data) =>
                    {
                        ParseDiscoverRequest(data);
                    };

                    _discoverServer.OnException += (sender, exception) =>
                    {
                        ExceptionHandler(exception);
                    };

                    _discoverServer.StartMulticast(_localIpAddress ?? IPAddress.Any, 55566, IPAddress.Parse("224.55.55.56"));
                }

            }
            catch (Exception e)
            {
                // Setup failures are only logged, so construction goes on and the request server
                // is still set up.
                ExceptionHandler(e);
            }
        }

        /// <summary>
        /// Runs for each received datagram; anything that does not deserialize to an accepted
        /// Discover is dropped without a reply.
        /// </summary>
        private void ParseDiscoverRequest(UDPData data)
        {
            try
            {
                var responseBase = Helpers.Deserialize(data.Data);
                if (responseBase is Discover discover)
                {
                    if (ValidateDiscoverRequest(discover))
                    {
                        // Packages are built lazily on the first valid request. If CreatePackages
                        // yields an empty list, the next Discover builds it again.
                        if (!_packages.Any())
                        {
                            _packages = Helpers.CreatePackages(_operatorEngine);
                        }
                        // The Offer goes back by unicast to the endpoint the Discover came from,
                        // not to the multicast group.
                        _discoverServer.Send(data: Helpers.Serialize(Offer.CreateOffer(_packages, _localIpAddress)),
                            remote: data.UDPEndPoint);
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHandler(exception);
            }
        }

        private bool ValidateDiscoverRequest(Discover discover)
        {
            if (discover.Peer == null) return false;
            // Ordinal, case-sensitive comparison keeps this exporter from answering the importer
            // on the same machine.
            if (discover.Peer.Machinename.Equals(Environment.MachineName))
            {
                return false;
            }

            if (!System.Version.TryParse(discover.Peer.ApplicationVersion, out var peerVersion))
            {
                return false;
            }

            if (!System.Version.TryParse(System.Windows.Forms.Application.ProductVersion, out var myVersion))
            {
                return false;
            }

            peerVersion = new System.Version(peerVersion.Major, peerVersion.Minor, peerVersion.Build, 0);
            myVersion = new System.Version(myVersion.Major, myVersion.Minor, myVersion.Build, 0);
            if (!peerVersion.Equals(myVersion))
            {
                Debugoutput("Ignoring discover request from {0}:{1}, v{2}; Incompatible version", discover.Peer.Machinename, discover.Peer.Username, discover.Peer.ApplicationVersion);
                return false;
            }
            return true;
        }
        #endregion Discover Requests

        #region Export Data Requests
        /// <summary>
        /// Only Start is inside the try, so an exception while constructing the server reaches the
        /// Exporter constructor.
        /// </summary>
        private void SetupRequestServer()
        {
            if (_operatorEngine.IsMultiInstance)
            {
                // Don't create a request server for multi instances
                return;
            }
            if (_requestServer == null)
            {
                // Listens on 55566, the port this class also puts into the peer information of
                // each Response.
                _requestServer = new IpServer(new IPEndPoint(IPAddress.Any, 55566), false)
                {
                    RcvBufferSize = 8192
                };

                _requestServer.OnConnected += (sender, args) =>
                {
                    Debugoutput("RequestServer(): Client connected [{0}] {1} - {2}", args.Index, args.IpEndPoint.Address, args.ServerSocketError);
                };

                _requestServer.OnDisconnected += (sender, args) =>
                {
                    Debugoutput("RequestServer(): Client disconnected [{0}] {1} - {2}", args.Index, args.IpEndPoint.Address, args.ServerSocketError);
                };

                _requestServer.OnDataReceived += (sender, args) =>
                {
                    ParsePackageRequest(args);
                };

                _requestServer.OnException += (sender, args) =>
                {
                    Debugoutput("RequestServer(): Exception: {0}", args.Exception);
                };
            }

            try
            {
                _requestServer.Start();
            }
            catch (Exception e)
            {
                ExceptionHandler(e);
            }
        }

        /// <summary>
        /// Handles one request per connection. Whatever happens, the finally block disconnects the
        /// client, and the Importer treats that disconnect as the end of the Response.
        /// </summary>
        private void ParsePackageRequest(IpServerDataEventArgs args)
        {
            try
            {
                var responseBase = Helpers.Deserialize(args.Data);
                if (responseBase is Request request)
                {
                    // The reply goes to the connection at args.Index; count is the number of bytes
                    // the server reports sent.
                    int count = _requestServer.Send(args.Index, Helpers.Serialize(new Response
                    {
                        Peer = PeerInformation.CreatePeerInformation(_localIpAddress, 55566),
                        Package = GetPackage(request.Package.Id, request.Package.Context)
                    }));
                    Debugoutput("Sent {0} bytes (Response)", count);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler(e);
            }
            finally
            {
                try
                {
                    // Errors from disconnecting are swallowed so nothing escapes the server's data
                    // event.
                    _requestServer.Disconnect(args.Index);
                }
                catch { }
            }
        }

        /// <summary>
        /// Context.System reads machine settings, and any other context reads user settings. The
        /// two listed ids export the whole settings list through FeatureSetsSettingsToXML; every
        /// other id is looked up as the name of a single settings document.
        /// </summary>
        private PackageExtended GetPackage(string id, Context context)
        {
            var package = new PackageExtended
            {
                Id = id,
                Context = context
            };

            var settings = context == Context.System 
                ? _operatorEngine.ReadAllMachineSettings() 
                : _operatorEngine.ReadAllUserSettings();

            switch (package.Id)
            {
                case "5C1E0C66-C8CB-4460-9C2D-824ACB7378D5":
                case "79B3414A-8835-4680-8453-51334AA24828":
                    package.Payload = SettingsHelper.FeatureSetsSettingsToXML(settings.ToArray());
                    break;

                default:
                    package.Payload = GetSettings(package.Id, settings);
                    break;
            }

            return package;
        }

        private string GetSettings(string id, List<SettingsDocument> settings)
        {
            // Case-insensitive name match where the first hit wins, so id "abc" finds a document
            // named "ABC". No match gives an empty payload.
            var doc = settings.FirstOrDefault(x => x.Name.Equals(id, StringComparison.InvariantCultureIgnoreCase));
            return doc != null ? WrapDocument(SettingsHelper.DocumentToXML(doc)) : string.Empty;
        }


        private string WrapDocument(string xml)
        {
            // Needs to wrapped into a <root></root> since XmlDocument only allows a single parent node.
            return $"<root>{xml}</root>";
        }        
        #endregion Export Data Requests

        #region Helpers

        private void ExceptionHandler(Exception exc)
        {
            Debugoutput(exc.ToString());
        }

        /// <summary>
        /// Outputs debug messages
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        private void Debugoutput(string format, params object[] args)
        {
            try
            {
                // The "Exporter: " prefix goes into the format string, so placeholders still bind
                // to args. With a null engine nothing is logged, and logging failures are ignored.
                _operatorEngine?.WriteToLog(Interfaces.Enums.LogLevels.Debug, $"Exporter: {format}", args);
            }
            catch
            {
                // ignore
            }
        }
        #endregion Helpers
    }
}
