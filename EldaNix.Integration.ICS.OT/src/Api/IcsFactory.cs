/*
 * Process-wide singleton that builds, wires and tears down the OpenTouch integration stack,
 * choosing between a REST implementation and an ICS web-service implementation. Init stores the
 * logger and settings, sets process-wide TLS and certificate-validation hooks, forwards the chosen
 * API's events through its own events and starts the API. The Api getter builds the stack lazily.
 * The Locator getter probes REST support first and sets _useRestApi, and that flag then decides
 * which notifier, contact profile and presence objects the other getters create. Initialization
 * errors other than invalid credentials start a one-shot ten-second timer that shuts the stack
 * down and runs Init again.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Timers;
using EldaNix.Integration.ICS.OT.Api.ContactProfile;
using EldaNix.Integration.ICS.OT.Api.Framework;
using EldaNix.Integration.ICS.OT.Api.Locator;
using EldaNix.Integration.ICS.OT.Api.Notifier;
using EldaNix.Integration.ICS.OT.Api.Presence;
using EldaNix.Integration.ICS.OT.Settings;
using EldaNix.Integration.ICS.OT.Ui.Presenters;
using EldaNix.Integration.ICS.OT.Ui.Views;

namespace EldaNix.Integration.ICS.OT.Api
{
    public sealed class IcsFactory : IIcsFactory
    {
        private const string SettingsFilename = "IcsOT.settings";
        private static readonly Object InstanceLock = new Object();
        private static IcsFactory _instance;

        /// <summary>
        /// Null until Init runs, and the Api getter throws while it is null.
        /// </summary>
        private IMutableIcsSettings _settings;

        #region ICS Implementation
        private IcsApi _icsApi;
        private IcsLocator _icsLocator;
        private IcsFramework _icsFramework;
        private EldaNix.Integration.ICS.OT.Api.Presence.IcsPresence _presence;
        private IcsNotifier _icsNotifier;
        private NotificationServerHandler _icsNotificationServer;
        private EldaNix.Integration.ICS.OT.Api.ContactProfile.IcsContactProfile _contactProfile;
        #endregion

        #region Rest Implementation
        private RestApi _restApi;
        private RestLocator _restLocator;
        private RestNotifier _restNotifier;
        private RestContactProfile _restContactProfile;
        private RestPresence _restPresence;
        #endregion

        private IIcsLogger _logger;
        /// <summary>
        /// Set by the Locator getter once REST is chosen; nothing in this class sets it back to
        /// false, so later rebuilds stay on REST.
        /// </summary>
        private Boolean _useRestApi;
        /// <summary>
        /// Makes the certificate callback dump details only for the first certificate it sees in
        /// the process.
        /// </summary>
        private Boolean _certAlreadyShown;
        private Boolean _isReady;

        /// <summary>
        /// Created on the first retry and reused after that; AutoReset false makes each Start fire
        /// only once.
        /// </summary>
        private Timer _reinitTimer;

        #region Init
        public void Init(Boolean reInitialize, IIcsLogger logger, IMutableIcsSettings settings)
        {
            _logger = logger;
            _settings = settings;

            // Tears down the previous stack, so the Api getter below builds a fresh instance
            // instead of returning the cached one.
            if (reInitialize)
                ShutdownApi();

            // Returns before any hook or API is set up, but the logger and settings are already
            // stored by this point.
            if (_settings == null || string.IsNullOrEmpty(_settings.LocatorHostname))
            {
                _logger.Log("OT integration disabled, no locator defined.");
                return;
            }

            DumpSettingsToLog();

            // Both calls change ServicePointManager state, which affects every HTTPS request in
            // the process; because the callback is added with +=, each Init adds one more
            // callback.
            AllowAllCerts();

            ApplyTls();

            // The first Api access builds the stack and later ones return the cached instance; the
            // handlers are attached to the new instance each time Init runs.
            Api.ApiReady += (sender, arg) =>
            {
                ApiReady?.Invoke(sender, arg);
                _isReady = true;
            };

            Api.InitializationError += (sender, arg) =>
            {
                InitializationError?.Invoke(sender, arg);
                // Invalid credentials end the retries; any other error, including a null Error,
                // starts the ten-second retry.
                if (arg.Error as InvalidCredentialException == null)
                {
                    StartReinitTimer();
                }
            };

            Api.RichPresenceReceived += (sender, arg) =>
            {
                RichPresenceReceived?.Invoke(sender, arg);
            };

            Api.TelephonicPresenceReceived += (sender, arg) =>
            {
                TelephonicPresenceReceived?.Invoke(sender, arg);
            };

            Api.RichPresenceLoginFailed += (sender, arg) =>
            {
                RichPresenceLoginFailed?.Invoke(sender, arg);
            };

            Api.NotificationReceived += (sender, arg) =>
            {
                NotificationReceived?.Invoke(sender, arg);
            };

            Api.ConversationUsersReceived += (sender, arg) =>
            {
                ConversationUsersReceived?.Invoke(sender, arg);
            };

            _logger?.Log("Initializing OpenTouch API...");
            // Starts the chosen API; readiness or failure comes back through the events wired
            // above.
            Api.Init();
        }

        private void StartReinitTimer()
        {
            if (_reinitTimer == null)
            {
                _reinitTimer = new Timer(10000) { AutoReset = false };

                _reinitTimer.Elapsed += (sender, args) => ReInit();
            }

            _reinitTimer.Start();
        }

        private void ReInit()
        {
            ShutdownApi();
            // Init with reInitialize true shuts down a second time before rebuilding; the retry
            // uses an IcsFallbackLogger in place of the caller's logger and the stored settings,
            // or a fresh IcsSettings if none are stored.
            Init(true, new IcsFallbackLogger(), Settings);
        }
        #endregion

        #region Shutdown
        public void Shutdown()
        {
            // Stopping the timer first keeps a pending retry from starting after shutdown.
            _reinitTimer?.Stop();
            ShutdownApi();
        }

        private void ShutdownApi()
        {
            _logger?.Log("Shutting down the OpenTouch API");
            // Raised before anything is disposed, so listeners can still reach the API objects
            // while they react.
            ApiShutdown?.Invoke(this, EventArgs.Empty);

            if (_restNotifier != null)
            {
                _restNotifier.Dispose();
                _restNotifier = null;
            }

            if (_restApi != null)
            {
                _restApi.Dispose();
                _restApi = null;
            }

            // These are only dropped here, not disposed.
            _restPresence = null;
            _restContactProfile = null;
            _restLocator = null;

            if (_icsApi != null)
            {
                _icsApi.Dispose();
                _icsApi = null;
            }

            if (_icsLocator != null)
            {
                _icsLocator.Dispose();
                _icsLocator = null;
            }

            _contactProfile = null;
            _icsFramework = null;
            _presence = null;
            _icsNotifier = null;
            _icsNotificationServer = null;
        }
        #endregion

        public event EventHandler<EventArgs> ApiReady;
        public event EventHandler<EventArgs> ApiShutdown;
        public event EventHandler<IcsApiInitializationErrorArg> InitializationError;
        public event EventHandler<PresenceRichPresenceCompleteArg> RichPresenceReceived;
        public event EventHandler<TelephonicPresenceCompleteArg> TelephonicPresenceReceived;
        public event EventHandler<RichPresenceLoginFailedEventArg> RichPresenceLoginFailed;
        public event EventHandler<NotificationServerCompleteArg> NotificationReceived;
        public event EventHandler<ContactProfileInvalidPhoneNumberCompleteArg> InvalidPhoneNumbersReceived;
        public event EventHandler<ApiUsersEventArgs> ConversationUsersReceived;

        private void AllowAllCerts()
        {
            // Logs the first certificate's issuer, subject, validity dates, format, policy errors
            // and failing chain statuses to Trace; every call, first or not, then accepts the
            // certificate only when there are no policy errors.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, errors) =>
            {
                if (!_certAlreadyShown)
                {
                    _certAlreadyShown = true;
                    var b = new StringBuilder();
                    b.AppendLine("----------- BEGIN Cert Details ----------");
                    b.AppendFormat("Certificate: Issuer:{0}{1}", certificate.Issuer, Environment.NewLine);
                    b.AppendFormat("Certificate: Subject:{0}{1}", certificate.Subject, Environment.NewLine);
                    b.AppendFormat("Certificate: Effective date:{0}{1}", certificate.GetEffectiveDateString(),
                        Environment.NewLine);
                    b.AppendFormat("Certificate: Expiration date:{0}{1}", certificate.GetExpirationDateString(),
                        Environment.NewLine);
                    b.AppendFormat("Certificate: Format:{0}{1}", certificate.GetFormat(), Environment.NewLine);
                    if (errors != SslPolicyErrors.None)
                        b.AppendFormat("Certificate: Error(s):{0}{1}", errors.ToString(), Environment.NewLine);

                    if (chain != null)
                    {
                        foreach (X509ChainStatus t in chain.ChainStatus)
                        {
                            if (t.Status != X509ChainStatusFlags.NoError)
                            {
                                b.AppendFormat("Certificate: Chain status:{0}, info:{1}{2}", t.Status,
                                    t.StatusInformation, Environment.NewLine);
                            }
                        }
                    }

                    b.AppendLine("----------- END Cert Details ----------");

                    Trace.WriteLine(b.ToString());
                }

                return errors == SslPolicyErrors.None;
            };
        }

        private void ApplyTls()
        {
            // Assigns rather than adds, so afterwards the process uses exactly TLS 1.0, 1.1 and
            // 1.2.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                                                   | SecurityProtocolType.Tls11
                                                   | SecurityProtocolType.Tls12;
        }

        public IMutableIcsSettings Settings
        {
            // Returns a new, unsaved IcsSettings when none is stored, and the factory does not
            // keep that object.
            get { return _settings ?? new IcsSettings(); }
        }

        public IIcsSettingsPresenter SettingsPresenter
        {
            // Builds a new presenter and view on every access.
            get { return new IcsSettingsPresenter(new IcsSettingsView(), _settings ?? new IcsSettings()); }
        }

        public IIcsApi Api
        {
            get
            {
                if (_settings == null)
                {
                    throw new InvalidOperationException("You must call Init on the IcsFactory.Instance object before requesting the API.");
                }
                if (_icsApi != null) return _icsApi;
                if (_restApi != null) return _restApi;
                // Locator must be read before the branch below because reading it sets
                // _useRestApi.
                if (Locator == null) return null;

                if (_useRestApi)
                {
                    // The casts rely on _useRestApi being true, so the Notifier, ContactProfile
                    // and Presence getters hand back their REST variants.
                    return _restApi = new RestApi(Locator, (IRestNotifier)Notifier, (IRestContactProfile)ContactProfile, (IRestPresence)Presence, Settings);
                }
                else
                {
                    // The ICS path starts with a session whose id is empty.
                    return _icsApi = new IcsApi(Locator, ContactProfile, Framework, Presence,
                        Notifier, NotificationServer, Settings, new IcsSession(string.Empty));
                }
            }
        }

        public INotificationServerHandler NotificationServer
        {
            get
            {
                // Created once, then dropped but not disposed in ShutdownApi.
                if (_icsNotificationServer != null) return _icsNotificationServer;

                _icsNotificationServer = new NotificationServerHandler();
                return _icsNotificationServer;
            }
        }

        private IIcsLocator Locator
        {
            get
            {
                // Returns the ICS locator if one exists; otherwise it builds a RestLocator once
                // and asks it whether to fall back.
                if (_icsLocator != null) return _icsLocator;
                if (_restLocator == null)
                {
                    _restLocator = new RestLocator(Settings);
                    // This answer decides which implementation the whole stack uses, and the
                    // question is asked only when no locator is cached.
                    var useIcsFallBack = _restLocator.InvokeIcsFallBack();

                    // REST is chosen when it was chosen before or when no fallback is reported;
                    // otherwise the REST locator is discarded and an ICS locator is created and
                    // initialized.
                    if (_useRestApi || !useIcsFallBack)
                    {
                        _useRestApi = true;
                        return _restLocator;
                    }

                    _restLocator = null;
                    if (_icsLocator == null)
                    {
                        Trace.WriteLine("No OpenTouch REST API support, falling back to ICS 7.x...");
                        _icsLocator = new IcsLocator(new IcsLocatorService.IcsLocatorService(), _settings);
                        _icsLocator.Init();
                        return _icsLocator;
                    }
                }
                return _restLocator;
            }
        }

        private IIcsFramework Framework
        {
            get
            {
                if (_icsFramework == null)
                {
                    // Used only on the ICS path; its Init hooks the completion events once per
                    // framework instance.
                    _icsFramework = new IcsFramework(new IcsApiFramework.IcsApiFrameworkService(), _settings);
                    _icsFramework.Init();
                }
                return _icsFramework;
            }
        }

        private IIcsContactProfile ContactProfile
        {
            get
            {
                if (_contactProfile != null) return _contactProfile;

                // On the REST path the first call creates and returns a RestContactProfile; on the
                // ICS path the service-backed profile is created and initialized.
                if (_useRestApi && _restContactProfile == null)
                    return _restContactProfile = new RestContactProfile();
                if (_contactProfile == null)
                {
                    _contactProfile = new EldaNix.Integration.ICS.OT.Api.ContactProfile.IcsContactProfile(new IcsContactProfile.IcsContactProfileService());
                    _contactProfile.Init();
                }
                return _contactProfile;
            }
        }

        private IIcsPresence Presence
        {
            get
            {
                // Whenever REST has been chosen this returns REST presence, creating it on first
                // use.
                if (_useRestApi)
                {
                    return _restPresence ?? (_restPresence = new RestPresence());
                }

                if (_presence == null)
                {
                    _presence = new EldaNix.Integration.ICS.OT.Api.Presence.IcsPresence(new IcsPresence.IcsPresenceService());
                    _presence.Init();
                }
                return _presence;
            }
        }

        private IIcsNotifier Notifier
        {
            get
            {
                // A cached notifier of either kind is returned before _useRestApi is checked.
                if (_icsNotifier != null) return _icsNotifier;
                if (_restNotifier != null) return _restNotifier;

                if (_useRestApi)
                {
                    _restNotifier = new RestNotifier();
                    return _restNotifier;
                }

                _icsNotifier = new IcsNotifier(new IcsNotifierService.IcsNotifierService());
                _icsNotifier.Init();
                return _icsNotifier;
            }
        }

        public static IIcsFactory Instance
        {
            get
            {
                // The instance is created under the lock, so concurrent first callers all get the
                // same object.
                lock (InstanceLock)
                {
                    if (_instance == null)
                    {
                        lock (InstanceLock)
                        {
                            _instance = new IcsFactory();
                        }
                    }
                    return _instance;
                }
            }
        }

        private void DumpSettingsToLog()
        {
            if (_logger == null) return;

            if (_settings == null)
            {
                _logger.Log("OT Settings is NULL");
            }
            else
            {
                _logger.Log("OT Locator hostname: {0}", _settings.LocatorHostname);
                _logger.Log("OT Locator HTTPS Enabled: {0}", _settings.LocatorUseHttps);
                _logger.Log("OT Username: {0}", _settings.AdminUsername);
                // Each password character is replaced by one asterisk, so only the length reaches
                // the log; for example, a six-character password logs ******.
                _logger.Log("OT Password: {0}", _settings.AdminPassword.Aggregate(string.Empty, (current, c) => current + "*"));
                _logger.Log("OT Notification Port: {0}", _settings.NotificationPort);
                _logger.Log("OT Notification Public Url: {0}", _settings.NotificationPublicUrl);
            }
        }
    }
}
