using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;
// ReSharper disable UnusedMember.Global

namespace EldaNix.Sockets
{
    /// <summary>
    /// The UDP server class, to be used to listen for UDP data on a
    /// specified address/port, and call events on data received
    /// </summary>
    public class UdpServer
    {
        /// <summary>
        /// Delegate type for OnDataOccurred events
        /// </summary>
        /// <param name="sender">Object that fired the event</param>
        /// <param name="e">UDPData object, containing the relevant data</param>
        // ReSharper disable once UnusedParameter.Global
        public delegate void RecvDataDelegate(object sender, UDPData e);

        /// <summary>
        /// Delegate type for exception event type
        /// </summary>
        /// <param name="sender">Object that fired the event</param>
        /// <param name="e">The SocketException object that occurred</param>
        public delegate void GeneralExceptionDelegate(object sender, SocketException e);

        /// <summary>
        /// Event which occurs when data is recived
        /// </summary>
        public event RecvDataDelegate OnDataReceived;

        /// <summary>
        /// Event which occurs when an error or exception occurs
        /// </summary>
        public event GeneralExceptionDelegate OnException;

        /// <summary>
        /// UInt16.MaxValue is 65535.
        /// </summary>
        private const int MaxBufferSize = UInt16.MaxValue;
        private UdpClient _udpServer;
        private IPEndPoint _endPoint;
        private bool _isStarted;
        private Socket _socket;
        private Timer _resetTimer;
        private IPAddress _multicastGroupAddress = null;
        private MulticastOption _multicastOption;
        readonly AutoResetEvent _readThreadExitTrigger;

        /// <summary>
        /// Indicates if you want to use the native windows socket implementation,
        /// or the c# UdpClient implementation.  The native implementation supports
        /// setting the ReceiveTimeout and AutomaticReset options.
        /// </summary>
        public bool UseNativeSocketImplementation { get; set; }

        /// <summary>
        /// The receive timeout for the socket, set in milliseconds
        /// </summary>
        public int ReceiveTimeout { get; set; }

        /// <summary>
        /// Indicates if the reset should automatically reset when it detects the hardware
        /// failure.  This option is only valid when using UseNativeSocketImplementation = true.
        /// </summary>
        public bool AutomaticReset { get; set; }

        /// <summary>
        /// Create a new UDP server object, on the given endpoint.  Use
        /// the version of this constructor to bind to a specific address.
        /// </summary>
        /// <param name="endPoint">The Internet.Net.IPEndPoint to use to host this server on</param>
        public UdpServer(IPEndPoint endPoint)
        {
            ReceiveTimeout = 1000;
            AutomaticReset = false;
            _endPoint = endPoint;
            _multicastGroupAddress = null;
            _readThreadExitTrigger = new AutoResetEvent(false);
        }

        /// <summary>
        /// Starts the server listening for connections
        /// </summary>
        public void Start()
        {
            _isStarted = true;
            if (UseNativeSocketImplementation)
            {
                SetupSocketServer();
            }
            else
            {
                SetupUdpClientServer();
            }
        }

