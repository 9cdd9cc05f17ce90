/*
 * Read-only event data for a socket error, holding an integer index, the SocketError code and the
 * remote IPEndPoint, each set once by the constructor and exposed unchanged.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace EldaNix.Sockets
{
    public class IpServerErrorEventArgs : EventArgs
    {
        private readonly int _index;
        private readonly SocketError _sError;
        private readonly IPEndPoint _ipEndPoint;

        public IpServerErrorEventArgs(int index, SocketError error, IPEndPoint ipe)
        {
            _index = index;
            _sError = error;
            _ipEndPoint = ipe;
        }

        public int Index => _index;

        public SocketError ServerSocketError => _sError;

        public IPEndPoint IpEndPoint => _ipEndPoint;
    }
}
