using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EldaNix.Sockets;
using Xunit;

namespace EldaNix.Tests
{
    public class EldaNixSocketsTests
    {
        private static readonly System.TimeSpan Wait = System.TimeSpan.FromSeconds(5);

        /// <summary>
        /// Binding to port 0 lets the OS pick a free port. The port is released on return, so
        /// another process could take it before the test binds it.
        /// </summary>
        private static int FreePort(SocketType type, ProtocolType protocol)
        {
            using (var s = new Socket(AddressFamily.InterNetwork, type, protocol))
            {
                s.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)s.LocalEndPoint).Port;
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UdpServerAndClientExchangeDatagramsOnLoopback(bool native)
        {
            // Both socket implementations must pass the same exchange.
            var serverEndPoint = new IPEndPoint(IPAddress.Loopback, FreePort(SocketType.Dgram, ProtocolType.Udp));
            var server = new UdpServer(serverEndPoint) { UseNativeSocketImplementation = native };
            var client = new UdpClientEx(serverEndPoint);
            UDPData request = null, reply = null;
            var gotRequest = new ManualResetEventSlim();
            var gotReply = new ManualResetEventSlim();
            // The reply goes to the endpoint the datagram came from, which is the client.
            server.OnDataReceived += (s, e) => { request = e; gotRequest.Set(); server.Send(Encoding.ASCII.GetBytes("pong"), e.UDPEndPoint); };
            client.OnDataReceived += (s, e) => { reply = e; gotReply.Set(); };
            server.Start();
            client.Start(true);
            try
            {
                // Send returns the number of bytes sent.
                Assert.Equal(4, client.Send(Encoding.ASCII.GetBytes("ping")));
                Assert.True(gotRequest.Wait(Wait));
                Assert.Equal("ping", Encoding.ASCII.GetString(request.Data));
                Assert.True(gotReply.Wait(Wait));
                Assert.Equal("pong", Encoding.ASCII.GetString(reply.Data));
                // The reply must come from the server's own endpoint.
                Assert.Equal(serverEndPoint, reply.UDPEndPoint);
            }
            finally
            {
                client.Stop();
                server.Stop();
            }
            // Nothing is sent once stopped
            Assert.Equal(-1, client.Send(new byte[] { 1 }));
        }

        [Fact]
        public void IpServerServesAnIpClientRequestThenDisconnects()
        {
            // The import/export flow: the client sends a request on connect, the server answers
            // from its data event and disconnects, the client collects the answer until then.
            int port = FreePort(SocketType.Stream, ProtocolType.Tcp);
            var server = new IpServer(new IPEndPoint(IPAddress.Loopback, port), false);
            var events = new List<string>();
            var received = new List<byte>();
            var done = new ManualResetEventSlim();
            var serverDone = new ManualResetEventSlim();
            // Server events run on socket threads, so the shared lists are locked.
            server.OnConnected += (s, e) => { lock (events) events.Add("connected " + e.ServerSocketError); };
            server.OnDataReceived += (s, e) =>
            {
                lock (events) events.Add("data " + Encoding.ASCII.GetString(e.Data));
                // The answer is sent before Disconnect so it still goes out on the open
                // connection.
                server.Send(e.Index, Encoding.ASCII.GetBytes("answer"));
                server.Disconnect(e.Index);
            };
            server.OnDisconnected += (s, e) => { lock (events) events.Add("disconnected " + e.IpEndPoint.Address); serverDone.Set(); };

            var client = new IpClient { AutoReconnect = false };
            client.EndPoint = new IpClient.RemoteEndPoint(new[] { IPAddress.Loopback }, port);
            client.OnConnected += (s, error) => { if (error == SocketError.Success) client.Send(Encoding.ASCII.GetBytes("request")); };
            client.OnDataReceived += (s, bytes) => { lock (received) received.AddRange(bytes); };
            client.OnDisconnected += (s, error) => done.Set();

            Assert.True(server.Start());
            try
            {
                client.Connect();
                // Both sides must report the disconnect before the collected data and the event
                // order are checked.
                Assert.True(done.Wait(Wait) && serverDone.Wait(Wait));
                Assert.Equal("answer", Encoding.ASCII.GetString(received.ToArray()));
                Assert.Equal(new[] { "connected Success", "data request", "disconnected 127.0.0.1" }, events);
                // The disconnected client is removed from the count.
                Assert.Equal(0, server.ClientCount);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void IpServerRefusesClientsBeyondMaxConnectionsAndRestarts()
        {
            int port = FreePort(SocketType.Stream, ProtocolType.Tcp);
            var server = new IpServer(new IPEndPoint(IPAddress.Loopback, port), false) { MaxConnections = 1 };
            var refused = new ManualResetEventSlim();
            var exceptions = 0;
            // Any OnMessage is taken as the refusal of the second client.
            server.OnMessage += (s, e) => refused.Set();
            server.OnException += (s, e) => Interlocked.Increment(ref exceptions);

            Assert.True(server.Start());
            // A second Start while running is reported, not done
            Assert.False(server.Start());
            // The failed second Start raises exactly one exception event.
            Assert.Equal(1, exceptions);
            using (var first = new TcpClient())
            using (var second = new TcpClient())
            {
                first.Connect(IPAddress.Loopback, port);
                // The first client must be counted before the second connects, or the limit may
                // not apply yet. A timeout here is not asserted.
                SpinWait.SpinUntil(() => server.ClientCount == 1, Wait);
                second.Connect(IPAddress.Loopback, port);
                Assert.True(refused.Wait(Wait));
                // The refused connection is closed by the server: reading yields end of stream
                second.ReceiveTimeout = 5000;
                // Read returns 0 at end of stream. The receive timeout makes a connection left
                // open throw after 5 s instead of blocking.
                Assert.Equal(0, second.GetStream().Read(new byte[1], 0, 1));
                Assert.Equal(1, server.ClientCount);
            }

            // Stop and start again, as the make-call server does when its setting changes
            server.Stop();
            // Stop clears both the started flag and the client count, and the same port can be
            // bound again.
            Assert.False(server.IsStarted);
            Assert.Equal(0, server.ClientCount);
            Assert.True(server.Start());
            server.Stop();
        }

        [Fact]
        public void IpClientReportsAFailedConnect()
        {
            int port = FreePort(SocketType.Stream, ProtocolType.Tcp);
            // Nothing listens on the freed port, so the connect is refused. With AutoReconnect off
            // there is a single attempt.
            var client = new IpClient { AutoReconnect = false, EndPoint = new IpClient.RemoteEndPoint(new[] { IPAddress.Loopback }, port) };
            SocketError result = SocketError.Success;
            var connected = new ManualResetEventSlim();
            client.OnConnected += (s, error) => { result = error; connected.Set(); };
            client.Connect();
            Assert.True(connected.Wait(Wait));
            Assert.Equal(SocketError.ConnectionRefused, result);
            // Send returns -1 while not connected.
            Assert.Equal(-1, client.Send(new byte[] { 1 }));
        }
    }
}
