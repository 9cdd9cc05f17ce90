namespace EldaNix.Integration.ICS.OT.IcsNotifierService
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
    [WebServiceBinding(Name = "IcsNotifierServiceBinding", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierService")]
    public partial class IcsNotifierService : SoapHttpClientProtocol, IIcsNotifierService
    {
        private SendOrPostCallback subscribeOperationCompleted;
        private SendOrPostCallback unsubscribeOperationCompleted;
        private SendOrPostCallback pingOperationCompleted;

        public event subscribeCompletedEventHandler subscribeCompleted;
        public event unsubscribeCompletedEventHandler unsubscribeCompleted;
        public event pingCompletedEventHandler pingCompleted;

        [SoapDocumentMethod("subscribe", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("subscribeResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")]
        public subscribeResponse subscribe([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")] subscribeRequest subscribeRequest)
        {
            return (subscribeResponse)Invoke("subscribe", new object[] { subscribeRequest })[0];
        }

        public void subscribeAsync(subscribeRequest subscribeRequest)
        {
            subscribeAsync(subscribeRequest, null);
        }

        public void subscribeAsync(subscribeRequest subscribeRequest, object userState)
        {
            if (subscribeOperationCompleted == null)
                subscribeOperationCompleted = OnsubscribeOperationCompleted;
            InvokeAsync("subscribe", new object[] { subscribeRequest }, subscribeOperationCompleted, userState);
        }

        private void OnsubscribeOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            subscribeCompleted?.Invoke(this, new subscribeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        [SoapDocumentMethod("unsubscribe", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("unsubscribeResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")]
        public unsubscribeResponse unsubscribe([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")] unsubscribeRequest unsubscribeRequest)
        {
            return (unsubscribeResponse)Invoke("unsubscribe", new object[] { unsubscribeRequest })[0];
        }

        public void unsubscribeAsync(unsubscribeRequest unsubscribeRequest)
        {
            unsubscribeAsync(unsubscribeRequest, null);
        }

        public void unsubscribeAsync(unsubscribeRequest unsubscribeRequest, object userState)
        {
            if (unsubscribeOperationCompleted == null)
                unsubscribeOperationCompleted = OnunsubscribeOperationCompleted;
            InvokeAsync("unsubscribe", new object[] { unsubscribeRequest }, unsubscribeOperationCompleted, userState);
        }

        private void OnunsubscribeOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            unsubscribeCompleted?.Invoke(this, new unsubscribeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        [SoapDocumentMethod("ping", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("pingResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")]
        public pingResponse ping([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")] pingRequest pingRequest)
        {
            return (pingResponse)Invoke("ping", new object[] { pingRequest })[0];
        }

        public void pingAsync(pingRequest pingRequest)
        {
            pingAsync(pingRequest, null);
        }

        public void pingAsync(pingRequest pingRequest, object userState)
        {
            if (pingOperationCompleted == null)
                pingOperationCompleted = OnpingOperationCompleted;
            InvokeAsync("ping", new object[] { pingRequest }, pingOperationCompleted, userState);
        }

        private void OnpingOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            pingCompleted?.Invoke(this, new pingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }
}
