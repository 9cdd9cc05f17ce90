namespace EldaNix.Integration.ICS.OT.IcsLocatorService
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
    [WebServiceBinding(Name = "IcsLocatorServiceBinding", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locatorService")]
    public partial class IcsLocatorService : SoapHttpClientProtocol, EldaNix.Integration.ICS.OT.Api.Locator.IAlcServiceLocatorService
    {
        private SendOrPostCallback getServicesTagsOperationCompleted;
        private SendOrPostCallback getServicesLocationOperationCompleted;

        public event getServicesTagsCompletedEventHandler getServicesTagsCompleted;
        public event getServicesLocationCompletedEventHandler getServicesLocationCompleted;

        [SoapDocumentMethod("getServicesTags", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getServicesTagsResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/06/17/ics/locatorSchema")]
        public getServicesTagsResponse getServicesTags([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/06/17/ics/locatorSchema")] getServicesTagsRequest getServicesTagsRequest)
        {
            return (getServicesTagsResponse)Invoke("getServicesTags", new object[] { getServicesTagsRequest })[0];
        }

        public void getServicesTagsAsync(getServicesTagsRequest getServicesTagsRequest)
        {
            getServicesTagsAsync(getServicesTagsRequest, null);
        }

        public void getServicesTagsAsync(getServicesTagsRequest getServicesTagsRequest, object userState)
        {
            if (getServicesTagsOperationCompleted == null)
                getServicesTagsOperationCompleted = OngetServicesTagsOperationCompleted;
            InvokeAsync("getServicesTags", new object[] { getServicesTagsRequest }, getServicesTagsOperationCompleted, userState);
        }

        private void OngetServicesTagsOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            getServicesTagsCompleted?.Invoke(this, new getServicesTagsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        [SoapDocumentMethod("getServicesLocation", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getServicesLocationResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locatorServiceSchema")]
        public getServicesLocationResponse getServicesLocation([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locatorServiceSchema")] getServicesLocationRequest getServicesLocationRequest)
        {
            return (getServicesLocationResponse)Invoke("getServicesLocation", new object[] { getServicesLocationRequest })[0];
        }

        public void getServicesLocationAsync(getServicesLocationRequest getServicesLocationRequest)
        {
            getServicesLocationAsync(getServicesLocationRequest, null);
        }

        public void getServicesLocationAsync(getServicesLocationRequest getServicesLocationRequest, object userState)
        {
            if (getServicesLocationOperationCompleted == null)
                getServicesLocationOperationCompleted = OngetServicesLocationOperationCompleted;
            InvokeAsync("getServicesLocation", new object[] { getServicesLocationRequest }, getServicesLocationOperationCompleted, userState);
        }

        private void OngetServicesLocationOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            getServicesLocationCompleted?.Invoke(this, new getServicesLocationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }
}