        /// <summary>
        /// Sends a UDP packet to the specified endpoint
        /// </summary>
        /// <param name="data">The byte[] data to send</param>
        /// <param name="remote">The Internet.Net.IPEndPoint endpoint to send it to</param>
        /// <returns>The number of bytes actually sent</returns>
        public int Send(byte[] data, IPEndPoint remote)
        {
            try
            {
                if (UseNativeSocketImplementation)
                {
                    // Send returns -1 rather than throwing when the server is stopped, the data is
                    // null or empty, or the target address is IPAddress.Any.
                    if (
                        _isStarted
                        && _socket != null
                        && data != null
                        && data.Length > 0
                        && !remote.Address.Equals(IPAddress.Any))
                    {
                        return _socket.SendTo(data, data.Length, SocketFlags.None, remote);
                    }
                }
                else
                {
                    if (
                        _isStarted
                        && _udpServer != null
                        && data != null
                        && data.Length > 0
                        && !remote.Address.Equals(IPAddress.Any))
                    {
                        return _udpServer.Send(data, data.Length, remote);
                    }
                }
                // -1 marks "nothing sent" and is distinct from a real byte count, which is never
                // negative.
                return -1;
            }
            catch (SocketException e)
            {
                // Socket errors go to OnException, and -1 is returned; any other exception is
                // swallowed with -1.
                if (OnException != null) OnException(this, e);
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Join the multicast group given by the multicastGroupAddress parameter
        /// </summary>
        /// <param name="listenAddress">The Internet.Net.IPAddress address of the adapter to bind to, or
        /// Internet.Net.IPAddress.Any to default to the first multicast capable address</param>
        /// <param name="listenPort">The integer port to listen on</param>
        /// <param name="multicastGroupAddress">The Internet.Net.IPAddress multicast group address to listen
        /// for multicast events on</param>
        public void StartMulticast(IPAddress listenAddress, int listenPort, IPAddress multicastGroupAddress)
        {
            _isStarted = true;
            _multicastGroupAddress = multicastGroupAddress;
            Trace.WriteLine("Joining multicast group " + multicastGroupAddress);
            if (UseNativeSocketImplementation)
            {
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP)
                {
                    ExclusiveAddressUse = true,
                    ReceiveTimeout = ReceiveTimeout
                };

                MulticastOption option;
                try
                {
                    // The native socket binds to the endpoint passed to the constructor;
                    // listenPort is not used on this path.
                    _socket.Bind(_endPoint);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Failed binding multicast socket: " + e.Message);
                    // When Bind fails, no thread is started and _isStarted is reset so Send
                    // returns -1.
                    _isStarted = false;
                    return;
                }

                //join multicast group
                if (listenAddress.Equals(IPAddress.Any))
                {
                    // With IPAddress.Any, the group is joined on the first active interface found
                    // by GetMulticastInterfaceIndex; if none is found (-1), the membership uses
                    // IPAddress.Any.
                    int index = GetMulticastInterfaceIndex();
                    if (index >= 0)
                    {
                        //We found a multi-cast capable interface, use that interface
                        Trace.WriteLine("Joining multicast group, using adapter index: " + index);
                        option = new MulticastOption(multicastGroupAddress, index);
                    }
                    else
                    {
                        //We did not find a multi-cast capable interface, use the specified address
                        Trace.WriteLine("Joining multicast group, using address: " + listenAddress);
                        option = new MulticastOption(multicastGroupAddress, listenAddress);
                    }
                }
                else
                {
                    //Someone actually selected an interface to use...use it
                    Trace.WriteLine("Joining multicast group, using address: " + listenAddress);
                    option = new MulticastOption(multicastGroupAddress, listenAddress);
                }
                _multicastOption = option;
                _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, option);

                var t = new Thread(ReadSocketThread) { IsBackground = true };
                t.Start();
                if (AutomaticReset)
                {
                    // The reset interval is ReceiveTimeout + 100, so with the default 1000 ms the
                    // server restarts after about 1100 ms without data.
                    SetResetTimer(ReceiveTimeout + 100);
                }
            }
            else
            {
                // Releases any previous client so the new UdpClient can bind the same port again.
                _udpServer?.Close();

                try
                {
                    // On this path the listen address and port replace the constructor endpoint,
                    // so a later Start binds here.
                    _endPoint = new IPEndPoint(listenAddress, listenPort);
                    _udpServer = new UdpClient(_endPoint) { Ttl = 10 };
                    _udpServer.JoinMulticastGroup(multicastGroupAddress, listenAddress);
                }
                catch (SocketException e)
                {
                    if (OnException != null) OnException(this, e);
                    return;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Generic error: ");
                    Trace.WriteLine(ex);
                    return;
                }

                var t = new Thread(ReadThread) { IsBackground = true };
                t.Start();
            }
        }

