/*
 * Contract for a framework session service. Login reports through LoginComplete with session
 * arguments. Logout and the session-timer calls take a session id, and each reports through its
 * own completion event. TestCredentials checks a locator URL, API version and credentials,
 * returning a bool and a message.
 */
using System;

namespace EldaNix.Integration.ICS.OT.Api.Framework
{
    public interface IIcsFramework
    {
        #region Methods

        void Login();

        void Login(object userState);

        void Logout(string sessionId);

        void SetSessionTimerValue(string sessionId, Int32 value);

        void RestartSessionTimer(string sessionId);
        #endregion Methods

        #region Properties
        string Url { get; set; }
        bool TestCredentials(string locatorUrl, string apiVersion, string user, string pwd, out string message);
        #endregion Properties

        #region Events

        event EventHandler<FrameworkSessionArgs> LoginComplete;

        event EventHandler<FrameworkGeneralArgs> LogoutComplete;

        event EventHandler<FrameworkGeneralArgs> RestartSessionTimerComplete;

        event EventHandler<FrameworkGeneralArgs> SetSessionTimerValueComplete;
        #endregion Events
    }
}
