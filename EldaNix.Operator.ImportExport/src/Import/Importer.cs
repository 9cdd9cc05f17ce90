/*
 * Pulls settings from another machine into this one through the import dialog. Showing the dialog
 * multicasts a Discover at once and then every second; the first accepted Offer from another
 * machine stops the timer and is added to the dialog. Asking for a package connects the request
 * client to the selected offer's host, sends the pending Request on connect, buffers every
 * received byte, and parses the buffer as a Response when the peer disconnects. Applying merges
 * each downloaded document into the current user or machine settings and writes them. After the
 * dialog returns, the application restarts if anything was written.
 */
namespace EldaNix.Operator.ImportExport.Import
{
    using Common;
    using Common.Enums;
    using Common.Interfaces;
    using Dialogs;
    using Extensions;
    using Interfaces;
    using Interfaces.Enums;
    using Interfaces.Storage;
    using Sockets;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Timers;
    using System.Windows.Forms;
    using Branevo.Operator.Settings;
    using Timer = System.Timers.Timer;

    public class Importer : IDisposable
    {
        private const string AuditContext = "Import Settings";

        #region Private Fields

        private UdpClientEx _discoverClient;

        private IpClient _requestClient;

        /// <summary>
        /// Request for the package last asked for; it is sent on every successful connect of the
        /// request client.
        /// </summary>
        private Request _request;

        /// <summary>
        /// Offer selected in the dialog. Its host address and port are where package requests go,
        /// and requests are ignored while it is null.
        /// </summary>
        private Offer _offer;

        private ImportSettingsDialog _importSettingsDialog;

        private DiscoverDialog _discoverDialog;

        private Timer _discoverTimer;

        private readonly IOperatorEngine _operatorEngine;

        /// <summary>
        /// Collects the bytes of one Response across data events. It is cleared on each successful
        /// connect and parsed on disconnect.
        /// </summary>
        private readonly List<byte> _requestDataBuffer;

        /// <summary>
        /// Downloaded packages keyed by id and context; for example, id "X" in Context.System
        /// becomes "X_System". A later download with the same key replaces the earlier one.
        /// </summary>
        private readonly Dictionary<string, IPackageInfoExtended> _downloadedPackages;

        private bool _isDisposed;

        /// <summary>
        /// Restart action left by the ApplyPackages handler; ShowImportDialog runs and clears it
        /// once ShowDialog returns.
        /// </summary>
        private Action _restart;
        #endregion Private Fields

        public Importer(IOperatorEngine operatorEngine)
        {
            _operatorEngine = operatorEngine;
            _requestDataBuffer = new List<byte>(51200);
            _downloadedPackages = new Dictionary<string, IPackageInfoExtended>();

            // Keeps the dialog's colors in step with the engine's theme while the dialog exists.
            _operatorEngine.OnCurrentThemeChanged += OnThemeChanged;

            SetupDiscoverTimer();
            SetupDiscoverClient();
            SetupRequestClient();
        }

        /// <summary>
        /// The flag makes repeated calls do nothing after the first.
        /// </summary>
        public void Dispose()
        {
            if (!_isDisposed)
            {
                _isDisposed = true;
                _discoverTimer?.Dispose();
                _discoverClient?.Stop();
            }
        }

        /// <summary>
        /// Set theme for child form
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            _importSettingsDialog?.ColorProfileChanged(Windows.Forms.Rendering.ColorProfile.ActiveProfile);
        }

        #region Discover

        /// <summary>
        /// Initializes the send discover timer event
        /// </summary>
        private void SetupDiscoverTimer()
        {
            if (_discoverTimer == null)
            {
                // AutoReset repeats the tick every 1000 ms until stopped. Because the first tick
                // comes a full second after Start, callers also send one Discover directly.
                _discoverTimer = new Timer
                {
                    AutoReset = true,
                    Interval = 1000
                };
                _discoverTimer.Elapsed += (sender, args) =>
                {
                    SendDiscover();
                };
            }
        }

        /// <summary>
        /// Starts the send discover timer
        /// </summary>
        private void StartDiscoverTimer()
        {
            _discoverTimer?.Start();
        }

        /// <summary>
        /// Stops the send discover timer
        /// </summary>
        private void StopDiscoverTimer()
        {
            _discoverTimer?.Stop();
        }

