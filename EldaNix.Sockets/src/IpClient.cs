using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EldaNix.Sockets
{
    /// <summary>
    /// TCP client: Connect tries each address of <see cref="EndPoint"/> in turn on a background
    /// thread, raises OnConnected with the outcome, then raises OnDataReceived for each chunk read
    /// and OnDisconnected when the connection ends. With AutoReconnect it connects again a second
    /// later.
    /// </summary>
    public class IpClient
    {
        public delegate void SocketErrorDelegate(object sender, SocketError error);

        public delegate void RecvDataDelegate(object sender, byte[] data);

        public delegate void GeneralExceptionDelegate(object sender, SocketException e);

        public event SocketErrorDelegate OnConnected;
        public event SocketErrorDelegate OnDisconnected;
        public event RecvDataDelegate OnDataReceived;
        public event GeneralExceptionDelegate OnException;

        /// <summary>
        /// The server to connect to: one or more addresses of the same host and its port.
        /// </summary>
        public class RemoteEndPoint
        {
            public RemoteEndPoint(IPAddress[] addresses, int port)
            {
                Addresses = addresses;
                Port = port;
            }

            public IPAddress[] Addresses { get; }

            public int Port { get; }
        }

        private const int BufferSize = 8192;
        private const int ReconnectDelay = 1000;

        private Socket _socket;

        // Raised by each Connect, so a thread of an earlier Connect stops quietly.
        private int _generation;

        public IpClient()
        {
            AutoReconnect = true;
        }

        public RemoteEndPoint EndPoint { get; set; }

        public bool AutoReconnect { get; set; }

        public void Connect()
        {
            int generation = Interlocked.Increment(ref _generation);
            _socket?.Close();
            RemoteEndPoint endPoint = EndPoint;
            new Thread(() => ConnectThread(endPoint, generation)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Returns bytes sent, or -1 when not connected, data is null or empty, or sending fails.
        /// </summary>
        public int Send(byte[] data)
        {
            Socket socket = _socket;
            try
            {
                if (socket == null || data == null || data.Length == 0) return -1;
                int sent = 0;
                while (sent < data.Length)
                    sent += socket.Send(data, sent, data.Length - sent, SocketFlags.None);
                return sent;
            }
            catch (SocketException ex)
            {
                OnException?.Invoke(this, ex);
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        private void ConnectThread(RemoteEndPoint endPoint, int generation)
        {
            while (true)
            {
                SocketError error = SocketError.HostNotFound;
                Socket socket = null;
                foreach (IPAddress address in endPoint.Addresses)
                {
                    socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    try
                    {
                        socket.Connect(address, endPoint.Port);
                        error = SocketError.Success;
                        break;
                    }
                    catch (SocketException e)
                    {
                        error = e.SocketErrorCode;
                        socket.Close();
                        socket = null;
                    }
                }

                if (generation != _generation)
                {
                    socket?.Close();
                    return;
                }
                _socket = socket;
                OnConnected?.Invoke(this, error);

                if (socket != null)
                    error = ReadLoop(socket, generation);

                if (!AutoReconnect || generation != _generation) return;
                Trace.WriteLine("IpClient::Reconnecting to port " + endPoint.Port);
                Thread.Sleep(ReconnectDelay);
                if (generation != _generation) return;
            }
        }

        private SocketError ReadLoop(Socket socket, int generation)
        {
            var buffer = new byte[BufferSize];
            SocketError error = SocketError.Success;
            while (true)
            {
                try
                {
                    int len = socket.Receive(buffer);
                    // 0 bytes: the server closed the connection
                    if (len == 0) break;

                    var data = new byte[len];
                    Array.Copy(buffer, data, len);
                    OnDataReceived?.Invoke(this, data);
                }
                catch (SocketException e)
                {
                    error = e.SocketErrorCode;
                    // Errors caused by a newer Connect closing this socket are not reported.
                    if (generation == _generation) OnException?.Invoke(this, e);
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.Message);
                }
            }

            socket.Close();
            if (generation == _generation) OnDisconnected?.Invoke(this, error);
            return error;
        }
    }
}
