/*
 * Wraps a UdpClient that sends datagrams to one fixed endpoint and, optionally, listens for
 * replies on a background thread. Start builds a fresh socket and applies either multicast
 * membership or a TTL, depending on the Multicast flag. It then binds to an OS-chosen port and
 * runs ReadThread, which raises OnDataReceived for each non-empty datagram and OnException for
 * socket errors. Stop clears the started flag, closes the socket and nulls the field, and that is
 * what ends the read loop. Multicast can only be changed while stopped, because Start is where it
 * takes effect.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EldaNix.Sockets
{
    public class UdpClientEx
    {
        public delegate void RecvDataDelegate(object sender, UDPData e);

        public delegate void GeneralExceptionDelegate(object sender, SocketException e);

        public event GeneralExceptionDelegate OnException;
        public event RecvDataDelegate OnDataReceived;

        /// <summary>
        /// Winsock code for an interrupted blocking call; ReadThread does not report it, so closing
        /// the socket while Receive is blocked raises no OnException.
        /// </summary>
        private const int WSAEINTR = 10004;

        private UdpClient _udpClient;

        private readonly IPEndPoint _endPoint;

        private bool _isStarted;

        private bool _multicast;

        private int _timeToLive;

        public UdpClientEx(IPEndPoint endPoint)
        {
            _timeToLive = 10;
            _multicast = false;

            _isStarted = false;

            _endPoint = endPoint;
        }

        private void ReadThread()
        {
            // Receive overwrites this by ref with the sender of each datagram, so every event
            // reports its own source.
            IPEndPoint ipe = null;
            // The socket is captured once, so the loop ends when Stop nulls _udpClient or a later
            // Start replaces it, even if _isStarted is true again.
            UdpClient client = _udpClient;

            Trace.WriteLine("Entering ReadThread...");

            while (_isStarted && client != null && ReferenceEquals(client, _udpClient))
            {
                try
                {
                    byte[] data = client.Receive(ref ipe);

                    Trace.WriteLine($"ReadThread::Received {data.Length} byte(s)...");

                    // Zero-length datagrams are dropped without raising an event.
                    if (data.Length > 0)
                    {
                        OnDataReceived?.Invoke(this, new UDPData(ipe, data));
                    }
                }
                catch (SocketException e)
                {
                    if (e.ErrorCode != WSAEINTR)
                        OnException?.Invoke(this, e);
                }
                catch (ObjectDisposedException)
                {
                    // Socket was closed by Stop; the loop condition ends this thread.
                }
            }

            Trace.WriteLine("Exiting ReadThread...");
        }

        public int Send(byte[] data)
        {
            try
            {
                // Returns the byte count sent to _endPoint. It returns -1 when the client is not
                // started, when data is null or empty, or when sending fails; a SocketException is
                // also raised through OnException.
                if (_udpClient != null && _isStarted && data != null && data.Length > 0)
                    return _udpClient.Send(data, data.Length, _endPoint);
                return -1;
            }
            catch (SocketException ex)
            {
                OnException?.Invoke(this, ex);
                return -1;
            }
            catch
            {
                // ignored
            }
            return -1;
        }

        public void Start()
        {
            Start(true);
        }

        public void Start(bool startListening)
        {
            // A second Start is a no-op. The flag is set before the socket exists, so ReadThread's
            // loop condition already holds when the thread begins.
            if (_isStarted)
                return;
            _isStarted = true;
            _udpClient?.Close();
            try
            {
                Trace.WriteLine("Starting UDPClientEx with TTL set to " + _timeToLive);

                _udpClient = new UdpClient(_endPoint.AddressFamily);

                if (_multicast)
                {
                    Trace.WriteLine("Joining multicast group at " + _endPoint.Address);
                    _udpClient.JoinMulticastGroup(_endPoint.Address, _timeToLive);

                    // The multicast TTL is passed to JoinMulticastGroup and also set directly as a
                    // socket option.
                    _udpClient.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, _timeToLive);
                }
                else
                {
                    if (_endPoint.Address.ToString().StartsWith("224"))
                    {
                        _udpClient.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, _timeToLive);
                    }
                    else
                    {
                        _udpClient.Ttl = (short) _timeToLive;
                    }
                }

                if (startListening) // don't start listening on server thread
                {
                    // Port 0 lets the OS pick an ephemeral port on every adapter. Datagrams sent
                    // from this socket leave from that port, so replies come back to ReadThread.
                    _udpClient.Client.Bind(new IPEndPoint(_endPoint.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0)); //start listening for incoming data on all adapters

                    // As a background thread, it does not keep the process alive on exit.
                    Thread thread = new Thread(ReadThread)
                        {
                            IsBackground = true,
                            Priority = ThreadPriority.Normal,
                        };
                    thread.Start();
                }
            }
            catch (SocketException ex)
            {
                OnException?.Invoke(this, ex);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
            }
        }

        public void Stop()
        {
            // The flag is cleared before the close, so when Close unblocks Receive, the loop sees
            // false and exits instead of receiving again.
            _isStarted = false;

            if (_udpClient != null)
            {
                if (_multicast)
                {
                    try
                    {
                        Trace.WriteLine("Leaving multicast group " + _endPoint.Address);
                        _udpClient.DropMulticastGroup(_endPoint.Address);
                    }
                    catch
                    {
                        // Ignored
                    }
                }

                try
                {
                    _udpClient.Close();
                }
                catch
                {
                    // ignored
                }
                // Nulling the field makes ReadThread's reference check fail, and lets a later
                // Start build a new socket.
                _udpClient = null;
            }
        }

        public void Restart()
        {
            Stop();
            // Stop closes the socket and returns immediately; the 250 ms pause gives the old read
            // thread a chance to leave Receive before Start creates a new socket.
            Thread.Sleep(250);
            Start();
        }

        public int TimeToLive
        {
            get
            {
                return _timeToLive;
            }
            set
            {
                // Values below 1 are clamped, so 0 or -5 become 1. The TTL is only applied on the
                // next Start.
                if (value <= 0)
                    value = 1;
                _timeToLive = value;
            }
        }

        public bool Multicast
        {
            get
            {
                return _multicast;
            }
            set
            {
                if (_isStarted)
                    throw new InvalidOperationException("Can't set/unset multicast when the client is started.");

                if (value)
                {
                    // if we want to change it to multicast, 
                    // we want to make sure the address we are bound to begins with 224+ and not more than 239
                    // actual format is 224.0.0.0 thru 239.255.255.255
                    string[] IPAddressSplit = _endPoint.Address.ToString().Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (IPAddressSplit.Length > 0)
                    {
                        if (int.TryParse(IPAddressSplit[0], out int iOut))
                        {
                            if (iOut >= 224 && iOut <= 239)
                            {
                                _multicast = value;
                            }
                            else
                                throw new InvalidOperationException("Invalid ipaddress, range for mcast is 224.x.x.x <-> 239.x.x.x");
                        }
                    }
                    else
                        throw new InvalidOperationException("Can't resolve address " + _endPoint.Address);
                }
                _multicast = value;
            }
        }
    }
}
