using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using EldaNix.Extensions;
using EldaNix.Integration.ICS.OT.Api.Rest;

namespace EldaNix.Integration.ICS.OT.Api.Notifier
{
    /// <summary>
    /// REST notification channel. The same protocol is served by stubs/IcsServer:
    /// <list type="number">
    /// <item>Init: Url is privateBaseUrl + relativeUrl of the session's "Subscriptions" service.</item>
    /// <item>Subscribe: POST Url with an ApiSubscriptionRequest {mode CHUNK, format JSON,
    /// version "1.0", keepalive (s), filter {selectors [{ids: the login names}]}}; the answer is an
    /// ApiSubscriptionResponse {status ACCEPTED, subscriptionId, privatePollingUrl}. A later
    /// Subscribe adds its logins and replaces the subscription (DELETE, then POST).</item>
    /// <item>GET privatePollingUrl: the response stays open and carries one ApiEvent JSON object per
    /// line, e.g. {"eventName":"OnUserStateModified","loginName":"jdoe","state":"BUSY"}; an empty
    /// line every keepalive seconds keeps it alive. If it ends, or stays silent three keepalive
    /// periods, it is asked for again after 5 s for as long as the subscription lasts.</item>
    /// <item>UnSubscribe: DELETE Url/{subscriptionId}.</item>
    /// </list>
    /// OnUserStateModified (state), OnDeviceStateModified (deviceStates), OnRoutingStateChanged
    /// (routingState) and OnUserPresenceUpdated (presences) update the cached UserStatus of the
    /// event's loginName, which is then raised with only the changed part flagged as updated.
    /// Message and OnChannelInformation raise their text. Other events are ignored. Notification
    /// is raised on the channel's own thread.
    /// </summary>
    public class RestNotifier : IRestNotifier
    {
        private const string ServiceName = "Subscriptions";
        private const int KeepAliveSeconds = 30;
        private const int ReconnectDelay = 5000;

        private readonly Dictionary<string, UserStatus> _userStatusCache = new Dictionary<string, UserStatus>();
        private readonly List<string> _loginNames = new List<string>();
        private readonly object _subscriptionLock = new object();
        private ApiSubscriptionResponse _subscription;
        private HttpWebRequest _pollRequest;

        public ApiSessionDetails ApiSessionDetails { get; set; }

        public CookieCollection Cookies { get; set; }

        /// <summary>
        /// Sent as notificationurl; the chunked channel does not need it.
        /// </summary>
        public Uri NotificationUrl { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// Not used: the server keeps the channel alive.
        /// </summary>
        public double PingInterval { set { } }

        public event EventHandler<RestNotificationEventArgs> Notification;

        public void Init()
        {
            var service = ApiSessionDetails?.services?.FirstOrDefault(x => x.serviceName == ServiceName);
            Url = service != null ? ApiSessionDetails.privateBaseUrl + service.relativeUrl : string.Empty;
            lock (_subscriptionLock) _subscription = null;
        }

        public void Subscribe(IIcsSession session, ContactProfile.ContactProfile[] contactProfiles)
        {
            if (string.IsNullOrEmpty(Url) || contactProfiles == null) return;

            lock (_subscriptionLock)
            {
                var added = false;
                foreach (var loginName in contactProfiles.Select(x => x.LoginName))
                {
                    if (string.IsNullOrEmpty(loginName) || _loginNames.Contains(loginName)) continue;
                    _loginNames.Add(loginName);
                    added = true;
                }

                if ((!added && _subscription != null) || _loginNames.Count == 0) return;

                EndSubscription();
                try
                {
                    var request = new ApiSubscriptionRequest
                    {
                        mode = NotificationMode.CHUNK,
                        format = NotificationFormat.JSON,
                        version = "1.0",
                        keepalive = KeepAliveSeconds,
                        notificationurl = NotificationUrl?.ToString(),
                        filter = new Filter { selectors = new List<Selector> { new Selector { ids = new List<string>(_loginNames) } } }
                    };
                    var response = Url.PostJsonToUrl(request, ApplyCookies).FromJson<ApiSubscriptionResponse>();
                    if (response == null || response.status == SubscriptionState.REFUSED || string.IsNullOrEmpty(response.privatePollingUrl))
                    {
                        DebugOutput("Subscription refused for {0}", string.Join(",", _loginNames));
                        return;
                    }

                    _subscription = response;
                    new Thread(ReadChannel) { IsBackground = true, Name = "OT REST notifications" }.Start(response);
                }
                catch (Exception ex)
                {
                    DebugOutput("Subscribe failed: {0}", ex.Message);
                }
            }
        }

        public void UnSubscribe(IIcsSession session)
        {
            lock (_subscriptionLock)
            {
                _loginNames.Clear();
                EndSubscription();
            }
        }

        /// <summary>
        /// Replaces the cached status of each user, keyed by login name.
        /// </summary>
        public void UpdateUserStatusCache(List<UserStatus> userStates)
        {
            if (userStates == null) return;
            lock (_userStatusCache)
            {
                foreach (var userStatus in userStates)
                    _userStatusCache[userStatus.Loginname] = userStatus;
            }
        }

        public void Dispose()
        {
            UnSubscribe(null);
        }

        /// <summary>
        /// Called under _subscriptionLock.
        /// </summary>
        private void EndSubscription()
        {
            var subscription = _subscription;
            _subscription = null;
            _pollRequest?.Abort();
            _pollRequest = null;
            if (subscription == null) return;

            try
            {
                $"{Url}/{subscription.subscriptionId}".DeleteFromUrl("*/*", ApplyCookies);
            }
            catch (Exception ex)
            {
                DebugOutput("Unsubscribe failed: {0}", ex.Message);
            }
        }

        private bool IsCurrent(ApiSubscriptionResponse subscription)
        {
            lock (_subscriptionLock)
            {
                return ReferenceEquals(subscription, _subscription);
            }
        }

        private void ReadChannel(object state)
        {
            var subscription = (ApiSubscriptionResponse)state;
            while (IsCurrent(subscription))
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(subscription.privatePollingUrl);
                    request.Accept = "application/json";
                    request.ReadWriteTimeout = KeepAliveSeconds * 3000;
                    ApplyCookies(request);
                    lock (_subscriptionLock)
                    {
                        if (!ReferenceEquals(subscription, _subscription)) return;
                        _pollRequest = request;
                    }

                    using (var response = request.GetResponse())
                    using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.Trim().Length > 0) HandleEvent(line);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (IsCurrent(subscription)) DebugOutput("Channel lost: {0}", ex.Message);
                }

