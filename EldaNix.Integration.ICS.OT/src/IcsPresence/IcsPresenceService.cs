namespace EldaNix.Integration.ICS.OT.IcsPresence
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
    [WebServiceBinding(Name = "IcsPresenceServiceBinding", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceService")]
    public partial class IcsPresenceService : SoapHttpClientProtocol, IIcsPresenceService
    {
        private SendOrPostCallback getRichPresenceOperationCompleted;
        private SendOrPostCallback getTelephonicAvailabilityOperationCompleted;

        public event getRichPresenceCompletedEventHandler getRichPresenceCompleted;
        public event getTelephonicAvailabilityCompletedEventHandler getTelephonicAvailabilityCompleted;

        [SoapDocumentMethod("getRichPresence", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getRichPresenceResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
        public getRichPresenceResponse getRichPresence([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")] getRichPresenceRequest getRichPresenceRequest)
        {
            return (getRichPresenceResponse)Invoke("getRichPresence", new object[] { getRichPresenceRequest })[0];
        }

        public void getRichPresenceAsync(getRichPresenceRequest getRichPresenceRequest)
        {
            getRichPresenceAsync(getRichPresenceRequest, null);
        }

        public void getRichPresenceAsync(getRichPresenceRequest getRichPresenceRequest, object userState)
        {
            if (getRichPresenceOperationCompleted == null)
                getRichPresenceOperationCompleted = OngetRichPresenceOperationCompleted;
            InvokeAsync("getRichPresence", new object[] { getRichPresenceRequest }, getRichPresenceOperationCompleted, userState);
        }

        private void OngetRichPresenceOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            getRichPresenceCompleted?.Invoke(this, new getRichPresenceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        [SoapDocumentMethod("getTelephonicAvailability", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getTelephonicAvailabilityResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
        public getTelephonicAvailabilityResponse getTelephonicAvailability([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")] getTelephonicAvailabilityRequest getTelephonicAvailabilityRequest)
        {
            return (getTelephonicAvailabilityResponse)Invoke("getTelephonicAvailability", new object[] { getTelephonicAvailabilityRequest })[0];
        }

        public void getTelephonicAvailabilityAsync(getTelephonicAvailabilityRequest getTelephonicAvailabilityRequest)
        {
            getTelephonicAvailabilityAsync(getTelephonicAvailabilityRequest, null);
        }

        public void getTelephonicAvailabilityAsync(getTelephonicAvailabilityRequest getTelephonicAvailabilityRequest, object userState)
        {
            if (getTelephonicAvailabilityOperationCompleted == null)
                getTelephonicAvailabilityOperationCompleted = OngetTelephonicAvailabilityOperationCompleted;
            InvokeAsync("getTelephonicAvailability", new object[] { getTelephonicAvailabilityRequest }, getTelephonicAvailabilityOperationCompleted, userState);
        }

        private void OngetTelephonicAvailabilityOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            getTelephonicAvailabilityCompleted?.Invoke(this, new getTelephonicAvailabilityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }
}
