/*
 * Minimal message shape that Deserialize parses first, just to read the type tag and peer.
 */
using EldaNix.Operator.ImportExport.Common.Enums;
using EldaNix.Operator.ImportExport.Common.Interfaces;

namespace EldaNix.Operator.ImportExport.Common
{
    public class RequestResponseBase : IRequestResponseBase
    {
        public PeerInformation Peer { get; set; }

        public RequestResponseType RequestResponseType { get; set; }
    }
}
