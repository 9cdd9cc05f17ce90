/*
 * Runs a TCP debug console on a fixed port that serves two kinds of peers on one listener:
 * interactive telnet monitors that type commands, and application clients that send a serialized
 * information record and then stream debug output. AcceptClient tells the two apart by the first
 * byte a new connection sends back. Monitors get a background read thread that looks up and runs
 * commands. Clients have their output relayed to every monitor, and any commands a client
 * registers are merged into the shared command table. The client, monitor and command lists are
 * shared across socket callbacks and threads; the client and monitor lists are guarded by listLock
 * and read through Snapshot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;

namespace EldaNix.Diagnostics
{
	public class TelnetDebugServer
	{
		/// <summary>
		/// Listens on all local interfaces; each accept callback re-arms itself, so it keeps
		/// accepting for the life of the server.
		/// </summary>
		private TcpListener listenerSocket;
		public const int debugPort = 55000;
		/// <summary>
		/// Application peers whose information record was read successfully; each is added once and
		/// removed when its read callback reports a disconnect.
		/// </summary>
		private List<DebugClient> connectedClients;
		/// <summary>
		/// Interactive telnet peers; an entry is dropped when sending to it fails or when it runs a
		/// quit command.
		/// </summary>
		private List<DebugMonitor> connectedMonitors;
		/// <summary>
		/// Built-in commands plus commands registered by connected clients, kept sorted by
		/// DebugCommand.Compare.
		/// </summary>
		private List<DebugCommand> myCommands;
		/// <summary>
		/// Kept index-parallel to myCommands by rebuilding it with ConvertAll after every sort, so
		/// an IndexOf result here can be used directly as an index into myCommands.
		/// </summary>
		private List<string> myCommandsText;
		/// <summary>
		/// Each monitor read thread stores its own DebugMonitor in this slot, so command handlers,
		/// which take only string arguments, can find the monitor that invoked them; on other
		/// threads the slot reads as null.
		/// </summary>
		private LocalDataStoreSlot dataSlot;
		/// <summary>
		/// Written to every new connection before anything else; the peer's first reply byte then
		/// decides whether it is handled as a monitor or as a client.
		/// </summary>
		private byte[] sendEchoBuffer = {255, 251, 1,255, 252, 24,255, 251, 3};
		/// <summary>
		/// Inserted between a client's name and each chunk of its output when that output is
		/// relayed to monitors.
		/// </summary>
		private byte[] appPrompt = Encoding.Default.GetBytes(" >");
		/// <summary>
		/// Guards the add and remove calls on connectedClients and connectedMonitors, and the
		/// copies Snapshot makes of them.
		/// </summary>
		private readonly object listLock = new object();

		/// <summary>
		/// Creates the lists and the thread data slot, starts listening and posts the first
		/// asynchronous accept, then builds the built-in command table.
		/// </summary>
		public TelnetDebugServer()
		{
			this.connectedClients = new List<DebugClient>();
			this.connectedMonitors = new List<DebugMonitor>();
			this.dataSlot = Thread.AllocateDataSlot();

			listenerSocket = new TcpListener(new IPEndPoint(IPAddress.Any,TelnetDebugServer.debugPort));
			listenerSocket.Start();
			listenerSocket.BeginAcceptTcpClient(new AsyncCallback(this.AcceptClient), listenerSocket);

			AddServerCommands();
		}

		/// <summary>
		/// Registers each built-in command with its name, usage text, description and handler, then
		/// sorts the table and derives the parallel name list from it.
		/// </summary>
		private void AddServerCommands()
		{
			myCommands = new List<DebugCommand>();

			myCommands.Add(new DebugCommand("?",string.Empty,"Show this help screen", new ExecuteCommand(this.Help)));
			myCommands.Add(new DebugCommand("help","help [cmd]","Show this help screen",new ExecuteCommand(this.Help)));
			myCommands.Add(new DebugCommand("quit",string.Empty,"Quits the application", new ExecuteCommand(this.Quit)));
			myCommands.Add(new DebugCommand("exit",string.Empty,"Quits the application", new ExecuteCommand(this.Quit)));
			myCommands.Add(new DebugCommand("close",string.Empty,"Quits the application", new ExecuteCommand(this.Quit)));
            myCommands.Add(new DebugCommand("bye", string.Empty, "Quits the application", new ExecuteCommand(this.Quit)));
            myCommands.Add(new DebugCommand("cls",string.Empty,"Clear the screen", new ExecuteCommand(this.ClearScreen)));
			myCommands.Add(new DebugCommand("clear",string.Empty,"Clear the screen", new ExecuteCommand(this.ClearScreen)));
            myCommands.Add(new DebugCommand("history", string.Empty, "Show the history", new ExecuteCommand(this.History)));
            myCommands.Add(new DebugCommand("ps",string.Empty,"Print all running modules", new ExecuteCommand(this.PrintProcesses)));
            myCommands.Add(new DebugCommand("date", "date [utc]", "Prints out the date", new ExecuteCommand(this.ShowDate)));
			myCommands.Add(new DebugCommand("cd","cd [arg1]","Change directory", new ExecuteCommand(this.ChangeDirectory)));
			myCommands.Add(new DebugCommand("dir",string.Empty,"List content",new ExecuteCommand(this.ListDirectory)));
			myCommands.Add(new DebugCommand("ls",string.Empty,"List content",new ExecuteCommand(this.ListDirectory)));
			myCommands.Add(new DebugCommand("suspend", string.Empty, "Suspends realtime output", new ExecuteCommand(this.Suspend)));
			myCommands.Add(new DebugCommand("resume", string.Empty, "Resumes realtime output", new ExecuteCommand(this.Resume)));
			myCommands.Add(new DebugCommand("sh", "sh <arg>", "Shows an object's state", new ExecuteCommand(this.ShowInfo)));
			myCommands.Add(new DebugCommand("set", "set <arg> [arg2]", "Set state of an object", new ExecuteCommand(this.SetState)));
			myCommands.Add(new DebugCommand("reset", "reset <arg> [arg2]", "Reset state of an object", new ExecuteCommand(this.ResetState)));
			// Sorting and then converting keeps myCommandsText in the same order as myCommands;
			// every later change to the table repeats this same pair of steps.
			myCommands.Sort(new Comparison<DebugCommand>(DebugCommand.Compare));
			myCommandsText = myCommands.ConvertAll<string>(new Converter<DebugCommand,string>(DebugCommand.ConvertToString));
		}

		/// <summary>
		/// Callback handed to each DebugClient; a null buffer means the client's read failed and it
		/// is gone, while any other buffer is output to relay. Any exception is swallowed so the
		/// client's reader is not broken by a failing relay.
		/// </summary>
		private void ReceiveClientData(byte[] tempBuffer, DebugClient client)
		{
			try
			{
				if (tempBuffer == null) //reading data from client failed, client is disconnected
				{
					//client sent debug commands, remove them again
					if (client.ClientInformation.ClientDbgArr.Length != 0)
					{
						// Takes out the commands this client registered when it connected; both
						// lists are then rebuilt so they stay index-parallel.
						foreach (DebugCommand debugCom in client.ClientInformation.ClientDbgArr)
						{
							myCommandsText.Remove(debugCom.Command[0]);
							myCommands.Remove(debugCom);
						}
						myCommands.Sort(new Comparison<DebugCommand>(DebugCommand.Compare));
						myCommandsText = myCommands.ConvertAll<string>(new Converter<DebugCommand,string>(DebugCommand.ConvertToString));
					}

					lock (this.listLock)
						connectedClients.Remove(client);
				}
				else //we've got some additional debug info
				{
					List<DebugMonitor> disList = new List<DebugMonitor>();
					// The relayed line is name bytes, then appPrompt, then the data; for example a
					// 4-byte name, the 2-byte prompt and 10 data bytes give 16 bytes, with the
					// data starting at offset 6.
					byte[] tempWName = new byte[client.ClientInformation.ClientName.Length + this.appPrompt.Length + tempBuffer.Length];
					client.ClientInformation.ClientName.CopyTo(tempWName,0);
					this.appPrompt.CopyTo(tempWName,client.ClientInformation.ClientName.Length);
					tempBuffer.CopyTo(tempWName,client.ClientInformation.ClientName.Length+this.appPrompt.Length);
					// The filter is matched against the text of the data alone, not against the
					// client name or the prompt.
					string compareBuffer = Encoding.Default.GetString(tempBuffer);

					// Iterates a copy so monitors can be added or removed on other threads while
					// this loop runs.
					foreach(DebugMonitor monitor in Snapshot(connectedMonitors))
					{
						try
						{
							// Monitors that ran 'suspend' get nothing until they run 'resume'.
							if (monitor.GetRealTimeData)
							{
								if (monitor.Filter != string.Empty)
								{
									// A filter such as "error,warn" splits into "error" and
									// "warn"; the line is sent if its text contains either trimmed
									// term.
									string[] splitTxt = {",","|",";","-","/"};
									string[] resultTxt = monitor.Filter.Split(splitTxt, StringSplitOptions.RemoveEmptyEntries);

									bool containsEvent = false;
									for (int i = 0; i < resultTxt.Length; i++)
									{
										if (compareBuffer.Contains(resultTxt[i].Trim()))
										{
											containsEvent = true;
											break;
										}
									}
									if (containsEvent)
										monitor.SendMessage(tempWName,true);
								}
								else
									monitor.SendMessage(tempWName,true);
							}
						}
						catch
						{//something failed, take it off the list
							// Failed monitors are collected and removed after the loop instead of
							// inside it.
							disList.Add(monitor);
						}
					}
					foreach(DebugMonitor monitor in disList)
					{//remove dead debug monitors
						lock (this.listLock)
							this.connectedMonitors.Remove(monitor);
					}
				}
			}
			catch
			{
				//flush.
			}
		}

		/// <summary>
		/// Per-monitor loop: read a line, find the command, run it, send the result, then send the
		/// prompt again. A null line from GetCommand ends the thread; an exception is reported to
		/// the monitor and also ends the thread.
		/// </summary>
		private void DebugMonitorReadThread(Object obj)
		{
			DebugMonitor monitor=null;

			try
			{
				if (obj!=null)
				{
					monitor=obj as DebugMonitor;
					if (monitor!=null)
					{
						// Makes this monitor visible to command handlers through Thread.GetData
						// for the rest of this thread.
						Thread.SetData(this.dataSlot,monitor);
						while (true)
						{
							string tempText = monitor.GetCommand();

							//Socket disconnected
							if (tempText == null)
								return;

							// An empty line skips the lookup and only sends the prompt again.
							if (tempText.Length > 0)
							{
								// Split with no arguments splits on whitespace; cmd[0] is the
								// command name and the remaining entries become its parameters.
								string[] cmd = tempText.Split();
								string monitorDir = monitor.Subfolder;
								int tempPos = -1;

								// Inside a folder, commands registered for that target application
								// win; for example "sh" typed in folder "App1" first matches a
								// command whose TargetApplication is "app1" ignoring case, and
								// only then a global "sh".
								if (monitorDir!=string.Empty)
								{
									for(int i=0; i<this.myCommands.Count; i++)
									{	//first search in the current monitor folder
										if (this.myCommands[i].TargetApplication.ToLower() == monitorDir.ToLower())
										{
											if (this.myCommands[i].Command[0] == cmd[0])
											{
												tempPos = i;
												break;
											}
										}
									}
								}

								// Global commands are those with an empty TargetApplication; the
								// name comparison is case-sensitive.
								if (monitorDir == string.Empty || tempPos == -1)
								{	//only search in the default directory when the above fails.
									for(int i=0; i<this.myCommands.Count; i++)
									{ 
										if (this.myCommands[i].TargetApplication == string.Empty)
										{
											if (this.myCommands[i].Command[0] == cmd[0])
											{
												tempPos = i;
												break;
											}
										}
									}
								}

								if (tempPos != -1)
								{
									string[] param = new string[cmd.Length - 1];
									Array.Copy(cmd, 1, param, 0, param.Length);
									byte[] temp = myCommands[tempPos].Invoke(param);
									// A single zero byte is the quit signal returned by Quit: the
									// monitor is removed and closed and the thread ends instead of
									// sending anything.
									if (temp.Length == 1 && Convert.ToBoolean(temp[0]) == false)
									{
										lock (this.listLock)
											connectedMonitors.Remove(monitor);
										monitor.Close();
										return;
									}
									if (temp.Length != 0)
										monitor.SendMessage(temp, false);
								}
								else
									monitor.SendMessage(DebugMonitor.promptBadCommandNL, false);
							}

							// Sent after every line, including empty lines and unknown commands,
							// so the monitor always gets a new prompt.
							monitor.SendMessage(monitor.Prompt, false);

						}	
					}
				}
			}
			catch (Exception e)
			{
				if (monitor != null)
					monitor.SendMessage(e, true);
				return;
			}
		}
		
		/// <summary>
		/// Ends the pending accept and immediately posts the next one, so later connections are
		/// accepted while this one is being classified. The single ReadByte blocks this callback
		/// until the peer replies.
		/// </summary>
		private void AcceptClient(IAsyncResult ar)
		{
			TcpListener listener = ar.AsyncState as TcpListener;

			if (listener != null)
			{
				try
				{
					TcpClient newClient = listener.EndAcceptTcpClient(ar);
					listener.BeginAcceptTcpClient(new AsyncCallback(this.AcceptClient), listener);

					if (newClient.Connected)
					{
						newClient.GetStream().Write(this.sendEchoBuffer, 0, this.sendEchoBuffer.Length);
                        newClient.GetStream().Flush();
                        int tempFirst = newClient.GetStream().ReadByte();
						// Monitor path: whatever else is already buffered from the peer's reply is
						// read off so it is not taken as the first command.
						if (tempFirst == 255) // telnet protocol means we should disable echo client side.
						{
							byte[] buffer = new byte[newClient.Available + 1];
							buffer[0]=(byte)tempFirst;
							newClient.GetStream().Read(buffer,1,buffer.Length-1);

							// The monitor is given the current command names; it is listed before
							// its read thread starts so it receives relayed output right away.
							DebugMonitor newMonitor = new DebugMonitor(newClient, myCommandsText);
							lock (this.listLock)
								this.connectedMonitors.Add(newMonitor);
							Thread messageThread = new Thread(new ParameterizedThreadStart(this.DebugMonitorReadThread));
							// A background thread does not keep the process alive once the
							// foreground threads finish.
							messageThread.IsBackground = true;
							messageThread.Start(newMonitor);
						}
						else
						{
							// Client path: the byte already consumed by ReadByte is put at index 0
							// and the read starts at offset 1, so the serialized record stays
							// whole.
							MemoryStream clientStream = new MemoryStream();
							byte[] clientBuffer = new byte[1024];
							clientBuffer[0] = (byte)tempFirst;
							newClient.GetStream().BeginRead(clientBuffer, 1, clientBuffer.Length-1, new AsyncCallback(this.GetClientInfoCallBack), new object[] { newClient, clientStream, clientBuffer });
						}
					}
				}
				catch
				{
					//flush.
				}
			}
		}

		/// <summary>
		/// Builds up a client's serialized information record across asynchronous reads in the
		/// MemoryStream carried in the state array. It tries to deserialize only when no more bytes
		/// are waiting, and it registers the client only once deserialization succeeds.
		/// </summary>
		private void GetClientInfoCallBack(IAsyncResult ar)
		{
			try
			{
				object[] clientState = (object[])ar.AsyncState;
				TcpClient tempClient = (TcpClient)clientState[0];
				MemoryStream ms = (MemoryStream)clientState[1];
				byte[] recvBuffer = (byte[])clientState[2];
				
				if (tempClient != null && tempClient.Connected)
				{
					NetworkStream netStream = tempClient.GetStream();
					int bytesRead = netStream.EndRead(ar);
					// On the first chunk the pre-stored byte at index 0 is counted too; for
					// example 99 bytes read at offset 1 means bytes 0 to 99, so 100 bytes are
					// written.
					if (ms.Length==0 && bytesRead > 0)
						bytesRead++;
                    ms.Write(recvBuffer, 0, bytesRead);

					// Later reads start at offset 0 and overwrite the whole buffer, because the
					// earlier chunk has already been copied into the stream.
					if (tempClient.Available > 0)
						netStream.BeginRead(recvBuffer, 0, recvBuffer.Length, new AsyncCallback(this.GetClientInfoCallBack), ar.AsyncState);
					else
					{
						BinaryFormatter bFormatter = new BinaryFormatter();
						// The binder limits which types the formatter may create while it reads
						// this stream.
						bFormatter.Binder = new ClientInformationBinder();
						if (ms.Length > 0)
						{	
							ms.Position = 0;
                            DebugClientInformation tempInfo;
                            try
                            {
                                tempInfo = (DebugClientInformation)bFormatter.Deserialize(ms);
                            }
                            catch (SerializationException)
                            {
                                // If the last read returned bytes, the failure is treated as an
                                // incomplete record and reading resumes at the end of the stream;
                                // with zero bytes the exception falls through to the outer catch
                                // and the connection is dropped. A type refused by
                                // ClientInformationBinder also raises SerializationException and
                                // goes down this same path.
                                if (bytesRead == 0)
                                    throw;
                                //the client information is not complete yet, keep reading
                                ms.Position = ms.Length;
                                netStream.BeginRead(recvBuffer, 0, recvBuffer.Length, new AsyncCallback(this.GetClientInfoCallBack), ar.AsyncState);
                                return;
                            }
							// From here on the DebugClient handles reading and reports back
							// through ReceiveClientData.
							DebugClient newClient = new DebugClient(tempClient, (DebugClientInformation)tempInfo, new SendClientData(this.ReceiveClientData));
							lock (this.listLock)
								this.connectedClients.Add(newClient);

							//client sent some debug commands, so lets add those to the monitor as well...
							if (newClient.ClientInformation.ClientDbgArr.Length != 0)
							{
								foreach(DebugCommand debugCom in newClient.ClientInformation.ClientDbgArr)
								{
									// Commands from a client are rebound to ExecuteClientCommand,
									// so running them forwards the text to that client instead of
									// calling a local handler.
									debugCom.CommandMethod = new ExecuteClientCommand(this.ExecuteClientCommand);
									this.myCommands.Add(debugCom);
									this.myCommandsText.Add(debugCom.Command[0]);
								}
								this.myCommands.Sort(new Comparison<DebugCommand>(DebugCommand.Compare));
								// Rebuilding after the sort keeps myCommandsText index-parallel
								// with myCommands.
								this.myCommandsText = this.myCommands.ConvertAll<string>(new Converter<DebugCommand,string>(DebugCommand.ConvertToString));

							}

							foreach(DebugMonitor monitor in Snapshot(this.connectedMonitors))
							{
								// Every monitor is told about the new client, whether or not it
								// has suspended realtime output, since the flag is not checked
								// here.
								string msg = string.Format("{0}\tNew application connected: {1} [{2}]{3}", System.DateTime.Now,
									newClient.ClientInformation.ClientAlias, 
									Encoding.Default.GetString(newClient.ClientInformation.ClientName),
									Environment.NewLine);
								monitor.SendMessage(Encoding.Default.GetBytes(msg), true);
							}
							ms.Close();
						}
					}
				}
			}
			catch
			{
				//flush
			}
		}

		/// <summary>
		/// Its one-byte zero result is what DebugMonitorReadThread checks for to close the calling
		/// monitor.
		/// </summary>
		private byte[] Quit(params string[] parameters)
		{
			return new byte[1]{0};
		}

		private byte[] ClearScreen(params string[] parameters)
		{
            return DebugMonitor.VT100Commands.Clearscreen;
		}

		/// <summary>
		/// Lists each connected client on one line with name, version and alias, or a fixed message
		/// when there are none. ShowInfo also calls it with no arguments for its status report.
		/// </summary>
		private byte[] PrintProcesses(params string[] parameters)
		{
			try
			{
                StringBuilder returnText = new StringBuilder(Environment.NewLine);
				// The count is read from the live list, but the rows come from a Snapshot taken
				// afterwards.
				if (this.connectedClients.Count != 0 )
				{
					foreach(DebugClient item in Snapshot(this.connectedClients))
					{
						returnText.AppendFormat("{0,-10} Ver:{1,-10} Alias:{2}{3}",
							Encoding.Default.GetString(item.ClientInformation.ClientName),
							item.ClientInformation.ClientVersion,
							item.ClientInformation.ClientAlias,Environment.NewLine);
					}
                    return Encoding.Default.GetBytes(returnText.ToString());
				}
				else
				{
					returnText.AppendLine("No attached applications...");
                    return Encoding.Default.GetBytes(returnText.ToString());
				}
			}
			catch
			{
				//flush
			}
            return new byte[0];
		}

        /// <summary>
        /// Lists the calling monitor's HistoryList, one entry per line; on a thread without a
        /// monitor it returns only a newline.
        /// </summary>
        private byte[] History(params string[] parameters)
        {
            try
            {
                StringBuilder returnText = new StringBuilder();
                returnText.AppendLine();
                DebugMonitor monitor = (DebugMonitor)Thread.GetData(this.dataSlot);
                if (monitor != null)
                {
                    foreach (string command in monitor.HistoryList)
                    {
                        returnText.AppendLine(command);
                    }
                }
                return Encoding.Default.GetBytes(returnText.ToString());
            }
            catch
            {
                //flush
            }
            return new byte[0];
        }

        /// <summary>
        /// With arguments, prints help for each named command and stops at the first name that has
        /// no help; without arguments, lists every command. Only commands with AuthLevel 0 appear,
        /// and inside a folder only those whose TargetApplication equals the folder name exactly.
        /// </summary>
        private byte[] Help(params string[] parameters)
		{
			try
			{
				StringBuilder helpText = new StringBuilder(Environment.NewLine);
                DebugMonitor mon = (DebugMonitor)Thread.GetData(this.dataSlot);
                if (mon == null)
					return new byte[0];
				string folder = mon.Subfolder;
				
				if (parameters.Length > 0)
				{
					foreach(string s in parameters)
					{//help for a specific command only...
						// myCommandsText is index-parallel with myCommands, so pos picks the
						// matching DebugCommand; only a positive index is accepted here.
						int pos = this.myCommandsText.IndexOf(s);
						if (pos > 0 && this.myCommands[pos].AuthLevel == 0)
						{
							if (folder == string.Empty || folder == this.myCommands[pos].TargetApplication)
							{
								if (this.myCommands[pos].TargetApplication != string.Empty)
									helpText.AppendFormat("{0,-10} ({1}) {2}{3}",s, this.myCommands[pos].TargetApplication, this.myCommands[pos].Description, Environment.NewLine);
								else
									helpText.AppendFormat("{0,-10} {1}{2}",s, this.myCommands[pos].Description, Environment.NewLine);
							}						
						}
						else
						{
							helpText.AppendFormat("No help available for '{0}'{1}", s, Environment.NewLine);
							break;
						}
					}
				}
				else
				{	//Show help
					foreach(DebugCommand command in this.myCommands)
					{
						if (command.AuthLevel == 0)
						{
							if (folder == string.Empty || folder == command.TargetApplication)
							{
								if (command.TargetApplication != string.Empty)
									helpText.AppendFormat("{0,-10} ({1}) {2}{3}",command.Command[0], command.TargetApplication, command.Description, Environment.NewLine);
								else
									helpText.AppendFormat("{0,-10} {1}{2}",command.Command[0], command.Description, Environment.NewLine);
							}
						}
					}
				}

                return Encoding.Default.GetBytes(helpText.ToString());
			}
			catch
			{
				//flush
			}
			return new byte[0];
		}

		/// <summary>
		/// Prints local time, or UTC when the first argument is "utc" in any case; any further
		/// arguments are ignored.
		/// </summary>
		private byte[] ShowDate(params string[] parameters)
		{
			try
			{
				DateTime dt = DateTime.Now;
                StringBuilder dtString = new StringBuilder(Environment.NewLine);

				if (parameters.Length > 0)
				{
                    string cmd = parameters[0].ToLower();
					if (cmd == "utc")
						dt = DateTime.UtcNow;
				}

				dtString.AppendFormat("{0,-10} {1}",dt,Environment.NewLine);
                return Encoding.Default.GetBytes(dtString.ToString());
			}
			catch
			{
				//flush
			}
			return new byte[0];
		}

		/// <summary>
		/// Takes exactly one argument; any other count returns only a newline. Each case lists
		/// every prefix from two letters up, so "st" through "status" all give the status report.
		/// </summary>
		private byte[] ShowInfo(params string[] parameters)
		{
			try
			{
				if (parameters.Length != 1)
					return Encoding.Default.GetBytes(Environment.NewLine);

				StringBuilder statusText = new StringBuilder(Environment.NewLine);
                DebugMonitor dbg = (DebugMonitor)Thread.GetData(this.dataSlot);

                switch (parameters[0])
				{
					case "st" : case "sta" : case "stat" : case "statu" : case "status" :
                        statusText.AppendFormat("Status: {0}{1}", DateTime.Now, Environment.NewLine);
                        statusText.AppendFormat("-------------- {0}", Environment.NewLine);
                        statusText.AppendFormat("UTC Date: {0}{1}", DateTime.UtcNow, Environment.NewLine);
                        statusText.AppendFormat("-------------- {0}", Environment.NewLine);
                        // Shows only the first address that DNS returns for the local host name.
                        statusText.AppendFormat("IPAddress:{0}{1}", Dns.GetHostEntry(Dns.GetHostName()).AddressList[0], Environment.NewLine);
                        statusText.AppendFormat("-------------- {0}", Environment.NewLine);
                        statusText.AppendFormat("Running processes: {0}", Encoding.Default.GetString(PrintProcesses()));
                        statusText.AppendFormat("-------------- {0}", Environment.NewLine);
                        if (dbg != null)
                        {
                            statusText.AppendFormat("Active Filter: >{0}<{1}", dbg.Filter, Environment.NewLine);
                            statusText.AppendFormat("-------------- {0}", Environment.NewLine);
                        }
                        break;
					case "fi" :  case "fil" :  case "filt" :  case "filte" :  case "filter" :
						if (dbg != null)
								statusText.AppendFormat("Active Filter: >{0}<{1}", dbg.Filter, Environment.NewLine);
						break;
					case "ve" :  case "ver" :  case "vers" :  case "versi" :  case "versio" :  case "version" :
						// The version list needs a calling monitor even though it only reads the
						// client list.
						if (dbg != null)
							foreach(DebugClient item in Snapshot(this.connectedClients))
								statusText.AppendFormat("{0} version {1}{2}", Encoding.Default.GetString(item.ClientInformation.ClientName),
									item.ClientInformation.ClientVersion,
									Environment.NewLine);
						break;
					default :
						// Anything unrecognised gets the 'sh' usage line from the command table.
						statusText.Append(this.ShowUsage("sh"));
						break;
				}
                return Encoding.Default.GetBytes(statusText.ToString());
			}
			catch
			{
				//flush
			}
			return new byte[0];
		}

		/// <summary>
		/// Changes state through its first argument: "node" forwards the whole line to every
		/// client, and the filter forms set the calling monitor's filter to the second argument.
		/// </summary>
		private byte[] SetState(params string[] parameters)
		{
			try
			{
				if (parameters.Length < 1)
					return Encoding.Default.GetBytes(Environment.NewLine);

				StringBuilder statusText = new StringBuilder(Environment.NewLine);
				string tempCommand="set";

				// Rebuilds the typed line, for example parameters {"node","x"} give "set node x",
				// which is the text sent to clients.
				for(int i=0; i<parameters.Length;i++)
					tempCommand += " " + parameters[i];

				switch (parameters[0])
				{
					case "node" :
						foreach(DebugClient client in Snapshot(connectedClients))
						{
							statusText.AppendFormat("Sending data to client...{0}",Environment.NewLine);
							byte[] tempData = Encoding.Default.GetBytes(tempCommand);
							// Each write is posted without a callback or a wait, so the status
							// text reports sending, not delivery.
							client.ClientSocket.GetStream().BeginWrite(tempData,0,tempData.Length,null,null);
						}
						break;
					case "filt" : case "filte" : case "filter" : case "fil" : case "fi":
						if (parameters.Length >= 2)
						{
							DebugMonitor dbg = (DebugMonitor)Thread.GetData(this.dataSlot);
							if (dbg != null)
							{
								// Only parameters[1] is used, so a filter with spaces in it is cut
								// at the first space by the earlier whitespace split.
								dbg.Filter = parameters[1].Trim();
								statusText.AppendFormat("Active Filter: >{0}<{1}", dbg.Filter, Environment.NewLine);
							}
						}
						else
							statusText.Append(this.ShowUsage("set"));
						break;
					case "msggw":
						break;
					default :
						statusText.Append(this.ShowUsage("set"));
						break;
				}
                return Encoding.Default.GetBytes(statusText.ToString());
			}
			catch
			{
				//flush
			}
			return new byte[0];
		}

		/// <summary>
		/// Only the filter can be reset: it becomes empty, so ReceiveClientData relays all output
		/// to this monitor again.
		/// </summary>
		private byte[] ResetState(params string[] parameters)
		{
			try
			{
				if (parameters.Length < 1)
                    return Encoding.Default.GetBytes(Environment.NewLine);

                DebugMonitor dbg = (DebugMonitor)Thread.GetData(this.dataSlot);
                StringBuilder statusText = new StringBuilder(Environment.NewLine);

				switch (parameters[0])
				{
					case "filt" : case "filte" : case "filter" : case "fil" : case "fi" :
						if (dbg != null)
						{
							dbg.Filter=string.Empty;
							statusText.AppendFormat("Active Filter: >{0}<{1}", dbg.Filter, Environment.NewLine);
						}
						break;
					default :
						statusText.Append(this.ShowUsage("reset"));
						break;
				}
                return Encoding.Default.GetBytes(statusText.ToString());
			}
			catch
			{
				//flush
			}
			return new byte[0];
		}

		/// <summary>
		/// At the top level, lists the alias of each connected client, which acts as a folder name
		/// for 'cd'; inside a folder it returns only a newline. With no monitor in the thread slot,
		/// the exception is caught and an empty result is returned.
		/// </summary>
		private byte[] ListDirectory(params string[] parameters)
		{
			try
			{
				if (((DebugMonitor)Thread.GetData(this.dataSlot)).Subfolder == string.Empty)
				{
					StringBuilder dirText = new StringBuilder(Environment.NewLine);
					foreach(DebugClient client in Snapshot(connectedClients))
					{
						dirText.AppendFormat("{0}{1}",client.ClientInformation.ClientAlias,Environment.NewLine);
					}
                    return Encoding.Default.GetBytes(dirText.ToString());
				}
				return Encoding.Default.GetBytes(Environment.NewLine);
			}
			catch
			{
				//flush
			}
			return new byte[0];
		}

		/// <summary>
		/// Moves the calling monitor between the top level and a client folder by setting its
		/// prompt, then echoes the resulting prompt. No argument, ".." or "/" go to the top level,
		/// "." changes nothing, and any other name must match a connected client's alias ignoring
		/// case.
		/// </summary>
		private byte[] ChangeDirectory(params string[] parameters)
		{
			try
			{
				DebugMonitor dbg = (DebugMonitor)Thread.GetData(this.dataSlot);
			
				if (dbg == null)
					return new byte[0];

				bool folderFound = false;
				StringBuilder returnText = new StringBuilder(Environment.NewLine);

				//going back in the current directory (if any)
				if (parameters.Length == 0)
				{
					dbg.SetPrompt(string.Empty);
				}
				else if (parameters[0] == ".")
				{
				}
				else if (parameters[0] == ".." || parameters[0] == "/")
				{
					dbg.SetPrompt(string.Empty);
				}
				else
				{
					foreach(DebugClient client in Snapshot(connectedClients))
					{
						if (client.ClientInformation.ClientAlias.ToLower() == parameters[0].ToLower())
						{
							// The stored prompt uses the alias as the client sent it, not as it
							// was typed.
							dbg.SetPrompt(client.ClientInformation.ClientAlias);
							folderFound=true;
							break;
						}
					}
					if (!folderFound)
						returnText.Append("Bad directory..."); 
				}

				returnText.AppendFormat("{0}{1}",Encoding.Default.GetString(dbg.Prompt),Environment.NewLine);

				return Encoding.Default.GetBytes(returnText.ToString());
			}
			catch
			{
				//flush
			}
			return new byte[0];
		}

		/// <summary>
		/// Turns off relayed client output for the calling monitor; when it is already off, the
		/// reply is only a newline.
		/// </summary>
		private byte[] Suspend(params string[] parameters)
		{
			try
			{
				DebugMonitor dbg = (DebugMonitor)Thread.GetData(this.dataSlot);
                StringBuilder returnText = new StringBuilder(Environment.NewLine);

				if (dbg != null)
				{
					if (dbg.GetRealTimeData == true)
					{
						dbg.GetRealTimeData = false;
						returnText.AppendFormat("Realtime data output is suspended, use 'resume' to resume output...{0}", Environment.NewLine);
					}
				}
                return Encoding.Default.GetBytes(returnText.ToString());
			}
			catch
			{
				//flush	
			}
			return new byte[0];
		}

		/// <summary>
		/// Turns relayed client output back on for the calling monitor; when it is already on, the
		/// reply is only a newline.
		/// </summary>
		private byte[] Resume(params string[] parameters)
		{
			try
			{
				DebugMonitor dbg = (DebugMonitor)Thread.GetData(this.dataSlot);
                StringBuilder returnText = new StringBuilder(Environment.NewLine);

				if (dbg != null)
				{
					if (dbg.GetRealTimeData == false)
					{
						dbg.GetRealTimeData = true;
						returnText.AppendFormat("Realtime data output is resumed...{0}", Environment.NewLine);
					}
				}
                return Encoding.Default.GetBytes(returnText.ToString());
			}
			catch
			{
				//flush	
			}
			return new byte[0];
		}

		//executes a command on an external client
		private byte[] ExecuteClientCommand(string command, params string[] parameters)
		{
			try
			{
				DebugMonitor dbg = (DebugMonitor)Thread.GetData(this.dataSlot);
				if (dbg == null)
					return new byte[0];

				string monitorDir = dbg.Subfolder;
                StringBuilder returnText = new StringBuilder(Environment.NewLine);

				if (monitorDir == string.Empty)
				{
                    returnText.AppendFormat("Can't run this command here, change to the correct directory first...{0}", Environment.NewLine);
				}
				else
				{
					bool tempFound = false;
					foreach(DebugClient client in Snapshot(this.connectedClients))
					{
						// The alias must match exactly here, while 'cd' matches ignoring case.
						if (client.ClientInformation.ClientAlias == monitorDir && client.ClientSocket.Connected)
						{
							tempFound = true;
							// Builds "name p1 p2 " with a trailing space after each part; unlike
							// SetState, the write is synchronous.
							string tempCmd = command + " ";
							foreach(string s in parameters)
								tempCmd += s + " ";
					
							byte[] tempBuffer = Encoding.Default.GetBytes(tempCmd);
							try
							{
								client.ClientSocket.GetStream().Write(tempBuffer,0,tempBuffer.Length);

								foreach(DebugMonitor mon in Snapshot(this.connectedMonitors))
								{
									mon.SendMessage(string.Format("{0}Executing debugcommand ({1}):{2}{3}",Environment.NewLine, dbg.Subfolder, tempCmd, Environment.NewLine), false);
								}
							}
							catch
							{/*flushed*/}
						}
					}
					// If no connected client with that alias remains, the monitor is sent back to
					// the top level.
					if (!tempFound)
						dbg.SetPrompt(string.Empty);
				}
					return Encoding.Default.GetBytes(returnText.ToString());
			}
			catch
			{
				//flush
			}
			return new byte[0];
		}

		/// <summary>
		/// Looks up the command's usage text through the parallel name list; a non-positive index,
		/// or any exception, gives an empty string.
		/// </summary>
		private string ShowUsage(string command)
		{
			try
			{
				int tempPos = myCommandsText.IndexOf(command);
				if (tempPos > 0)
					return string.Format("Usage: {0}{1}", myCommands[tempPos].Usage, Environment.NewLine);
				else
					return string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Copies the list under listLock so callers can iterate without holding the lock while
		/// other threads add or remove entries.
		/// </summary>
		private T[] Snapshot<T>(List<T> list)
		{
			lock (this.listLock)
			{
				return list.ToArray();
			}
		}

		//only lets this library's types and simple values through when reading client information
		private sealed class ClientInformationBinder : SerializationBinder
		{
			/// <summary>
			/// Resolves the requested type, then unwraps array, pointer and by-ref layers to the
			/// innermost element type, so string[][] is checked as string. The type is accepted
			/// only when that element type comes from this assembly, is primitive, or is string;
			/// otherwise a SerializationException is thrown.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), false);
				Type elementType = type;
				while (elementType != null && elementType.HasElementType)
					elementType = elementType.GetElementType();

				if (elementType != null &&
					(elementType.Assembly == typeof(DebugClientInformation).Assembly || elementType.IsPrimitive || elementType == typeof(string)))
					return type;

				throw new SerializationException("Type not allowed: " + typeName);
			}
		}
    }
}