                if (IsCurrent(subscription)) Thread.Sleep(ReconnectDelay);
            }
        }

        private void HandleEvent(string json)
        {
            var apiEvent = json.FromJson<ApiEvent>();
            if (apiEvent == null) return;

            if (apiEvent.eventName == EventName.Message || apiEvent.eventName == EventName.OnChannelInformation)
            {
                OnNotification(new RestNotificationEventArgs { Text = json.FromJson<ApiEventMessage>()?.text });
                return;
            }

            if (string.IsNullOrEmpty(apiEvent.loginName)) return;

            UserStatus status;
            lock (_userStatusCache)
            {
                if (!_userStatusCache.TryGetValue(apiEvent.loginName, out status))
                {
                    status = new UserStatus { Loginname = apiEvent.loginName };
                    _userStatusCache[apiEvent.loginName] = status;
                }

                status.UserStateIsUpdated = false;
                status.DeviceStatesIsUpdated = false;
                status.RoutingStateIsUpdated = false;
                status.PresenceStateIsUpdated = false;
                status.PhoneStateStateIsUpdated = false;

                switch (apiEvent.eventName)
                {
                    case EventName.OnUserStateModified:
                        status.UserState = json.FromJson<ApiEventOnUserStateModified>().state;
                        status.UserStateIsUpdated = true;
                        break;
                    case EventName.OnDeviceStateModified:
                        status.DeviceStates = json.FromJson<ApiEventOnDeviceStateModified>().deviceStates;
                        break;
                    case EventName.OnRoutingStateChanged:
                        status.RoutingState = json.FromJson<ApiEventOnRoutingStateChanged>().routingState;
                        break;
                    case EventName.OnUserPresenceUpdated:
                        status.Presences = json.FromJson<ApiEventOnUserPresenceUpdated>().presences;
                        break;
                    default:
                        return;
                }
            }

            OnNotification(new RestNotificationEventArgs { Status = status });
        }

        private void OnNotification(RestNotificationEventArgs args)
        {
            try
            {
                Notification?.Invoke(this, args);
            }
            catch (Exception ex)
            {
                DebugOutput("Notification handler failed: {0}", ex);
            }
        }

        private void ApplyCookies(HttpWebRequest request)
        {
            request.CookieContainer = new CookieContainer();
            if (Cookies == null || Cookies.Count == 0) return;
            foreach (Cookie cookie in Cookies)
            {
                cookie.Path = string.Empty;
            }
            request.CookieContainer.Add(Cookies);
        }

        private static void DebugOutput(string format, params object[] args)
        {
            Trace.WriteLine("OT REST Notifier:" + string.Format(format, args));
        }
    }
}
