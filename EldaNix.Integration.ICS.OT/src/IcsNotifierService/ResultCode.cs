namespace EldaNix.Integration.ICS.OT.IcsNotifierService
{
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/notifierServiceSchema")]
    public enum ResultCode
    {
        SUCCESS,

        /// <summary>
        /// Triggered when an unknown session id has been supplied.
        /// </summary>
        ERROR_BAD_FRAMEWORK_SESSION_IDENTIFIER,

        /// <summary>
        /// Triggered if the listener application tries to perform an unsubscribe. on an unknown subscription identifier.
        /// </summary>
        ERROR_INVALID_SUBSCRIPTION,

        /// <summary>
        /// Triggered when the service is unavailable.
        /// </summary>
        ERROR_SERVICE_UNAVAILABLE,

        /// <summary>
        /// Triggered when an unacceptable value has been supplied.
        /// </summary>
        ERROR_BAD_PARAMETER_VALUE,

        /// <summary>
        /// Triggered when the client is not authorized to perform the request.
        /// </summary>
        ERROR_UNAUTHORIZED,

        /// <summary>
        /// Triggered when an unexpected service internal error has occurred.
        /// </summary>
        ERROR_SERVICE,

        /// <summary>
        /// Triggered when an critical framework error has occurred.
        /// </summary>
        ERROR_UNEXPECTED
    }
}
