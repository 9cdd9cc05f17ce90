namespace EldaNix.Integration.ICS.OT.IcsContactProfile
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/contactprofileServiceSchema")]
    public class ContactId
    {
        public ContactIdType type { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// The profile fields asked for; a field is sent only when its ...Specified flag is set.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/contactprofileServiceSchema")]
    public class ProfileMask
    {
        public bool loginName { get; set; }
        [XmlIgnore]
        public bool loginNameSpecified { get; set; }
        public bool firstName { get; set; }
        [XmlIgnore]
        public bool firstNameSpecified { get; set; }
        public bool name { get; set; }
        [XmlIgnore]
        public bool nameSpecified { get; set; }
        public bool userType { get; set; }
        [XmlIgnore]
        public bool userTypeSpecified { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/contactprofileServiceSchema")]
    public class Profile
    {
        public string contactId { get; set; }
        public string loginName { get; set; }
        public Salutation salutation { get; set; }
        [XmlIgnore]
        public bool salutationSpecified { get; set; }
        public string firstName { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string officePhone { get; set; }
        public string collaborationId { get; set; }
        public string guiLanguage { get; set; }
        public string tuiLanguage { get; set; }
        public string timezone { get; set; }
        public UserType userType { get; set; }
        [XmlIgnore]
        public bool userTypeSpecified { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/contactprofileServiceSchema")]
    public class getContactProfileRequest
    {
        public string fwSessionId { get; set; }
        [XmlElement("contactId")]
        public ContactId[] contactId { get; set; }
        public ProfileMask mask { get; set; }
    }

    /// <summary>
    /// comment lists the numbers that gave no profile, e.g. "('2001', NOT_FOUND)('2002', NOT_FOUND)".
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/contactprofileServiceSchema")]
    public class getContactProfileResponse
    {
        public ResultCode resultCode { get; set; }
        public string comment { get; set; }
        [XmlElement("profile")]
        public Profile[] profile { get; set; }
    }

    public class getContactProfileCompletedEventArgs : SoapCompletedEventArgs<getContactProfileResponse>
    {
        internal getContactProfileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}
