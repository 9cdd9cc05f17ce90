using System;
using System.ServiceModel;
using EldaNix.Integration.ICS.OT.Api.Notifier;

namespace EldaNix.Integration.ICS.OT.Common
{
    /// <summary>
    /// The SOAP callback the server calls when a subscribed user's state changes. One instance
    /// serves every call; each call is handed on as OnUserStateModifiedRequest.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class NotificationServer : INotificationServer
    {
        public NotificationServer(BasicHttpBinding binding, EndpointAddress address)
        {
            Binding = binding;
            Address = address;
        }

        public BasicHttpBinding Binding { get; }

        public EndpointAddress Address { get; }

        public event EventHandler<Api.UserStateModifiedRequest> OnUserStateModifiedRequest;

        public void onUserStateModified(string loginName, string state)
        {
            OnUserStateModifiedRequest?.Invoke(this, new Api.UserStateModifiedRequest { LoginName = loginName, State = state });
        }
    }
}
