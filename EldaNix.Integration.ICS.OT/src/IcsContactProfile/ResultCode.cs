namespace EldaNix.Integration.ICS.OT.IcsContactProfile
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <summary>
    /// Result code contact name type enumeration.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/contactprofileServiceSchema")]
    public enum ResultCode
    {
        SUCCESS,

        NOT_FOUND,

        ERROR_BAD_FRAMEWORK_SESSION_IDENTIFIER,

        ERROR_SERVICE_UNAVAILABLE,

        ERROR_BAD_PARAMETER_VALUE,

        ERROR_UNAUTHORIZED,

        ERROR_SERVICE,

        ERROR_UNEXPECTED
    }
}
