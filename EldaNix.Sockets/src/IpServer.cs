using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EldaNix.Sockets
{
    /// <summary>
    /// TCP server: accepts clients on a background thread, reads each client on its own thread
    /// and raises the <see cref="ITcpIpServer"/> events. A client is known by the index handed
    /// out when it connected.
    /// </summary>
    public class IpServer : ITcpIpServer
    {
        public event EventHandler<IpServerDataEventArgs> OnDataReceived;
        public event EventHandler<IpServerErrorEventArgs> OnDisconnected;
        public event EventHandler<IpServerErrorEventArgs> OnConnected;
        public event EventHandler<IpServerSocketExceptionArgs> OnException;
        public event EventHandler<IpServerSocketMessageArgs> OnMessage;

        private readonly IPEndPoint _endPoint;
        private readonly bool _dualMode;
        /// <summary>
        /// Guarded by lock(_clients). The accept thread adds entries and only CloseClient removes
        /// them, so whichever caller removes an entry first is the one that closes it.
        /// </summary>
        private readonly Dictionary<int, Tuple<Socket, IPEndPoint>> _clients = new Dictionary<int, Tuple<Socket, IPEndPoint>>();
        private Socket _listener;
        /// <summary>
        /// Only ever incremented, so indexes are not reused while this server lives. The first
        /// client gets 1.
        /// </summary>
        private int _lastIndex;
        /// <summary>
        /// Volatile because Start and Stop write it on caller threads while the accept thread reads
        /// it.
        /// </summary>
        private volatile bool _isStarted;

        /// <summary>
        /// Creates a server for the given local end point; Start binds it.
        /// </summary>
        /// <param name="endPoint">The local end point to listen on</param>
        /// <param name="dualMode">For an IPv6 end point, whether IPv4 clients are accepted too</param>
        public IpServer(IPEndPoint endPoint, bool dualMode)
        {
            _endPoint = endPoint;
            _dualMode = dualMode;
            RcvBufferSize = 8192;
            MaxConnections = int.MaxValue;
        }

        public bool IsStarted => _isStarted;

        public int ClientCount
        {
            get { lock (_clients) return _clients.Count; }
        }

        /// <summary>
        /// Each read thread reads this once when it starts, so a change affects only clients that
        /// connect later.
        /// </summary>
        public int RcvBufferSize { get; set; }

        public int MaxConnections { get; set; }

        public bool Start()
        {
            return Start(_endPoint);
        }

        public bool Start(IPEndPoint peer)
        {
            if (_isStarted)
            {
                // A second Start reports IsConnected and leaves the running listener untouched.
                OnException?.Invoke(this, new IpServerSocketExceptionArgs(new SocketException((int)SocketError.IsConnected)));
                return false;
            }

            var listener = new Socket(peer.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // DualMode is only valid on an IPv6 socket and must be set before Bind.
                if (peer.AddressFamily == AddressFamily.InterNetworkV6)
                    listener.DualMode = _dualMode;
                listener.Bind(peer);
                // Up to 10 connections may wait in the queue between Accept calls.
                listener.Listen(10);
            }
            catch (SocketException e)
            {
                listener.Close();
                OnException?.Invoke(this, new IpServerSocketExceptionArgs(e));
                return false;
            }

            _listener = listener;
            _isStarted = true;
            // The thread gets the local listener rather than the field, so Stop setting _listener
            // to null does not affect the loop. As a background thread it does not keep the
            // process alive.
            new Thread(() => AcceptThread(listener)) { IsBackground = true }.Start();
            return true;
        }

        public void Stop()
        {
            // Cleared first so the accept loop, when Close interrupts Accept, exits quietly.
            _isStarted = false;
            _listener?.Close();
            _listener = null;

            int[] indexes;
            // The keys are copied under the lock, and the clients are closed outside it.
            // CloseClient takes the lock and removes entries, which would break a live
            // enumeration.
            lock (_clients) indexes = _clients.Keys.ToArray();
            foreach (int index in indexes)
                CloseClient(index, SocketError.Success);
        }

        /// <summary>
        /// Sends all bytes to the client; returns the count sent, or -1 when the client is unknown
        /// or the send fails.
        /// </summary>
        public int Send(int index, byte[] bytes)
        {
            Socket socket;
            lock (_clients)
            {
                // The lock is held only for the lookup, so a slow send never blocks the accept
                // thread or other clients.
                if (!_clients.TryGetValue(index, out var client) || bytes == null) return -1;
                socket = client.Item1;
            }

            try
            {
                int sent = 0;
                // Socket.Send may accept fewer bytes than asked, so this loops until all are sent.
                // An empty array returns 0.
                while (sent < bytes.Length)
                    sent += socket.Send(bytes, sent, bytes.Length - sent, SocketFlags.None);
                return sent;
            }
            catch (SocketException e)
            {
                OnException?.Invoke(this, new IpServerSocketExceptionArgs(e));
                return -1;
            }
            catch (ObjectDisposedException)
            {
                // The client was closed concurrently, so this returns -1 without an event.
                return -1;
            }
        }

        public void Disconnect(int index)
        {
            CloseClient(index, SocketError.Success);
        }

        private void AcceptThread(Socket listener)
        {
            while (_isStarted)
            {
                Socket socket;
                try
                {
                    socket = listener.Accept();
                }
                catch (SocketException e)
                {
                    // After Stop closes the listener, Accept may throw here. _isStarted is already
                    // false, so nothing is reported and the loop ends.
                    if (_isStarted) OnException?.Invoke(this, new IpServerSocketExceptionArgs(e));
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }

                var ipe = (IPEndPoint)socket.RemoteEndPoint;
                int index = -1;
                lock (_clients)
                {
                    // The limit check and the index assignment happen under one lock, so
                    // concurrent counts cannot exceed MaxConnections.
                    if (_clients.Count < MaxConnections)
                    {
                        index = ++_lastIndex;
                        _clients.Add(index, Tuple.Create(socket, ipe));
                    }
                }

                if (index < 0)
                {
                    socket.Close();
                    OnMessage?.Invoke(this, new IpServerSocketMessageArgs($"Connection from {ipe} refused: {MaxConnections} connection(s) allowed"));
                    continue;
                }

                // This is raised before the read thread starts, so handlers see the connect before
                // any data from that client.
                OnConnected?.Invoke(this, new IpServerErrorEventArgs(index, SocketError.Success, ipe));
                new Thread(() => ReadThread(index, socket, ipe)) { IsBackground = true }.Start();
            }
            Trace.WriteLine("IpServer::AcceptThread()::Exiting");
        }

        private void ReadThread(int index, Socket socket, IPEndPoint ipe)
        {
            var buffer = new byte[RcvBufferSize];
            SocketError error = SocketError.Success;
            while (true)
            {
                try
                {
                    int len = socket.Receive(buffer);
                    // 0 bytes: the client closed the connection
                    if (len == 0) break;

                    // The receive buffer is reused, so each event gets its own copy that handlers
                    // may keep.
                    var data = new byte[len];
                    Array.Copy(buffer, data, len);
                    OnDataReceived?.Invoke(this, new IpServerDataEventArgs(index, data, ipe));
                }
                catch (SocketException e)
                {
                    error = e.SocketErrorCode;
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (Exception e)
                {
                    // Other exceptions, such as one thrown by a handler, are traced and reading
                    // continues.
                    Trace.WriteLine(e.Message);
                }
            }
            // Does nothing when Disconnect or Stop has already closed this client.
            CloseClient(index, error);
        }

        /// <summary>
        /// Removes the client, closes its socket and raises OnDisconnected once.
        /// </summary>
        private void CloseClient(int index, SocketError error)
        {
            Tuple<Socket, IPEndPoint> client;
            lock (_clients)
            {
                // Lookup and removal share one lock, so a second close of the same index returns
                // here and OnDisconnected fires once.
                if (!_clients.TryGetValue(index, out client)) return;
                _clients.Remove(index);
            }

            try
            {
                // Shutdown throws if the peer is already gone, but the socket must still be
                // closed.
                client.Item1.Shutdown(SocketShutdown.Both);
            }
            catch
            {
                // Ignored: the connection may already be gone
            }
            client.Item1.Close();
            // This is raised on the closing thread: the read thread, or the caller of Stop or
            // Disconnect.
            OnDisconnected?.Invoke(this, new IpServerErrorEventArgs(index, error, client.Item2));
        }
    }
}
