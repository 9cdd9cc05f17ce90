/*
 * Contract for the top-level disposable API object. Init sets it up, and ApiReady or
 * InitializationError reports the outcome. Presence queries, device-state monitoring and
 * notifications deliver their results through events. ServerInfo is read by the REST contact
 * lookup, whose major product version decides whether a request filter is added to the logins URL.
 */
using System;
using EldaNix.Operator.Interfaces;
using EldaNix.Integration.ICS.OT.Api.ContactProfile;
using EldaNix.Integration.ICS.OT.Api.Notifier;
using EldaNix.Integration.ICS.OT.Api.Presence;
using EldaNix.Integration.ICS.OT.Api.Rest;

namespace EldaNix.Integration.ICS.OT.Api
{
  public interface IIcsApi: IDisposable
  {
    #region Methods
    void Init();
    void QueryRichPresence(IOpenTouchPresenceLookup lookup);
    void StartDeviceStateMonitoring(string[] phoneNumbers, object userState);
    void StopDeviceStateMonitoring(object userState);
    bool TestCredentials(string locatorUrl, string apiVersion, string user, string pwd, out string message);
    #endregion Methods

    #region Properties
    IcsUrls Urls { get; }
	ApiServerInfo ServerInfo { get; set; }
    #endregion Properties
    #region Events
    event EventHandler<EventArgs> ApiReady;
    event EventHandler<PresenceRichPresenceCompleteArg> RichPresenceReceived;
    event EventHandler<TelephonicPresenceCompleteArg> TelephonicPresenceReceived;
    event EventHandler<RichPresenceLoginFailedEventArg> RichPresenceLoginFailed;
    event EventHandler<IcsApiInitializationErrorArg> InitializationError;
    event EventHandler<NotificationServerCompleteArg> NotificationReceived;
    event EventHandler<ApiUsersEventArgs> ConversationUsersReceived;

    #endregion Events
  }
}