        /// <summary>
        /// Closes the send and receive traffic of the server
        /// </summary>
        public void Stop()
        {
            // Cleared before the socket is closed so the read loop, when its blocked receive
            // fails, sees the flag and exits instead of looping again.
            _isStarted = false;
            if (UseNativeSocketImplementation)
            {
                try
                {
                    if (_multicastGroupAddress != null)
                    {
                        try
                        {
                            Trace.WriteLine("Leaving multicast group " + _multicastGroupAddress);
                            MulticastOption option = new MulticastOption(_multicastGroupAddress);
                            _socket?.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DropMembership, option);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("Failed to leave multicast group: " + ex.Message);
                        }
                    }

                    // _resetTimer is disposed and set to null only when AutomaticReset is on; if
                    // the flag changed while the server was running, this Stop can throw, and the
                    // outer catch swallows it, which also skips closing the socket.
                    if (AutomaticReset)
                    {
                        _resetTimer.Stop();
                        _resetTimer.Dispose();
                        _resetTimer = null;
                    }

                    _socket?.Close();
                }
                catch
                {
                    // Ignored
                }
            }
            else
            {
                if (_udpServer != null)
                {
                    try
                    {
                        if (_multicastGroupAddress != null)
                        {
                            Trace.WriteLine("Leaving multicast group " + _multicastGroupAddress);
                            _udpServer.DropMulticastGroup(_multicastGroupAddress);
                            // Cleared so a later Stop or restart does not try to leave the group a
                            // second time; the native path keeps it set.
                            _multicastGroupAddress = null;
                        }
                        _udpServer.Close();
                    }
                    finally
                    {
                        _udpServer = null;
                    }
                }
            }

            // Waits up to 1500 ms for the read thread to signal that it has exited; Stop returns
            // after that limit even if the thread is still running.
            _readThreadExitTrigger.WaitOne(1500);
        }

        /// <summary>
        /// Sets up the UdpClient server
        /// </summary>
        private void SetupUdpClientServer()
        {
            // Each setup path only matches its own UseNativeSocketImplementation value; changing
            // the flag between Start and Stop leaves the other resource open.
            if (UseNativeSocketImplementation)
                throw new InvalidOperationException("UseNativeSocketImplementation is true");

            _udpServer?.Close();

            try
            {
                _udpServer = new UdpClient(_endPoint);
            }
            catch (SocketException e)
            {
                if (OnException != null) OnException(this, e);
                return;
            }
            catch
            {
                // Ignored
            }

            var t = new Thread(ReadThread) { IsBackground = true };
            t.Start();
        }

