/*
 * Offer message listing the packages a peer has available. A fresh instance has a blank peer, the
 * Offer tag and an empty list, so no member starts null.
 */
using System.Collections.Generic;
using System.Net;
using EldaNix.Operator.ImportExport.Common.Enums;
using EldaNix.Operator.ImportExport.Common.Interfaces;

namespace EldaNix.Operator.ImportExport.Common
{
    public class Offer : IOffer
    {
        public PeerInformation Peer { get; set; }

        public RequestResponseType RequestResponseType { get; set; }

        public List<Package> Packages { get; set; }

        public Offer()
        {
            Peer = new PeerInformation();
            // The tag is set here so that Deserialize on the receiving side picks Offer.
            RequestResponseType = RequestResponseType.Offer;
            Packages = new List<Package>();
        }

        /// <summary>
        /// Assigns the given list by reference without copying it, and stamps the peer with localIp
        /// and RequestPort.
        /// </summary>
        public static IOffer CreateOffer(List<Package> packages, IPAddress localIp)
        {
            return new Offer
            {
                Packages = packages,
                Peer = PeerInformation.CreatePeerInformation(localIp, Helpers.RequestPort)
            };
        }
    }
}
