using EldaNix.Presence.Base.Interface;

namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// Container class for requesting the <see cref="PresenceHost"/> to discover
	/// endpoints.
	/// </summary>
	public class EndpointPingRequest : IEndpointPingRequest
	{
		/// <summary>
		/// Initialises a new instance of the <see cref="EndpointPingRequest"/> class for serialization.
		/// </summary>
		public EndpointPingRequest()
			: this(string.Empty)
		{ }

		/// <summary>
		/// Initialises a new instance of the <see cref="EndpointPingRequest"/> class using the parameters.
		/// </summary>
		/// <param name="clientIdentifier">the current client version</param>
		public EndpointPingRequest(string clientIdentifier)
		{
			// Serialization uses the empty identifier through the parameterless constructor.
			ClientIdentifier = clientIdentifier;
		}

		public string ClientIdentifier
		{
			get;
			set;
		}
		
		/// <summary>
		/// String representation.
		/// </summary>
		public override string ToString()
		{
			// Returns the raw identifier, which may be null when that was passed in.
			return ClientIdentifier;
		}
	}
}
