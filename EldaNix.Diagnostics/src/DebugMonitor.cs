/*
 * Runs a line-editing, telnet-style console over one TcpClient: the constructor clears the screen
 * and shows a banner and prompt, then callers loop on GetCommand, which reads single bytes, echoes
 * them, and returns each finished line. GetCommand handles tab completion against the command
 * list, backspace, arrow-key history and telnet IAC bytes. SendMessage writes output and can
 * redraw the prompt plus the half-typed line underneath it. GetCommand and SendMessage share the
 * edit buffer, prompt and history cursor; SetPrompt changes the prompt; Close ends the session and
 * makes later SendMessage calls do nothing.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Collections.Generic;


namespace EldaNix.Diagnostics
{
    /// <summary>
    /// Summary description for DebugMonitor.
    /// </summary>
    internal class DebugMonitor
    {
        /// <summary>
        /// Static, so it is shared by every monitor; GetCommand decrements it each time it exits.
        /// </summary>
        private static UInt32 MonitorCount = 0;

        #region Inner Classes
        /// <summary>
        /// Class to represent the different commands that control the Client.
        /// </summary>
        internal class VT100Commands
        {
            /// <summary>
            /// Each property builds a new array on every access, so a caller that changes the bytes
            /// cannot affect later uses.
            /// </summary>
            public static byte[] Cleareol
            { get { return new byte[] { 27, (byte)'[', (byte)'0', (byte)'K' }; } }
            public static byte[] Clearchar
            { get { return new byte[] { 8, 27, (byte)'[', (byte)'0', (byte)'K' }; } }
            /// <summary>
            /// Erases the previous character by stepping back, overwriting it with a space and
            /// stepping back again, with no escape sequence.
            /// </summary>
            public static byte[] Clearchar2
            { get { return new byte[] { 8, 32, 8 }; } }
            /// <summary>
            /// Line feed followed by carriage return.
            /// </summary>
            public static byte[] NewLine
            { get { return new byte[] { 10, 13 }; } }
            public static byte[] Clearbol
            { get { return new byte[] { 27, (byte)'[', (byte)'1', (byte)'K' }; } }
            /// <summary>
            /// Erases the whole line, then the trailing carriage return puts the cursor at column 0
            /// so SendMessage can retype the prompt there.
            /// </summary>
            public static byte[] Clearline
            { get { return new byte[] { 27, (byte)'[', (byte)'2', (byte)'K', 13 }; } }
            /// <summary>
            /// Erases the display, then moves the cursor to the home position.
            /// </summary>
            public static byte[] Clearscreen
            { get { return new byte[] { 27, (byte)'[', (byte)'2', (byte)'J', 27, (byte)'[', (byte)'H' }; } }
            public static byte[] ModeOff
            { get { return new byte[] { 27, (byte)'[', (byte)'0', (byte)'m' }; } }
            public static byte[] ModeBold
            { get { return new byte[] { 27, (byte)'[', (byte)'1', (byte)'m' }; } }
            public static byte[] ModeLowIntensity
            { get { return new byte[] { 27, (byte)'[', (byte)'2', (byte)'m' }; } }
            public static byte[] ModeUnderline
            { get { return new byte[] { 27, (byte)'[', (byte)'4', (byte)'m' }; } }
            public static byte[] ModeBlink
            { get { return new byte[] { 27, (byte)'[', (byte)'5', (byte)'m' }; } }
            public static byte[] ModeReverse
            { get { return new byte[] { 27, (byte)'[', (byte)'7', (byte)'m' }; } }
            public static byte[] ModeInvisibleText
            { get { return new byte[] { 27, (byte)'[', (byte)'8', (byte)'m' }; } }

            public static byte[] SetCol
            { get { return new byte[] { 27, (byte)'[', (byte)'?', (byte)'3', (byte)'h' }; } }

            public static byte[] ResetCol
            { get { return new byte[] { 27, (byte)'[', (byte)'?', (byte)'3', (byte)'1' }; } }
        }

        /// <summary>
        /// GetCommand casts these to int and compares them with ReadByte results; IAC is the telnet
        /// "interpret as command" byte.
        /// </summary>
        private enum SpecialChars : byte
        {
            ESC = 27,
            LBR = 91,
            CR = 10,
            LF = 13,
            BS = 8,
            TAB = 9,
            BEEP = 7,
            IAC = 255
        }
        #endregion

        #region Field Definitions

        /// <summary>
        /// Encoded once, when the type is initialised, and exposed to other code in the assembly.
        /// </summary>
        internal static byte[] promptBadCommandNL = Encoding.Default.GetBytes(Environment.NewLine + "Bad command" + Environment.NewLine);

        private String prompt;
        private TcpClient clientSocket;
        private Stream dataStream;

        /// <summary>
        /// The line being typed; on submit and on history moves it is replaced with a new builder
        /// rather than cleared.
        /// </summary>
        private StringBuilder buffer;

        private LinkedList<String> historyList;
        /// <summary>
        /// Null means the user is not browsing history; each submitted line resets it.
        /// </summary>
        private LinkedListNode<String> currentNode;
        /// <summary>
        /// Kept by reference, so later changes the caller makes to the list also change tab
        /// completion.
        /// </summary>
        private List<string> myCommandsText;

        private String filter = String.Empty;
        private String subfolder = String.Empty;
        private bool getRealTimeData = true;

        #endregion
        #region Properties

        public bool GetRealTimeData
        {
            get { return getRealTimeData; }
            set { getRealTimeData = value; }
        }

        public string Subfolder
        {
            get { return subfolder; }
        }

        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        internal byte[] Prompt
        {
            get { return System.Text.Encoding.Default.GetBytes(prompt); }
        }

        internal LinkedList<String> HistoryList
        {
            get { return historyList; }
        }
        #endregion


        /// <summary>
        /// Constructor for DebugMonitor class.  
        /// </summary>
        /// <param name="clientSocket">The connection to the debug client.</param>
        /// <param name="myCommandsText">List of available commands.</param>
        public DebugMonitor(TcpClient clientSocket, List<String> myCommandsText)
        {
            historyList = new LinkedList<String>();
            this.myCommandsText = myCommandsText;

            this.clientSocket = clientSocket;
            dataStream = clientSocket.GetStream();
            buffer = new StringBuilder();
            // Must run before any SendMessage with preserveData, which reads the prompt (and the
            // buffer created above).
            SetPrompt(String.Empty);

            // The banner sits between reverse mode and mode-off, so only it shows reversed; the
            // escape arrays are turned into text here and back into bytes by SendMessage, which
            // works because they are 7-bit bytes.
            String welcomeMessage = String.Format("{0}{1}{2}---------- EldaNix Application Debugger ----------{3}{4}{5}{6}",
                                        Encoding.Default.GetString(VT100Commands.SetCol),                       // Switch to 132 Column Mode
                                        Encoding.Default.GetString(VT100Commands.Clearscreen),                  // Clear the screen
                                        Encoding.Default.GetString(VT100Commands.ModeReverse),                  // Reverse Text Mode
                                        Encoding.Default.GetString(VT100Commands.ModeOff),                      // Turn off Reverse Text Mode
                                        Environment.NewLine,
                                        "Type 'help' for available commands...",
                                        Environment.NewLine
                                        );

            // Sent without preserveData because there is no line to redraw yet.
            SendMessage(welcomeMessage, false);
            SendMessage(prompt, false);
        }

        /// <summary>
        /// Method to send a message to the Debug Client.
        /// </summary>
        /// <param name="msg">The message, should be a byte[], byte, string, or Exception.</param>
        /// <param name="preserveData">Whether to clear the current line and retype the prompt and the buffer.</param>
        internal void SendMessage(object msg, bool preserveData)
        {
            // All write errors are swallowed, so a broken connection shows up only when GetCommand
            // fails to read.
            try
            {
                // After Close nulls the stream, every call returns here and does nothing.
                if (dataStream == null)
                    return;
                
                byte[] tempData = null;
                
                // With preserveData the current line is wiped first, the message is written in its
                // place, and the prompt plus pending input are written again after it.
                if (preserveData)
                    dataStream.Write(VT100Commands.Clearline, 0, VT100Commands.Clearline.Length);

                // The type checks are separate ifs, but the five types are disjoint, so at most
                // one writes; a null msg matches none, which makes SendMessage(null, true) a plain
                // redraw of prompt and buffer.
                if (msg is byte[])
                {
                    tempData = msg as byte[];
                    dataStream.Write(tempData, 0, tempData.Length);
                }

                if (msg is byte)
                    dataStream.WriteByte((byte)msg);

                if (msg is StringBuilder)
                {
                    tempData = System.Text.Encoding.Default.GetBytes(msg.ToString());
                    dataStream.Write(tempData, 0, tempData.Length);
                }

                if (msg is string)
                {
                    tempData = System.Text.Encoding.Default.GetBytes(msg as string);
                    dataStream.Write(tempData, 0, tempData.Length);
                }

                if (msg is Exception)
                {
                    Exception ex = msg as Exception;
                    // Only the message text is sent, not the stack trace.
                    tempData = System.Text.Encoding.Default.GetBytes(ex.Message);
                    dataStream.Write(tempData, 0, tempData.Length);
                }

                if (preserveData)
                {
                    byte[] tempData2 = System.Text.Encoding.Default.GetBytes(prompt);
                    dataStream.Write(tempData2, 0, tempData2.Length);

                    if (buffer.Length > 0)
                    {
                        tempData = System.Text.Encoding.Default.GetBytes(buffer.ToString());
                        dataStream.Write(tempData, 0, tempData.Length);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Method to handle setting the prompt header with the name of the subfolder.
        /// </summary>
        /// <param name="subfolder">Name of the subnode to add.</param>
        internal void SetPrompt(string subfolder)
        {
            String promptHdr = "EldaNix Dbg";
            String promptEnd = " >";

            // A leading slash is dropped, so "/logs" gives "EldaNix Dbg/logs/ >".
            if (subfolder == string.Empty)
                prompt = promptHdr + promptEnd;
            else
            {
                if (subfolder.StartsWith("/"))
                    subfolder = subfolder.Substring(1);
                prompt = promptHdr + "/" + subfolder + "/" + promptEnd;
            }

            // Keeps the stripped form, so Subfolder gives "logs" for "/logs"; subfolder must not
            // be null, since null reaches StartsWith.
            this.subfolder = subfolder;
        }

        /// <summary>
        /// Method to retrieve the next input character sequence from the client.  Handles the overall
        /// input cycle, including command read, input echoing, and cursor movement through the history
        /// of the command list.
        /// </summary>
        /// <returns>A string containing the next command from the client. 
        /// Exits and returns null if connection to client has been deemed bad.</returns>
        internal string GetCommand()
        {
            // Blocks on ReadByte one byte at a time; returns a line when CR or LF arrives with a
            // non-empty buffer, and null when the stream ends or any exception occurs.
            int dataInput;

            try
            {
                if (dataStream == null && !clientSocket.Connected) return null;

                while ((dataInput = dataStream.ReadByte()) != -1)
                {
                    // Check to see if client sent a command, otherwise handle the buffer echo
                    switch (dataInput)
                    {
                        // A tab, lets see if the command matches anything
                        case ((int)(SpecialChars.TAB)):
                            // An empty separator array splits on whitespace; for "ab " the last
                            // piece is "", and since every command starts with "", a tab after a
                            // space lists all commands.
                            String[] tabValue = buffer.ToString().Split(new char[] { });
                            if (tabValue.Length > 0)
                            {
                                string chk = tabValue[tabValue.Length - 1];
                                // With commands "help" and "history": "he" gives "help" with no
                                // space, so "lp" is appended and echoed; "h" gives "help history",
                                // which is printed on its own line before the prompt and buffer
                                // are redrawn; no match sends a beep.
                                string realCommand = GetRealCommand(chk);
                                if (realCommand.Length == 0)
                                {
                                    SendMessage((byte)(SpecialChars.BEEP), false);
                                }
                                else
                                    if (realCommand.IndexOf(" ") == -1)
                                    {
                                        // If the typed word already equals the match, nothing is
                                        // appended.
                                        if (chk.Length < realCommand.Length)
                                        {
                                            buffer.Append(realCommand.Substring(chk.Length));
                                            SendMessage(realCommand.Substring(chk.Length), false);
                                        }
                                    }
                                    else
                                    {
                                        SendMessage(realCommand + Environment.NewLine, true);
                                    }
                            }
                            break;

                        // Every telnet command is treated as three bytes, so the verb and option
                        // bytes after IAC are read and dropped.
                        case ((int)(SpecialChars.IAC)):
                            dataStream.ReadByte();
                            dataStream.ReadByte();
                            break;

                        case ((int)(SpecialChars.CR)):
                        case ((int)(SpecialChars.LF)):
                            // If another byte is already waiting it is discarded whatever it is,
                            // so a two-byte line ending ends only one line.
                            if (clientSocket.Available > 0)
                                dataStream.ReadByte();

                            // If buffer has content, return it to calling function
                            if (buffer.Length > 0)
                            {
                                string returnVal = buffer.ToString();
                                buffer = new StringBuilder();
                                // Every submitted line is added, including repeats, and the list
                                // has no size limit.
                                historyList.AddLast(returnVal);
                                currentNode = null;
                                return returnVal;
                            }
                            else
                            {
                                // No Data in the buffer
                                byte[] promptData = System.Text.Encoding.Default.GetBytes(prompt);
                                // The old prompt stays on screen followed by a newline, and
                                // SendMessage then writes a fresh prompt below it.
                                byte[] promptDataNL = new byte[promptData.Length + VT100Commands.NewLine.Length];
                                promptData.CopyTo(promptDataNL, 0);
                                VT100Commands.NewLine.CopyTo(promptDataNL, promptData.Length);
                                SendMessage(promptDataNL, true);
                                currentNode = null;
                            }
                            break;

                        // A backspace in the buffer
                        case ((int)(SpecialChars.BS)):
                            // Backspace on an empty line is ignored; Clearchar steps back one
                            // column and erases to the end of the line.
                            if (buffer.Length > 0)
                            {
                                buffer.Remove(buffer.Length - 1, 1);
                                SendMessage(VT100Commands.Clearchar, false);
                            }
                            break;

                        // Escape character, maybe up key or down key 
                        case ((int)(SpecialChars.ESC)):
                            // Check for data 
                            if (clientSocket.Available > 0)
                            {
                                // Only ESC '[' followed by one key byte is handled; any other key
                                // byte after '[' is read and ignored.
                                if (dataStream.ReadByte() == (int)(SpecialChars.LBR))    // verify [
                                {
                                    // Check the value of the key pressed
                                    switch (dataStream.ReadByte())
                                    {
                                        case ((int)'A'):     // Up arrow
                                            // No History, go back to top
                                            if (historyList.Count <= 0) continue;

                                            // With history [a, b]: up shows b, then a; one more up
                                            // finds no Previous, so the cursor goes back to First
                                            // and the buffer keeps showing a.
                                            if (currentNode == null)
                                                currentNode = historyList.Last;
                                            else
                                                currentNode = currentNode.Previous;

                                            if (currentNode != null)
                                            {
                                                buffer = new StringBuilder(currentNode.Value);
                                                SendMessage(null, true);
                                            }
                                            else
                                            {
                                                currentNode = historyList.First;
                                            }

                                            break;

                                        case ((int)'B'):     // Down arrow

                                            // No History, go back to top
                                            if (historyList.Count <= 0) continue;

                                            // When not browsing, down leaves the cursor null and
                                            // clears the line; moving past the newest entry also
                                            // clears the line and ends browsing.
                                            if (currentNode != null)
                                                currentNode = currentNode.Next;

                                            if (currentNode != null)
                                            {
                                                buffer = new StringBuilder(currentNode.Value);
                                                SendMessage(null, true);
                                            }
                                            else
                                            {
                                                buffer = new StringBuilder();
                                                SendMessage(null, true);
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    // An ESC followed by anything other than '[' discards the
                                    // typed line and stops browsing.
                                    currentNode = null;
                                    buffer = new StringBuilder();
                                    SendMessage(null, true);
                                }
                            }
                            else
                            {
                                // A lone ESC, with nothing else waiting, does the same.
                                currentNode = null;
                                buffer = new StringBuilder();
                                SendMessage(null, true);
                            }
                            break;

                        // Default: Add to buffer
                        default:  
                            // Each byte, control bytes included, is stored as the char with that
                            // code and echoed back unchanged.
                            buffer.Append((char)dataInput);
                            SendMessage((byte)dataInput, false);                     
                            break;

                    }
                }
                
            }
            catch (Exception ex)
            {
                // The caller gets null here exactly as for a closed connection; the exception
                // reaches only the console.
                Console.WriteLine(ex);
                return null;
            }
            finally
            {
                // Runs on every exit from GetCommand, including the return of a finished line.
                MonitorCount--;				
            }
            return null;
        }


        /// <summary>
        /// Returns every entry that starts with the prefix, in list order and joined by single
        /// spaces, or an empty string when none match; Trim drops the trailing space.
        /// </summary>
        private string GetRealCommand(string command)
        {
            string returnValue = String.Empty;

            foreach (String str in myCommandsText)
            {
                if (str.StartsWith(command))
                {
                    returnValue = returnValue + str + " ";
                }
            }

            return returnValue.Trim();
        }

        /// <summary>
        /// Method to close the connection to the client and dispose the connection.
        /// </summary>
        internal void Close()
        {
            // The stream is closed before the socket; call Close only once, because a second call
            // uses the nulled stream.
            dataStream.Close();
            clientSocket.Close();
            dataStream = null;
            clientSocket = null;
        }
    }
}
