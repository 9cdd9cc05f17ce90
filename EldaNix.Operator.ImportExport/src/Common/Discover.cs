/*
 * A request/response object whose constructor sets its type to Discover and creates an empty
 * PeerInformation, so Peer does not start out null.
 */
namespace EldaNix.Operator.ImportExport.Common
{
	using Enums;
	using Interfaces;

	public class Discover : IRequestResponseBase
	{
		public Discover()
		{
			Peer = new PeerInformation();
            RequestResponseType = RequestResponseType.Discover;
		}

		#region Properties

		public PeerInformation Peer { get; set; }
		public RequestResponseType RequestResponseType { get; set; }

		#endregion
	}
}
