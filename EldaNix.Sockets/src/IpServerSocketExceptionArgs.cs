/*
 * Event data that wraps a single SocketException, set in the constructor and read back through the
 * Exception property.
 */
using System;
using System.Net.Sockets;

namespace EldaNix.Sockets
{
    public class IpServerSocketExceptionArgs : EventArgs
    {
        private readonly SocketException _exception;
        public IpServerSocketExceptionArgs(SocketException exception)
        {
            _exception = exception;
        }

        public SocketException Exception => _exception;
    }
}
