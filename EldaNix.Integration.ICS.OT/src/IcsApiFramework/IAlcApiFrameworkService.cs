namespace EldaNix.Integration.ICS.OT.IcsApiFramework
{
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents the api framework service.
    /// </summary>
    public interface IAlcApiFrameworkService
    {
        #region Events

        /// <summary>
        /// Event arguments for the login operation.
        /// </summary>
        event loginCompletedEventHandler loginCompleted;

        /// <summary>
        /// Event arguments for the openFrameworkSession operation.
        /// </summary>
        event openFrameworkSessionCompletedEventHandler openFrameworkSessionCompleted;

        /// <summary>
        /// Event arguments for the loginSupervisor operation.
        /// </summary>
        event loginSupervisorCompletedEventHandler loginSupervisorCompleted;

        /// <summary>
        /// Event arguments for the logout operation.
        /// </summary>
        event logoutCompletedEventHandler logoutCompleted;

        /// <summary>
        /// Event arguments for the getFrameworkAccountInfo operation.
        /// </summary>
        event getFrameworkAccountInfoCompletedEventHandler getFrameworkAccountInfoCompleted;

        /// <summary>
        /// Event arguments for the setSessionTimerValue operation.
        /// </summary>
        event setSessionTimerValueCompletedEventHandler setSessionTimerValueCompleted;

        /// <summary>
        /// Event arguments for the restartSessionTimer operation.
        /// </summary>
        event restartSessionTimerCompletedEventHandler restartSessionTimerCompleted;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the soap protocol version.
        /// </summary>
        /// <remarks>The SOAP version used.</remarks>
        SoapProtocolVersion SoapVersion { get; set; }

        /// <summary>
        /// Gets or sets the allow auto redirect.
        /// </summary>
        /// <remarks>Indicates whether the request should follow redirect responses.  Returns `true` if the request should automatically follow redirects sent by the server; otherwise, `false`.</remarks>
        bool AllowAutoRedirect { get; set; }

        /// <summary>
        /// Gets or sets the cookie container.
        /// </summary>
        /// <remarks>Returns the object that is used to provide outgoing cookies to the current Web request.</remarks>
        System.Net.CookieContainer CookieContainer { get; set; }
        
        /// <summary>
        /// Gets or sets the enable decompression.
        /// </summary>
        /// <remarks>Returns `true` if decompressed data is returned from the server; otherwise, `false`.</remarks>
        bool EnableDecompression { get; set; }

        /// <summary>
        /// Gets or sets the user agent.
        /// </summary>
        /// <remarks>Returns the value of the User-agent header.  The default is a string built from the.NET Framework version, the operating system, and the CLR version, formatted as follows:
        /// `.NET CLR  ; `.NET Framework version`; OS`; `operating system version`; .NET CLR `common language runtime version``</remarks>
        string UserAgent { get; set; }
        
        /// <summary>
        /// Gets or sets the proxy.
        /// </summary>
        /// <remarks>Gets or sets the proxy information for the Web request.</remarks>
        System.Net.IWebProxy Proxy { get; set; }

        /// <summary>
        /// Gets or sets the network credentials.
        /// </summary>
        /// <remarks>Gets or sets the network credentials that are send with the request.</remarks>
        System.Net.ICredentials Credentials { get; set; }

        /// <summary>
        /// Gets or sets the connection group name.
        /// </summary>
        /// <remarks>
        /// Gets or sets the name of the connection group. This property should be set to group outgoing client requests to a resource. Use it to set different credentials to access the resource.
        /// </remarks>
        string ConnectionGroupName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to pre-authenticate.
        /// </summary>
        /// <remarks>Returns a Boolean value that indicates whether the destination server is pre-authenticated.</remarks>
        bool PreAuthenticate { get; set; }

        /// <summary>
        /// Gets or sets the Url.
        /// </summary>
        /// <remarks>Returns the URL that the request is being sent to.</remarks>
        string Url { get; set; }

        /// <summary>
        /// Gets or sets the request encoding.
        /// </summary>
        /// <remarks>Get and sets the encoding used to format requests</remarks>
        System.Text.Encoding RequestEncoding { get; set; }

        /// <summary>
        /// Gets or sets the request timeout.
        /// </summary>
        /// <remarks>The time-out value in milliseconds. The default value is 100,000 milliseconds (100 seconds).</remarks>
        int Timeout { get; set; }

        #endregion

        #region Members

        /// <summary>
        /// Logs in to the framework.
        /// </summary>
        /// <param name="loginRequest">Login request.</param>
        /// <returns>The login response.</returns>
        [SoapDocumentMethod("login", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("loginResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        loginResponse login([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] loginRequest loginRequest);

        /// <summary>
        /// Logs in to the framework asynchronously.
        /// </summary>
        /// <param name="loginRequest">Login request.</param>
        void loginAsync(loginRequest loginRequest);

        /// <summary>
        /// Logs in to the framework asynchronously.
        /// </summary>
        /// <param name="loginRequest">Login request.</param>
        /// <param name="userState">Additional data.</param>
        void loginAsync(loginRequest loginRequest, object userState);

        /// <summary>
        /// Opens a framework session.
        /// </summary>
        /// <param name="openFrameworkSessionRequest">Open framework session request.</param>
        /// <returns>The open framework session response.</returns>
        [SoapDocumentMethod("openFrameworkSession", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("openFrameworkSessionResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        openFrameworkSessionResponse openFrameworkSession([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] openFrameworkSessionRequest openFrameworkSessionRequest);

        /// <summary>
        /// Opens a framework session asynchronously.
        /// </summary>
        /// <param name="openFrameworkSessionRequest">Open framework session request.</param>
        void openFrameworkSessionAsync(openFrameworkSessionRequest openFrameworkSessionRequest);

        /// <summary>
        /// Opens a framework session asynchronously.
        /// </summary>
        /// <param name="openFrameworkSessionRequest">Open framework session request.</param>
        /// <param name="userState">Additional data.</param>
        void openFrameworkSessionAsync(openFrameworkSessionRequest openFrameworkSessionRequest, object userState);

        /// <summary>
        /// Logs in as supervisor.
        /// </summary>
        /// <param name="loginSupervisorRequest">Login supervisor request.</param>
        /// <returns>The login supervisor response.</returns>
        [SoapDocumentMethod("loginSupervisor", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("loginSupervisorResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        loginSupervisorResponse loginSupervisor([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] loginSupervisorRequest loginSupervisorRequest);

        /// <summary>
        /// Logs in as supervisor asynchronously.
        /// </summary>
        /// <param name="loginSupervisorRequest">Login supervisor request.</param>
        void loginSupervisorAsync(loginSupervisorRequest loginSupervisorRequest);

        /// <summary>
        /// Logs in as supervisor asynchronously.
        /// </summary>
        /// <param name="loginSupervisorRequest">Login supervisor request.</param>
        /// <param name="userState">Additional data.</param>
        void loginSupervisorAsync(loginSupervisorRequest loginSupervisorRequest, object userState);

        /// <summary>
        /// Logs out of the framework.
        /// </summary>
        /// <param name="logoutRequest">Logout request.</param>
        /// <returns>The logout response.</returns>
        [SoapDocumentMethod("logout", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("logoutResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        logoutResponse logout([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] logoutRequest logoutRequest);

        /// <summary>
        /// Logs out of the framework asynchronously.
        /// </summary>
        /// <param name="logoutRequest">Logout request.</param>
        void logoutAsync(logoutRequest logoutRequest);

        /// <summary>
        /// Logs out of the framework asynchronously.
        /// </summary>
        /// <param name="logoutRequest">Logout request.</param>
        /// <param name="userState">Additional data.</param>
        void logoutAsync(logoutRequest logoutRequest, object userState);

        /// <summary>
        /// Gets the framework account information.
        /// </summary>
        /// <param name="getFrameworkAccountInfoRequest">Account info request.</param>
        /// <returns>The account info response.</returns>
        [SoapDocumentMethod("getFrameworkAccountInfo", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getFrameworkAccountInfoResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        getFrameworkAccountInfoResponse getFrameworkAccountInfo([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] getFrameworkAccountInfoRequest getFrameworkAccountInfoRequest);

        /// <summary>
        /// Gets the framework account information asynchronously.
        /// </summary>
        /// <param name="getFrameworkAccountInfoRequest">Account info request.</param>
        void getFrameworkAccountInfoAsync(getFrameworkAccountInfoRequest getFrameworkAccountInfoRequest);

        /// <summary>
        /// Gets the framework account information asynchronously.
        /// </summary>
        /// <param name="getFrameworkAccountInfoRequest">Account info request.</param>
        /// <param name="userState">Additional data.</param>
        void getFrameworkAccountInfoAsync(getFrameworkAccountInfoRequest getFrameworkAccountInfoRequest, object userState);

        /// <summary>
        /// Sets the session timer value.
        /// </summary>
        /// <param name="setSessionTimerValueRequest">Session timer value request.</param>
        /// <returns>The session timer value response.</returns>
        [SoapDocumentMethod("setSessionTimerValue", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("setSessionTimerValueResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        setSessionTimerValueResponse setSessionTimerValue([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] setSessionTimerValueRequest setSessionTimerValueRequest);

        /// <summary>
        /// Sets the session timer value asynchronously.
        /// </summary>
        /// <param name="setSessionTimerValueRequest">Session timer value request.</param>
        void setSessionTimerValueAsync(setSessionTimerValueRequest setSessionTimerValueRequest);

        /// <summary>
        /// Sets the session timer value asynchronously.
        /// </summary>
        /// <param name="setSessionTimerValueRequest">Session timer value request.</param>
        /// <param name="userState">Additional data.</param>
        void setSessionTimerValueAsync(setSessionTimerValueRequest setSessionTimerValueRequest, object userState);

        /// <summary>
        /// Restarts the session timer.
        /// </summary>
        /// <param name="restartSessionTimerRequest">Restart session timer request.</param>
        /// <returns>The restart session timer response.</returns>
        [SoapDocumentMethod("restartSessionTimer", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("restartSessionTimerResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        restartSessionTimerResponse restartSessionTimer([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] restartSessionTimerRequest restartSessionTimerRequest);

        /// <summary>
        /// Restarts the session timer asynchronously.
        /// </summary>
        /// <param name="restartSessionTimerRequest">Restart session timer request.</param>
        void restartSessionTimerAsync(restartSessionTimerRequest restartSessionTimerRequest);

        /// <summary>
        /// Restarts the session timer asynchronously.
        /// </summary>
        /// <param name="restartSessionTimerRequest">Restart session timer request.</param>
        /// <param name="userState">Additional data.</param>
        void restartSessionTimerAsync(restartSessionTimerRequest restartSessionTimerRequest, object userState);

        /// <summary>
        /// Cancels a pending asynchronous call.
        /// </summary>
        /// <param name="userState">The state of the call to cancel.</param>
        void CancelAsync(object userState);
        
        /// <summary>
        /// Aborts the operation of the service.
        /// </summary>
        /// <remarks>Aborts if the thread that is currently checking a request for a response is terminated abnormally.</remarks>
        void Abort();

        /// <summary>
        /// Releases all resources used by the object..
        /// </summary>
        /// <remarks>Is used to reclaim memory used by objects that are not being used.</remarks>
        void Dispose();

        /// <summary>
        /// Retrieves the current lifetime service object that controls the lifetime policy for this instance.
        /// </summary>
        /// <returns>An object of type System.Runtime.Remoting.Lifetime.ILease used to control the lifetime policy for this instance. This is the current lifetime service object for this instance.</returns>
        object GetLifetimeService();

        /// <summary>
        /// Obtains a lifetime service object to control the lifetime policy for this instance.
        /// </summary>
        /// <returns>An object of type System.Runtime.Remoting.Lifetime.ILease used to control the lifetime policy for this instance. This is the current lifetime service object for this instance if one exists; otherwise, a new lifetime service object initialized to the value of the System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManagerPollTime property.</returns>
        object InitializeLifetimeService();

        /// <summary>
        /// Creates an object that encapsulates all the information required to activate a server object.
        /// </summary>
        /// <param name="requestedType">Information about the type of object being activated.</param>
        /// <returns>An object that contains all the information required to activate a server object.</returns>
        System.Runtime.Remoting.ObjRef CreateObjRef(Type requestedType);
        #endregion
    }
}
