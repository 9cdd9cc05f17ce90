namespace EldaNix.Integration.ICS.OT.IcsNotifierService
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <summary>
    /// Asks the server to call notificationUrl (onUserStateModified) when the state of one of
    /// the users changes.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")]
    public class subscribeRequest
    {
        public string fwSessionId { get; set; }
        public string notificationUrl { get; set; }
        [XmlElement("loginName")]
        public string[] loginNames { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")]
    public class subscribeResponse
    {
        public ResultCode resultCode { get; set; }
        public string subscriptionId { get; set; }
        public string comment { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")]
    public class unsubscribeRequest
    {
        public string fwSessionId { get; set; }
        public string subscriptionId { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")]
    public class unsubscribeResponse
    {
        public ResultCode resultCode { get; set; }
        public string comment { get; set; }
    }

    /// <summary>
    /// Keeps a subscription alive.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")]
    public class pingRequest : unsubscribeRequest
    {
    }

    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")]
    public class pingResponse : unsubscribeResponse
    {
    }

    public class subscribeCompletedEventArgs : SoapCompletedEventArgs<subscribeResponse>
    {
        internal subscribeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class unsubscribeCompletedEventArgs : SoapCompletedEventArgs<unsubscribeResponse>
    {
        internal unsubscribeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class pingCompletedEventArgs : SoapCompletedEventArgs<pingResponse>
    {
        internal pingCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}
