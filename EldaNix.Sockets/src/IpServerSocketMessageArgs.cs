using System;

namespace EldaNix.Sockets
{
    /// <summary>
    /// Carries a text notice from the server, such as a refused connection.
    /// </summary>
    public class IpServerSocketMessageArgs : EventArgs
    {
        private readonly string _message;

        public IpServerSocketMessageArgs(string message)
        {
            _message = message;
        }

        public string Message => _message;

        public override string ToString() => _message;
    }
}
