/*
 * Sends each string written through the listener base as one UDP datagram to a configured
 * endpoint. The endpoint starts at any-address port 6321 and is set through ServerAddress and
 * Port, which fall back to loopback and 6321. The UdpClient is created on the first write, and
 * while it exists both setters throw. Close releases the client so the endpoint can be changed
 * again.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace EldaNix.Diagnostics
{
    public class UdpPortWriter : TraceListenerBase
    {
        private UdpClient connectionClient;
        // The default port is 6321. Set here, before the base constructor applies the init string
        // to ServerAddress and Port.
        private IPEndPoint ipe = new IPEndPoint(IPAddress.Any, 6321);

        public UdpPortWriter()
            : this(string.Empty)
        {
        }

        public UdpPortWriter(string initData)
            : base(initData)
        {
            connectionClient = null;
        }

        public UdpPortWriter(string server, int port)
        {
            connectionClient = null;
            // Starts from loopback on port 6321 before the setters below replace the address and
            // port.
            ipe = new IPEndPoint(IPAddress.Loopback, 6321);
            ServerAddress = server;
            Port = port;
        }

        #region Public Properties
        public string ServerAddress
        {
            get
            {
                return (ipe.Address.ToString());
            }
            set
            {
                if (connectionClient == null)
                {
                    if (value != null && value != string.Empty)
                    {
                        try
                        {
                            // The first resolved address is used, and it may be IPv4 or IPv6; any
                            // lookup failure falls back to loopback.
                            ipe.Address = Dns.GetHostEntry(value).AddressList[0];
                        }
                        catch
                        {
                            ipe.Address = IPAddress.Loopback;
                        }
                    }
                    else
                    {
                        ipe.Address = IPAddress.Loopback;
                    }
                }
                else
                {
                    throw new InvalidOperationException("The server address can not be changed while the log is running.");
                }
            }
        }

        public int Port
        {
            get
            {
                return ipe.Port;
            }
            set
            {
                // A port of 0 maps to 6321, so after Port = 0 the getter returns 6321.
                if (connectionClient == null)
                    ipe.Port = (value != 0) ? value : 6321;
                else
                    throw new InvalidOperationException("The port can not be changed while the log is running.");
            }
        }
        #endregion

        #region Private Methods
        protected override void WriteToBackStore(string str)
        {
            try
            {
                // The client is created on the first message, which is also what locks
                // ServerAddress and Port; its socket takes the endpoint's address family.
                if (connectionClient == null)
                    connectionClient = new UdpClient(ipe.AddressFamily);
                // Encoding.Default turns the text into bytes, sent as one datagram per call; any
                // send failure is dropped by the empty catch.
                byte[] sendBytes = Encoding.Default.GetBytes(str);
                connectionClient.Send(sendBytes, sendBytes.Length, ipe);
            }
            catch
            {
            }
        }
        #endregion

        #region Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
        }

        public override void Close()
        {
            if (connectionClient != null)
            {
                connectionClient.Close();
                // Clearing the field unlocks ServerAddress and Port, and the next write creates a
                // new client.
                connectionClient = null;
            }
            base.Close();
        }
        #endregion
    }
}
