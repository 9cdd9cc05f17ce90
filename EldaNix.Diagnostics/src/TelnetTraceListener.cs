using System;
using System.Net.Sockets;
using System.Collections;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Text;
using System.Net;

namespace EldaNix.Diagnostics
{
	/// <summary>
	/// Summary description for TelnetTraceListener.
	/// </summary>
	public class TelnetTraceListener : System.Diagnostics.TraceListener
    {
        #region Inner Classes
        /// <summary>
        /// This pairs the writing thread's name with the encoded line bytes that wait in the send
        /// queue.
        /// </summary>
        private class DebugThreadData
        {
            internal String threadName;
            internal byte[] data;

            internal DebugThreadData(string threadName, byte[] data)
            {
                this.data = data;
                this.threadName = threadName;
            }
        }
        #endregion

        /// <summary>
        /// The event is raised on the reader thread with a whole 512-byte buffer, including any
        /// unused trailing zero bytes.
        /// </summary>
        public delegate void DebugCommandDelegate(object sender, byte[] data);
        public event DebugCommandDelegate OnDebugCommand;


        #region Variables

        private LocalDataStoreSlot dataSlot;

        private byte[] dataBuffer;
        private TcpClient client;
        private NetworkStream dataStream;

        // Writing Queue Variables
        private const int MAXQUEUEITEMS = 50;
        private Queue dataQueue;
        private ManualResetEvent eventQueue;

        // Thread for writing to the monitor
        private Thread writeThread;
        // Thread for reading from the monitor
        private Thread readThread;

        // Debug Client Info
        private DebugClientInformation clientInformation;

        // Debug Server Host
        private IPAddress debugServerHost;


        // Disposing Flag
        private bool isDisposing;

        #endregion

        /// <summary>
        /// Constructor for default Application Trace Listener.
        /// </summary>
        /// <param name="clientInfo">The Debug Client Information to serialize on connect.</param>
        /// <param name="debugHost">The IP Address of the host running the Debug Server (EldaNix.ServerDebug.exe).</param>
        public TelnetTraceListener(DebugClientInformation clientInfo, IPAddress debugHost) 
        {
            this.Name = "TelnetTraceListener";
            
            debugServerHost = debugHost;

            // Create the client information, with callbacks and default commands
            clientInformation = clientInfo;
           
            // Create some locals for the data
            dataSlot = Thread.AllocateDataSlot();
            // Create Queue
            dataQueue = Queue.Synchronized(new Queue(MAXQUEUEITEMS));
            // This event wakes the writer thread when a line is queued. It also shortens the wait
            // between connection attempts.
            eventQueue = new ManualResetEvent(false);

            // Connect to Server
			writeThread = new Thread(new ThreadStart(this.ConnectToServer));
            // It is a background thread, so it does not keep the process alive.
            writeThread.IsBackground = true;			
			writeThread.Start();


            // Declare the buffers of data
            dataBuffer = new byte[265];

            // We're not disposing yet
            isDisposing = false;
        }
        

        /// <summary>
        /// Constructor for default Application Trace Listener, connecting to the Debug Server (EldaNix.ServerDebug.exe) on the local host.
        /// </summary>
        /// <param name="clientInfo">The Debug Client Information to serialize on connect.</param>
        public TelnetTraceListener(DebugClientInformation clientInfo) : this (clientInfo, IPAddress.Loopback) {}



        /// <summary>
        /// Method to write the string to the back store.
        /// </summary>
        /// <param name="message">The String to write.</param>
        public override void Write(string message)
        {
            try
            {
                StringBuilder sb = (StringBuilder)Thread.GetData(dataSlot);
                if (sb == null)
                {
                    sb = new StringBuilder();
                    Thread.SetData(dataSlot, sb);
                }
                sb.Append(message);
            }
            catch { }
        }

