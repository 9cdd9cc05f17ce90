/*
 * Pairs a subscription request with its response. The request names mode, format, session,
 * version, timing values, an init flag, a notification URL and a Filter. The response returns mode
 * and format with polling URLs, a status and the subscription id.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiSubscriptionRequest
    {
        public NotificationMode mode { get; set; }
        public NotificationFormat format { get; set; }
        public string sessionId { get; set; }
        public string version { get; set; }
        public int timeout { get; set; }
        public int keepalive { get; set; }
        public bool init { get; set; }
        public string notificationurl { get; set; }
        public Filter filter { get; set; }
    }

    public class ApiSubscriptionResponse
    {
        public NotificationMode mode { get; set; }
        public NotificationFormat format { get; set; }
        public string privatePollingUrl { get; set; }
        public string publicPollingUrl { get; set; }
        public SubscriptionState status { get; set; }
        public string subscriptionId { get; set; }
    }
}
