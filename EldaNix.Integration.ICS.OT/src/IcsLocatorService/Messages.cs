namespace EldaNix.Integration.ICS.OT.IcsLocatorService
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locator")]
    public class RequesterId
    {
        public RequesterRole role { get; set; }
        public RequesterIdType type { get; set; }
        public string value { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locator")]
    public class Requester
    {
        public RequesterId requesterId { get; set; }
    }

    /// <summary>
    /// The service tags asked for, combined with operator (OR: any of them).
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locator")]
    public class Tags
    {
        public OperatorCode @operator { get; set; }
        [XmlElement("tag")]
        public string[] tags { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locator")]
    public class ServiceLocation
    {
        public string serviceName { get; set; }
        public string privateUrl { get; set; }
        public string publicUrl { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locatorServiceSchema")]
    public class getServicesLocationRequest
    {
        public string version { get; set; }
        public Requester requester { get; set; }
        public Tags tags { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locatorServiceSchema")]
    public class getServicesLocationResponse
    {
        public ResultCode resultCode { get; set; }
        [XmlElement("location")]
        public ServiceLocation[] locations { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/06/17/ics/locatorSchema")]
    public class getServicesTagsRequest
    {
        public string version { get; set; }
        public Requester requester { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/06/17/ics/locatorSchema")]
    public class getServicesTagsResponse
    {
        public ResultCode resultCode { get; set; }
        [XmlElement("tag")]
        public string[] tags { get; set; }
    }

    public class getServicesLocationCompletedEventArgs : SoapCompletedEventArgs<getServicesLocationResponse>, IgetServicesInfoCompletedEventArgs
    {
        internal getServicesLocationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public class getServicesTagsCompletedEventArgs : SoapCompletedEventArgs<getServicesTagsResponse>, IgetServicesInfoCompletedEventArgs
    {
        internal getServicesTagsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }
}
