/*
 * Connects to a telephony server's REST interface and turns its replies into presence status
 * events. Start-up runs as a chain: Init attaches handlers to the locator, contact-profile and
 * presence clients and starts the locator. A successful locate stores the cookies and session, and
 * OpenSession, on a pool thread, posts to the session URL and hands the parsed session details and
 * cookies to the contact-profile, presence and notifier clients before starting the keep-alive
 * timer. Lookups and monitoring requests first fetch contact profiles, whose arrival triggers rich
 * or telephonic presence queries, and their answers and notifier pushes are mapped by ToStatusInfo
 * into status data and raised as events. The timer fires at half the session time-to-live, and
 * repeated keep-alive failures send the whole chain back to the locator.
 */
using EldaNix.Extensions;
using EldaNix.Integration.ICS.OT.Api.ContactProfile;
using EldaNix.Integration.ICS.OT.Api.Locator;
using EldaNix.Integration.ICS.OT.Api.Notifier;
using EldaNix.Integration.ICS.OT.Api.Presence;
using EldaNix.Integration.ICS.OT.Api.Rest;
using EldaNix.Integration.ICS.OT.Settings;
using System;
using System.Linq;
using System.Net;
using System.Resources;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace EldaNix.Integration.ICS.OT.Api
{
    /// <summary>
    /// Owns the session state that the locator, contact-profile, presence and notifier clients
    /// share, and re-raises their results as its own events.
    /// </summary>
    public class RestApi : IIcsApi
    {
        #region Constants

        /// <summary>
        /// Milliseconds; used both as the HTTP timeout of session and keep-alive requests and as
        /// the short retry delay after a failed keep-alive.
        /// </summary>
        private const int TimeoutHttprequest = 5000;
        /// <summary>
        /// A keep-alive failure count above this value restarts the API, so the third failure in a
        /// row relocates the server while the first two only retry.
        /// </summary>
        private const int KeepAliveErrorThreshold = 2;

        #endregion

        #region Fields

        /// <summary>
        /// Raises the first event of the start-up chain; calling its Init again is also how a
        /// broken session is rebuilt.
        /// </summary>
        private readonly IIcsLocator _locator;
        private readonly IRestNotifier _notifier;
        private readonly IRestContactProfile _contactProfile;
        private readonly IRestPresence _presence;

        /// <summary>
        /// Cookies from the last successful locate; the same collection is handed to the
        /// sub-clients and added to every session and keep-alive request.
        /// </summary>
        private CookieCollection _cookies;
        /// <summary>
        /// Set on each successful locate; its internal URL and credential drive OpenSession and the
        /// keep-alive.
        /// </summary>
        private ApiSession _apiSession;
        /// <summary>
        /// Stays null until OpenSession parses a response, and StartSessionTimer refuses to run
        /// while it is null or its time-to-live is zero.
        /// </summary>
        private ApiSessionDetails _apiSessionDetails;
        /// <summary>
        /// Created lazily by the first StartSessionTimer call and reused afterwards; Dispose stops
        /// it and clears the reference.
        /// </summary>
        private Timer _apiSessionTimer;
        private bool _isDisposed;
        /// <summary>
        /// Counts consecutive keep-alive failures from both the non-success status path and the
        /// exception path; any OK or NoContent answer resets it to zero.
        /// </summary>
        private int _keepAliveErrorCounter;

        #endregion

        #region Properties

        /// <summary>
        /// Holds a single entry keyed "RestApi" pointing at the session's internal URL, replaced on
        /// each successful locate.
        /// </summary>
        public IcsUrls Urls { get; private set; }

        /// <summary>
        /// Written by the locator's ServerInfo event; nothing in this class reads it apart from the
        /// logging in that handler.
        /// </summary>
        public ApiServerInfo ServerInfo { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised each time the contact-profile client reports its collected users, after any
        /// ConversationUsersReceived.
        /// </summary>
        public event EventHandler<EventArgs> ApiReady;
        public event EventHandler<PresenceRichPresenceCompleteArg> RichPresenceReceived;
        public event EventHandler<TelephonicPresenceCompleteArg> TelephonicPresenceReceived;
        public event EventHandler<RichPresenceLoginFailedEventArg> RichPresenceLoginFailed;
        public event EventHandler<IcsApiInitializationErrorArg> InitializationError;
        public event EventHandler<NotificationServerCompleteArg> NotificationReceived;
        public event EventHandler<ContactProfileInvalidPhoneNumberCompleteArg> InvalidPhoneNumbersReceived;
        public event EventHandler<ApiUsersEventArgs> ConversationUsersReceived;

        #endregion

        #region Construction

        /// <summary>
        /// The notifier's events are wired here rather than in Init, so notifications reach
        /// HandleNotification from the moment the object exists.
        /// </summary>
        public RestApi(IIcsLocator locator, IRestNotifier notifier, IRestContactProfile contactProfile,
            IRestPresence presence, IMutableIcsSettings settings)
        {
            _locator = locator;
            _notifier = notifier;
            _notifier.Notification += (sender, args) => HandleNotification(args);
            _contactProfile = contactProfile;
            _presence = presence;
        }

        /// <summary>
        /// Only the first call with a true argument does any work; later calls find the flag set
        /// and return at once.
        /// </summary>
        private void Dispose(bool isDisposing)
        {
            if (!_isDisposed)
            {
                // Set before the timer is stopped, so StartSessionTimer, which checks this flag
                // first, can no longer create or restart a timer.
                _isDisposed = isDisposing;

                if (_apiSessionTimer != null)
                {
                    try
                    {
                        // Any exception while stopping is swallowed, so Dispose does not throw
                        // because of the timer.
                        _apiSessionTimer.Stop();
                        _apiSessionTimer = null;
                    }
                    catch
                    {
                        //ignored
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Wires the locator last because its Init, the last call in SetupLocator, starts the chain
        /// whose events reach the contact-profile and presence handlers, which must already be
        /// attached.
        /// </summary>
        public void Init()
        {
            try
            {
                SetupLocator();
                SetupContactProfile();
                SetupPresence();
            }
            catch (Exception ex)
            {
                // Only exceptions that escape the three setup methods land here; each method also
                // catches its own, so a failure in one wiring step leaves the others in place.
                DebugOutput("Exception:{0}", ex);
            }
        }

        // Normal Server Notification Channel
        private void SetupNotifier()
        {
            // Session details and cookies must be assigned before the notifier's Init, because it
            // starts the notification channel with them; OpenSession calls this only after parsing
            // session details.
            _notifier.ApiSessionDetails = _apiSessionDetails;
            _notifier.Cookies = _cookies;
            _notifier.Init();
        }

        /// <summary>
        /// Handles one push from the notification channel: a status for a known user becomes a
        /// NotificationReceived event, and any text is logged otherwise.
        /// </summary>
        private void HandleNotification(RestNotificationEventArgs args)
        {
            if (args.Status != null)
            {
                // The device states are stored before the user is fetched, so the user's devices
                // already hold the new states when ToStatusInfo tests them for out-of-service.
                _contactProfile.UpdateDeviceState(args.Status.Loginname, args.Status.DeviceStates);

                // A login name the contact profile does not know yields null, and the status is
                // dropped with only its text logged.
                ApiUser user = _contactProfile.GetUser(args.Status.Loginname);
                if (user != null)
                {
                    OnNotificationReceived(this,
                        new NotificationServerCompleteArg(ToStatusData(user, args.Status)));
                    return;
                }
            }

            // Reached when there is no status or no matching user; such notifications are only
            // logged, never raised.
            if (!string.IsNullOrEmpty(args.Text))
            {
                DebugOutput("Notification Channel: {0}", args.Text);
            }
        }

        /// <summary>
        /// Keys the status by the user's company phone, so events carry the phone number rather
        /// than the login name.
        /// </summary>
        private EldaNix.Presence.Base.Model.StatusData ToStatusData(ApiUser user, UserStatus status)
        {
            var statusData = new EldaNix.Presence.Base.Model.StatusData
            {
                Identifier = user.companyPhone,
                Status = ToStatusInfo(user, status)
            };

            return statusData;
        }

        private static EldaNix.Presence.Base.Model.StatusInfo ToStatusInfo(ApiUser user, UserStatus status)
        {
            // Looks up a localised label for each destination type by its enum name; a name
            // missing from the resources yields null, which concatenates as an empty string.
            ResourceManager resources = new ResourceManager(typeof(Translations.DestinationTypes));

            var statusInfo = new EldaNix.Presence.Base.Model.StatusInfo
            {
                DeviceType = EldaNix.Presence.Base.Enums.StatusType._1_SEMANTIC,
                TelStatus = GetTelStatus(status.UserState)
            };

            // Device state outranks the user state: when devices were updated the status becomes
            // out-of-service or available, replacing the value from UserState, including Busy.
            if (status.DeviceStatesIsUpdated)
            {
                // LINQ's All returns true for an empty sequence, so a user with no devices is
                // reported out of service.
                var allOutOfService = user.devices
                    .All(x => x.state == OperationalState.OUT_OF_SERVICE);

                statusInfo.TelStatus = allOutOfService
                    ? EldaNix.Presence.Base.Enums.TelStatus._13_OUT_OF_SERVICE
                    : EldaNix.Presence.Base.Enums.TelStatus._1_AVAILABLE;
            }

            // The phone state only refines an Unknown or Available result; an out-of-service from
            // the device check is kept. Example: devices in service give Available, then an active
            // call turns it into Busy.
            if (status.PhoneStateStateIsUpdated)
            {
                if ((statusInfo.TelStatus == EldaNix.Presence.Base.Enums.TelStatus._0_UNKNOWN)
                    || (statusInfo.TelStatus == EldaNix.Presence.Base.Enums.TelStatus._1_AVAILABLE))
                {
                    statusInfo.TelStatus = GetTelStatus(status.PhoneState);
                }
            }

            // Routing yields two results: the first presentation route lists the chosen
            // destinations as text, and the first forward route sets the forward status.
            if (status.RoutingStateIsUpdated)
            {
                var presentationRoute = status
                    .RoutingState
                    ?.presentationRoutes
                    ?.FirstOrDefault();

                if (presentationRoute != null)
                {
                    // Only destinations both selected and acceptable are listed, each on its own
                    // line, e.g. a selected acceptable mobile adds a new line with its label
                    // followed by ": " and its number.
                    var acceptableDestinations = presentationRoute.destinations.FindAll(x => x.selected && x.acceptable);
                    foreach (Destination destination in acceptableDestinations)
                    {
                        statusInfo.CustomStatus += Environment.NewLine + resources.GetString(destination.type.ToString());
                        // Only these four types carry a number worth showing; other types show
                        // just their label.
                        if ((destination.type == DestinationType.MOBILE)
                            || (destination.type == DestinationType.NUMBER)
                            || (destination.type == DestinationType.ASSOCIATE)
                            || (destination.type == DestinationType.OTHER))
                        {
                            statusInfo.CustomStatus += ": " + destination.number;
                        }
                    }
                }

                // Both routing lookups use null-conditional access, so a missing routing state or
                // empty route list skips them and, for the forward part, leads to Disable.
                var forwardRoute = status
                    .RoutingState
                    ?.forwardRoutes
                    ?.FirstOrDefault();

                // Only the first selected destination of the first forward route counts.
                var selectedDestination = forwardRoute?.destinations?.FirstOrDefault(x => x.selected);
                if (selectedDestination != null)
                {
                    statusInfo.ForwardStatus = selectedDestination.type == DestinationType.VOICEMAIL
                        ? EldaNix.Presence.Base.Enums.ForwardStatus.ToVoiceMail_7
                        : EldaNix.Presence.Base.Enums.ForwardStatus.EnableLevel1_2;

                    // This assignment replaces the presentation text built above, so when
                    // forwarding is on the custom status shows only the forward target: its
                    // number, or its label when it has no number.
                    statusInfo.CustomStatus = string.IsNullOrEmpty(selectedDestination.number)
                        ? Environment.NewLine + resources.GetString(selectedDestination.type.ToString())
                        : Environment.NewLine + selectedDestination.number;
                }
                else
                {
                    // No selected forward destination, including a missing routing state, reports
                    // forwarding as disabled.
                    statusInfo.ForwardStatus = EldaNix.Presence.Base.Enums.ForwardStatus.Disable_1;
                }
            }

            // Presences are applied in list order, so later entries can overwrite what earlier
            // ones set.
            if (status.PresenceStateIsUpdated)
            {
                if (status.Presences.Count > 0)
                {
                    foreach (Rest.Presence presence in status.Presences)
                    {
                        // The type is lowered before matching, so "Basic" and "basic" are treated
                        // alike; unlisted types are ignored.
                        switch (presence.type.ToLower())
                        {
                            case "basic":
                            case "calendar":
                            case "im":
                                // A first value always sets the data status; afterwards only a
                                // non-empty value may replace an Available one. Example: "online"
                                // gives Available, then "in-a-meeting" gives Busy, and a later
                                // "free" cannot undo Busy.
                                if ((statusInfo.DataStatus == EldaNix.Presence.Base.Enums.DataStatus._0_UNKNOWN)
                                    || ((statusInfo.DataStatus == EldaNix.Presence.Base.Enums.DataStatus._2_AVAILABLE) &&
                                        !string.IsNullOrEmpty(presence.value)))
                                    statusInfo.DataStatus = GetDataStatus(presence.value);
                                break;
                            case "note":
                                // An empty note is shown as the literal "[EMPTY]" so the location
                                // field is never blank for a note presence.
                                statusInfo.Where = string.IsNullOrEmpty(presence.value) ? "[EMPTY]" : presence.value;
                                break;
                            case "phone":
                                // A phone presence is the weakest telephony source and only fills
                                // in a status that is still Unknown.
                                if (statusInfo.TelStatus == EldaNix.Presence.Base.Enums.TelStatus._0_UNKNOWN)
                                    statusInfo.TelStatus = GetTelStatus(presence.value);
                                break;
                        }
                    }
                }
            }

            return statusInfo;
        }

        private static EldaNix.Presence.Base.Enums.TelStatus GetTelStatus(DeviceState deviceState)
        {
            switch (deviceState.state)
            {
                case OperationalState.IN_SERVICE:
                    return EldaNix.Presence.Base.Enums.TelStatus._1_AVAILABLE;
                case OperationalState.OUT_OF_SERVICE:
                    return EldaNix.Presence.Base.Enums.TelStatus._13_OUT_OF_SERVICE;
            }

            return EldaNix.Presence.Base.Enums.TelStatus._0_UNKNOWN;
        }

        /// <summary>
        /// Maps the phone presence values; the match is case-sensitive and anything else, including
        /// null, is Unknown.
        /// </summary>
        private static EldaNix.Presence.Base.Enums.TelStatus GetTelStatus(string presencePhoneState)
        {
            switch (presencePhoneState)
            {
                case "on-the-phone":
                    return EldaNix.Presence.Base.Enums.TelStatus._2_BUSY;
                case "not-on-the-phone":
                    return EldaNix.Presence.Base.Enums.TelStatus._1_AVAILABLE;
                default:
                    return EldaNix.Presence.Base.Enums.TelStatus._0_UNKNOWN;
            }
        }

        /// <summary>
        /// Only BUSY and FREE are mapped; every other user state gives Unknown.
        /// </summary>
        private static EldaNix.Presence.Base.Enums.TelStatus GetTelStatus(UserState userState)
        {
            switch (userState)
            {
                case UserState.BUSY:
                    return EldaNix.Presence.Base.Enums.TelStatus._2_BUSY;
                case UserState.FREE:
                    return EldaNix.Presence.Base.Enums.TelStatus._1_AVAILABLE;
            }

            return EldaNix.Presence.Base.Enums.TelStatus._0_UNKNOWN;
        }

        /// <summary>
        /// Judges the line by its first call only; further calls are not inspected.
        /// </summary>
        private static EldaNix.Presence.Base.Enums.TelStatus GetTelStatus(TelephonicState phoneState)
        {
            try
            {
                // No telephonic state means nothing is known, while a state with no calls means
                // the line is free.
                if (phoneState == null) return EldaNix.Presence.Base.Enums.TelStatus._0_UNKNOWN;

                // Any exception, such as a missing call list or call data, falls to the catch and
                // yields Unknown instead of stopping the status mapping.
                var call = phoneState.calls.FirstOrDefault();
                if (call != null)
                {
                    switch (call.callData.state)
                    {
                        case MediaState.RELEASING:
                        case MediaState.HELD:
                        case MediaState.ACTIVE:
                            return EldaNix.Presence.Base.Enums.TelStatus._2_BUSY;
                        case MediaState.OFF_HOOK:
                        case MediaState.DIALING:
                        case MediaState.RINGING_OUTGOING:
                            return EldaNix.Presence.Base.Enums.TelStatus._15_BUSY_WITH_NEXT;
                        case MediaState.IDLE:
                            return EldaNix.Presence.Base.Enums.TelStatus._1_AVAILABLE;
                        case MediaState.RINGING_INCOMING:
                            return EldaNix.Presence.Base.Enums.TelStatus._DND;
                        default:
                            return EldaNix.Presence.Base.Enums.TelStatus._0_UNKNOWN;
                    }
                }

                // Reached when the call list is empty: no call means available.
                return EldaNix.Presence.Base.Enums.TelStatus._1_AVAILABLE;
            }
            catch
            {
                return EldaNix.Presence.Base.Enums.TelStatus._0_UNKNOWN;
            }
        }

        /// <summary>
        /// Maps presence values from the basic, calendar and im entries; several values share a
        /// result, e.g. "busy" and "in-a-meeting" both give Busy, and "free" and "online" both give
        /// Available.
        /// </summary>
        private static EldaNix.Presence.Base.Enums.DataStatus GetDataStatus(string value)
        {
            switch (value)
            {
                case "be-right-back":
                    return EldaNix.Presence.Base.Enums.DataStatus._9_BE_BACK;
                case "not-available":
                    return EldaNix.Presence.Base.Enums.DataStatus._4_NOT_AVAILABLE;
                case "busy":
                case "in-a-meeting":
                    return EldaNix.Presence.Base.Enums.DataStatus._5_BUSY;
                case "free":
                    return EldaNix.Presence.Base.Enums.DataStatus._2_AVAILABLE;
                case "appear-offline":
                case "offline":
                    return EldaNix.Presence.Base.Enums.DataStatus._1_OFFLINE;
                case "out-to-lunch":
                case "lunch":
                    return EldaNix.Presence.Base.Enums.DataStatus._7_OUT_FOR_LUNCH;
                case "online":
                    return EldaNix.Presence.Base.Enums.DataStatus._2_AVAILABLE;
            }

            // Unlisted, differently cased or null values give Unknown, which lets a later presence
            // entry in ToStatusInfo still set the status.
            return EldaNix.Presence.Base.Enums.DataStatus._0_UNKNOWN;
        }

        /// <summary>
        /// Every presence event restarts the session timer, so the next keep-alive comes a full
        /// interval after the latest presence answer.
        /// </summary>
        private void SetupPresence()
        {
            try
            {
                // Rich presence answers are passed on unchanged, with the presence client as
                // sender.
                _presence.RichPresenceReceived += (sender, arg) =>
                {
                    StartSessionTimer();
                    OnRichPresenceReceived(sender, arg);
                };

                _presence.UserStatusReceived += (sender, args) =>
                {
                    StartSessionTimer();
                    // The notifier's status cache is updated before the event is raised.
                    _notifier.UpdateUserStatusCache(args.UserStatus);

                    OnTelephonicPresenceReceived(sender,
                        new TelephonicPresenceCompleteArg(ToStatusDatas(args.UserStatus)));
                };

                // Device states only update the contact profile here; no event is raised, and they
                // are used the next time a status is mapped.
                _presence.DeviceStateReceived += (sender, arg) =>
                {
                    StartSessionTimer();
                    _contactProfile.UpdateDeviceState(arg.LoginName, arg.DeviceStates);
                };
            }
            catch (Exception ex)
            {
                DebugOutput("Error in SetupPresence()::{0}", ex.Message);
            }
        }

        /// <summary>
        /// Users the contact profile does not know are skipped, so the array can be shorter than
        /// the input or empty.
        /// </summary>
        private EldaNix.Presence.Base.Model.StatusData[] ToStatusDatas(System.Collections.Generic.IEnumerable<UserStatus> userStatus)
        {
            var statusDatas = new System.Collections.Generic.List<EldaNix.Presence.Base.Model.StatusData>();
            foreach (UserStatus status in userStatus)
            {
                var user = _contactProfile.GetUser(status.Loginname);
                if (user == null) continue;
                var statusData = ToStatusData(user, status);
                if (statusData != null)
                    statusDatas.Add(statusData);
            }

            return statusDatas.ToArray();
        }

        /// <summary>
        /// Subscribes to the contact-profile client; a missing client leaves these events unwired,
        /// and a wiring exception is raised as InitializationError.
        /// </summary>
        private void SetupContactProfile()
        {
            try
            {
                if (_contactProfile == null) return;

                // Users without a company phone are left out, since status data is keyed by that
                // phone.
                _contactProfile.UsersCollected += (sender, args) =>
                {
                    var conversationUserList = args.Users
                        .Where<ApiUser>(x => !string.IsNullOrWhiteSpace(x.companyPhone))
                        .ToList<ApiUser>();
                    if ( conversationUserList.Any<ApiUser>())
                    {
                        ConversationUsersReceived?.Invoke(this, new ApiUsersEventArgs(conversationUserList));
                    }
                    // ApiReady is raised whether or not any conversation users remained after
                    // filtering.
                    ApiReady?.Invoke(this, EventArgs.Empty);
                };

                // Contact profiles arrive here for every lookup started by QueryRichPresence or
                // StartDeviceStateMonitoring, and the purpose in the user state decides the
                // follow-up query.
                _contactProfile.ContactProfileReceived += (sender, arg) =>
                {
                    const string rpFormat =
                        "ContactProfileReceived():: Retreived {0} OT user(s) for {1}";

                    // A failed lookup or one with no contacts ends in a failed rich-presence
                    // result so the caller still gets an answer.
                    if (arg.Success && arg.Contacts?.Length > 0)
                    {
                        DebugOutput(rpFormat, arg.Contacts.Length, arg.Purpose);

                        // A purpose not listed here raises nothing.
                        switch (arg.Purpose)
                        {
                            case Operator.Interfaces.Enums.PresenceLookupPurpose.Monitoring:
                            {
                                // The timer is stopped while the notifier subscription and the
                                // telephonic query are issued, then restarted with a full
                                // interval.
                                StopSessionTimer();

                                // Subscribes the notification channel to every returned contact,
                                // so later status changes arrive through HandleNotification.
                                _notifier.Subscribe(null, arg.Contacts);

                                // Builds one BLF query per contact, tagged with the contact and
                                // caller state so the answer can be matched to its request.
                                var userStates = new System.Collections.Generic.List<Presence.RestPresence.UserState>(arg.Contacts.Length);
                                userStates.AddRange(arg.Contacts.Select(c =>
                                    new Presence.RestPresence.UserState
                                    {
                                        IsBlfRequest = true,
                                        PhoneNumbers = new[] { c.OfficePhone },
                                        LoginName = c.LoginName,
                                        Tag = new ObjectPair(c, arg.UserState)
                                    }));

                                _presence.QueryTelephonicPresence(userStates);
                                StartSessionTimer();
                            }
                                break;

                            case Operator.Interfaces.Enums.PresenceLookupPurpose.Manual:
                            case Operator.Interfaces.Enums.PresenceLookupPurpose.PeriodicMatching:
                            {
                                // Only the first contact is queried, even when the lookup returned
                                // several.
                                var contactProfile = arg.Contacts.FirstOrDefault();
                                if (contactProfile != null)
                                {
                                    StartSessionTimer();
                                    DebugOutput(
                                        "ContactProfileReceived():: Invoking QueryRichPresence() for User: {0}",
                                        contactProfile.LoginName);

                                    _presence.QueryRichPresence(null, contactProfile.LoginName,
                                        new[] { contactProfile.OfficePhone },
                                        new ObjectPair(contactProfile, arg.UserState));
                                }
                                else
                                {
                                    // Failed results carry an empty contact profile paired with
                                    // the caller's state, so the receiver can still tell which
                                    // lookup failed.
                                    OnRichPresenceReceived(this,
                                        new PresenceRichPresenceCompleteArg(false,
                                            new ObjectPair(new ContactProfile.ContactProfile(), arg.UserState)));
                                }
                            }
                                break;
                            case Operator.Interfaces.Enums.PresenceLookupPurpose.GetContact:
                            {
                                var contactProfile = arg.Contacts.FirstOrDefault();
                                // For GetContact only a Conversation-type contact gets a
                                // rich-presence query; any other type, or a null entry, gets the
                                // failed result.
                                if (contactProfile != null && contactProfile.Type == ContactProfile.ContactProfile.UserType.Conversation)
                                {
                                    StartSessionTimer();
                                    DebugOutput(
                                        "ContactProfileReceived():: Invoking QueryRichPresence() for Conversation User: {0}",
                                        contactProfile.LoginName);

                                    _presence.QueryRichPresence(null, contactProfile.LoginName,
                                        new[] { contactProfile.OfficePhone },
                                        new ObjectPair(contactProfile, arg.UserState));
                                }
                                else
                                {
                                    DebugOutput(
                                        "ContactProfileReceived():: No pseudo reservation invoked for Connection User: {0}",
                                        contactProfile?.LoginName ?? "NULL");
                                    OnRichPresenceReceived(this,
                                        new PresenceRichPresenceCompleteArg(false,
                                            new ObjectPair(new ContactProfile.ContactProfile(), arg.UserState)));
                                }
                            }
                                break;
                        }
                    }
                    else
                    {
                        OnRichPresenceReceived(this,
                            new PresenceRichPresenceCompleteArg(false,
                                new ObjectPair(new ContactProfile.ContactProfile(), arg.UserState)));
                    }
                };
            }
            catch (Exception ex)
            {
                // Only wiring exceptions are caught here; exceptions inside the handlers occur
                // later on other threads.
                OnInitializationError(this, ex);
            }
        }

        /// <summary>
        /// Handles the locator's three events: a successful locate opens the session, errors become
        /// InitializationError, and server details are logged.
        /// </summary>
        private void SetupLocator()
        {
            try
            {
                _locator.LocatorCompleted += (sender, args) =>
                {
                    DebugOutput("LocatorCompleted:{0}", args.Success);
                    if (args.Success)
                    {
                        // Cookies and session are replaced on every successful locate, including
                        // the relocation started by failed keep-alives.
                        _cookies = args.Cookies;
                        _apiSession = args.ApiSession;

                        Urls = new IcsUrls {{"RestApi", _apiSession.internalUrl}};
                        // OpenSession runs on a pool thread so its blocking HTTP post does not
                        // hold up the locator's event.
                        ThreadPool.QueueUserWorkItem(OpenSession);
                    }
                };

                _locator.LocatorError += (sender, args) =>
                {
                    DebugOutput("LocatorError:{0}", args.Error);
                    // The locator's user state is passed through so receivers can match the error
                    // to its request.
                    OnInitializationError(sender, args.Error, args.UserState);
                };

                _locator.ServerInfo += (sender, args) =>
                {
                    // The server information is stored before logging; the version parts fall back
                    // to empty text when null.
                    ServerInfo = args.ServerInfo;
                    DebugOutput("--- OpenTouch Server Info ---");
                    DebugOutput("Product name: {0}", ServerInfo.serverInfo.productName ?? string.Empty);
                    DebugOutput("HA Mode: {0}", ServerInfo.serverInfo.haMode);
                    DebugOutput("Product type: {0}", ServerInfo.serverInfo.productType ?? string.Empty);
                    DebugOutput("Product version: {0}.{1}", ServerInfo.serverInfo.productVersion.major ?? string.Empty,
                        ServerInfo.serverInfo.productVersion.minor ?? string.Empty);
                    DebugOutput("------------------------------");
                };

                // Started once its handlers are on: it raises its events on a pool thread.
                _locator.Init();
            }
            catch (Exception ex)
            {
                // Exceptions here skip InitializationError and go only to the trace output.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        private EldaNix.Presence.Base.Enums.TelStatus GetTelStatus(DevicePresence devicePresence)
        {
            if (devicePresence == null) return EldaNix.Presence.Base.Enums.TelStatus._0_UNKNOWN;

            if (devicePresence.HasPhoneState)
            {
                var state = devicePresence.PhoneStateObject;
                if (state.calls != null && state.calls.Count > 0)
                {
                    return EldaNix.Presence.Base.Enums.TelStatus._2_BUSY;
                }
            }

            if (devicePresence.HasRoutingState)
            {
                var forwardRoute = devicePresence.RoutingStateObject.forwardRoutes?.FirstOrDefault();

                var selectedDestination = forwardRoute?.destinations.FirstOrDefault(x => x.selected);

                if (selectedDestination != null)
                    return EldaNix.Presence.Base.Enums.TelStatus._8_FORWARDING;
            }

            return EldaNix.Presence.Base.Enums.TelStatus._1_AVAILABLE;
        }

        /// <summary>
        /// Opens the API session. Contact profile, presence and notifier are initialised, and the
        /// keep-alive timer started, only when a response parses into session details. A failed
        /// request is logged and reported as an initialisation error, as a failed location is.
        /// </summary>
        private void OpenSession(object state)
        {
            // Any exception, including a timeout after TimeoutHttprequest, is logged and raised as
            // InitializationError; a null or unparsable response ends quietly with no timer
            // started.
            try
            {
                DebugOutput("Opening Session...");
                // The session is opened under a fixed application name sent as JSON.
                var req = new ApiApplicationName {applicationName = "OEM_APPLICATION"};

                // ReSharper disable once StringLiteralTypo
                var resp = _apiSession.internalUrl.PostJsonToUrl(req, webRequest =>
                {
                    webRequest.Timeout = TimeoutHttprequest;
                    webRequest.CookieContainer = new CookieContainer();
                    // The path is cleared on the shared cookie objects themselves, so the change
                    // stays in the collection used by later requests.
                    foreach (Cookie cookie in _cookies)
                    {
                        cookie.Path = string.Empty;
                    }
                    webRequest.CookieContainer.Add(_cookies);
                });

                if (resp != null)
                {
                    // The parsed details are stored in the field before the sub-clients and the
                    // timer read them.
                    _apiSessionDetails = resp.FromJson<ApiSessionDetails>();
                    if (_apiSessionDetails != null)
                    {
                        // Each client receives details and cookies before its Init, which it needs
                        // to talk to the session.
                        _contactProfile.ApiSessionDetails = _apiSessionDetails;
                        _contactProfile.Cookies = _cookies;
                        _contactProfile.Init();

                        _presence.ApiSessionDetails = _apiSessionDetails;
                        _presence.Cookies = _cookies;
                        _presence.Init();

                        // The notifier starts last, after contact profile and presence, and the
                        // timer only after all three.
                        SetupNotifier();
                        StartSessionTimer();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugOutput(ex.ToString());
                OnInitializationError(this, ex);
            }
        }

        /// <summary>
        /// Runs on a pool thread queued by the timer. Without a session URL or credential it
        /// returns without scheduling anything; the timer handler has already restarted the timer.
        /// </summary>
        private void SendKeepAliveAsync(object o)
        {
            if (string.IsNullOrEmpty(_apiSession?.internalUrl)) return;
            if (string.IsNullOrEmpty(_apiSession.credential)) return;
            
            try
            {
                DebugOutput("Sending keep alive...");
                var req = new ApiAlcUserId {AlcUserId = _apiSession.credential};
                // Set only from inside the response callback, which lets the code below tell an
                // answered request from one that never reached it.
                var answered = false;
                _apiSession.internalUrl.AppendPath("keepalive")
                    .PostJsonToUrl(req, webRequest =>
                        {
                            webRequest.Timeout = TimeoutHttprequest;
                            webRequest.CookieContainer = new CookieContainer();
                            foreach (Cookie cookie in _cookies)
                            {
                                cookie.Path = string.Empty;
                            }

                            webRequest.CookieContainer.Add(_cookies);
                        },
                        webResponse =>
                        {
                            answered = true;
                            switch (webResponse.StatusCode)
                            {
                                case HttpStatusCode.OK:
                                case HttpStatusCode.NoContent:
                                {
                                    DebugOutput("Got keep alive response...");
                                    // Success clears the failure count and schedules the next
                                    // keep-alive at the full half-TTL interval.
                                    _keepAliveErrorCounter = 0;
                                    StartSessionTimer();
                                }
                                    break;
                                default:
                                {
                                    // Status and exception failures share one counter. Trace:
                                    // failures one and two retry after 5000 ms; the third exceeds
                                    // 2, resets the count and relocates.
                                    _keepAliveErrorCounter++;
                                    if (_keepAliveErrorCounter > KeepAliveErrorThreshold)
                                    {
                                        DebugOutput(
                                            "Got unexpected keep alive response {0}/{1}, restarting api...",
                                            webResponse.StatusCode, webResponse.StatusDescription);
                                        _keepAliveErrorCounter = 0;
                                        // Restarting means relocating; the locator's existing
                                        // handlers run again, store the new cookies and session
                                        // and reopen it through OpenSession.
                                        _locator.Init();
                                    }
                                    else
                                    {
                                        DebugOutput(
                                            "Got unexpected keep alive response {0}/{1}, retrying...",
                                            webResponse.StatusCode, webResponse.StatusDescription);
                                        // A retry uses the short request timeout as its interval
                                        // instead of half the time-to-live.
                                        StartSessionTimer(TimeoutHttprequest);
                                    }

                                    break;
                                }
                            }
                        });
                // An error status (a 401 for a session the server no longer holds) comes as a
                // WebException; a response the filter never saw counts as a failure too.
                if (!answered) throw new WebException("No keep alive response");
            }
            catch (Exception ex)
            {
                // Same counting as the status path, so exceptions and unexpected statuses together
                // reach the threshold.
                _keepAliveErrorCounter++;
                if (_keepAliveErrorCounter > KeepAliveErrorThreshold)
                {
                    DebugOutput("Keep alive exception (Restarting api): {0}", ex.ToString());
                    _keepAliveErrorCounter = 0;
                    // The relocation runs on this pool thread; the locator's events then restart
                    // the chain.
                    _locator.Init();
                }
                else
                {
                    DebugOutput("Keep alive exception (Retrying {0}/{1}): {2}", _keepAliveErrorCounter,
                        KeepAliveErrorThreshold,
                        ex.ToString());
                    StartSessionTimer(TimeoutHttprequest);
                }
            }
        }

        /// <summary>
        /// Schedules the next keep-alive: a positive interval is used in milliseconds, otherwise
        /// half the session time-to-live. Example: a time-to-live of 600 seconds gives 300 seconds,
        /// 300000 ms; a retry passes 5000.
        /// </summary>
        private void StartSessionTimer(int interval = 0)
        {
            // A keep-alive answered after Dispose would otherwise make a new timer and keep the
            // old session alive.
            if (_isDisposed) return;

            // Without details or with a zero time-to-live no interval can be derived, so nothing
            // is scheduled.
            if (_apiSessionDetails == null ||
                _apiSessionDetails.timeToLive == 0)
            {
                DebugOutput("StartSessionTimer()::Bad session details, won't start timer ");
                return;
            }

            var timerInSeconds = _apiSessionDetails.timeToLive/2;
            // The timer is built once and then reused; later calls only change its interval and
            // restart it.
            if (_apiSessionTimer == null)
            {
                _apiSessionTimer = new Timer
                {
                    Interval = TimeSpan.FromSeconds(timerInSeconds).TotalMilliseconds,
                    AutoReset = false
                };
                _apiSessionTimer.Elapsed += (sender, args) =>
                {
                    try
                    {
                        // The one-shot timer is started again before the keep-alive is queued, so
                        // another tick follows even when the keep-alive never calls
                        // StartSessionTimer; the event runs on a pool thread.
                        _apiSessionTimer.Start();
                        ThreadPool.QueueUserWorkItem(SendKeepAliveAsync);
                    }
                    catch (Exception ex)
                    {
                        DebugOutput("Keep alive exception:{0}", ex.ToString());
                    }
                };
            }

            // Stopping first makes the new interval start counting from now, so each restart
            // postpones the next keep-alive.
            StopSessionTimer();
            _apiSessionTimer.Interval = interval > 0
                ? interval
                : TimeSpan.FromSeconds(timerInSeconds).TotalMilliseconds;
            DebugOutput("Restarting session timer, interval set to {0}m ({1})",
                TimeSpan.FromMilliseconds(_apiSessionTimer.Interval).TotalMinutes,
                DateTime.Now.AddSeconds(timerInSeconds));
            _apiSessionTimer.Start();
        }

        /// <summary>
        /// Only stops a timer that exists and is running; the instance is kept for the next
        /// StartSessionTimer.
        /// </summary>
        private void StopSessionTimer()
        {
            if (_apiSessionTimer != null && _apiSessionTimer.Enabled)
                _apiSessionTimer.Stop();
        }

        #region IIcsApi Members

        /// <summary>
        /// Rich presence is a two-step lookup: the number is resolved to a contact profile first,
        /// and the ContactProfileReceived handler then starts the presence query for the lookup's
        /// purpose.
        /// </summary>
        public void QueryRichPresence(Operator.Interfaces.IOpenTouchPresenceLookup lookup)
        {
            if (_contactProfile != null)
            {
                // The lookup object is passed as the user state and comes back in the result, so
                // the caller can match it.
                _contactProfile.GetContactProfile(null, new[] {lookup.Number},
                    new IcsApi.ContactProfileUserState(lookup.Purpose, lookup));
            }
            else
            {
                OnRichPresenceReceived(this,
                    new PresenceRichPresenceCompleteArg(false, new ObjectPair(new ContactProfile.ContactProfile(), lookup)));
            }
        }

        /// <summary>
        /// Fetches contact profiles for the numbers with the Monitoring purpose; their arrival
        /// subscribes the notifier and queries telephonic presence.
        /// </summary>
        public void StartDeviceStateMonitoring(string[] phoneNumbers, object userState)
        {
            // Null or empty input starts nothing and raises no event.
            if (phoneNumbers == null || phoneNumbers.Length == 0) return;

            _contactProfile?.GetContactProfile(null, phoneNumbers,
                new IcsApi.ContactProfileUserState(
                    Operator.Interfaces.Enums.PresenceLookupPurpose.Monitoring, userState));
        }

        /// <summary>
        /// The user state is not used; the notifier is unsubscribed with a null argument.
        /// </summary>
        public void StopDeviceStateMonitoring(object userState)
        {
            _notifier.UnSubscribe(null);
        }

        public bool TestCredentials(string locatorUrl, string apiVersion, string user, string pwd, out string message)
        {
            message = "No implemented";
            return true;
        }

        /// <summary>
        /// Formats only when arguments are given, so text passed alone, such as an exception's
        /// ToString, is written as is even if it contains braces.
        /// </summary>
        private void DebugOutput(string format, params object[] args)
        {
            var debugText = args.Length > 0 ? string.Format(format, args) : format;
            System.Diagnostics.Trace.WriteLine("OT REST:" + debugText);
        }

        /// <summary>
        /// The user state defaults to null for errors that do not come from a tagged locator
        /// request.
        /// </summary>
        private void OnInitializationError(object sender, Exception exc, object userState = null)
        {
            InitializationError?.Invoke(sender, new IcsApiInitializationErrorArg(exc, userState));
        }

        private void OnRichPresenceReceived(object sender, PresenceRichPresenceCompleteArg args)
        {
            RichPresenceReceived?.Invoke(sender, args);
        }

        private void OnTelephonicPresenceReceived(object sender, TelephonicPresenceCompleteArg args)
        {
            TelephonicPresenceReceived?.Invoke(sender, args);
        }

        private void OnRichPresenceLoginFailed(object sender, PresenceRichPresenceCompleteArg args)
        {
            RichPresenceReceived?.Invoke(sender, args);
        }

        private void OnNotificationReceived(object sender, NotificationServerCompleteArg args)
        {
            NotificationReceived?.Invoke(sender, args);
        }

        private void OnInvalidPhoneNumbersReceived(object sender, ContactProfileInvalidPhoneNumberCompleteArg args)
        {
            InvalidPhoneNumbersReceived?.Invoke(sender, args);
        }
        #endregion

        #endregion
    }
}
