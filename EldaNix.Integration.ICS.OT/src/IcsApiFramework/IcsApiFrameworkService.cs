namespace EldaNix.Integration.ICS.OT.IcsApiFramework
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP 1.1 client, document/literal, bare parameters; the SOAPAction is the operation name.
    /// Completion events are raised on the thread that started the call when it has a
    /// synchronization context, otherwise on a pool thread.
    /// </summary>
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "IcsApiFrameworkServiceBinding", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/framework")]
    public partial class IcsApiFrameworkService : SoapHttpClientProtocol, IAlcApiFrameworkService
    {
        private SendOrPostCallback loginOperationCompleted;
        private SendOrPostCallback openFrameworkSessionOperationCompleted;
        private SendOrPostCallback loginSupervisorOperationCompleted;
        private SendOrPostCallback logoutOperationCompleted;
        private SendOrPostCallback getFrameworkAccountInfoOperationCompleted;
        private SendOrPostCallback setSessionTimerValueOperationCompleted;
        private SendOrPostCallback restartSessionTimerOperationCompleted;

        public event loginCompletedEventHandler loginCompleted;
        public event openFrameworkSessionCompletedEventHandler openFrameworkSessionCompleted;
        public event loginSupervisorCompletedEventHandler loginSupervisorCompleted;
        public event logoutCompletedEventHandler logoutCompleted;
        public event getFrameworkAccountInfoCompletedEventHandler getFrameworkAccountInfoCompleted;
        public event setSessionTimerValueCompletedEventHandler setSessionTimerValueCompleted;
        public event restartSessionTimerCompletedEventHandler restartSessionTimerCompleted;

        [SoapDocumentMethod("login", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("loginResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        public loginResponse login([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] loginRequest loginRequest)
        {
            return (loginResponse)Invoke("login", new object[] { loginRequest })[0];
        }

        public void loginAsync(loginRequest loginRequest)
        {
            loginAsync(loginRequest, null);
        }

        public void loginAsync(loginRequest loginRequest, object userState)
        {
            if (loginOperationCompleted == null)
                loginOperationCompleted = OnloginOperationCompleted;
            InvokeAsync("login", new object[] { loginRequest }, loginOperationCompleted, userState);
        }

        private void OnloginOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            loginCompleted?.Invoke(this, new loginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        [SoapDocumentMethod("openFrameworkSession", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("openFrameworkSessionResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        public openFrameworkSessionResponse openFrameworkSession([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] openFrameworkSessionRequest openFrameworkSessionRequest)
        {
            return (openFrameworkSessionResponse)Invoke("openFrameworkSession", new object[] { openFrameworkSessionRequest })[0];
        }

        public void openFrameworkSessionAsync(openFrameworkSessionRequest openFrameworkSessionRequest)
        {
            openFrameworkSessionAsync(openFrameworkSessionRequest, null);
        }

        public void openFrameworkSessionAsync(openFrameworkSessionRequest openFrameworkSessionRequest, object userState)
        {
            if (openFrameworkSessionOperationCompleted == null)
                openFrameworkSessionOperationCompleted = OnopenFrameworkSessionOperationCompleted;
            InvokeAsync("openFrameworkSession", new object[] { openFrameworkSessionRequest }, openFrameworkSessionOperationCompleted, userState);
        }

        private void OnopenFrameworkSessionOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            openFrameworkSessionCompleted?.Invoke(this, new openFrameworkSessionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        [SoapDocumentMethod("loginSupervisor", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("loginSupervisorResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        public loginSupervisorResponse loginSupervisor([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] loginSupervisorRequest loginSupervisorRequest)
        {
            return (loginSupervisorResponse)Invoke("loginSupervisor", new object[] { loginSupervisorRequest })[0];
        }

        public void loginSupervisorAsync(loginSupervisorRequest loginSupervisorRequest)
        {
            loginSupervisorAsync(loginSupervisorRequest, null);
        }

        public void loginSupervisorAsync(loginSupervisorRequest loginSupervisorRequest, object userState)
        {
            if (loginSupervisorOperationCompleted == null)
                loginSupervisorOperationCompleted = OnloginSupervisorOperationCompleted;
            InvokeAsync("loginSupervisor", new object[] { loginSupervisorRequest }, loginSupervisorOperationCompleted, userState);
        }

        private void OnloginSupervisorOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            loginSupervisorCompleted?.Invoke(this, new loginSupervisorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        [SoapDocumentMethod("logout", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("logoutResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        public logoutResponse logout([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] logoutRequest logoutRequest)
        {
            return (logoutResponse)Invoke("logout", new object[] { logoutRequest })[0];
        }

        public void logoutAsync(logoutRequest logoutRequest)
        {
            logoutAsync(logoutRequest, null);
        }

        public void logoutAsync(logoutRequest logoutRequest, object userState)
        {
            if (logoutOperationCompleted == null)
                logoutOperationCompleted = OnlogoutOperationCompleted;
            InvokeAsync("logout", new object[] { logoutRequest }, logoutOperationCompleted, userState);
        }

        private void OnlogoutOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            logoutCompleted?.Invoke(this, new logoutCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        [SoapDocumentMethod("getFrameworkAccountInfo", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getFrameworkAccountInfoResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        public getFrameworkAccountInfoResponse getFrameworkAccountInfo([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] getFrameworkAccountInfoRequest getFrameworkAccountInfoRequest)
        {
            return (getFrameworkAccountInfoResponse)Invoke("getFrameworkAccountInfo", new object[] { getFrameworkAccountInfoRequest })[0];
        }

        public void getFrameworkAccountInfoAsync(getFrameworkAccountInfoRequest getFrameworkAccountInfoRequest)
        {
            getFrameworkAccountInfoAsync(getFrameworkAccountInfoRequest, null);
        }

        public void getFrameworkAccountInfoAsync(getFrameworkAccountInfoRequest getFrameworkAccountInfoRequest, object userState)
        {
            if (getFrameworkAccountInfoOperationCompleted == null)
                getFrameworkAccountInfoOperationCompleted = OngetFrameworkAccountInfoOperationCompleted;
            InvokeAsync("getFrameworkAccountInfo", new object[] { getFrameworkAccountInfoRequest }, getFrameworkAccountInfoOperationCompleted, userState);
        }

        private void OngetFrameworkAccountInfoOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            getFrameworkAccountInfoCompleted?.Invoke(this, new getFrameworkAccountInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        [SoapDocumentMethod("setSessionTimerValue", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("setSessionTimerValueResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        public setSessionTimerValueResponse setSessionTimerValue([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] setSessionTimerValueRequest setSessionTimerValueRequest)
        {
            return (setSessionTimerValueResponse)Invoke("setSessionTimerValue", new object[] { setSessionTimerValueRequest })[0];
        }

        public void setSessionTimerValueAsync(setSessionTimerValueRequest setSessionTimerValueRequest)
        {
            setSessionTimerValueAsync(setSessionTimerValueRequest, null);
        }

        public void setSessionTimerValueAsync(setSessionTimerValueRequest setSessionTimerValueRequest, object userState)
        {
            if (setSessionTimerValueOperationCompleted == null)
                setSessionTimerValueOperationCompleted = OnsetSessionTimerValueOperationCompleted;
            InvokeAsync("setSessionTimerValue", new object[] { setSessionTimerValueRequest }, setSessionTimerValueOperationCompleted, userState);
        }

        private void OnsetSessionTimerValueOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            setSessionTimerValueCompleted?.Invoke(this, new setSessionTimerValueCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        [SoapDocumentMethod("restartSessionTimer", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("restartSessionTimerResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
        public restartSessionTimerResponse restartSessionTimer([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")] restartSessionTimerRequest restartSessionTimerRequest)
        {
            return (restartSessionTimerResponse)Invoke("restartSessionTimer", new object[] { restartSessionTimerRequest })[0];
        }

        public void restartSessionTimerAsync(restartSessionTimerRequest restartSessionTimerRequest)
        {
            restartSessionTimerAsync(restartSessionTimerRequest, null);
        }

        public void restartSessionTimerAsync(restartSessionTimerRequest restartSessionTimerRequest, object userState)
        {
            if (restartSessionTimerOperationCompleted == null)
                restartSessionTimerOperationCompleted = OnrestartSessionTimerOperationCompleted;
            InvokeAsync("restartSessionTimer", new object[] { restartSessionTimerRequest }, restartSessionTimerOperationCompleted, userState);
        }

        private void OnrestartSessionTimerOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            restartSessionTimerCompleted?.Invoke(this, new restartSessionTimerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }
}
