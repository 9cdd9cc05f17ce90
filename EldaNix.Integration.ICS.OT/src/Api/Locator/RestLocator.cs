/*
 * Locates the ICS REST API session through a chain of HTTP calls run on a thread-pool thread. Init
 * queues Locate, which reads JSON from the configured REST URL, raises ServerInfo, picks the
 * version marked CURRENT and hands its internal URL to GetSessionUrls. That method follows
 * redirects and answers a Basic authentication challenge with the admin credentials by calling
 * itself again. It finally raises LocatorCompleted with the parsed session and the collected
 * cookies. The cookie collection is the state carried between these requests, and failures are
 * mostly reported through LocatorError.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Authentication;
using System.Threading;
using EldaNix.Extensions;
using EldaNix.Integration.ICS.OT.Api.Rest;
using EldaNix.Integration.ICS.OT.Settings;

namespace EldaNix.Integration.ICS.OT.Api.Locator
{
    public class RestLocator : IIcsLocator
    {
        private const int TimeoutHttpRequest = 5000;
        private const string VersionCurrent = "CURRENT";
        private readonly IIcsSettings _settings;
        /// <summary>
        /// Cookies carried from one request to the next; Authenticate replaces the whole
        /// collection, while GetSessionUrls adds to it.
        /// </summary>
        private CookieCollection _cookies;

        public RestLocator(IIcsSettings settings)
        {
            _settings = settings;
            _cookies = new CookieCollection();
        }

        /// <summary>
        /// True only when the REST URL answers 404; any other status gives false, and a thrown
        /// exception gives false after raising LocatorError.
        /// </summary>
        public bool InvokeIcsFallBack()
        {
            try
            {
                var url = _settings.GetRestUrl();
                var responseCode = url.GetResponseStatus();
                return responseCode == HttpStatusCode.NotFound;
            }
            catch (Exception exc)
            {
                OnLocatorError(exc, null);
                return false;
            }
        }

        /// <summary>
        /// Returns at once; all results arrive as events raised on the pool thread, so handlers
        /// that touch a UI must marshal back themselves.
        /// </summary>
        public void Init()
        {
            ThreadPool.QueueUserWorkItem(Locate);
        }

        private void Locate(object state)
        {
            var url = _settings.GetRestUrl();
            try
            {
                Trace.WriteLine("Locate: Getting json from " + url);
                var json = url.GetJsonFromUrl(webClient => webClient.Timeout = TimeoutHttpRequest, null);
                // Empty JSON ends the run with no event of any kind.
                if (!string.IsNullOrEmpty(json))
                {
                    // The same document is parsed twice, once as server info and once as the
                    // version list.
                    var serverInfo = json.FromJson<ApiServerInfo>();
                    if (serverInfo != null)
                        OnServerInfo(serverInfo);
                    var apiVerions = json.FromJson<ApiVersions>();
                    // A null versions list throws here and is reported by the catch below; when
                    // several versions are CURRENT, the first is taken.
                    var apiVersion = apiVerions.versions.FirstOrDefault(x => x.status == VersionCurrent);
                    if (apiVersion != null)
                    {
                        Trace.WriteLine("Locate: Retrieving session urls from " + apiVersion.internalUrl);
                        GetSessionUrls(apiVersion.internalUrl);
                    }
                    else
                    {
                        OnLocatorError(new InvalidOperationException("Locate: No api retrieved from " + url), null);
                    }
                }
            }
            catch (Exception exc)
            {
                OnLocatorError(exc, null);
            }
        }

        /// <summary>
        /// Sends the Basic header once without following redirects and returns true when a response
        /// arrives; GetResponse throws for error statuses, so those end in the catch and return
        /// false. On success the cookie collection is replaced by the response cookies, and
        /// redirUrl holds the absolute target of a 301 or 302, or stays empty.
        /// </summary>
        private bool Authenticate(string url, string auth, out string redirUrl)
        {
            redirUrl = string.Empty;
            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.CookieContainer = new CookieContainer();
                webRequest.AllowAutoRedirect = false;
                webRequest.KeepAlive = false;
                webRequest.Method = "GET";
                webRequest.UserAgent = string.Format("4059EE/{0}", Assembly.GetExecutingAssembly().GetName().Version);

                if (_cookies.Count > 0)
                {
                    foreach (Cookie cookie in _cookies)
                    {
                        // Paths are cleared before the whole collection is added to the container
                        // under one URI built from the first cookie's domain.
                        cookie.Path = string.Empty;
                    }
                    var uri = new Uri(string.Format("http://{0}/{1}", _cookies[0].Domain, _cookies[0].Path));
                    webRequest.CookieContainer.Add(uri, _cookies);
                }

                //Add authInfo to the web request.
                webRequest.Headers.Add("Authorization", auth);
                var webResponse = (HttpWebResponse)webRequest.GetResponse();
                if (webResponse.IsErrorResponse())
                    return false;

                _cookies = webResponse.Cookies;
                switch (webResponse.StatusCode)
                {
                    case HttpStatusCode.MovedPermanently:
                    case HttpStatusCode.Redirect:
                        redirUrl = ValidateUrl(webResponse.GetResponseHeader("Location"), url);
                        break;
                }
                webResponse.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// GetJsonFromUrl without its release of an error response: an error status such as the 401 challenge
        /// comes out as the WebException whose response GetSessionUrls reads.
        /// </summary>
        private static string GetJson(string url, Action<HttpWebRequest> requestFilter, Action<HttpWebResponse> responseFilter)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Accept = "application/json";
            requestFilter(webRequest);
            using (var webResponse = (HttpWebResponse)webRequest.GetResponse())
            using (var reader = new System.IO.StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.UTF8))
            {
                // The filter runs before the body is read, so a redirect followed inside it
                // finishes, with its own events, before this call returns.
                responseFilter(webResponse);
                return reader.ReadToEnd();
            }
        }

        private string ValidateUrl(string url, string absoluteUrl)
        {
            if (url.StartsWith("/", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    var uri = new Uri(absoluteUrl);
                    var newUrl = string.Format("{0}://{1}:{2}{3}", uri.Scheme, uri.Host, uri.Port, url);
                    Trace.WriteLine("ValidateUrl: Converted relative url to absolute: " + newUrl);
                    return newUrl;
                }
                catch
                {
                    return url;
                }
            }
            return url;
        }

        /// <summary>
        /// Recursive: each redirect or authentication retry calls this again with the new URL, and
        /// only a call that gets 200 with JSON that parses raises LocatorCompleted. authHeaderValue
        /// is empty on the first call and is passed on only to the same host.
        /// </summary>
        private void GetSessionUrls(string url, string authHeaderValue = "")
        {
            // Set inside the response filter, because GetJson returns a body for any non-error
            // status, including redirects.
            var is200Ok = false;
            try
            {
                // The header value is masked so credentials do not reach the trace.
                Trace.WriteLine("GetSessionUrls: Url:" + url + ", auth:" + (string.IsNullOrEmpty(authHeaderValue) ? string.Empty : "***"));
                var json = GetJson(url, webRequest =>
                {
                    webRequest.CookieContainer = new CookieContainer();
                    webRequest.Timeout = TimeoutHttpRequest;
                    webRequest.AllowAutoRedirect = false;
                    webRequest.UseDefaultCredentials = true;
                    if(!string.IsNullOrEmpty(authHeaderValue))
                        webRequest.Headers["Authorization"] = authHeaderValue;
                    foreach (Cookie cookie in _cookies)
                    {
                        cookie.Path = string.Empty;
                    }
                    if (_cookies.Count > 0)
                    {
                        var uri = new Uri(string.Format("http://{0}/", _cookies[0].Domain));
                        webRequest.CookieContainer.Add(uri, _cookies);
                    }
                }, webResponse =>
                {
                    // Cookies are added before a redirect is followed, so the nested call sends
                    // the cookies set by this response.
                    if (webResponse.Cookies.Count > 0)
                        _cookies.Add(webResponse.Cookies);

                    Trace.WriteLine("GetSessionUrls: Got response status code: " + webResponse.StatusCode);
                    switch (webResponse.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            is200Ok = true;
                            break;
                        case HttpStatusCode.MovedPermanently:
                        case HttpStatusCode.Redirect:
                            var location = ValidateUrl(webResponse.GetResponseHeader("Location"), url);
                            // The header is dropped when the redirect leaves the host or moves
                            // from HTTPS to another scheme; see IsSameHost.
                            GetSessionUrls(location, IsSameHost(location, url) ? authHeaderValue : string.Empty);
                            break;
                    }
                });
                // After a redirect this stays false, so only the innermost call reports
                // completion; a 200 whose JSON parses to null raises nothing. The event's success
                // flag is true only when the session has an internal URL.
                if (is200Ok)
                {
                    var sessionResult = json.FromJson<ApiSession>();
                    if (sessionResult != null)
                    {
                        Trace.WriteLine("GetSessionUrls: SUCCESS: Fiering completed event");
                        OnLocatorCompleted(sessionResult, _cookies, !string.IsNullOrEmpty(sessionResult.internalUrl));
                    }
                }
            }
            catch (WebException wexc)
            {
                // An error status arrives here as the WebException thrown by GetJson.
                if (wexc.Is400())
                {
                    var authType = string.Empty;
                    var response = wexc.Response as HttpWebResponse;
                    var responseHeader = response?.GetResponseHeader("WWW-Authenticate");
                    if (!string.IsNullOrEmpty(responseHeader))
                    {
                        Trace.WriteLine("GetSessionUrls: Requested authentication challenge: " + responseHeader);
                        // The challenge scheme is the first token; e.g. the header Basic realm=x
                        // splits into Basic and realm=x, so the scheme is Basic.
                        var authChallenges = responseHeader.Split(new[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries);
                        authType = authChallenges.FirstOrDefault();
                    }

                    //Getting 400 on first request and challenging with basic authentication            
                    if (string.IsNullOrEmpty(authHeaderValue) && !string.IsNullOrEmpty(authType))
                    {
                        Trace.WriteLine("GetSessionUrls: Requested auth challenge is " + authType);
                        if (authType.ToUpper() == "BASIC")
                        {
                            Trace.WriteLine("GetSessionUrls: Got 4xx response, authenticating...");
                            var authHeader = GetBasicAuthentication(new NetworkCredential(_settings.AdminUsername, _settings.AdminPassword));
                            string redirUrl;
                            if (Authenticate(url, authHeader, out redirUrl))
                            {
                                // With no redirect, the same URL is retried with the header.
                                if (string.IsNullOrEmpty(redirUrl))
                                    redirUrl = url;
                                Trace.WriteLine("GetSessionUrls: Authenticated! Retrieving session urls from " + redirUrl);
                                GetSessionUrls(redirUrl, IsSameHost(redirUrl, url) ? authHeader : string.Empty);
                            }
                            else
                            {
                                OnLocatorError(
                                    new InvalidCredentialException(
                                        "GetSessionUrls: Authentication failed for user " + _settings.AdminUsername), null);
                            }
                        }
                        else
                        {
                            // Schemes other than Basic are not answered, and the error names the
                            // local account running the process.
                            OnLocatorError(
                                new InvalidCredentialException("GetSessionUrls: Authentication failed for user " +
                                                               Environment.UserName), null);
                        }
                    }
                    else
                    {
                        OnLocatorError(wexc, null);
                    }
                }
                else
                {
                    OnLocatorError(wexc, null);
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine("GetSessionUrls::Unhandled exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Credentials may be forwarded only when both URLs parse as absolute, the hosts match
        /// ignoring case, and the target is HTTPS or keeps the source scheme. For example, http to
        /// https on the same host passes, but https to http does not.
        /// </summary>
        private static bool IsSameHost(string targetUrl, string sourceUrl)
        {
            Uri target, source;
            if (!Uri.TryCreate(targetUrl, UriKind.Absolute, out target) ||
                !Uri.TryCreate(sourceUrl, UriKind.Absolute, out source))
                return false;
            if (!string.Equals(target.Host, source.Host, StringComparison.OrdinalIgnoreCase))
                return false;
            return target.Scheme == Uri.UriSchemeHttps ||
                   string.Equals(target.Scheme, source.Scheme, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds the header from user:password in base64, e.g. user a and password b give Basic
        /// YTpi.
        /// </summary>
        private string GetBasicAuthentication(NetworkCredential creds)
        {
            return string.Format("Basic {0}",
                GetBase64String(string.Format("{0}:{1}", creds.UserName, creds.Password)));
        }

        /// <summary>
        /// ASCII encoding turns any non-ASCII character into a question mark before encoding. An
        /// empty payload yields an empty string, though the colon keeps the Basic payload from ever
        /// being empty.
        /// </summary>
        private string GetBase64String(string payload)
        {
            return string.IsNullOrEmpty(payload) ? string.Empty : GetBase64String(System.Text.Encoding.ASCII.GetBytes(payload));
        }


        private string GetBase64String(byte[] payload)
        {
            return Convert.ToBase64String(payload, Base64FormattingOptions.None);
        }

        /// <summary>
        /// Nothing to do here: the REST lookup starts from Init alone.
        /// </summary>
        public void FetchUrls()
        {
        }

        /// <summary>
        /// Only the session constructor of LocatorCompletedArgs is used here, so Urls is null in
        /// REST results.
        /// </summary>
        private void OnLocatorCompleted(ApiSession apiSession, CookieCollection cookies, bool successful)
        {
            LocatorCompleted?.Invoke(this, new LocatorCompletedArgs(apiSession, cookies, successful));
        }

        private void OnLocatorError(Exception exc, object userState)
        {
            LocatorError?.Invoke(this, new LocatorErrorArgs(exc, userState));
        }

        private void OnServerInfo(ApiServerInfo serverInfo)
        {
            ServerInfo?.Invoke(this, new ServerInfoEventArgs(serverInfo));
        }

        public event EventHandler<LocatorCompletedArgs> LocatorCompleted;
        public event EventHandler<LocatorErrorArgs> LocatorError;
        public event EventHandler<ServerInfoEventArgs> ServerInfo;
    }
}
