using System.Net;

namespace EldaNix.Sockets
{
    /// <summary>
    /// One received datagram: the sender's endpoint and the bytes read.
    /// </summary>
    public class UDPData
    {
        public UDPData(IPEndPoint endPoint, byte[] data)
        {
            UDPEndPoint = endPoint;
            Data = data;
        }

        public IPEndPoint UDPEndPoint { get; }

        public byte[] Data { get; }
    }
}
