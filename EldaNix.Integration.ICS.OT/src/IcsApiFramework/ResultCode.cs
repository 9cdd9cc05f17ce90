namespace EldaNix.Integration.ICS.OT.IcsApiFramework
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/apiframeworkServiceSchema")]
    public enum ResultCode
    {
        SUCCESS,

        SUCCESS_PWD_TO_CHANGE,

        ERROR_AUTHENTICATION_FAILED,

        ERROR_BAD_FRAMEWORK_SESSION_IDENTIFIER,

        ERROR_LICENSE_REQUIRED,

        ERROR_SERVICE_UNAVAILABLE,

        ERROR_BAD_PARAMETER_VALUE,

        ERROR_SERVICE,

        ERROR_UNEXPECTED
    }
}