        /// <summary>
        /// Sets up the low level Socket server, allowing user specified socket options
        /// like send/receive timeout and exclusive address use.
        /// </summary>
        private void SetupSocketServer()
        {
            try
            {
                if (!UseNativeSocketImplementation)
                    throw new InvalidOperationException("UseNativeSocketImplementation is false");

                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP)
                {
                    ExclusiveAddressUse = true,
                    ReceiveTimeout = ReceiveTimeout
                };

                _socket.Bind(_endPoint);

                var t = new Thread(ReadSocketThread) { IsBackground = true };
                t.Start();
                if (AutomaticReset)
                {
                    // Armed after the read thread starts, so a restart is still triggered if the
                    // first datagram never arrives.
                    SetResetTimer(ReceiveTimeout + 100);
                }
            }
            catch (SocketException e)
            {
                OnException?.Invoke(this, e);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Should be called when a timeout occurs on the socket level
        /// </summary>
        private void SocketReceiveTimeout()
        {
            try
            {
                if (AutomaticReset)
                {
                    // The timer is null after Stop, so the first activity after a restart creates
                    // a new one.
                    if (_resetTimer == null)
                    {
                        SetResetTimer(ReceiveTimeout + 100);
                    }
                    else
                    {
                        // Stopping before Start makes the full interval count again from now;
                        // calling Start on an enabled timer alone would not restart the countdown.
                        if (_resetTimer.Enabled)
                            _resetTimer.Stop();
                        _resetTimer.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Exception thrown in SocketReceiveTimeout():: {0}", ex));
            }
        }

        /// <summary>
        /// Sets the timeout value to call ResetTimeout delegate function on
        /// </summary>
        /// <param name="timeout">The timeout time in milliseconds</param>
        private void SetResetTimer(int timeout)
        {
            try
            {
                if (_resetTimer != null)
                {
                    if (_resetTimer.Enabled)
                    {
                        _resetTimer.Stop();
                    }
                    _resetTimer.Dispose();
                }
                // A one-shot timer (AutoReset = false) fires once per expiry; each receive or
                // timeout restarts it through SocketReceiveTimeout.
                _resetTimer = new Timer(timeout) { AutoReset = false };
                _resetTimer.Elapsed += ResetTimedOut;
                _resetTimer.Start();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Exception thrown in SetResetTimer():: {0}", ex));
            }
        }

        /// <summary>
        /// Used as a delegate when an internal reset timer hits it's time limit,
        /// this will stop and restart the server.
        /// </summary>
        private void ResetTimedOut(object sender, EventArgs args)
        {
            // Runs on a timer thread-pool thread. Stop waits for the old read thread to exit
            // before Start binds a new socket to the same _endPoint.
            Stop();
            // Start always goes through Bind on _endPoint, so a server started with StartMulticast
            // rejoins its group afterwards with the same membership option.
            Start();
            if (UseNativeSocketImplementation && _multicastGroupAddress != null && _multicastOption != null)
            {
                try
                {
                    _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, _multicastOption);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Failed to rejoin multicast group: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Read thread used to get socket data if using _socket implementation
        /// </summary>
        private void ReadSocketThread()
        {
            if (!UseNativeSocketImplementation)
                throw new InvalidOperationException("UseNativeSocketImplementation is false");

            // 65535 bytes holds any UDP payload, so a datagram is not cut short by the buffer
            // size.
            var buffer = new byte[MaxBufferSize];
            // ReceiveFrom overwrites this endpoint with each sender's address, so after a receive
            // it always holds the source of the latest datagram.
            EndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);

            Trace.WriteLine($"UdpServer::ReadSocketThread()::Entering thread: {Thread.CurrentThread.ManagedThreadId}");
            while (_isStarted)
            {
                try
                {
                    // Blocks until a datagram arrives or ReceiveTimeout expires; on expiry a
                    // SocketException with code 10060 reaches the catch below instead of returning
                    // a length.
                    int len = _socket.ReceiveFrom(buffer, SocketFlags.None, ref endPoint);
                    // A successful receive pushes the reset deadline forward, so the server only
                    // restarts after ReceiveTimeout + 100 ms pass with no data at all.
                    SocketReceiveTimeout();

                    if (len > 0)
                    {
                        // The buffer is reused on every receive, so each event gets its own copy
                        // trimmed to the received length; a handler can keep it after the next
                        // datagram arrives.
                        var data = new byte[len];
                        Array.Copy(buffer, data, len);
                        var client = endPoint as IPEndPoint;
                        if (OnDataReceived != null)
                        {
                            OnDataReceived(this, new UDPData(client, data));
                        }
                    }
                }
                catch (SocketException exc)
                {
                    switch (exc.ErrorCode)
                    {
                        // Code 10004 is raised when Stop closes the socket while ReceiveFrom is
                        // blocked, so it is not reported through OnException; the loop then exits
                        // because _isStarted is already false.
                        case 10004:
                            //this is just due to us closing the socket for multicast
                            break;
                        // A receive timeout also reaches SocketReceiveTimeout, which re-arms the
                        // reset timer rather than restarting right away.
                        case 10060: //timeout
                            if (AutomaticReset)
                                SocketReceiveTimeout();
                            break;
                        default:
                            OnException?.Invoke(this, exc);
                            break;
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.Message);
                }
            }
            Trace.WriteLine($"UdpServer::ReadSocketThread()::Exiting thread: {Thread.CurrentThread.ManagedThreadId}");
            // Tells a waiting Stop that this read loop has ended; the trigger is an
            // AutoResetEvent, so one signal releases one waiter.
            _readThreadExitTrigger.Set();
        }

        /// <summary>
        /// Read thread for listening for UDP data
        /// </summary>
        private void ReadThread()
        {
            IPEndPoint remoteEndPoint = null;
            IAsyncResult result = null;
            try
            {
                while (_isStarted)
                {
                    try
                    {
                        // Waiting on the async handle with a 5 second limit lets the loop recheck
                        // _isStarted at least that often instead of blocking for good on a quiet port.
                        if (result == null)
                            result = _udpServer.BeginReceive(null, null);

                        bool completed = result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5));
                        if (completed)
                        {
                            // EndReceive is only called when the wait completed; on a 5 second timeout
                            // the pending receive is kept and waited on again on the next pass.
                            byte[] buff = _udpServer.EndReceive(result, ref remoteEndPoint);
                            result = null;
                            if (buff.Length > 0)
                            {
                                if (OnDataReceived != null)
                                {
                                    OnDataReceived(this, new UDPData(remoteEndPoint, buff));
                                }
                            }
                        }
                    }
                    catch (SocketException exc)
                    {
                        result = null;
                        if (OnException != null) OnException(this, exc);
                    }
                }
            }
            catch (SocketException e)
            {
                if (OnException != null) OnException(this, e);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Generic error:");
                Trace.WriteLine(ex);
            }
            // Signalled on every exit path, including after an exception, so Stop is not held for
            // the full 1500 ms wait.
            _readThreadExitTrigger.Set();
        }

        /// <summary>
        /// Gets the index for the first interface that supports multicast
        /// </summary>
        /// <returns>An integer index into the multicast interface, or -1 if none found</returns>
        private int GetMulticastInterfaceIndex()
        {
            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

                NetworkInterface selectedNic = null;
                for (int i = 0; i < nics.Length; i++)
                {
                    var nic = nics[i];

                    if (nic.OperationalStatus != OperationalStatus.Up) continue;

                    // Interfaces with no gateway are skipped, so an adapter on an isolated network
                    // is never chosen here.
                    if (nic.GetIPProperties().GatewayAddresses.Count <= 0) continue;

                    IPAddress address = nic.GetIPProperties().GatewayAddresses[0].Address;
                    if (address.Equals(IPAddress.None) || address.Equals(IPAddress.Any)) continue;

                    // Only Ethernet and Wi-Fi types count; the first adapter that passes every
                    // check wins, in the order GetAllNetworkInterfaces returns them.
                    switch (nic.NetworkInterfaceType)
                    {
                        case NetworkInterfaceType.Ethernet:
                        case NetworkInterfaceType.Ethernet3Megabit:
                        case NetworkInterfaceType.FastEthernetT:
                        case NetworkInterfaceType.FastEthernetFx:
                        case NetworkInterfaceType.Wireless80211:
                        case NetworkInterfaceType.GigabitEthernet:
                            selectedNic = nic;
                            break;
                    }

                    if (selectedNic != null) break;
                }

                if (selectedNic != null)
                {
                    IPInterfaceProperties ipProperties = selectedNic.GetIPProperties();

                    // The IPv4 index is preferred because the socket is InterNetwork; the IPv6
                    // index is a fallback.
                    IPv4InterfaceProperties ipProperties4 = ipProperties.GetIPv4Properties();
                    if (ipProperties4 != null)
                    {
                        return ipProperties4.Index;
                    }

                    IPv6InterfaceProperties ipProperties6 = ipProperties.GetIPv6Properties();
                    if (ipProperties6 != null)
                    {
                        return ipProperties6.Index;
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }
    }
}
