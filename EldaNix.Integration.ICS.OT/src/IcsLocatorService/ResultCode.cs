namespace EldaNix.Integration.ICS.OT.IcsLocatorService
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locatorServiceSchema")]
    public enum ResultCode
    {
        /// <summary>
        /// Api Locator Service found a matching service.
        /// </summary>
        SUCCESS,

        /// <summary>
        /// Login of the client application failed.
        /// </summary>
        ERROR_AUTHENTICATION_FAILED,

        /// <summary>
        /// For future use.
        /// </summary>
        ERROR_LICENSE_REQUIRED,

        /// <summary>
        /// Api Locator Service is unavailable.
        /// </summary>
        ERROR_SERVICE_UNAVAILABLE,

        /// <summary>
        /// Api Locator Service has received an incorrect parameter.
        /// </summary>
        ERROR_BAD_PARAMETER_VALUE,

        /// <summary>
        /// An unexpected error has occurred while processing the request.
        /// </summary>
        ERROR_SERVICE,

        /// <summary>
        /// An unexpected error has occurred in the Locator component.
        /// </summary>
        ERROR_UNEXPECTED,

        /// <summary>
        /// Api Locator Service did not find any service for this tag set.
        /// </summary>
        NO_SERVICE_MATCH,

        /// <summary>
        /// Api Locator Service does not recognize some tag(s).
        /// </summary>
        UNKNOWN_TAG
    }
}
