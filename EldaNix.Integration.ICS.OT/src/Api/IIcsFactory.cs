/*
 * Contract for the factory that exposes the API, the mutable settings, the settings presenter and
 * the notification server. Init takes a logger and settings and a flag to reinitialise, while
 * Shutdown pairs with the ApiShutdown event. The remaining events repeat those of the API, so
 * consumers can subscribe here instead.
 */
using System;
using EldaNix.Integration.ICS.OT.Api.Notifier;
using EldaNix.Integration.ICS.OT.Settings;
using EldaNix.Integration.ICS.OT.Ui.Presenters;
using EldaNix.Integration.ICS.OT.Api.ContactProfile;
using EldaNix.Integration.ICS.OT.Api.Presence;

namespace EldaNix.Integration.ICS.OT.Api
{
  public interface IIcsFactory
  {
    #region Methods
    void Init(bool reInitialize, IIcsLogger logger, IMutableIcsSettings settings);
    void Shutdown();
    #endregion Methods

    #region Events
    event EventHandler<EventArgs> ApiReady;
    event EventHandler<EventArgs> ApiShutdown;
    event EventHandler<IcsApiInitializationErrorArg> InitializationError;
    event EventHandler<PresenceRichPresenceCompleteArg> RichPresenceReceived;
    event EventHandler<TelephonicPresenceCompleteArg> TelephonicPresenceReceived;
    event EventHandler<RichPresenceLoginFailedEventArg> RichPresenceLoginFailed;
    event EventHandler<NotificationServerCompleteArg> NotificationReceived;
    event EventHandler<ApiUsersEventArgs> ConversationUsersReceived;
    #endregion Events

    #region Properties
    IMutableIcsSettings Settings { get; }
    IIcsSettingsPresenter SettingsPresenter { get; }
    IIcsApi Api { get; }
    INotificationServerHandler NotificationServer { get; }
    #endregion Properties
  }
}
