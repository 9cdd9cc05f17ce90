/*
 * Provides the same presence queries over REST. Each query queues a thread-pool work item. For
 * every phone number, that work item fetches the login's presences, device states, routing state
 * and phone state, then raises events from the pool thread. Init resolves the four service URLs
 * from ApiSessionDetails, so ApiSessionDetails and Cookies must be set before Init and before any
 * query. Every GET goes through GetJsonFromUrl, whose AutoResetEvent lets only one GET run at a
 * time across threads. Rich queries raise one RichPresenceReceived per number; BLF queries gather
 * UserStatus objects and raise a single UserStatusReceived.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using EldaNix.Extensions;
using EldaNix.Integration.ICS.OT.Api.Rest;
using Trace = System.Diagnostics.Trace;

#endregion

namespace EldaNix.Integration.ICS.OT.Api.Presence
{
    public class RestPresence : IRestPresence, IIcsPresence
    {
        #region Member Variables

        /// <summary>
        /// Per-request HTTP timeout in milliseconds, applied to every POST, DELETE and GET.
        /// </summary>
        private const int TimeoutHttprequest = 3000;
        /// <summary>
        /// Longest wait, in milliseconds, for the GET gate. WaitOne's return value is ignored, so
        /// after 30000 ms the GET goes ahead anyway.
        /// </summary>
        private const int TimeoutTrigger = 30000;

        /// <summary>
        /// Set by Init from ApiSessionDetails. An empty string switches off the matching fetch in
        /// GetPresenceAndRouting.
        /// </summary>
        private string _routingUrl;
        private string _telephonyUrl;
        private string _presenceUrl;
        private string _devicesUrl;
        /// <summary>
        /// Starts signaled so the first GET does not block. GetJsonFromUrl takes it and gives it
        /// back in a finally block.
        /// </summary>
        private readonly AutoResetEvent _requestTrigger = new AutoResetEvent(true);

        #endregion

        #region Public Interface

        #region IIcsPresence Members

        #region Events

        public event EventHandler<PresenceCompleteArg> LoginCompleted;
        public event EventHandler<PresenceCompleteArg> LogoutCompleted;
        public event EventHandler<PresenceRichPresenceCompleteArg> RichPresenceReceived;
        public event EventHandler<PresenceTelephonicAvailabilityCompleteArg> TelephonicAvailabilityReceived;
        /// <summary>
        /// Raised once per BLF query with every UserStatus gathered; it is never raised with an
        /// empty list.
        /// </summary>
        public event EventHandler<RestPresenceUserStatusEventArgs> UserStatusReceived;
        /// <summary>
        /// Raised per phone number, for both query kinds, whenever the devices service answers.
        /// This happens before the routing state is fetched.
        /// </summary>
        public event EventHandler<DeviceStateCompleteArg> DeviceStateReceived;

        #endregion Events

        #region Properties

        public string Url { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns at once. The result arrives later on a thread-pool thread as
        /// RichPresenceReceived.
        /// </summary>
        public void QueryRichPresence(IIcsSession session, string loginName, string[] phoneNumbers, object userState)

        {
            ThreadPool.QueueUserWorkItem(
                GetPresenceAndRouting, new UserState
                {
                    LoginName = loginName,
                    PhoneNumbers = phoneNumbers,
                    Tag = userState
                });
        }

        /// <summary>
        /// Marks the request as BLF, so results come back as one UserStatusReceived instead of a
        /// rich presence event per number.
        /// </summary>
        public void QueryTelephonicPresence(IIcsSession session, string loginName, string[] phoneNumbers, object userState)
        {
            ThreadPool.QueueUserWorkItem(
                GetPresenceAndRouting, new UserState
                {
                    LoginName = loginName,
                    PhoneNumbers = phoneNumbers,
                    IsBlfRequest = true,
                    Tag = userState
                });
        }

        /// <summary>
        /// Queues the whole list as one work item. The logins are handled one after another on the
        /// same pool thread, each raising its own events.
        /// </summary>
        public void QueryTelephonicPresence(List<UserState> logins)
        {
            ThreadPool.QueueUserWorkItem(
                GetPresenceAndRouting, logins);
        }

        /// <summary>
        /// The "State" service feeds _telephonyUrl. A name missing from ApiSessionDetails.services,
        /// or a null ApiSessionDetails, leaves that URL empty.
        /// </summary>
        public void Init()
        {
            _routingUrl = GetServiceUrl("Routing");
            _telephonyUrl = GetServiceUrl("State");
            _presenceUrl = GetServiceUrl("Presence");
            _devicesUrl = GetServiceUrl("Devices");
        }

        #endregion Methods

        #endregion IIcsPresence Members

        #region Properties

        public ApiSessionDetails ApiSessionDetails { get; set; }

        /// <summary>
        /// Shared by every request. A null collection makes each POST and DELETE return false and
        /// each GET return null, because the resulting exception is caught.
        /// </summary>
        public CookieCollection Cookies { get; set; }

        #endregion Properties

        #endregion Public Interface

        #region Private interface

        #region Methodeds

        /// <summary>
        /// Clears the Path of every cookie in the shared collection in place, so the change also
        /// holds for later POST and DELETE requests.
        /// </summary>
        private void SanitizeCookies()
        {
            foreach (Cookie cookie in Cookies)
            {
                cookie.Path = string.Empty;
            }
        }

        /// <summary>
        /// POSTs to the presence service's connection resource, with the login name inserted into
        /// the query string as given. Any exception gives false.
        /// </summary>
        private bool ConnectToPresenceServer(string loginName)
        {
            try
            {
                return PostJsonToUrl($"{_presenceUrl}/connection?loginName={loginName}");
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// DELETE counterpart of ConnectToPresenceServer on the same connection resource.
        /// </summary>
        private bool DisconnectFromPresenceServer(string loginName)
        {
            try
            {
                return DeleteFromUrl($"{_presenceUrl}/connection?loginName={loginName}");
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// True whenever the extension call returns without throwing; the response body and status
        /// are not inspected. Each request gets a new CookieContainer, filled from Cookies only
        /// when it has entries.
        /// </summary>
        private bool PostJsonToUrl(string url, object request = null)
        {
            try
            {
                url.PostJsonToUrl(request,
                    webRequest =>
                    {
                        webRequest.Timeout = TimeoutHttprequest;
                        webRequest.CookieContainer = new CookieContainer();
                        if (Cookies.Count > 0)
                        {
                            webRequest.CookieContainer.Add(Cookies);
                        }
                    });
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same true-unless-it-throws result as PostJsonToUrl, sent as a DELETE.
        /// </summary>
        private bool DeleteFromUrl(string url, object request = null)
        {
            
            try
            {
                url.DeleteFromUrl("*/*",
                    webRequest =>
                    {
                        webRequest.Timeout = TimeoutHttprequest;
                        webRequest.CookieContainer = new CookieContainer();
                        if (Cookies.Count > 0)
                        {
                            webRequest.CookieContainer.Add(Cookies);
                        }
                    });
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the body only for a 200 OK. Any other status, or any exception, gives null, and
        /// every caller treats null as no data. The response callback copies the status into a
        /// local before the comparison.
        /// </summary>
        private string GetJsonFromUrl(string url)
        {
            try
            {
                _requestTrigger.WaitOne(TimeoutTrigger);
                // Keeps the event unsignaled while this GET runs, even when WaitOne timed out;
                // after a successful wait the AutoResetEvent has already reset itself.
                _requestTrigger.Reset();
                SanitizeCookies();
                HttpStatusCode customStatusCode = HttpStatusCode.OK;
                string returnValue = url.GetJsonFromUrl(request =>
                    {
                        request.Timeout = TimeoutHttprequest;
                        request.CookieContainer = new CookieContainer();
                        request.CookieContainer.Add(Cookies);
                    },
                    response =>
                    {
                        customStatusCode = response.StatusCode;
                    });
                if (customStatusCode == HttpStatusCode.OK)
                {
                    return returnValue;
                }
                else
                {
                    Trace.WriteLine("GetJsonFromUrl returned " + customStatusCode);
                    Trace.WriteLine("GetJsonFromUrl json: " + returnValue);
                    return null;
                }
            }
            catch
            {
                return null;
            }
            finally
            {
                // Reopens the gate in every case: success, non-OK status or exception.
                _requestTrigger.Set();
            }
        }

        /// <summary>
        /// Folds a list of presence entries into one PresenceInfo. Null or empty input, or any
        /// exception, returns null.
        /// </summary>
        private PresenceInfo GetPresenceInformation(Rest.Presences presences)
        {
            bool ignore = false;

            try
            {
                PresenceInfo presence = null;

                if (presences?.presences != null && presences.presences.Count > 0)
                {
                    presence = new PresenceInfo();

                    foreach (Rest.Presence p in presences.presences)
                    {
                        switch (p.type)
                        {
                            case "basic":
                            case "calendar":
                            case "im":
                                // The first non-ONLINE state wins. Once imPresence holds a value
                                // other than the enum default and ONLINE, later non-empty values
                                // are skipped. For example, im=free then calendar=busy ends as
                                // BUSY, but im=busy then calendar=free stays BUSY.
                                ignore =
                                    presence.ImPresence.imPresence != default(OT.IcsPresence.PresenceState) &&
                                    presence.ImPresence.imPresence != OT.IcsPresence.PresenceState.ONLINE && 
                                    !String.IsNullOrEmpty(p.value);

                                if (ignore)
                                {
                                    break;
                                }

                                // Values not listed here leave the current state unchanged.
                                switch (p.value)
                                {
                                    case "be-right-back":
                                        presence.ImPresence.imPresence =
                                            OT.IcsPresence.PresenceState.BE_RIGHT_BACK;
                                        break;
                                    case "not-available":
                                        presence.ImPresence.imPresence =
                                            OT.IcsPresence.PresenceState.AWAY;
                                        break;
                                    case "busy":
                                        presence.ImPresence.imPresence =
                                            OT.IcsPresence.PresenceState.BUSY;
                                        break;
                                    case "offline":
                                    case "appear-offline":
                                        presence.ImPresence.imPresence =
                                            OT.IcsPresence.PresenceState.OFFLINE;
                                        break;
                                    case "free":
                                        presence.ImPresence.imPresence =
                                            OT.IcsPresence.PresenceState.ONLINE;
                                        break;
                                    case "lunch":
                                    case "out-to-lunch":
                                        presence.ImPresence.imPresence =
                                            OT.IcsPresence.PresenceState.OUT_TO_LUNCH;
                                        break;
                                    case "online":
                                        presence.ImPresence.imPresence = OT.IcsPresence.PresenceState.ONLINE;
                                        break;
                                    case "in-a-meeting":
                                        presence.ImPresence.imPresence = OT.IcsPresence.PresenceState.BUSY;
                                        break;
                                }
                                break;

                            case "note":
                                // An empty note is stored as the marker [EMPTY], and the last note
                                // entry wins.
                                presence.Note = String.IsNullOrEmpty(p.value) ? "[EMPTY]" : p.value;
                                break;

                            case "phone":
                                switch (p.value)
                                {
                                    case "on-the-phone":
                                    case "not-on-the-phone":
                                        break;
                                }
                                break;
                        }
                    }
                }

                return presence;
            }
            catch
            {
                return null;
            }
        }

        private Rest.Presence GetPresence(string url)
        {
            try
            {
                string json = GetJsonFromUrl(url);
                return json != null ? JsonExtensions.FromJson<Rest.Presence>(json) : null;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Deserializes only when GetJsonFromUrl produced a body. A non-OK status, a network
        /// failure or bad JSON all give null, and the other Get helpers follow the same rule.
        /// </summary>
        private Rest.Presences GetPresences(string url)
        {
            try
            {
                string json = GetJsonFromUrl(url);
                return json != null ? JsonExtensions.FromJson<Rest.Presences>(json) : null;
            }
            catch
            {
                return null;
            }
        }

        private DeviceStateCollection GetDeviceStates(string url)
        {
            
            try
            {
                string json = GetJsonFromUrl(url);
                return json != null ? JsonExtensions.FromJson<DeviceStateCollection>(json) : null;
            }
            catch
            {
                return null;
            }
        }

        private RoutingState GetRoutingState(string url)
        {
            try
            {
                string json = GetJsonFromUrl(url);
                return json != null ? JsonExtensions.FromJson<RoutingState>(json) : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Thread-pool entry point that dispatches on the queued state's runtime type. Any other
        /// type is ignored without a trace.
        /// </summary>
        private void GetPresenceAndRouting(object state)
        {
            if (state is UserState)
            {
                GetPresenceAndRouting((UserState) state);
            }
            else
            {
                if (state is List<UserState>)
                {
                    GetPresenceAndRouting((List<UserState>) state);
                }
            }
        }

        private void GetPresenceAndRouting(IEnumerable<UserState> logins)
        {
            foreach (UserState login in logins)
            {
                GetPresenceAndRouting(login);
            }
        }

        /// <summary>
        /// For each phone number, the presence, device and routing requests all use the login name,
        /// so a query with three numbers fetches the same login's data three times. Nothing is
        /// fetched for an empty login name. No event is raised for a number when the routing URL is
        /// empty or the routing state is null.
        /// </summary>
        private void GetPresenceAndRouting(UserState uState)
        {
            try
            {
                string loginName = uState.LoginName;
                List<UserStatus> userStatus = new List<UserStatus>();
                // A null PhoneNumbers throws here and is only traced by the outer catch, with no
                // event. An empty array raises nothing.
                foreach (string phoneNumber in uState.PhoneNumbers)
                {
                    if (!string.IsNullOrEmpty(loginName))
                    {
                        PresenceInfo presence = null;

                        Rest.Presences presences = null;
                        List<DeviceState> deviceStates = null;

                        if (!string.IsNullOrEmpty(_presenceUrl))
                        {
                            // A failed presence fetch leaves presences null, and processing goes
                            // on without it.
                            presences = GetPresences(
                                $"{_presenceUrl}/user?loginName={loginName}");
                        }

                        if (!string.IsNullOrEmpty(_devicesUrl))
                        {
                            DeviceStateCollection deviceStateCollection = GetDeviceStates(
                            $"{_devicesUrl}?loginName={loginName}");
                            if (deviceStateCollection != null)
                            {
                                deviceStates = deviceStateCollection.DeviceStates;
                                OnDeviceStates(loginName, deviceStates);
                            }
                        }

                        // The routing state gates everything below: presences and phone state
                        // reach an event only when it is non-null.
                        if (!string.IsNullOrEmpty(_routingUrl))
                        {
                            RoutingState state = GetRoutingState(
                                $"{_routingUrl}/state?loginName={loginName}");
                            try
                            {
                                if (state != null)
                                {
                                    // Phone state is fetched only after a routing state arrived,
                                    // and a null phone state is still passed on.
                                    TelephonicState telephonicState = GetPhoneState(uState);
                                    if (uState.IsBlfRequest)
                                    {
                                        UserStatus status = new UserStatus
                                        {
                                            Loginname = loginName,
                                            RoutingState = state,
                                            Presences = presences?.presences,
                                            PhoneState = telephonicState,
                                            DeviceStates = deviceStates
                                        };

                                        // The call count decides first: 2 active calls give BUSY,
                                        // 0 gives FREE, and a null calls list leaves UserState as
                                        // it was.
                                        if (status.PhoneStateStateIsUpdated)
                                        {
                                            int? phoneCalls =  status.PhoneState?.calls?.Count;
                                            if (phoneCalls != null)
                                            {
                                                status.UserState = phoneCalls > 0
                                                    ? Rest.UserState.BUSY
                                                    : Rest.UserState.FREE;
                                            }
                                        }

                                        // Runs after the call count, so a phone presence entry
                                        // overrides it: 2 calls plus not-on-the-phone end as FREE.
                                        if (status.PresenceStateIsUpdated)
                                        {
                                            Rest.Presence phonePresence = status.Presences?.FirstOrDefault(x => x.type == "phone");
                                            if (phonePresence != null)
                                            {
                                                switch (phonePresence.value)
                                                {
                                                    case "on-the-phone":
                                                        status.UserState = Rest.UserState.BUSY;
                                                        break;
                                                    case "not-on-the-phone":
                                                        status.UserState = Rest.UserState.FREE;
                                                        break;
                                                }
                                            }

                                        }


                                        userStatus.Add(status);
                                    }
                                    else
                                    {
                                        DevicePresence devicePresence = ToDevicePresence(phoneNumber,
                                            deviceStates,
                                            state,
                                            telephonicState, GetPresenceInformation(presences));
                                    
                                        // Reported as success even when presences or device states
                                        // are missing, since only the routing state is required.
                                        OnRichPresenceReceived(true, phoneNumber, devicePresence,
                                            uState.Tag);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Also reached when a RichPresenceReceived handler throws, because
                                // the raise sits inside this try. Non-BLF queries then get a
                                // failure event with an empty DevicePresence for the number.
                                Trace.WriteLine($"Error retrieving routing state for extension {phoneNumber}:: {ex.Message} ");
                                if (!uState.IsBlfRequest)
                                {
                                    OnRichPresenceReceived(false, phoneNumber, ToDevicePresence(phoneNumber, null, null, null, null), uState.Tag);
                                }
                            }
                        }
                    }
                }
                // fire the event even if the GetRoutingState failed, so that we don't miss BLF requests
                if (uState.IsBlfRequest && userStatus.Count > 0)
                {
                    OnUserStatusReceived(userStatus, uState.Tag);
                }
            }
            catch (Exception ex)
            {
                // An exception that reaches this catch stops the remaining numbers, and a BLF
                // query then raises no UserStatusReceived.
                Trace.WriteLine("Error in GetRoutingState: " + ex.Message);   
            }
        }

        /// <summary>
        /// GETs the telephony state for the request's login name. Returns null when the login name
        /// or the routing URL is empty, when the GET fails or when deserialization throws.
        /// </summary>
        private TelephonicState GetPhoneState(UserState uState)
        {
            try
            {
                string loginName = uState.LoginName;
              
                if (!string.IsNullOrEmpty(loginName))
                {

                    if (!string.IsNullOrEmpty(_routingUrl))
                    {
                        string url = $"{_telephonyUrl}/?loginName={loginName}";
                        string result = GetJsonFromUrl(url);
                        if (result != null)
                        {
                            return JsonExtensions.FromJson<TelephonicState>(result);
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in GetPhoneState: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The first two DevicePresence arguments are always null here. UserId is set to the phone
        /// number so handlers can match the result to the number queried.
        /// </summary>
        private DevicePresence ToDevicePresence(
            string phoneNumber,
            List<DeviceState> deviceStates,
            RoutingState routingState,
            TelephonicState phoneState,
            PresenceInfo presence)
        {
            return new DevicePresence(null, null, presence, deviceStates, routingState, phoneState) {UserId = phoneNumber};
        }

        /// <summary>
        /// Joins privateBaseUrl and the service's relativeUrl by plain concatenation: base B/api
        /// with relative /presence gives B/api/presence. A missing service gives an empty string.
        /// </summary>
        private string GetServiceUrl(string serviceName)
        {
            try
            {
                ApiServices service = ApiSessionDetails.services.FirstOrDefault(x => x.serviceName == serviceName);
                return service != null ? ApiSessionDetails.privateBaseUrl + service.relativeUrl : string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        private void OnDeviceStates(string loginName, List<DeviceState> deviceStates)
        {
            DeviceStateReceived?.Invoke(this, new DeviceStateCompleteArg(loginName, deviceStates));
        }

        private void OnRichPresenceReceived(
            bool success, string phoneNumber, DevicePresence devicePresence, object userState)
        {
            // The phone number serves as both UserId and PhoneNumber, and NotLoggedIn is always
            // false on this path.
            RichPresenceReceived?.Invoke(this, new PresenceRichPresenceCompleteArg(success, userState, phoneNumber, phoneNumber, devicePresence, false));
        }

        private void OnTelephonicAvailabilityReceived(DevicePresence devicePresence, object userState)
        {
            TelephonicAvailabilityReceived?.Invoke(this, new PresenceTelephonicAvailabilityCompleteArg(true, userState, new[] { devicePresence }, false));
        }

        private void OnUserStatusReceived(List<UserStatus> userStatus, object userState)
        {
            // The caller's tag travels unchanged as UserState on the args.
            UserStatusReceived?.Invoke(this, new RestPresenceUserStatusEventArgs(userStatus) {UserState = userState});
        }

        #endregion Methodeds

        /// <summary>
        /// Work item payload for one login: the numbers to report on, the caller's tag that comes
        /// back in events, and whether results go out as BLF UserStatus or as rich presence.
        /// </summary>
        public class UserState
        {
            public string LoginName { get; set; }
            public string[] PhoneNumbers { get; set; }
            public object Tag { get; set; }
            public bool IsBlfRequest { get; set; }
        }
        #endregion Private interface
    }
}
