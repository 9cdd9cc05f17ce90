/*
 * Combines the locator, framework, contact-profile, presence and notifier clients into one
 * presence API by wiring their completion events together. Init subscribes the handlers, can start
 * a local notification server, and asks the locator for URLs. The URL handler gives each client
 * its URL and starts a login; a successful login creates the session, raises ApiReady and starts a
 * keep-alive timer. Each lookup stops that timer, and the completion handlers raise this class's
 * events and start it again. Contacts fetched for device monitoring are cached by login name.
 * Later monitoring calls reuse the cache, and incoming notifications use it to turn a login name
 * into a contact id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Timers;
using EldaNix.Integration.ICS.OT.Api.ContactProfile;
using EldaNix.Integration.ICS.OT.Api.Framework;
using EldaNix.Integration.ICS.OT.Api.Presence;
using EldaNix.Integration.ICS.OT.Api.Locator;
using EldaNix.Integration.ICS.OT.Api.Notifier;
using EldaNix.Integration.ICS.OT.Api.Rest;
using EldaNix.Integration.ICS.OT.Settings;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Integration.ICS.OT.Api
{
    public sealed class IcsApi : IIcsApi, IDisposable
    {
        #region Members

        /// <summary>
        /// Keep-alive interval in milliseconds: 30000 ms means a restart request goes to the
        /// framework after 30 seconds with no lookup in progress.
        /// </summary>
        private const double FwSessionTimeout = 30000;

        private readonly IIcsLocator _locator;
        private readonly IIcsContactProfile _contactProfile;
        private readonly IIcsFramework _framework;
        private readonly IIcsPresence _presence;
        private readonly IIcsNotifier _notifier;
        private readonly IMutableIcsSettings _settings;
        private readonly INotificationServerHandler _notificationServer;

        /// <summary>
        /// Null until a login succeeds, unless one is passed to the constructor; any call made
        /// before then hands null to the clients.
        /// </summary>
        private IIcsSession _session;
        /// <summary>
        /// Assigned only in OnLocatorUrlsFetched, so it stays null until the locator first reports
        /// URLs.
        /// </summary>
        private IcsUrls _urls;
        /// <summary>
        /// The lookup methods stop this timer and the completion handlers start it again, so it
        /// only fires after 30 seconds with no outstanding request.
        /// </summary>
        private readonly Timer _tmrFwSession;
        /// <summary>
        /// Keyed by LoginName and holding the last profile received for that login; entries are
        /// added or replaced here but never removed. Lookups by phone number scan the values for a
        /// matching ContactId, so each lookup is linear in the cache size.
        /// </summary>
        private readonly Dictionary<string, ContactProfile.ContactProfile> _contactMapping;

        #endregion

        #region Constructors

        /// <summary>
        /// Uses a new IcsSettings and no session, so the session can only come from a successful
        /// login.
        /// </summary>
        public IcsApi(IIcsLocator locator, IIcsContactProfile contactProfile, IIcsFramework framework, IIcsPresence presence, IIcsNotifier notifier, INotificationServerHandler notificationServer)
            : this(locator, contactProfile, framework, presence, notifier, notificationServer, new IcsSettings(), null)
        {
        }

        /// <summary>
        /// Only stores the dependencies and builds the timer without starting it; no client event
        /// reaches this object until Init subscribes the handlers.
        /// </summary>
        public IcsApi(IIcsLocator locator, IIcsContactProfile contactProfile, IIcsFramework framework, IIcsPresence presence, IIcsNotifier notifier, INotificationServerHandler notificationServer, IMutableIcsSettings settings, IIcsSession session)
        {
            _locator = locator;
            _contactProfile = contactProfile;
            _framework = framework;
            _presence = presence;
            _notifier = notifier;
            _settings = settings;
            _session = session;

            _contactMapping = new Dictionary<string, ContactProfile.ContactProfile>();

            _tmrFwSession = new Timer(FwSessionTimeout);
            // AutoReset keeps its default, so the Elapsed handler stops the timer itself to fire
            // once per start. System.Timers raises Elapsed on a thread-pool thread, so it can
            // overlap the other handlers.
            _tmrFwSession.Elapsed += OnFwSessionTimerElapsed;

            _notificationServer = notificationServer;
        }
        #endregion

        #region Implementation of IIcs

        /// <summary>
        /// Only valid after locator has populated the the urls
        /// </summary>
        public IcsUrls Urls
        {
            // Gives the URLs from the most recent locator completion.
            get { return _urls; }
        }

        /// <summary>
        /// Initialize the object of Locator, ContactProfile, Framework and Presence
        /// </summary>
        public void Init()
        {
            // Subscribe to events on: Locator, ContactProfile, Framework, and Presence 
            _locator.LocatorCompleted += OnLocatorUrlsFetched;
            _locator.LocatorError += OnLocatorError;

            _contactProfile.ContactProfileReceived += OnContactProfileReceived;
            _contactProfile.InvalidPhoneNumbersReceived += OnContactProfileInvalidPhoneNumbersReceived;

            _framework.LoginComplete += OnFrameworkLoginComplete; 
            // Both session-timer completions restart the keep-alive timer, but the restart
            // completion does so only on success.
            _framework.RestartSessionTimerComplete += OnFrameworkRestartSessionTimerComplete;
            _framework.SetSessionTimerValueComplete += OnFrameworkSetSessionTimerValueComplete;

            _presence.RichPresenceReceived += OnRichPresenceReceived;
            _presence.TelephonicAvailabilityReceived += OnTelephonicAvailabilityReceived;

            _notificationServer.OnNotification += OnNotificationServerNotification;

            // Receives the failure text from the notification server's Start call.
            string errStr = string.Empty;
            // A port of zero or below skips the notification server entirely, and the notifier's
            // callback URL and ping interval are then left untouched.
            if (_settings.NotificationPort > 0)
            {
                try
                {
                    var host = Dns.GetHostName();
                    var localUrl = $"http{(_settings.UseHttpsForNotification ? "s" : string.Empty)}://{host}:{_settings.NotificationPort}/";
                    _notifier.PingInterval = 300000; // 5 mins
                    // A configured public URL is the one advertised to the notifier, while the
                    // server still listens on localUrl. This lets callbacks arrive through a
                    // different external address.
                    _notifier.NotificationUrl = new Uri(!string.IsNullOrEmpty(_settings.NotificationPublicUrl) ? _settings.NotificationPublicUrl : localUrl);
                    // A failed start is only traced; initialization carries on to the locator
                    // fetch.
                    if (!_notificationServer.Start(localUrl, out errStr))
                        Trace.WriteLine(errStr);
                }
                catch (Exception e)
                {
                    // Any exception from the host name lookup, the Uri construction or the server
                    // start is caught here, so the locator fetch below still runs.
                    Trace.WriteLine("Error starting Notification Server:" + e.Message);
                }
            }

            // Fetch the urls for Framework, Presence, ContactProfile and Notifier
            _locator.FetchUrls();
        }

        #region Implementation of IIcsApi

        public event EventHandler<EventArgs> ApiReady;

        public event EventHandler<PresenceRichPresenceCompleteArg> RichPresenceReceived;

        public event EventHandler<TelephonicPresenceCompleteArg> TelephonicPresenceReceived;

        public event EventHandler<NotificationServerCompleteArg> NotificationReceived;

        /// <summary>
        /// Requests the profile of a single number, tagging it with the lookup's purpose and the
        /// lookup itself. OnContactProfileReceived then queries rich presence for a GetContact
        /// purpose and otherwise runs the monitoring branch. The lookup must not be null.
        /// </summary>
        public void QueryRichPresence(EldaNix.Operator.Interfaces.IOpenTouchPresenceLookup lookup)
        {
            StopSessionTimer();
            _contactProfile.GetContactProfile(_session, new[] { lookup.Number }, new ContactProfileUserState(lookup.Purpose, lookup));
        }

        /// <summary>
        /// The array must not be null. An empty array returns before the keep-alive timer is
        /// touched.
        /// </summary>
        public void StartDeviceStateMonitoring(string[] phoneNumbers, object userState)
        {
            if (phoneNumbers.Length == 0) return;

            StopSessionTimer();

            // Check the _contactMapping dictionary to see if we have already fetched the contact info
            var uncachedPhoneNumbers = new List<string>(phoneNumbers.Length);
            var cachedContactProfiles = new List<ContactProfile.ContactProfile>(phoneNumbers.Length);

            // For performance reasons, check for the presence of any uncached phone numbers first
            var hadUncachedItem = false;
            // A number counts as cached when any cached profile has it as ContactId. An uncached
            // duplicate is requested once, while a cached duplicate is added once per occurrence.
            foreach (var phoneNumber in phoneNumbers)
            {
                try {
                    if (!_contactMapping.Any(contactProfile => contactProfile.Value.ContactId == phoneNumber)) {
                        if (!uncachedPhoneNumbers.Contains(phoneNumber))
                        {
                            uncachedPhoneNumbers.Add(phoneNumber);
                        }
                    }
                    else
                    {
                        cachedContactProfiles.Add(_contactMapping.First(contactProfile => contactProfile.Value.ContactId == phoneNumber).Value);
                    }
                    
                }catch(Exception e)
                {
                    // A failure for one number is traced and the loop moves on to the next number.
                    Trace.WriteLine("Error in ContactMapping::" + e.ToString());
                }
            }

            foreach (var phoneNumber in uncachedPhoneNumbers)
            {
                Trace.WriteLine($"StartDeviceStateMonitoring()::Retrieving uncached contact info from OT for:{phoneNumber}");
            }

            hadUncachedItem = uncachedPhoneNumbers.Count > 0;

            // We can shortcut here if we have some uncached phone numbers, and do the uncached request and then follow that up with the request 
            // for the telephonic availability in the OnContactProfileReceived handler
            if(hadUncachedItem)
            {
                // When any number is uncached, the session's notifier subscription is dropped and
                // only the uncached numbers are requested. The contact-profile handler then
                // queries and resubscribes the whole cache. For example, with A cached and B
                // uncached, [B] is requested, and the handler later queries presence for both A
                // and B plus any other cached contact.
                StopDeviceStateMonitoring(null);
                _contactProfile.GetContactProfile(_session, uncachedPhoneNumbers.ToArray(), new ContactProfileUserState(EldaNix.Operator.Interfaces.Enums.PresenceLookupPurpose.DeviceMonitoring, userState));
            }
            else
            {
                // Kick off the status requests
                if (cachedContactProfiles.Count > 0)
                {
                    // With everything cached, the first profile's login name is sent as the login
                    // for the whole query. The keep-alive timer restarts when the telephonic
                    // answer arrives.
                    var loginName = cachedContactProfiles[0].LoginName;
                    var contactIds = cachedContactProfiles.Select(x => x.ContactId).ToArray();
                    if (contactIds.Length > 0)
                    {
                        _presence.QueryTelephonicPresence(_session, loginName, contactIds, userState);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores userState and unsubscribes everything registered for the current session.
        /// </summary>
        public void StopDeviceStateMonitoring(object userState)
        {
            _notifier.UnSubscribe(_session);
        }

        public ApiServerInfo ServerInfo { get; set; }
        #endregion
        #endregion

        #region Timer Events

        /// <summary>
        ///  Forces the OT server to keep alive our session
        /// </summary>
        private void OnFwSessionTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is stopped before the request so it does not fire again while the restart
            // is pending. With no session or session id, the timer stays stopped.
            StopSessionTimer();
            if (_session != null && !string.IsNullOrEmpty(_session.FrameworkSessionId))
            {
                _framework.RestartSessionTimer(_session.FrameworkSessionId);
            }
        }

        /// <summary>
        ///  Will attempt to reinitialize the API (however, be sure to only have the timer running when we are in a disconnected state)
        /// </summary>
        private void OnReinitApiTimerElapsed(object sender, ElapsedEventArgs e)
        {
            StopSessionTimer();
            Trace.WriteLine("OnReinitApiTimerElapsed()::Attempting to fetching ics url's...");
            _locator.FetchUrls();
        }
        #endregion

        #region Locator Event Handlers

        /// <summary>
        /// Each completion overwrites all four client URLs. Login is started only when more than
        /// two URLs were located.
        /// </summary>
        private void OnLocatorUrlsFetched(object sender, LocatorCompletedArgs e)
        {
            _urls = e.Urls;

            // We only want to use the last discovered value
            _framework.Url = _urls.FrameworkUrl;
            _presence.Url = _urls.PresenceUrl;
            _contactProfile.Url = _urls.ContactProfileUrl;
            _notifier.Url = _urls.NotifierUrl;

            // only login if we have more than 2, because 'login' only affects the framework url
            if (_urls != null && _urls.Count > 2) _framework.Login();
        }

        private void OnLocatorError(object sender, LocatorErrorArgs e)
        {
            // Forwards the locator's error and user state unchanged as an initialization failure.
            InitializationError?.Invoke(this, new IcsApiInitializationErrorArg(e.Error, e.UserState));
        }

        /// <summary>
        ///     InitApi part 1b., the Framework api is done
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">LoginResult</param>
        private void OnFrameworkLoginComplete(object sender, FrameworkSessionArgs e)
        {
            Trace.WriteLine("OnFrameworkLoginComplete()");

            if (!e.Success)
            {
                // A failed login raises RichPresenceLoginFailed with the authentication flag set,
                // then InitializationError with the reason wrapped in InvalidCredentialException
                // and no user state.
                RaiseRichPresenceLookupFailed("Failed to login: " + e.Reason, true);
                InitializationError?.Invoke(this, new IcsApiInitializationErrorArg(new System.Security.Authentication.InvalidCredentialException(e.Reason), null));
            }
            else
            {
                // Replaces any earlier session, including one given to the constructor.
                _session = new IcsSession(e.SessionId);

                // An empty session id leaves ApiReady unraised and the keep-alive timer stopped.
                if (!string.IsNullOrEmpty(_session.FrameworkSessionId))
                {
                    ApiReady?.Invoke(this, EventArgs.Empty);
                    StartSessionTimer();
                }
            }
        }


        private void OnFrameworkSetSessionTimerValueComplete(object sender, FrameworkGeneralArgs e)
        {
            // The timer below is restarted whether or not the call succeeded.
            Trace.WriteLine("OnFrameworkSetSessionTimerValueComplete()::Success:" + e.Success);

            // Start the timer again
            StartSessionTimer();
        }


        /// <summary>
        ///     Callback from RestartSessionTimer, we expect success==true or false. If false, session is disconnected
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">OperationStatus</param>
        private void OnFrameworkRestartSessionTimerComplete(object sender, FrameworkGeneralArgs e)
        {
            // On failure nothing restarts the timer here, so keep-alive stops until a later
            // completion handler starts it again.
            if (e.Success)
            {
                StartSessionTimer();
            }
            else
            {
                Trace.WriteLine($"OnFrameworkRestartSessionTimerComplete():Failed: {e.Comment}");
            }
        }

        #endregion

        #region ContactProfile Event Handlers

        private void OnContactProfileReceived(object sender, ContactProfileCompleteArg e)
        {
            if (e.NotLoggedIn)
            {
                // A fresh login is started, and the lookup that produced this result is not
                // repeated here. The keep-alive timer starts again only if that login succeeds.
                _framework.Login();
            }
            else
            {

                if (e.Purpose == EldaNix.Operator.Interfaces.Enums.PresenceLookupPurpose.GetContact)
                {
                    // A GetContact lookup uses only the first contact returned. RichPresenceReceived
                    // reports failure when the lookup failed or found nothing.
                    if (e.Contacts.Length > 0)
                    {
                        // If we found any contacts, then let's fetch the richpresence info
                        var contactInfo = e.Contacts[0];
                        if (e.Success)
                        {
                            // Only a Conversation contact with both a login name and a contact id
                            // is queried for rich presence. The contact and the caller's user
                            // state travel together as an ObjectPair so the answer can be matched
                            // back. Any other contact restarts the timer without raising an event.
                            if (contactInfo != null && contactInfo.Type == ContactProfile.ContactProfile.UserType.Conversation && !string.IsNullOrEmpty(contactInfo.LoginName) && !string.IsNullOrEmpty(contactInfo.ContactId))
                            {
                                _presence.QueryRichPresence(_session, contactInfo.LoginName, new[] { contactInfo.ContactId }, new ObjectPair(contactInfo, e.UserState));
                            }
                            else
                            {
                                StartSessionTimer();
                            }
                        }
                        else
                        {
                            // The failure is reported with the first returned contact, so
                            // receivers still see whom it concerned.
                            RichPresenceReceived?.Invoke(this, new PresenceRichPresenceCompleteArg(false, new ObjectPair(e.Contacts[0], e.UserState), string.Empty, string.Empty, null, false));
                            StartSessionTimer();
                        }
                    }
                    else
                    {
                        // With no contacts, the ObjectPair carries a null contact beside the
                        // caller's user state.
                        RichPresenceReceived?.Invoke(this, new PresenceRichPresenceCompleteArg(false, new ObjectPair(null, e.UserState), string.Empty, string.Empty, null, false));
                        StartSessionTimer();
                    }
                }
                else
                {
                    // Register our contacts for subscription
                    var loginName = string.Empty;
                    // Monitoring branch: Connection and Conversation contacts are cached by
                    // LoginName, and a newer profile replaces an older one. The first accepted
                    // contact's login name becomes the query login.
                    foreach (var x in e.Contacts)
                    {
                        if (x.Type == ContactProfile.ContactProfile.UserType.Connection || x.Type == ContactProfile.ContactProfile.UserType.Conversation)
                        {
                            if (string.IsNullOrEmpty(loginName))
                                loginName = x.LoginName;

                            if (_contactMapping.ContainsKey(x.LoginName))
                                _contactMapping[x.LoginName] = x;
                            else
                                _contactMapping.Add(x.LoginName, x);
                        }
                        
                    }

                    // Now that we have those, we can fetch the telphonic availability
                    if (_contactMapping.Count > 0)
                    {
                        // Telephonic presence is queried for every cached contact id, not only
                        // those in this response. loginName stays empty when this response had no
                        // accepted contact but the cache held earlier ones.
                        var contactIds = _contactMapping.Select(x => x.Value.ContactId).ToArray();
                        if (contactIds.Length > 0)
                        {
                            _presence.QueryTelephonicPresence(_session, loginName, contactIds, e.UserState);
                        }

                        var contactProfiles = new ContactProfile.ContactProfile[_contactMapping.Count];
                        _contactMapping.Values.CopyTo(contactProfiles, 0);

                        // Subscribes the whole cache, matching the unsubscribe in
                        // StartDeviceStateMonitoring. The keep-alive timer then restarts when the
                        // telephonic answer arrives.
                        _notifier.Subscribe(_session, contactProfiles);
                    }
                    else
                    {
                        // With an empty cache nothing is queried, so the timer is restarted here.
                        StartSessionTimer();
                    }
                }
            }
        }

        private void OnContactProfileInvalidPhoneNumbersReceived(object sender, ContactProfileInvalidPhoneNumberCompleteArg e)
        {
            // Passes the argument on unchanged to this class's subscribers.
            InvalidPhoneNumbersReceived?.Invoke(this, e);
        }




        #endregion

        #region Helper Methods


        /// <summary>
        ///     Stops the Server side framework session timer
        /// </summary>
        private void StopSessionTimer()
        {
            // Stop is only called while the timer is running.
            if (_tmrFwSession.Enabled)
                _tmrFwSession.Stop();
        }

        /// <summary>
        ///     Starts the Framework (non-roster portion) session timer.
        /// </summary>
        private void StartSessionTimer()
        {
            // Stopping first resets the countdown. For example, if Start is called 20 s after the
            // previous start, the next Elapsed comes 30 s from now, not 10 s.
            StopSessionTimer();
            _tmrFwSession.Start();
        }
        #endregion


        private void DumpContactProfile(ContactProfile.ContactProfile contactProfile)
        {
            Trace.WriteLine("------- OpenTouch ContactProfile -----------");
            Trace.Write(string.Format("UserType:{0}{1}", contactProfile.Type, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.ContactId)) Trace.Write(string.Format("ContactId:{0}{1}", contactProfile.ContactId, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.LoginName)) Trace.Write(string.Format("LoginName:{0}{1}", contactProfile.LoginName, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.FirstName)) Trace.Write(string.Format("FirstName:{0}{1}", contactProfile.FirstName, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.SurName)) Trace.Write(string.Format("SurName:{0}{1}", contactProfile.SurName, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.CollaborationId)) Trace.Write(string.Format("CollaborationId:{0}{1}", contactProfile.CollaborationId, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.Email)) Trace.Write(string.Format("Email:{0}{1}", contactProfile.Email, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.GuiLangage)) Trace.Write(string.Format("GuiLangage:{0}{1}", contactProfile.GuiLangage, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.OfficePhone)) Trace.Write(string.Format("OfficePhone:{0}{1}", contactProfile.OfficePhone, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.Salutation)) Trace.Write(string.Format("Salutation:{0}{1}", contactProfile.Salutation, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.Timezone)) Trace.Write(string.Format("Timezone:{0}{1}", contactProfile.Timezone, Environment.NewLine));
            if (!string.IsNullOrEmpty(contactProfile.TuiLanguage)) Trace.Write(string.Format("TuiLanguage:{0}{1}", contactProfile.TuiLanguage, Environment.NewLine));
        }


        #region Presence Event Handlers
        private void OnRichPresenceReceived(object sender, PresenceRichPresenceCompleteArg e)
        {
            // The answer is forwarded unchanged, and the restart below ends this lookup's quiet
            // period.
            RichPresenceReceived?.Invoke(this, e);
            StartSessionTimer();
        }

        private void OnTelephonicAvailabilityReceived(object sender, PresenceTelephonicAvailabilityCompleteArg e)
        {
            Trace.WriteLine("OnTelephonicAvailabilityReceived()::" + e.DevicePresences.Length);
            // Each device presence becomes a StatusData keyed by its UserId. The data status is
            // always Online and the device type always Softphone; only TelStatus comes from the
            // answer.
            var statusDataItems = e.DevicePresences.Select(devicePresence => new StatusData
            {
                Identifier = devicePresence.UserId,
                Status = new StatusInfo
                {
                    CustomStatus = string.Empty,
                    DataStatus = DataStatus.Online,
                    TelStatus = GetTelStatus(devicePresence.TelephonicAvailability),
                    DeviceType = StatusType.Softphone,
                    Where = string.Empty
                }
            }).ToArray();

            TelephonicPresenceReceived?.Invoke(this, new TelephonicPresenceCompleteArg(statusDataItems));
            StartSessionTimer();
        }

        private void OnNotificationServerNotification(object sender, UserStateModifiedRequest e)
        {
            // A notification missing either the login name or the state is ignored, which also
            // keeps GetTelStatus from receiving null.
            if (string.IsNullOrEmpty(e.LoginName) || string.IsNullOrEmpty(e.State)) return;

            if(NotificationReceived != null)
            {
                // Logins not in the cache are dropped. A known login is reported under its cached
                // ContactId, not under the login name.
                if (_contactMapping.ContainsKey(e.LoginName))
                {
                    var contactInfo = _contactMapping[e.LoginName];
                    var data = new StatusData
                    {
                        Identifier = contactInfo.ContactId,
                        Status = new StatusInfo
                        {
                            CustomStatus = string.Empty,
                            DataStatus = DataStatus.Online,
                            TelStatus = GetTelStatus(e.State),
                            DeviceType = StatusType.Softphone,
                            Where = string.Empty
                        }
                    };

                    NotificationReceived.Invoke(this, new NotificationServerCompleteArg(data));
                }
            }
        }
        #endregion

        /// <summary>
        /// Bundles a lookup purpose with the caller's tag so both can travel through a
        /// contact-profile request.
        /// </summary>
        public class ContactProfileUserState
        {
            public object Tag { get; set; }
            public EldaNix.Operator.Interfaces.Enums.PresenceLookupPurpose Purpose { get; set; }

            readonly string _uuid;

            public ContactProfileUserState()
            {

            }

            public ContactProfileUserState(EldaNix.Operator.Interfaces.Enums.PresenceLookupPurpose purpose, object tag)
            {
                this.Purpose = purpose;
                this.Tag = tag;
                // ToString returns this per-instance GUID. An object built with the parameterless
                // constructor returns null instead.
                _uuid = Guid.NewGuid().ToString();
            }

            public override string ToString()
            {
                return _uuid;
            }
        }


        public event EventHandler<RichPresenceLoginFailedEventArg> RichPresenceLoginFailed;

        #region Helpers

        /// <summary>
        /// Case-insensitive: "free" gives Available, "Busy" gives OnThePhone, and any other text
        /// gives Unknown. ToUpper uses the current culture.
        /// </summary>
        private TelStatus GetTelStatus(string state)
        {
            switch (state.ToUpper())
            {
                case "FREE":
                    return TelStatus.Available;
                case "BUSY":
                    return TelStatus.OnThePhone;
                default:
                    return TelStatus.Unknown;
            }
        }

        /// <summary>
        /// Only FREE and ON_THE_PHONE have a mapping; every other availability value becomes
        /// Unknown.
        /// </summary>
        private EldaNix.Presence.Base.Enums.TelStatus GetTelStatus(IcsPresence.TelephonicAvailability telephonicAvailability)
        {
            switch (telephonicAvailability)
            {
                case IcsPresence.TelephonicAvailability.FREE:
                    return EldaNix.Presence.Base.Enums.TelStatus.Available;
                case IcsPresence.TelephonicAvailability.ON_THE_PHONE:
                    return EldaNix.Presence.Base.Enums.TelStatus.OnThePhone;
                default:
                    return EldaNix.Presence.Base.Enums.TelStatus.Unknown;
            }
        }

        private void RaiseRichPresenceLookupFailed(string reason, bool isAuthError)
        {
            // Copying to a local means a subscriber removed between the check and the call cannot
            // cause a null dereference.
            var handler = RichPresenceLoginFailed;
            handler?.Invoke(this, new RichPresenceLoginFailedEventArg(reason, isAuthError));
        }

        #endregion


        public event EventHandler<IcsApiInitializationErrorArg> InitializationError;

        public event EventHandler<ContactProfileInvalidPhoneNumberCompleteArg> InvalidPhoneNumbersReceived;

        public event EventHandler<ApiUsersEventArgs> ConversationUsersReceived;

        #region IDisposable
        public void Dispose()
        {
            // Detaches the login, contact-profile, rich-presence and notification handlers, then
            // stops the notification server, unsubscribes the session from the notifier and stops
            // the keep-alive timer.
            _framework.LoginComplete -= OnFrameworkLoginComplete;
            _contactProfile.ContactProfileReceived -= OnContactProfileReceived;
            _presence.RichPresenceReceived -= OnRichPresenceReceived;
            _notificationServer.OnNotification -= OnNotificationServerNotification;
            _notificationServer.Stop();
            _notifier.UnSubscribe(_session);
            StopSessionTimer();
        }
        #endregion




        /// <summary>
        /// Rejects an empty locator URL or user before calling the framework; an empty password is
        /// still passed on. Any exception becomes false with its message. It does not use the
        /// session or the settings, so it can run before Init.
        /// </summary>
        public bool TestCredentials(string locatorUrl, string apiVersion, string user, string pwd, out string message)
        {
            if (_framework != null)
            {
                if (string.IsNullOrEmpty(locatorUrl))
                {
                    message = "No host defined";
                    return false;
                }
                else if (string.IsNullOrEmpty(user))
                {
                    message = "No user specified";
                    return false;
                }

                try
                {
                    return _framework.TestCredentials(locatorUrl, apiVersion, user, pwd, out message);
                }
                catch (Exception e)
                {
                    message = e.Message;
                    return false;
                }
            }
            else
            {
                message = "OT Ics framework isn't initialized.";
                return false;
            }
        }
    }
}
