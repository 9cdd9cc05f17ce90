namespace EldaNix.Integration.ICS.OT.IcsContactProfile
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
    [WebServiceBinding(Name = "IcsContactProfileServiceBinding", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/contactprofileService")]
    public partial class IcsContactProfileService : SoapHttpClientProtocol, IIcsContactProfileService
    {
        private SendOrPostCallback getContactProfileOperationCompleted;

        public event getContactProfileCompletedEventHandler getContactProfileCompleted;

        [SoapDocumentMethod("getContactProfile", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getContactProfileResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/contactprofileServiceSchema")]
        public getContactProfileResponse getContactProfile([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/contactprofileServiceSchema")] getContactProfileRequest getContactProfileRequest)
        {
            return (getContactProfileResponse)Invoke("getContactProfile", new object[] { getContactProfileRequest })[0];
        }

        public void getContactProfileAsync(getContactProfileRequest getContactProfileRequest)
        {
            getContactProfileAsync(getContactProfileRequest, null);
        }

        public void getContactProfileAsync(getContactProfileRequest getContactProfileRequest, object userState)
        {
            if (getContactProfileOperationCompleted == null)
                getContactProfileOperationCompleted = OngetContactProfileOperationCompleted;
            InvokeAsync("getContactProfile", new object[] { getContactProfileRequest }, getContactProfileOperationCompleted, userState);
        }

        private void OngetContactProfileOperationCompleted(object arg)
        {
            var e = (InvokeCompletedEventArgs)arg;
            getContactProfileCompleted?.Invoke(this, new getContactProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }
}
