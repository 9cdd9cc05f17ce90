namespace EldaNix.Integration.ICS.OT.Api.Locator
{
    using System.Text;
    using System.Windows.Forms;

    using EldaNix.Extensions;

    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Linq;

    /// <summary>
    /// Represents the service locator events.
    /// </summary>
    public interface IAlcServiceLocatorService
    {
        #region Fields

        /// <summary>
        /// Event arguments for the getServicesTags operation.
        /// </summary>
        event IcsLocatorService.getServicesTagsCompletedEventHandler getServicesTagsCompleted;

        /// <summary>
        /// Event arguments for the getServicesLocation operation.
        /// </summary>
        event IcsLocatorService.getServicesLocationCompletedEventHandler getServicesLocationCompleted;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the soap protocol version.
        /// </summary>
        /// <remarks>The SOAP version used.</remarks>
        SoapProtocolVersion SoapVersion { get; set; }

        /// <summary>
        /// Gets or sets the allow auto redirect.
        /// </summary>
        /// <remarks>Indicates whether the request should follow redirect responses.  Returns `true` if the request should automatically follow redirects sent by the server; otherwise, `false`.</remarks>
        bool AllowAutoRedirect { get; set; }

        /// <summary>
        /// Gets or sets the cookie container.
        /// </summary>
        /// <remarks>Returns the object that is used to provide outgoing cookies to the current Web request.</remarks>
        System.Net.CookieContainer CookieContainer { get; set; }

        /// <summary>
        /// Gets the client certificates.
        /// </summary>
        /// <remarks>Gets a collection of client certificates.</remarks>
        System.Security.Cryptography.X509Certificates.X509CertificateCollection ClientCertificates { get; }

        /// <summary>
        /// Gets or sets the enable decompression.
        /// </summary>
        /// <remarks>Returns `true` if decompressed data is returned from the server; otherwise, `false`.</remarks>
        bool EnableDecompression { get; set; }

        /// <summary>
        /// Gets or sets the the user agent.
        /// </summary>
        /// <remarks>Returns the value of the User-agent header.  The default is a string built from the.NET Framework version, the operating system, and the CLR version, formatted as follows:
        /// `.NET CLR  ; `.NET Framework version`; OS`; `operating system version`; .NET CLR `common language runtime version``</remarks>
        string UserAgent { get; set; }

        /// <summary>
        /// Gets or sets the proxy.
        /// </summary>
        /// <remarks>Gets or sets the proxy information for the Web request.</remarks>
        System.Net.IWebProxy Proxy { get; set; }

        /// <summary>
        /// Gets or sets the unsafe authenticated connection sharing.
        /// </summary>
        /// <remarks>Controls whether NTLM connections are shared between NTLM protected requests.</remarks>
        bool UnsafeAuthenticatedConnectionSharing { get; set; }

        /// <summary>
        /// Gets or sets the credentials.
        /// </summary>
        /// <remarks>Gets or sets the network credentials that are send with the request.</remarks>
        System.Net.ICredentials Credentials { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether the default credentials should be used.
        /// </summary>
        /// <remarks>Gets or sets whether the request should use the default credentials.</remarks>
        bool UseDefaultCredentials { get; set; }

        /// <summary>
        /// Gets or sets the name of the connection group.
        /// </summary>
        /// <remarks>
        /// Gets or sets the name of the connection group. This property should be set to group outgoing client requests to a resource. Use it to set different credentials to access the resource.
        /// </remarks>
        string ConnectionGroupName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to pre-authenticate.
        /// </summary>
        /// <remarks>Returns a Boolean value that indicates whether the destination server is pre-authenticated.</remarks>
        bool PreAuthenticate { get; set; }

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <remarks>Returns the URL that the request is being sent to.</remarks>
        string Url { get; set; }

        /// <summary>
        /// Gets or sets the request encoding.
        /// </summary>
        /// <remarks>Get and sets the encoding used to format requests</remarks>
        System.Text.Encoding RequestEncoding { get; set; }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <remarks>The time-out value in milliseconds. The default value is 100,000 milliseconds (100 seconds).</remarks>
        int Timeout { get; set; }

        /// <summary>
        /// Gets or sets the site.
        /// </summary>
        /// <remarks>The associated site.</remarks>
        ISite Site { get; set; }

        /// <summary>
        /// Gets the container.
        /// </summary>
        /// <remarks>Provides an IContainer interface that contains the internal collection of components.</remarks>
        IContainer Container { get; }

        #endregion

        #region Members

        /// <summary>
        /// Gets the services tags.
        /// </summary>
        /// <param name="getServicesTagsRequest">getServicesTags request.</param>
        /// <returns>The getServicesTags response.</returns>
        [SoapDocumentMethod("getServicesTags", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getServicesTagsResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/06/17/ics/locatorSchema")]
        IcsLocatorService.getServicesTagsResponse getServicesTags([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/06/17/ics/locatorSchema")] IcsLocatorService.getServicesTagsRequest getServicesTagsRequest);

        /// <summary>
        /// Gets the services tags asynchronously.
        /// </summary>
        /// <param name="getServicesTagsRequest">getServicesTags request.</param>
        void getServicesTagsAsync(IcsLocatorService.getServicesTagsRequest getServicesTagsRequest);

        /// <summary>
        /// Gets the services tags asynchronously.
        /// </summary>
        /// <param name="getServicesTagsRequest">getServicesTags request.</param>
        /// <param name="userState">Additional data.</param>
        void getServicesTagsAsync(IcsLocatorService.getServicesTagsRequest getServicesTagsRequest, object userState);

        /// <summary>
        /// Gets the services location.
        /// </summary>
        /// <param name="getServicesLocationRequest">getServicesLocation request.</param>
        /// <returns>The getServicesLocation response.</returns>
        [SoapDocumentMethod("getServicesLocation", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getServicesLocationResponse", Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locatorServiceSchema")]
        IcsLocatorService.getServicesLocationResponse getServicesLocation([XmlElement(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locatorServiceSchema")] IcsLocatorService.getServicesLocationRequest getServicesLocationRequest);

        /// <summary>
        /// Gets the services location asynchronously.
        /// </summary>
        /// <param name="getServicesLocationRequest">getServicesLocation request.</param>
        void getServicesLocationAsync(IcsLocatorService.getServicesLocationRequest getServicesLocationRequest);

        /// <summary>
        /// Gets the services location asynchronously.
        /// </summary>
        /// <param name="getServicesLocationRequest">getServicesLocation request.</param>
        /// <param name="userState">Additional data.</param>
        void getServicesLocationAsync(IcsLocatorService.getServicesLocationRequest getServicesLocationRequest, object userState);

        /// <summary>
        /// Cancels a pending asynchronous call.
        /// </summary>
        /// <param name="userState">The state of the call to cancel.</param>
        void CancelAsync(object userState);

        /// <summary>
        /// Service discovery.
        /// </summary>
        /// <remarks>Dynamically binds to the service described in the discovery document at the url.</remarks>
        void Discover();

        /// <summary>
        /// Aborts the operation of the locator.
        /// </summary>
        /// <remarks>Aborts if the thread that is currently checking a request for a response is terminated abnormally.</remarks>
        void Abort();

        /// <summary>
        /// Releases all resources used by the object..
        /// </summary>
        /// <remarks>Is used to reclaim memory used by objects that are not being used.</remarks>
        void Dispose();

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        string ToString();

        /// <summary>
        /// Occurs when the component is disposed by a call to Dispose.
        /// </summary>
        /// <remarks>Occurs when the component is disposed.</remarks>
        event EventHandler Disposed;

        /// <summary>
        /// Retrieves the current lifetime service object that controls the lifetime policy for this instance.
        /// </summary>
        /// <returns>An object of type System.Runtime.Remoting.Lifetime.ILease used to control the lifetime policy for this instance. This is the current lifetime service object for this instance.</returns>
        object GetLifetimeService();

        /// <summary>
        /// Obtains a lifetime service object to control the lifetime policy for this instance.
        /// </summary>
        /// <returns>An object of type System.Runtime.Remoting.Lifetime.ILease used to control the lifetime policy for this instance. This is the current lifetime service object for this instance if one exists; otherwise, a new lifetime service object initialized to the value of the System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManagerPollTime property.</returns>
        object InitializeLifetimeService();

        /// <summary>
        /// Creates an object that encapsulates all the information required to activate a server object.
        /// </summary>
        /// <param name="requestedType">Information about the type of object being activated.</param>
        /// <returns>An object that contains all the information required to activate a server object.</returns>
        System.Runtime.Remoting.ObjRef CreateObjRef(Type requestedType);
        #endregion
    }
}