        /// <summary>
        /// Sends the discover command to available peers
        /// </summary>
        private void SendDiscover()
        {
            try
            {
                Debugoutput("Sending discover...");
                // Sent through the discover client, whose endpoint is the multicast group on
                // 55566. The peer information advertises the local address and port 55566, and
                // send failures are only logged.
                _discoverClient.Send(Helpers.Serialize(new Discover
                {
                    Peer = PeerInformation.CreatePeerInformation(Helpers.LocalIpAddress, 55566)
                }));
            }
            catch (Exception e)
            {
                ExceptionHandler(e);
            }
        }

        #endregion Discover

        #region User Interface

        /// <summary>
        /// Builds the dialog and wires its handlers only when no usable dialog exists, so handlers
        /// are never added twice. A form shown with ShowDialog is hidden rather than disposed on
        /// close, so later calls reuse it. The call blocks until the dialog closes.
        /// </summary>
        public void ShowImportDialog(Point location)
        {
            if (!ValidateDialog(_importSettingsDialog))
            {
                _importSettingsDialog = new ImportSettingsDialog(_operatorEngine)
                {
                    StartPosition = FormStartPosition.Manual,
                    Location = location
                };

                _importSettingsDialog.GetPackageRequest += (sender, args) =>
                {
                    if (_offer != null)
                    {
                        // Only the Request and endpoint are set here; the Request itself is sent
                        // from OnConnected once the connection succeeds.
                        _request = Request.CreateRequest(args.Package);
                        var ip = IPAddress.Parse(_offer.Peer.HostAddress);
                        _requestClient.EndPoint = new IpClient.RemoteEndPoint(new[] { ip }, _offer.Peer.HostPort);
                        _requestClient.Connect();
                    }
                };

                _importSettingsDialog.SelectedOfferChanged += (sender, args) =>
                {
                    Debugoutput("Selected offer is {0}/{1}", args.Offer.Peer.Machinename, args.Offer.Peer.Username);
                    _offer = args.Offer as Offer;
                    // Downloads belong to one offer, so switching offers drops them before the new
                    // offer's packages are shown.
                    _downloadedPackages.Clear();
                    _importSettingsDialog.DisplayOfferedPackages(_offer, _operatorEngine.IsRunningAsElevatedUser());
                };

                _importSettingsDialog.ApplyPackages += (sender, args) =>
                {
                    Debugoutput("Applying packages...");
                    // These flags record which kinds of settings were written and are passed on to
                    // the restart.
                    bool machineSettings = false;
                    bool userSettings = false;
                    // Both lists are read once before the loop. Several packages for the same
                    // context therefore build up in one list, and each write includes the earlier
                    // replacements.
                    List<SettingsDocument> currentUserSettings = _operatorEngine.ReadAllUserSettings();
                    List<SettingsDocument> currentMachineSettings = _operatorEngine.ReadAllMachineSettings();
                    foreach (KeyValuePair<string, IPackageInfoExtended> package in _downloadedPackages)
                    {
                        // Packages whose payload does not parse to at least one document are
                        // skipped; only the first parsed document is applied.
                        if (TryParseSettings(package.Value.Payload, out List<SettingsDocument> importedSettings))
                        {
                            if (importedSettings.Any())
                            {
                                SettingsDocument updated = importedSettings.First();
                                if (package.Value.Context == Context.User)
                                {
                                    // When the current list is null or empty, the package is
                                    // skipped and nothing is written for it.
                                    if (currentUserSettings != null && currentUserSettings.Any())
                                    {
                                        // Uses an exact, case-sensitive name match. With current
                                        // user settings [Foo, Bar] and an imported Foo, the list
                                        // written is [Bar, new Foo].
                                        currentUserSettings.RemoveAll(x => x.Name.Equals(updated.Name));
                                        currentUserSettings.Add(updated);
                                        _operatorEngine.WriteAllUserSettings(currentUserSettings);
                                        userSettings = true;
                                        Debugoutput("User settings for {0} imported...", package.Value.Id);
                                    }
                                }
                                else if (package.Value.Context == Context.System)
                                {
                                    if (currentMachineSettings != null && currentMachineSettings.Any())
                                    {
                                        currentMachineSettings.RemoveAll(x => x.Name.Equals(updated.Name));
                                        currentMachineSettings.Add(updated);
                                        _operatorEngine.WriteAllMachineSettings(currentMachineSettings);
                                        machineSettings = true;
                                        Debugoutput("Machine settings for {0} imported...", package.Value.Id);
                                    }
                                }
                            }
                        }
                    }

                    if (machineSettings || userSettings)
                    {
                        Debugoutput("Requesting Application Restart...");
                        // Restart once ShowDialog has returned: an exit asked for inside the dialog's
                        // modal loop ends only that loop under Mono, and the old program runs on.
                        _restart = () => _operatorEngine.RestartApplication(machineSettings, userSettings);
                        // Closing ends ShowDialog, after which ShowImportDialog runs the stored
                        // restart.
                        _importSettingsDialog.Close();
                    }
                }; // Import packages

                // Sends at once and restarts the timer that the first accepted offer stopped.
                _importSettingsDialog.ReloadOffers += (sender, args) =>
                {
                    SendDiscover();
                    StartDiscoverTimer();
                };

                _importSettingsDialog.Closing += (sender, args) =>
                {
                    // Discover traffic ends as soon as the dialog closes.
                    StopDiscoverTimer();
                };
            }

            // Clears downloads left from an earlier showing and sends one Discover right away,
            // since the timer's first tick is a second off.
            _downloadedPackages.Clear();
            SendDiscover();
            StartDiscoverTimer();
            _importSettingsDialog.ShowDialog();
            // The field is cleared before invoking, so a later showing cannot run the same restart
            // again.
            var restart = _restart;
            _restart = null;
            restart?.Invoke();
        }

