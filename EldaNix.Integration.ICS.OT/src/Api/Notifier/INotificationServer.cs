namespace EldaNix.Integration.ICS.OT.Api.Notifier
{
    using System.ServiceModel;

    /// <summary>
    /// Subscriber for push notifications.
    /// </summary>
    /// <remarks>WCF subscriber notifications service contract.</remarks>
    [ServiceContract(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/telephonyHandlerSchema")]
    public interface INotificationServer
    {
        /// <summary>
        /// Triggered when user state has been modified.
        /// </summary>
        /// <param name="loginName">User login name.</param>
        /// <param name="state">New user state.</param>
        [OperationContract(Action = "onUserStateModified")]
        void onUserStateModified(string loginName, string state);
    }
}
