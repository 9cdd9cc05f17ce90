/*
 * Finds ICS service endpoints through a SOAP service-locator web service. Init points the injected
 * locator client at the configured URL, sets its timeout and subscribes to its completion event.
 * FetchUrls then starts an asynchronous lookup for four service tags. The completion callback
 * turns the returned locations into an IcsUrls map and raises LocatorCompleted, or raises
 * LocatorError on cancellation, transport error or a non-success result. A separate static method
 * does one synchronous lookup with its own client for credential tests and reports through out
 * parameters instead of events.
 */
using System;
using System.Net;
using EldaNix.Integration.ICS.OT.Api.Rest;
using EldaNix.Integration.ICS.OT.IcsLocatorService;
using EldaNix.Integration.ICS.OT.Settings;
using Tags = EldaNix.Integration.ICS.OT.IcsLocatorService.Tags;

namespace EldaNix.Integration.ICS.OT.Api.Locator
{
    public sealed class IcsLocator : IIcsLocator, IDisposable
    {
        /// <summary>
        /// Requested framework version sent by FetchUrls; the static test method takes its version
        /// from its caller instead.
        /// </summary>
        private const string IcsFrameworkVersion = "7.0";
        private const int HttpRequestTimeOut = 5000; //ms

        /// <summary>
        /// Injected proxy used by Init, FetchUrls and Dispose; Dispose disposes it, so it cannot be
        /// used afterwards by anything else holding it.
        /// </summary>
        private readonly IAlcServiceLocatorService _locatorService;
        private readonly IIcsSettings _settings;

        /// <summary>
        ///     Create new parametrised instance
        /// </summary>
        /// <param name="settings">Application settings provided by Operator</param>
        public IcsLocator(IAlcServiceLocatorService locatorService, IIcsSettings settings)
        {
            _locatorService = locatorService;
            _settings = settings;
        }

        /// <summary>
        /// Must run before FetchUrls, since the URL, timeout and completion handler are only set
        /// here. Each call adds another handler, so calling it twice makes every result raise the
        /// events twice.
        /// </summary>
        public void Init()
        {
            _locatorService.Url = _settings.GetUrl();
            _locatorService.Timeout = HttpRequestTimeOut;
            _locatorService.getServicesLocationCompleted +=
               (sender, e) => HandleServiceInfoResult(e);
        }


        /// <summary>
        ///     Run Location service
        /// </summary>
        public static bool LocateFrameworkUrlForCredentialTests(string locatorUrl, string expectedVersion, out string frameworkUrl, out string message)
        {
            // Both out values start empty so every return path, including the exception path,
            // leaves them defined.
            frameworkUrl = string.Empty;
            message = string.Empty;
            var getServicesLocationRequest = new getServicesLocationRequest
            {
                version = expectedVersion,
                requester = new Requester
                {
                    requesterId = new RequesterId
                    {
                        role = RequesterRole.SERVER,
                        type = RequesterIdType.SERVER_NAME,
                        value = "4059EE"
                    }
                },
                tags = new Tags { tags = new[] { "IcsApiFramework" } }
            };
            try
            {
                var service = new IcsLocatorService.IcsLocatorService
                {
                    Url = locatorUrl,
                    Timeout = HttpRequestTimeOut
                };
                // Synchronous call; a transport failure or timeout is caught below and its text
                // becomes the message.
                var response = service.getServicesLocation(getServicesLocationRequest);
                // A null response or non-success code goes to the else branch; a successful
                // response with no locations falls through to false with message still empty.
                if (response?.resultCode == ResultCode.SUCCESS)
                {
                    if (response.locations?.Length > 0)
                    {
                        // Only the first location and only its private URL count, so a first
                        // location that has just a public URL still yields false.
                        frameworkUrl = response.locations[0].privateUrl;
                        return !string.IsNullOrEmpty(frameworkUrl);
                    }
                }
                else
                {
                    message = response?.resultCode.ToString() ?? "Empty response";
                }
                return false;
            }
            catch (Exception exc)
            {
                message = exc.Message;
                return false;
            }
        }