        /// <summary>
        /// Method to write the string using a new line.
        /// </summary>
        /// <param name="message">The string to write.</param>
        public override void WriteLine(string message)
        {
            try
            {
                StringBuilder sb = (StringBuilder)Thread.GetData(dataSlot);
                string data = null;

                if (sb != null)
                {
                    sb.AppendLine(message);
                    data = sb.ToString();
                }
                else
                {
                    // Without earlier Write fragments, the message alone is sent as the line.
                    data = message + Environment.NewLine;
                }
               
                // Every queued line is prefixed with the local time and a tab.
                data = DateTime.Now.ToString() + "\t" + data; 

                // Clear the Data Slot
                Thread.SetData(dataSlot, null);
                // When 50 lines are already queued, new lines are dropped rather than blocking the
                // caller.
                if (dataQueue.Count < MAXQUEUEITEMS)
                    dataQueue.Enqueue(new DebugThreadData(Thread.CurrentThread.Name, Encoding.Default.GetBytes(data)));

                eventQueue.Set();
            }
            catch { }
        }


        /// <summary>
        /// Thread method for connecting to the server listener.
        /// </summary>
        private void ConnectToServer()
        {
            do
            {
                // connect & read binary from client
                client = new TcpClient();

                while (!client.Connected)
                {
                    // Dispose ends the reconnect loop here, but only while the thread is not
                    // connected.
                    if (isDisposing) return;
                    
                    // Check to see if our read thread is done by joining our writing thread
                    if (readThread != null)
                    {
                        // The previous reader thread must finish before a new connection, so at
                        // most one reader exists.
                        readThread.Join();
                        readThread = null;
                    }

                    try
                    {
                        // The debug server port is fixed at 55000.
                        client.Connect(debugServerHost, 55000);
                    }
                    catch (Exception ex) 
                    {
                        Console.WriteLine(ex);
                        // The next attempt comes after 10 seconds, or sooner if a line is written.
                        eventQueue.WaitOne(10000, true);
                    }
                    eventQueue.Reset();
                }

                if (client != null && client.Connected)
                {
                    try
                    {
                        // Wait for init character
                        byte[] initChar = new byte[9];
                        dataStream = client.GetStream();

                        // Wait for IAC
                        dataStream.Read(initChar, 0, initChar.Length);

                        // The handshake expects a first byte of 255 with nothing else pending.
                        // Otherwise no client information is sent and no reader is started,
                        // although queued lines are still written.
                        if (client.Available == 0 && initChar[0] == 255)
                        {
                            MemoryStream ms = new MemoryStream();
                            BinaryFormatter bf = new BinaryFormatter();

                            // This uses BinaryFormatter, so the delegates in DebugCommand are not
                            // sent.
                            bf.Serialize(ms, clientInformation);
                            ms.WriteTo(dataStream);

                            ms.Close();

                            // read
                            if (readThread == null)
                            {
                                readThread = new Thread(new ThreadStart(this.ReadDebugCommands));
                                readThread.IsBackground = true;
                                readThread.Priority = ThreadPriority.Normal;
                                readThread.Start();
                            }
                        }
                    }
                    catch
                    {
                        try
                        {
                            if (client.Connected)
                                client.Close();
                        }
                        catch { }
                    }
                }

                // The writer empties the queue and then waits for a new line. An item whose write
                // fails is dropped.
                while (client != null && client.Connected)
                {
                    // Write Queue Data
                    while (dataQueue.Count > 0)
                    {
                        try
                        {
                            DebugThreadData data = dataQueue.Dequeue() as DebugThreadData;
                            if (data != null)
                                dataStream.Write(data.data, 0, data.data.Length);
                        }
                        catch { }
                    }

                    eventQueue.Reset();
                    eventQueue.WaitOne();
                }
            } while (true);
        }

        private void ReadDebugCommands()
        {
            try
            {
                while (client.Connected && dataStream.CanRead)
                {
                    // A new 512-byte buffer is used for each read, so subscribers can keep it.
                    byte[] dataBuffer = new byte[512];
                    if (dataStream.Read(dataBuffer, 0, dataBuffer.Length) > 0)
                    {
                        this.OnDebugCommand(this, dataBuffer);
                    }
                    else
                        break;
                }
            }
            catch { }
        }


        protected override void Dispose(bool disposing)
        {
            // The flag stops reconnection, and Set wakes the writer thread. Queued lines are
            // discarded.
            isDisposing = true;

            dataQueue.Clear();
            eventQueue.Set();
        }
	}
}
