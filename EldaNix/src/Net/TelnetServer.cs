using System;
using System.Text;
using System.Net.Sockets;
using System.Diagnostics;
using Microsoft.Win32.SafeHandles;

namespace EldaNix.Net
{
    public class Telnet
    {
        private const byte SE = 240;    // End of subnegotiation parameters.
        private const byte NOP = 241;   // No operation.
        private const byte DM = 242;    // Data Stream Portion of a Synch.
        private const byte BRK = 243;    // NVT character BRK.
        private const byte IP = 244;    // The function IP.
        private const byte AO = 245;    // The function AO.
        private const byte AYT = 246;    // The function AYT.
        private const byte EC = 247;    // The function EC.
        private const byte EL = 248;    // The function EL.
        private const byte GA = 249;    // The GA signal.
        private const byte SB = 250;    // Indicates that what follows is subnegotiation of the indicated option.
        private const byte WILL = 251;  // Indicates the desire to begin performing, or confirmation that you are now performing, the indicated option.
        private const byte WONT = 252;  //  Indicates the refusal to perform, or continue performing, the indicated option.
        private const byte DO = 253;    // Indicates the request that the other party perform, or confirmation that you are expecting the other party to perform, the indicated option.
        private const byte DONT = 254;  // Indicates the demand that the other party stop performing, or confirmation that you are no longer expecting the other party to perform, the indicated option.
        private const byte IAC = 255;   // Interpret as command: It indicates the start of a telnet command sequence.

        private const byte ECHO = 1;
        private const byte SUPGA = 3;
        private const byte TERMTYPE = 24;
        private const byte NEGWNDSIZE = 31;
        private const byte LINEMODE = 34;

        private string m_ps1;
        private string m_ps2;

		public delegate void TelnetCommandHandler(object sender, TelnetCommand e);

		public event TelnetCommandHandler OnTelnetCommand;

        /// <summary>
        /// Constructor
        /// </summary>
        public Telnet(string prompt)
        {
            m_ps1 = prompt;
            m_ps2 = "# ";
        }

        public Telnet() : this("TellusDbg >")
        {
        }

        /// <summary>
        /// Sent on connect: the server offers to echo, so the client stops echoing locally.
        /// </summary>
        public byte[] Init()
        {
            byte[] bytes = new byte[3];

            bytes[0] = IAC;
            bytes[1] = WILL;
            bytes[2] = ECHO;

            return bytes;
        }

        /// <summary>
        /// Parses the data for possible telnet commands and reacts on them.
        /// </summary>
        /// <param name="data">Byte array to parse.</param>
        /// <param name="connectionId">ID of current connection.</param>
        /// <returns>Data as a string.</returns>
        public string ParseTelnetData(byte[] data, int connectionId)
        {
            // Data is treated as a command block only when it starts with IAC; anything else is
            // decoded as ASCII text in full.
            if (data[0].Equals(IAC))
            {
                // Each byte is matched on its own, so option codes such as 1 or 3 inside other
                // data are acted on too.
                for (int i = 0; i < data.Length; i++)
                {
                    try
                    {
                        // NOTE: Sometimes the first letters are lost in Windows telnet client. i.e. when running connecting on IP and Port i.e. 127.0.0.1 7000 it could some times give a puzzling "llo" letters. A known issue that has to do with an issue on the clients side related to specified port of host
                        switch (data[i])
                        {
                            case SE:
                                {
                                    Trace.WriteLine("Got SE", ToString());
                                }
                                break;
                            case NOP:
                                {
                                    Trace.WriteLine("Got NOP", ToString());
                                }
                                break;
                            case DM:
                                {
                                    Trace.WriteLine("Got DM", ToString());
                                }
                                break;
                            case BRK:
                                {
                                    Trace.WriteLine("Got BRK", ToString());
                                }
                                break;
                            case IP:
                                {
                                    Trace.WriteLine("Got IP", ToString());
                                }
                                break;
                            case AO:
                                {
                                    Trace.WriteLine("Got AO", ToString());
                                }
                                break;
                            case AYT:
                                {
                                    Trace.WriteLine("Got AYT", ToString());
                                }
                                break;
                            case EC:
                                {
                                    Trace.WriteLine("Got EC", ToString());
                                }
                                break;
                            case EL:
                                {
                                    Trace.WriteLine("Got EL", ToString());
                                }
                                break;
                            case GA:
                                {
                                    Trace.WriteLine("Got GA", ToString());
                                }
                                break;
                            case SB:
                                {
                                    Trace.WriteLine("Got SB", ToString());
                                }
                                break;
                            case WILL:
                                {
                                    Trace.WriteLine("Got WILL", ToString());
                                }
                                break;

                            case WONT:
                                {
                                    Trace.WriteLine("Got WONT", ToString());
                                }
                                break;
                            case DO:
                                {
                                    Trace.WriteLine("Got DO", ToString());
                                }
                                break;
                            case DONT:
                                {
                                    Trace.WriteLine("Got DONT", ToString());
                                }
                                break;
                            case IAC:
                                {
                                    Trace.WriteLine("Got IAC", ToString());
                                }
                                break;

                            case ECHO:
                                {
                                    Trace.WriteLine("Got ECHO", ToString());
                                }
                                break;
                            case SUPGA:
                                {
                                    Trace.WriteLine("Got SUPGA", ToString());
                                    // Starts from the first byte, so a SUPGA at position 0 reads
                                    // data[-1]; that throws and is caught and traced below.
                                    if (data[i - 1] == DO)
                                    {
										// Answers DO SUPGA with WILL SUPGA. Throws when no handler
										// is attached; the catch below only traces it.
										OnTelnetCommand.Invoke(this, new TelnetCommand(new byte[] { IAC, WILL, SUPGA }, connectionId));
                                    }
                                }
                                break;
                            case TERMTYPE:
                                {
                                    Trace.WriteLine("Got TERMTYPE", ToString());
                                    if (data[i - 1] == WILL)
                                    {
										// Refuses the terminal type option by answering WILL
										// TERMTYPE with WONT.
										OnTelnetCommand.Invoke(this, new TelnetCommand(new byte[] { IAC, WONT, TERMTYPE }, connectionId));
                                    }
                                }
                                break;
                            case NEGWNDSIZE:
                                {
                                    Trace.WriteLine("Got NEGWNDSIZE", ToString());
                                }
                                break;
                            case LINEMODE:
                                {
                                    Trace.WriteLine("Got LINEMODE", ToString());
                                }
                                break;
                            default:
                                {
                                    Trace.WriteLine("Got " + data[i].ToString(), ToString());
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message + ex.StackTrace, ToString());
                    }
                }
                // Commands produce no text for the caller; the replies go out only through
                // OnTelnetCommand.
                return string.Empty;
            }
            else
                return Encoding.ASCII.GetString(data);
        }

        /// <summary>
        /// Gets or sets the primary prompt string.
        /// </summary>
        public string PromptPS1
        {
            get { return m_ps1; }
            set { m_ps1 = value; }
        }

        /// <summary>
        /// Gets the secondary prompt string. Default = "# ".
        /// </summary>
        public string PromptPS2
        {
            get { return m_ps2; }
        }
    }

	public class TelnetCommand
	{
		byte[] m_cmd;
		int m_cid;

		public TelnetCommand(byte[] cmd, int cid)
		{
			this.m_cmd = cmd;
			this.m_cid = cid;
		}

		public byte[] Command { get { return m_cmd; } }
		public int ConnectionID { get { return m_cid; } }
    }
}
