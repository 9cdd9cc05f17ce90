/*
 * Request message asking a peer for one package.
 */
using EldaNix.Operator.ImportExport.Common.Enums;
using EldaNix.Operator.ImportExport.Common.Interfaces;

namespace EldaNix.Operator.ImportExport.Common
{
    public class Request : IRequest
    {
        public Package Package { get; set; }

        public PeerInformation Peer { get; set; }

        public RequestResponseType RequestResponseType { get; set; }

        public Request()
        {
            RequestResponseType = RequestResponseType.Request;
        }

        /// <summary>
        /// Returns null for a null package. Otherwise it copies only Id and Context into a new
        /// Package, so a LocalPackage passed in loses its name, description and payload. The peer
        /// is stamped with Helpers.LocalIpAddress and RequestPort.
        /// </summary>
        public static Request CreateRequest(IPackageInfoBase package)
        {
            if (package == null)
            {
                return null;
            }
            return new Request()
            {
                Package = new Package()
                {
                    Id = package.Id,
                    Context = package.Context
                },
                Peer = PeerInformation.CreatePeerInformation(Helpers.LocalIpAddress, Helpers.RequestPort)
            };
        }
    }
}
