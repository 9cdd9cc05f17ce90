using System;
using System.Net.Sockets;
using System.IO;

namespace EldaNix.Diagnostics
{
	/// <summary>
	/// Summary description for DebugClient.
	/// </summary>
	internal class DebugClient
	{ 
        #region Fields

        private TcpClient clientSocket;
        private readonly Stream dataStream;

        private SendClientData callbackMethod;

        private byte[] recvBuffer;

        private DebugClientInformation clientInformation;

        #endregion

        #region Properties

        public TcpClient ClientSocket
        {
            get { return this.clientSocket; }
            set { this.clientSocket = value; }
        }

        #endregion


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="clientSocket">The TCP Client being hosted</param>
        /// <param name="clientInfo">The client information object</param>
        /// <param name="method">The callback method</param>
        public DebugClient(TcpClient clientSocket, DebugClientInformation clientInfo, SendClientData method)
        {
            this.clientSocket = clientSocket;
            clientInformation = clientInfo;
            this.callbackMethod = method;

            // This is a fixed 256-byte receive buffer. Bytes already waiting beyond it are
            // collected in GetClientData.
            recvBuffer = new byte [256];

            dataStream = clientSocket.GetStream();
            // The 255 byte sent next is the start signal TelnetTraceListener waits for before it
            // sends its serialized client information.
            dataStream.BeginRead(recvBuffer, 0, recvBuffer.Length, GetClientData, this);
            dataStream.WriteByte(255);          // IAC
        }


        /// <summary>
        /// Property to hold the client information.
        /// </summary>
        public DebugClientInformation ClientInformation
        {
            get { return clientInformation; }
        }


        /// <summary>
        /// Callback method to read data from the client.
        /// </summary>
        /// <param name="ar"></param>
        private void GetClientData(IAsyncResult ar)
        {
            int recvLen;

            try
            {
                recvLen = dataStream.EndRead(ar);
                // Zero bytes means the peer closed the connection. The callback gets null data so
                // it can drop this client, and no new read is started.
                if (recvLen == 0)
                {
                    if (callbackMethod != null)
                        callbackMethod(null, this);
                    dataStream.Close();
                    return;
                }

                byte[] readData = null;

                // Bytes that have already arrived are read synchronously and placed after the
                // first recvLen bytes. For example, recvLen 200 with 100 available gives a
                // 300-byte array.
                if (clientSocket.Available > 0)           // Dont let the call to EndRead not wait, check for available first
                {
                    if ((recvLen + clientSocket.Available) > recvBuffer.Length)
                    {
                        readData = new byte[recvLen + clientSocket.Available];  // Declare temp buffer and create based on old buffer size and new available length 
                        recvBuffer.CopyTo(readData, 0);                          // Copy original data
                    }
                    else
                        readData = recvBuffer.Clone() as byte[];

                    clientSocket.GetStream().Read(readData, recvLen, Math.Min(clientSocket.Available, readData.Length - recvLen));          // read data
                }
                else
                    readData = recvBuffer.Clone() as byte[];

                // The callback gets a separate array, so zeroing and reusing recvBuffer afterwards
                // does not change what it received. The array can be longer than the data, with
                // trailing zero bytes.
                if (callbackMethod != null)
                    callbackMethod(readData, this);         // send copy of buffer

                // The buffer is zeroed so that a shorter next read leaves no stale bytes in the
                // next copy.
                for (int i = 0; i < recvBuffer.Length; i++)                    // Zero out buffer
                    recvBuffer[i] = 0;

                dataStream.BeginRead(recvBuffer, 0, recvBuffer.Length, GetClientData, this);
            }
            catch
            {
                // Any failure is handled like a disconnect: the callback gets null and the stream
                // is closed.
                if (callbackMethod != null)
                    callbackMethod(null, this);
                dataStream.Close();
            }
        }		
	}
}
