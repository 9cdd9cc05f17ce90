/*
 * Forwards call notifications from the operator engine to a local listener as UTF-8 XML datagrams
 * on a fixed loopback port, over IPv4 and, where the OS supports it, also IPv6. The constructor
 * builds both UDP clients. Initialize stores the engine and starts them,
 * OnApplicationFinishedLoading starts them again, and OnNetworkAddressChanged restarts them.
 * OnCallNotification serializes each call once and sends the same bytes to every active endpoint.
 * Errors pass through DebugOutput, which writes to the engine log once Initialize has stored the
 * engine and to Trace before that; the other plugin members return fixed values or do nothing.
 */
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Sockets;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace EldaNix.CallNotifier
{
    public class CallNotifier :  ICallNotification, IEldaNixPlugin
    {
        /// <summary>
        /// Both clients use this one port, so only the address differs between the IPv4 and IPv6
        /// endpoints.
        /// </summary>
        private const int UDP_NOTIFIER_PORT = 57777;

        /// <summary>
        /// Null until Initialize runs; DebugOutput checks it to pick the engine log or Trace.
        /// </summary>
        private IOperatorEngine _operatorEngine;
        private RunningMode _runningMode;

        private readonly UdpClientEx _udpNotifier;
        /// <summary>
        /// Stays null when the OS lacks IPv6 or when constructing the client throws, because the
        /// constructor swallows that exception.
        /// </summary>
        private readonly UdpClientEx _udpNotifierV6;

        /// <summary>
        /// Read once from Socket.OSSupportsIPv6 at construction; each later start, send and restart
        /// of the IPv6 client checks this flag.
        /// </summary>
        private readonly bool _supportIpV6;

        public CallNotifier()
        {
            // The client targets the IPv4 loopback address with multicast off, and its socket
            // errors go to the shared handler so they reach the log.
            _udpNotifier = new UdpClientEx(new IPEndPoint(IPAddress.Loopback, UDP_NOTIFIER_PORT)) {Multicast = false};
            _udpNotifier.OnException += udpNotifier_OnException;

            _supportIpV6 = Socket.OSSupportsIPv6;
            if (_supportIpV6)
            {
                // A failure here is swallowed so the plugin can still run over IPv4 alone.
                try
                {
                    _udpNotifierV6 = new UdpClientEx(new IPEndPoint(IPAddress.IPv6Loopback, UDP_NOTIFIER_PORT)) {Multicast = false};
                    _udpNotifierV6.OnException += udpNotifier_OnException;
                }
                catch
                {
                }
            }
        }

        private void udpNotifier_OnException(object sender, SocketException e)
        {
            ExceptionHandler(e);
        }

        private void ExceptionHandler(Exception exc)
        {
            this.DebugOutput(exc.ToString());
        }

        /// <summary>
        /// The prefix is joined to the format before formatting, so
        /// DebugOutput("OnCallNotification()::{0}", "Ringing") yields "CallNotifier:
        /// OnCallNotification()::Ringing"; any formatting or logging exception is swallowed so
        /// logging never throws into the caller.
        /// </summary>
        private void DebugOutput(string format, params object[] args)
        {
            try
            {
                var msg = string.Format("CallNotifier: " + format, args);

                if (_operatorEngine != null)
                {
                    _operatorEngine.WriteToLog(msg);
                }
                else
                {
                    Trace.WriteLine(msg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The engine is stored before the clients start, so errors reported while starting can
        /// reach the engine log; any exception from either start makes this return false instead of
        /// throwing.
        /// </summary>
        public bool Initialize(RunningMode runningMode, Form owningForm, IOperatorEngine operatorEngine)
        {
            try
            {
                DebugOutput("Initialize()");

                _runningMode = runningMode;
                _operatorEngine = operatorEngine;

                _udpNotifier.Start(false);

                if (_supportIpV6)
                {
                    _udpNotifierV6.Start(false);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Calls with no Event are dropped before any work is done.
        /// </summary>
        public void OnCallNotification(CallNotification call)
        {
            if (call == null || call.Event == null)
            {
                return;
            }

            try
            {
                DebugOutput("OnCallNotification()::{0}", call.Event.ToString());

                var utf8 = Encoding.UTF8;
                // A null or empty XML result sends nothing; one byte array built from the UTF-8
                // XML is reused for both endpoints.
                var xml = call.ToXML(utf8);
                if (!string.IsNullOrEmpty(xml))
                {
                    var data = utf8.GetBytes(xml);
                    _udpNotifier.Send(data);

                    if (_supportIpV6)
                    {
                        _udpNotifierV6.Send(data);
                    }
                }
            }
            catch
            {
            }
        }


        public Dependency[] Dependencies => null;

        public string Description => "Call notification handler";

        public Uri ExternalURL => new Uri("https://www.vendor.example/");

        public LoadedFeatures Feature => LoadedFeatures.ThirdPartyFeatures;

        public Image ImageLarge => Properties.Resources.CallNotifier32;

        public Image ImageSmall => Properties.Resources.CallNotifier22;

        public string Name => "CallNotifier";

        public bool RequireLicenseFromLicenseEngine => false;

        public string UniqueUUID => "FE684ACA-FC88-4DEF-A3C7-AD32C1C074CC";

        /// <summary>
        /// The version is read from the executing assembly on each access, not cached.
        /// </summary>
        public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public EldaNix.Windows.Forms.Interfaces.IPage DefaultPage => null;

        public ShortcutAction[] GetTranslatedShortcuts()
        {
            return null;
        }

        /// <summary>
        /// The getter always returns null and the setter discards the value.
        /// </summary>
        public List<ShortcutAction> KeyboardActions { get => null; set {} }

        public void KeyboardSchemaChanged()
        {
        }

        public bool LoadKeyboardSchemaFromFile(string targetPath)
        {
            return true;
        }

        public bool OnActionNodeActivated(TreeNode activatedNode)
        {
            return true;
        }

        public void OnApplicationCultureChanged(CultureInfo newCulture)
        {
        }

        public void OnApplicationFontChanged(Font font)
        {
        }

        /// <summary>
        /// Starts both clients again, this time through the parameterless Start overload; failures
        /// are logged rather than thrown.
        /// </summary>
        public void OnApplicationFinishedLoading()
        {
            try
            {
                DebugOutput("OnApplicationFinishedLoading():Starting notifier udp handler...");

                _udpNotifier.Start();

                if (_supportIpV6)
                {
                    _udpNotifierV6.Start();
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler(exc);
            }
        }

        public bool OnMessageNotificationClicked()
        {
            return true;
        }

        /// <summary>
        /// Restarts the clients when the machine's network addresses change; as elsewhere, failures
        /// are only logged.
        /// </summary>
        public void OnNetworkAddressChanged(IOperatorEngine engine, EventArgs e)
        {
            try
            {
                DebugOutput("OnNetworkAddressChanged():Restarting notifier udp handler...");

                _udpNotifier.Restart();

                if (_supportIpV6)
                {
                    _udpNotifierV6.Restart();
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler(exc);
            }
        }

        public void OnNetworkConnectivityChanged(IOperatorEngine engine, EldaNix.Operator.Interfaces.EventArgs.NetworkConnectivityChangedArgs args)
        {
        }

        public void OnSettingsControlsChanged(IEnumerable<SettingsControlInfo> settingsControls)
        {
        }

        public void OnReceiveUserSettings(SettingsDocument savedSettings)
        {
        }

        public void OnReceiveMachineSettings(SettingsDocument savedSettings)
        {
        }

        /// <summary>
        /// Returns the user settings unchanged and ignores the machine settings.
        /// </summary>
        public List<SettingsDocument> OnReceiveSettingsForMigration(List<SettingsDocument> machineSettings, List<SettingsDocument> userSettings)
        {
            return userSettings;
        }

        public SettingsDocument OnRequestUserSettings(bool isClosing)
        {
            return null;
        }

        public SettingsDocument OnRequestMachineSettings(bool isClosing)
        {
            return null;
        }

        public bool OnShortcutActionTriggered(object sender, string callbackID)
        {
            return true;
        }


        /// <summary>
        /// Reports false with a null output, so no settings controls are supplied.
        /// </summary>
        public bool GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControls)
        {
            settingsControls = null;
            return false;
        }

        /// <summary>
        /// Reports false with an empty title and a null control, so no settings container is
        /// supplied.
        /// </summary>
        public bool RegisterSettingsContainer(out string title, out Control settingsContainerControl)
        {
            title = "";
            settingsContainerControl = null;
            return false;
        }

        public bool RestoreDefaultKeyboardSchema()
        {
            return true;
        }

        public bool SaveKeyboardSchemaToFile(string targetPath)
        {
            return true;
        }

        public bool SettingsContainerClosing(Control settingsContainerControl)
        {
            return true;
        }

        /// <summary>
        /// Fixed identifier returned as the settings document name; no settings are ever saved,
        /// since both request methods return null.
        /// </summary>
        public string SettingsDocumentName => "2FA53F6C-9B28-4CC0-AE4C-2E7D2C34B514";
        public string[] SupportedCultures => new[] { "zh-CN", "da-DK", "nl-NL", "en-US", "fi-FI", "fr-FR", "de-AT", "de-DE", "hu-HU", "it-IT", "ja-JP", "ko-KR", "nb-NO", "pl-PL", "pt-BR", "pt-PT", "ru-RU", "es-ES", "sv-SE", "vi-VN" };

        public bool Unload()
        {
            return true;
        }


        public bool ValidateSettings()
        {
            return true;
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region IEldaNixPlugin Members

        /// <summary>
        /// Fixed load priority of 10.
        /// </summary>
        public int LoadPriority => 10;

        #endregion
    }
}
