/*
 * Response message returning one package, with its payload, to a requester.
 */
using EldaNix.Operator.ImportExport.Common.Enums;
using EldaNix.Operator.ImportExport.Common.Interfaces;

namespace EldaNix.Operator.ImportExport.Common
{
    public class Response : IResponse
    {
        public PeerInformation Peer { get; set; }

        public RequestResponseType RequestResponseType { get; set; }

        public PackageExtended Package { get; set; }

        public Response()
        {
            RequestResponseType = RequestResponseType.Response;
        }

        /// <summary>
        /// Attaches the package as given and stamps the peer with this host's LocalIpAddress and
        /// RequestPort, not with values from the request. The type tag comes from the constructor.
        /// </summary>
        public static IResponse CreateResponse(IRequest request, PackageExtended package)
        {
            return new Response
            {
                Package = package,
                Peer = PeerInformation.CreatePeerInformation(Helpers.LocalIpAddress, Helpers.RequestPort)
            };
        }
    }
}
