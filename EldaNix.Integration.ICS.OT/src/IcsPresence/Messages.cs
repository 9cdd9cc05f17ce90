namespace EldaNix.Integration.ICS.OT.IcsPresence
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public class ContactId
    {
        public ContactIdType type { get; set; }
        public string value { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public class getRichPresenceRequest
    {
        public string fwSessionId { get; set; }
        public string loginName { get; set; }
        [XmlElement("contact")]
        public ContactId[] contact { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public class getRichPresenceResponse
    {
        public ResultCode resultCode { get; set; }
        public string comment { get; set; }
        [XmlElement("presence")]
        public ImPresence[] presence { get; set; }
        [XmlElement("basicRoutingState")]
        public ContactBasicRoutingState[] basicRoutingState { get; set; }
        [XmlElement("telephonicAvailability")]
        public ContactTelephonicAvailability[] telephonicAvailability { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public class getTelephonicAvailabilityRequest
    {
        public string fwSessionId { get; set; }
        public string loginName { get; set; }
        [XmlElement("contact")]
        public ContactId[] contact { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public class getTelephonicAvailabilityResponse
    {
        public ResultCode resultCode { get; set; }
        public string comment { get; set; }
        [XmlElement("telephonicAvailability")]
        public ContactTelephonicAvailability[] telephonicAvailability { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public class ImPresence
    {
        public string contactId { get; set; }
        public PresenceState imPresence { get; set; }
    }

    /// <summary>
    /// forwardState starts as "no forward", so a contact sent without one reads as not
    /// forwarded.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public class ContactBasicRoutingState
    {
        public string contactId { get; set; }
        public ForwardState forwardState { get; set; } = new ForwardState();
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public class ForwardState
    {
        public BasicForwardType type { get; set; }
        public ForwardTargetType targetType { get; set; }
        [XmlIgnore]
        public bool targetTypeSpecified { get; set; }
        public string targetNumber { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public class ContactTelephonicAvailability
    {
        public string contactId { get; set; }
        public TelephonicAvailability telephonicAvailability { get; set; }
    }

    public class getRichPresenceCompletedEventArgs : SoapCompletedEventArgs<getRichPresenceResponse>
    {
        internal getRichPresenceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public class getTelephonicAvailabilityCompletedEventArgs : SoapCompletedEventArgs<getTelephonicAvailabilityResponse>
    {
        internal getTelephonicAvailabilityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }
}
