/*
 * Common message header: the sender's peer information and the type tag that Deserialize reads.
 */
using EldaNix.Operator.ImportExport.Common.Enums;

namespace EldaNix.Operator.ImportExport.Common.Interfaces
{
    public interface IRequestResponseBase
    {
        PeerInformation Peer { get; set; }

        RequestResponseType RequestResponseType { get; set; }
    }
}
