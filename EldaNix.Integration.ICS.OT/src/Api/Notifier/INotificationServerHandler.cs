/*
 * Starts and stops a notification listener at a URL. Start returns a bool and an error message,
 * and notifications arrive through OnNotification.
 */
namespace EldaNix.Integration.ICS.OT.Api.Notifier
{
    public interface INotificationServerHandler
    {
        #region Methods
        bool Start(string url, out string errorMessage);
        void Stop();

        event NotificationServerHandler.OpenTouchNotificationHandler OnNotification;
        bool IsStarted { get; set; }
        #endregion Methods
    }
}
