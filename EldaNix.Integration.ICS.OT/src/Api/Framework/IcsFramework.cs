/*
 * Wraps a framework web service client that logs in, logs out and manages session timers, and
 * turns its asynchronous completion callbacks into this class's own events. Requests go out
 * through the service's Async methods, and results come back through handlers hooked up in Init,
 * so Init must run before any call whose result is wanted. Login sends the admin credentials from
 * the settings object and carries the caller's user state through to LoginComplete.
 * TestCredentials works apart from this flow: it locates a framework URL, points the shared
 * service at it and logs in synchronously with the credentials it is given.
 */
using System;
using EldaNix.Integration.ICS.OT.IcsApiFramework;
using EldaNix.Integration.ICS.OT.Settings;
using EldaNix.Integration.ICS.OT.Api.Locator;

namespace EldaNix.Integration.ICS.OT.Api.Framework
{
    public sealed class IcsFramework : IIcsFramework
    {
        /// <summary>
        /// Shared by every call; TestCredentials changes its Url, and later asynchronous calls then
        /// use that URL.
        /// </summary>
        private readonly IAlcApiFrameworkService _frameworkService;
        private readonly IIcsSettings _settings;

        public event EventHandler<FrameworkSessionArgs> LoginComplete;
        public event EventHandler<FrameworkGeneralArgs> LogoutComplete;
        public event EventHandler<FrameworkGeneralArgs> RestartSessionTimerComplete;
        public event EventHandler<FrameworkGeneralArgs> SetSessionTimerValueComplete;

        public IcsFramework(IAlcApiFrameworkService frameworkService, IIcsSettings settings)
        {
            _frameworkService = frameworkService;
            _settings = settings;
        }

        public void Init()
        {
            // Each Init call adds another set of handlers, so calling Init twice raises every
            // event twice for each completion.
            _frameworkService.loginCompleted += (sender, e) => HandleLoginComplete(e);
            _frameworkService.logoutCompleted += (sender, e) => HandleSupervisorLogoutComplete(e);
            _frameworkService.restartSessionTimerCompleted += (sender, e) => HandleRestartSessionTimerComplete(e);
            _frameworkService.setSessionTimerValueCompleted += (sender, e) => HandleSetSessionTimerValueComplete(e);
        }

        public void Login()
        {
            Login(null);
        }

        /// <summary>
        /// userState goes out with the request and comes back on the completion args, where
        /// HandleLoginComplete puts it in the Second slot of an ObjectPair.
        /// </summary>
        public void Login(Object userState)
        {
            var settings = _settings;
            _frameworkService.loginAsync(new loginRequest {loginName = settings.AdminUsername, password = settings.AdminPassword}, userState);
        }

        public void Logout(String sessionId)
        {
            _frameworkService.logoutAsync(new logoutRequest {fwSessionId = sessionId});
        }

        public void SetSessionTimerValue(String sessionId, Int32 value)
        {
            _frameworkService.setSessionTimerValueAsync(new setSessionTimerValueRequest { fwSessionId = sessionId, value = value });
        }

        public void RestartSessionTimer(String sessionId)
        {
            _frameworkService.restartSessionTimerAsync(new restartSessionTimerRequest { fwSessionId = sessionId });
        }

        /// <summary>
        /// Any exception while reading e.Result or raising the event is swallowed, and then no
        /// event is raised; on success the event carries the service comment and whether resultCode
        /// equals SUCCESS.
        /// </summary>
        private void HandleSetSessionTimerValueComplete(setSessionTimerValueCompletedEventArgs e)
        {
            try
            {
                var response = e.Result;
                SetSessionTimerValueComplete?.Invoke(this, new FrameworkGeneralArgs(response.comment, response.resultCode == ResultCode.SUCCESS));
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Same pattern as the timer-value handler: a failure is dropped silently and subscribers
        /// hear nothing.
        /// </summary>
        private void HandleRestartSessionTimerComplete(restartSessionTimerCompletedEventArgs e)
        {
            try
            {
                var response = e.Result;
                RestartSessionTimerComplete?.Invoke(this, new FrameworkGeneralArgs(response.comment, response.resultCode == ResultCode.SUCCESS));
            }
            catch
            {
                // ignored
            }
        }

        private void HandleLoginComplete(loginCompletedEventArgs loginCompleted)
        {
            try
            {
                var userState = loginCompleted.UserState;
                // A cancelled or failed call is reported as a failure with no session id; the
                // reason is the result's comment only when the call was not cancelled and a result
                // exists, otherwise it is empty.
                if (loginCompleted.Cancelled || loginCompleted.Error != null)
                {
                    RaiseLoginComplete(null, false, new ObjectPair("", userState), loginCompleted.Cancelled || loginCompleted.Result == null ? string.Empty : loginCompleted.Result.comment);
                    return;
                }
                var response = loginCompleted.Result;
                // Success needs both a zero result code and a non-empty session id; for example,
                // code 0 with an empty id is still reported as a failure.
                RaiseLoginComplete(response.fwSessionId, response.resultCode == 0 && !String.IsNullOrEmpty(response.fwSessionId), new ObjectPair("", userState), response.comment);
            }
            catch (Exception e)
            {
                // The user state is lost on this path because the pair carries null, so a
                // subscriber cannot match this failure to its request.
                RaiseLoginComplete(null, false, new ObjectPair("", null), e.Message);
            }
        }

        /// <summary>
        /// Unlike the other handlers this one has no try/catch, so an exception from reading Result
        /// leaves the handler.
        /// </summary>
        private void HandleSupervisorLogoutComplete(logoutCompletedEventArgs logoutCompletedEventArgs)
        {
            if (logoutCompletedEventArgs.Cancelled || logoutCompletedEventArgs.Error != null)
            {
                // A cancellation without an error gives an empty message.
                LogoutComplete?.Invoke(this, new FrameworkGeneralArgs(logoutCompletedEventArgs.Error?.Message ?? string.Empty, false));
                return;
            }
            var response = logoutCompletedEventArgs.Result;
            LogoutComplete?.Invoke(this, new FrameworkGeneralArgs(response.comment, response.resultCode == ResultCode.SUCCESS));
        }

        private void RaiseLoginComplete(String sessionId, Boolean success, ObjectPair objectPair, String reason)
        {
            // First is read with 'as', so a First that is not a string becomes null; the callers
            // here always pass an empty string.
            LoginComplete?.Invoke(this, new FrameworkSessionArgs(sessionId, objectPair.First as String, success, reason, objectPair.Second));
        }

        public string Url
        {
            get { return _frameworkService.Url; }
            set { _frameworkService.Url = value; }
        }

        /// <summary>
        /// Returns true only when the locator yields a URL and a synchronous login reports SUCCESS;
        /// message then holds the result code as text, the locator's message when the lookup fails,
        /// or the exception text.
        /// </summary>
        public bool TestCredentials(string locatorUrl, string apiVersion, string user, string pwd, out string message)
        {
            try
            {
                var url = string.Empty;
                if (Locator.IcsLocator.LocateFrameworkUrlForCredentialTests(locatorUrl, apiVersion, out url, out message))
                {
                    var request = new loginRequest {loginName = user, password = pwd};
                    // This overwrites the URL that later asynchronous calls on the same service
                    // instance use.
                    _frameworkService.Url = url;

                    var response = _frameworkService.login(request);

                    message = response.resultCode.ToString();
                    return response.resultCode == ResultCode.SUCCESS;
                }
            }
            catch (Exception e)
            {
                message = e.Message;
                return false;
            }

            return false;
        }
    }
}
