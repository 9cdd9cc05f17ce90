using System;

using EldaNix.Presence.Base.Interface;

namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// Container class for the results of a <see cref="EndpointPingRequest"/>.
	/// </summary>
	public class EndpointPingResponse : IEndpointPingResponse
	{
		/// <summary>
		/// Initialises a new instance of the <see cref="EndpointPingResponse"/> class for serialization.
		/// </summary>
		public EndpointPingResponse()
			: this(new System.Version(), (IEndpointPingRequest)null)
		{ }

		/// <summary>
		/// Initialises a new instance of the <see cref="EndpointPingResponse"/> class using the parameters.
		/// </summary>
		/// <param name="endpointVersion">the current endpoint version</param>
		/// <param name="request">the request to which this results belong.</param>
		public EndpointPingResponse(System.Version endpointVersion, IEndpointPingRequest request)
		{
			// The version is stored as text; a null version throws here.
			EndPointVersion = endpointVersion.ToString();
			Request = request;
			// A new response starts as failed with an empty message until the endpoint fills it
			// in.
			Success = false;
			Response = string.Empty;
		}
		public IEndpointPingRequest Request
		{
			get;
			set;
		}

		public bool Success
		{
			get;
			set;
		}

		public string Response
		{
			get;
			set;
		}

		public string EndPointVersion
		{
			get;
			set;
		}
	}
}