        /// <summary>
        ///     Run Web Services
        /// </summary>
        public void FetchUrls()
        {
            // Same request shape as the static method, but with a login-name requester and the OR
            // operator, so a location for any one of the four tags is returned.
            var getServicesLocationRequest = new getServicesLocationRequest
            {
                version = IcsFrameworkVersion,
                requester = new Requester
                {
                    requesterId = new RequesterId
                    {
                        role = RequesterRole.SERVER,
                        type = RequesterIdType.LOGIN_NAME,
                        value = "4059EE"
                    }
                },
                tags = new Tags
                {
                    @operator = OperatorCode.OR,
                    tags = new[] { "IcsApiFramework", "IcsContactProfile", "IcsPresence", "IcsNotifier" }
                }
            };

            // Returns at once; the result comes back through the handler registered in Init.
            _locatorService.getServicesLocationAsync(getServicesLocationRequest);
        }

        /// <summary>
        ///     Event handler for 'GetServicesLocation' web method
        /// </summary>
        /// <param name="callbackResult">Event arguments delivered by web method</param>
        private void HandleServiceInfoResult(getServicesLocationCompletedEventArgs callbackResult)
        {
            // Checked first because reading Result on a cancelled or failed completion throws. A
            // cancellation carries no Error, so a placeholder exception is made for the event.
            if (callbackResult.Cancelled || callbackResult.Error != null)
            {
                InvokeErrorEvent(callbackResult.Error ?? new Exception("Request has been cancelled"),
                    callbackResult.UserState);
                return;
            }

            var resultObj = callbackResult.Result;

            // A successful code with a null locations array is also treated as failure, which
            // keeps the loop below from iterating null.
            if (resultObj.resultCode != ResultCode.SUCCESS || resultObj.locations == null)
            {
                InvokeErrorEvent(callbackResult.Error ?? new Exception("Request did not report ResultCode.SUCCESS"),
                    callbackResult.UserState);
                return;
            }
            var icsUrls = new IcsUrls();
            foreach (var location in resultObj.locations)
            {
                var url = string.IsNullOrEmpty(location.privateUrl)
                    ? location.publicUrl
                    : location.privateUrl;
                // is new key ?
                icsUrls[location.serviceName] = url;
            }
            // Every failure returns earlier, so this path always reports success.
            InvokeCompletedEvent(icsUrls, true);
        }

        private void InvokeErrorEvent(Exception error, object userState)
        {
            LocatorError?.Invoke(this, new LocatorErrorArgs(error, userState));
        }

        private void InvokeCompletedEvent(IcsUrls icsUrls, bool successful)
        {
            LocatorCompleted?.Invoke(this, new LocatorCompletedArgs(icsUrls, successful));
        }

        /// <summary>
        ///     Release resources
        /// </summary>
        public void Dispose()
        {
            _locatorService?.Dispose();
        }

        public event EventHandler<LocatorCompletedArgs> LocatorCompleted;
        public event EventHandler<LocatorErrorArgs> LocatorError;
        public event EventHandler<ServerInfoEventArgs> ServerInfo;
    }

    /// <summary>
    ///     Event arguments
    /// </summary>
    public class LocatorCompletedArgs : EventArgs
    {
        private readonly bool _success;
        private readonly IcsUrls _urls;
        private readonly ApiSession _apiSession;
        private readonly CookieCollection _cookies;

        /// <summary>
        ///     Event arguments
        /// </summary>
        /// <param name="urls">Urls delivered by web method</param>
        /// <param name="success">Successfull result</param>
        public LocatorCompletedArgs(IcsUrls urls, bool success)
        {
            _urls = urls;
            _success = success;
        }

        public LocatorCompletedArgs(ApiSession apiSession, CookieCollection cookies, bool success)
        {
            _apiSession = apiSession;
            _cookies = cookies;
            _success = success;
        }

        public CookieCollection Cookies => _cookies;

        public ApiSession ApiSession => _apiSession;

        public IcsUrls Urls => _urls;

        public bool Success => _success;
    }

    /// <summary>
    ///     EVENT ARGUMENTS!
    /// </summary>
    public class LocatorErrorArgs : EventArgs
    {
        private readonly Exception _error;

        private readonly object _userState;

        /// <summary>
        ///     Parametrised ctor
        /// </summary>
        /// <param name="error">Exception to attach</param>
        /// <param name="userState">Object to attach</param>
        public LocatorErrorArgs(Exception error, object userState)
        {
            _error = error;

            _userState = userState;
        }

        /// <summary>
        ///     Exception
        /// </summary>
        public Exception Error => _error;

        /// <summary>
        ///     Object to be carried
        /// </summary>
        public object UserState => _userState;
    }
}
