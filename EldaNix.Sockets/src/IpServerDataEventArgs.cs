/*
 * Read-only event data for received bytes, carrying an integer index, the data buffer and the
 * remote IPEndPoint, all fixed at construction and exposed through getters.
 */
using System;
using System.Net;

namespace EldaNix.Sockets
{
    public class IpServerDataEventArgs : EventArgs
    {
        private readonly int _index;
        private readonly byte[] _data;
        private readonly IPEndPoint _ipEndPoint;

        public IpServerDataEventArgs(int index, byte[] data, IPEndPoint ipe)
        {
            _index = index;
            _data = data;
            _ipEndPoint = ipe;
        }

        public int Index => _index;

        public byte[] Data => _data;

        public IPEndPoint IpEndPoint => _ipEndPoint;
    }
}