        #endregion User Interface

        #region Discover Requests / Offers
        private void SetupDiscoverClient()
        {
            if (_discoverClient == null)
            {
                // The Exporter answers to the endpoint a Discover came from, and every datagram
                // this client receives is handed to ParseOffer.
                _discoverClient = new UdpClientEx(new IPEndPoint(IPAddress.Parse("224.55.55.56"), 55566));
                _discoverClient.OnDataReceived += (sender, data) =>
                {
                    ParseOffer(data);
                };

                _discoverClient.OnException += (sender, exception) =>
                {
                    Debugoutput("DiscoverClient:{0}", exception);
                };
                _discoverClient.Start(true);

            }
        }
        #endregion Discover Requests / Offers

        #region Import Data Requests/Responses
        private void SetupRequestClient()
        {
            if (_requestClient == null)
            {
                _requestClient = new IpClient
                {
                    AutoReconnect = false
                };

                // Acts only on a successful connect. The buffer is emptied so bytes from an
                // earlier Response cannot mix in, then the pending Request is sent; with no
                // Request the connection stays idle.
                _requestClient.OnConnected += (sender, error) =>
                {
                    if (error == SocketError.Success)
                    {
                        _requestDataBuffer.Clear();
                        if (_request != null)
                        {
                            _requestClient.Send(Helpers.Serialize(_request));
                        }
                    }
                };

                // The Exporter disconnects right after sending its Response, so the disconnect
                // marks the end of the message. An empty buffer, such as after a failed connect,
                // triggers no parse and no state update.
                _requestClient.OnDisconnected += (sender, error) =>
                {
                    Debugoutput("Request client disconnected:{0}", error);
                    if (_requestDataBuffer.Count > 0)
                    {
                        ParseResponse();
                    }
                };

                _requestClient.OnDataReceived += (sender, bytes) =>
                {
                    Debugoutput("Request client data:{0} bytes...", bytes.Length);
                    _requestDataBuffer.AddRange(bytes);
                };

                _requestClient.OnException += (sender, exception) =>
                {
                    Debugoutput("Request client exception: {0}", exception);
                };
            }
        }

        /// <summary>
        /// Works like assigning by key: an existing entry is replaced and a new key is added.
        /// </summary>
        private void AddDownloadedPackage(IPackageInfoExtended package)
        {
            string packageId = $"{package.Id}_{package.Context}";
            if (_downloadedPackages.Any(x => x.Key == packageId))
            {
                // Overwrite
                _downloadedPackages[packageId] = package;
            }
            else
            {
                _downloadedPackages.Add(packageId, package);
            }
        }

