using System;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using EldaNix.Integration.ICS.OT.IcsNotifierService;

namespace EldaNix.Integration.ICS.OT.Api.Notifier
{
    /// <summary>
    /// SOAP notifier: subscribes the contacts' login names with NotificationUrl as the callback
    /// (the notification listener then receives onUserStateModified), and pings the subscription
    /// every PingInterval ms while it lasts. Init must run once before Subscribe.
    /// </summary>
    public class IcsNotifier : IIcsNotifier
    {
        private readonly IIcsNotifierService _notifierService;
        private readonly Timer _pingTimer;
        private string _subscriptionId;
        private string _sessionId;

        public IcsNotifier(IIcsNotifierService notifierService)
        {
            _notifierService = notifierService;
            // Defaults to 300000 ms, five minutes, until PingInterval is set.
            _pingTimer = new Timer(300000);
            _pingTimer.Elapsed += (sender, e) => Ping();
        }

        public Uri NotificationUrl { get; set; }

        public string Url
        {
            get { return _notifierService.Url; }
            set { _notifierService.Url = value; }
        }

        public double PingInterval
        {
            set { _pingTimer.Interval = value; }
        }

        public void Init()
        {
            // A second call attaches the handlers again, so each completion is handled twice.
            _notifierService.subscribeCompleted += (sender, e) => HandleSubscribeComplete(e);
            _notifierService.pingCompleted += (sender, e) => HandlePingComplete(e);
        }

        /// <summary>
        /// Without a notification URL (no listener configured) nothing is subscribed.
        /// </summary>
        public void Subscribe(IIcsSession session, ContactProfile.ContactProfile[] contactProfiles)
        {
            // Null or empty contacts also return without any call.
            if (NotificationUrl == null || contactProfiles == null || contactProfiles.Length == 0) return;

            // Kept for pings; a null session yields a null session id.
            _sessionId = session?.FrameworkSessionId;
            _notifierService.subscribeAsync(new subscribeRequest
            {
                fwSessionId = _sessionId,
                notificationUrl = NotificationUrl.ToString(),
                loginNames = contactProfiles.Select(x => x.LoginName).Distinct().ToArray()
            }, null);
        }

        public void UnSubscribe(IIcsSession session)
        {
            // Stopped even without a subscription, so no further pings go out.
            _pingTimer.Stop();
            if (string.IsNullOrEmpty(_subscriptionId)) return;

            _notifierService.unsubscribeAsync(new unsubscribeRequest
            {
                fwSessionId = session?.FrameworkSessionId,
                subscriptionId = _subscriptionId
            }, null);
            // Cleared so a timer tick already queued finds nothing to ping.
            _subscriptionId = null;
        }

        private void Ping()
        {
            if (string.IsNullOrEmpty(_subscriptionId)) return;
            _notifierService.pingAsync(new pingRequest { fwSessionId = _sessionId, subscriptionId = _subscriptionId });
        }

        private void HandleSubscribeComplete(subscribeCompletedEventArgs e)
        {
            // Result is read only after Cancelled and Error are ruled out; a non-SUCCESS code also
            // fails.
            if (e.Cancelled || e.Error != null || e.Result.resultCode != ResultCode.SUCCESS)
            {
                Trace.WriteLine("IcsNotifier: subscribe failed: " + (e.Error?.Message ?? (e.Cancelled ? "cancelled" : e.Result.comment)));
                return;
            }

            _subscriptionId = e.Result.subscriptionId;
            // Pinging begins only once a subscription id has arrived.
            _pingTimer.Start();
        }

        private void HandlePingComplete(pingCompletedEventArgs e)
        {
            // Failures are only traced; the subscription and timer carry on.
            if (e.Cancelled || e.Error != null || e.Result.resultCode != ResultCode.SUCCESS)
                Trace.WriteLine("IcsNotifier: ping failed: " + (e.Error?.Message ?? (e.Cancelled ? "cancelled" : e.Result.comment)));
        }
    }
}