        /// <summary>
        /// State starts as Failed with an empty id, and the finally block always reports to the
        /// dialog, so any failure shows as Failed under the empty id. The buffer is cleared here
        /// only on an exception; after success it waits for the next connect to clear it.
        /// </summary>
        private void ParseResponse()
        {
            string packageId = string.Empty;
            DownloadState state = DownloadState.Failed;
            try
            {
                var responseBase = Helpers.Deserialize(_requestDataBuffer.ToArray());
                if (responseBase is Response response)
                {
                    packageId = $"{response.Package.Id}_{response.Package.Context}";
                    state = DownloadState.Success;
                    AddDownloadedPackage(response.Package);
                }
                else
                {
                    Debugoutput("Failed to parse response: {0}", responseBase);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler(e);
                _requestDataBuffer.Clear();
            }
            finally
            {
                SetDownloadedPackageState(packageId, state);
            }
        }

        private void SetDownloadedPackageState(string packageId, DownloadState state)
        {
            // State is only pushed while the dialog is usable, and errors from the dialog are
            // logged rather than thrown into the socket event.
            if (ValidateDialog(_importSettingsDialog))
            {
                try
                {
                    _importSettingsDialog.SetPackageState(packageId, state);
                }
                catch (Exception exception)
                {
                    ExceptionHandler(exception);
                }
            }
        }

        /// <summary>
        /// Returns true only when at least one document parsed. On an exception, the error is
        /// logged, the result is false, and the out list stays null.
        /// </summary>
        private bool TryParseSettings(string payload, out List<SettingsDocument> settingsDocuments)
        {
            settingsDocuments = null;
            try
            {
                settingsDocuments = SettingsHelper.DocumentsFromXML(payload).ToList();
                return settingsDocuments.Any();
            }
            catch (Exception exception)
            {
                ExceptionHandler(exception);
                return false;
            }
        }

        /// <summary>
        /// Runs for each received datagram; anything that is not an Offer passing ValidateOffer is
        /// dropped.
        /// </summary>
        private void ParseOffer(UDPData data)
        {
            try
            {
                var responseBase = Helpers.Deserialize(data.Data);
                if (responseBase is Offer offer)
                {
                    if (ValidateOffer(offer))
                    {
                        DisplayOfferDetails(offer);
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHandler(exception);
            }
        }

        private bool ValidateOffer(Offer offer)
        {
            if (offer.Peer == null) return false;
            if (!System.Version.TryParse(offer.Peer.ApplicationVersion, out var offerVersion))
            {
                return false;
            }

            if (!System.Version.TryParse(System.Windows.Forms.Application.ProductVersion, out var myVersion))
            {
                return false;
            }

            // Only check Major/Minor/Build
            offerVersion = new System.Version(offerVersion.Major, offerVersion.Minor, offerVersion.Build, 0);
            myVersion = new System.Version(myVersion.Major, myVersion.Minor, myVersion.Build, 0);
            if(!offerVersion.Equals(myVersion))
            {
                Debugoutput("Ignoring offer from {0}:{1}, v{2} (incompatible version)", offer.Peer.Machinename, offer.Peer.Username, offer.Peer.ApplicationVersion);
                return false;
            }

            Debugoutput("Got offer from {0}:{1}, v{2}", offer.Peer.Machinename, offer.Peer.Username, offer.Peer.ApplicationVersion);
            return true;
        }

        private void DisplayOfferDetails(Offer offer)
        {
            // Offers from this machine, found by an ordinal, case-sensitive name match, are
            // dropped before they can stop the timer.
            if (offer.Peer.Machinename.Equals(Environment.MachineName))
            {
                return;
            }

            // The first offer from another machine stops the repeated discovers, even when the
            // dialog is gone; ReloadOffers starts them again.
            StopDiscoverTimer();
            if (ValidateDialog(_importSettingsDialog))
            {
                _importSettingsDialog.AddOffer(offer);
            }
        }

        #endregion Discover Requests / Offers

        #region Helpers

        /// <summary>
        /// Usable means created and neither disposed nor in the middle of disposing.
        /// </summary>
        private static bool ValidateDialog(Form dialog)
        {
            return dialog != null && !dialog.IsDisposed && !dialog.Disposing;
        }

        /// <summary>
        /// Handles exception
        /// </summary>
        /// <param name="exc"></param>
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
                // The "Importer: " prefix goes into the format string, so placeholders still bind
                // to args; logging failures are ignored.
                _operatorEngine?.WriteToLog(LogLevels.Debug, $"Importer: {format}", args);
            }
            catch
            {
                // ignore
            }
        }

        #endregion Helpers
    }
}
