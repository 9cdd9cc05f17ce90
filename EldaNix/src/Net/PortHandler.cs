using System;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;

namespace EldaNix.Net
{
	/// <summary>
	/// Manages a given portrange
	/// </summary>
	public class PortHandler
	{
		IPAddress m_ipadr;
		int m_startport;
		int m_nextport;
		int m_numports;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ipaddress">Ipaddress to check</param>
		/// <param name="startport">First port to check</param>
		/// <param name="numports">Number of ports to check</param>
		public PortHandler(IPAddress ipaddress, int startport, int numports)
		{
			// The check runs on the sum, so a startport of 65000 and numports of 600 are rejected;
			// negative values are not checked.
			if ((startport + numports) < 65535)
			{
				this.m_ipadr = ipaddress;
				this.m_startport = startport;
				this.m_nextport = startport;
				this.m_numports = numports;
			}
			else
				throw new InvalidOperationException("Startport + portrange exceeed 65535!!");
		}

		/// <summary>
		/// Get a port
		/// </summary>
		public int GetPort()
		{
			int port;
			int end = this.m_startport + this.m_numports;

			// Tries at most numports ports; each failed bind moves the next port up by one.
			for (int i = this.m_startport; i < end; i++)
			{
				port = GetNextPort();
				// Stops on a free port or on a non-socket error; 0 from GetNextPort means that
				// port is busy.
				if (port > 0 || port == -1)
					return port;
			}

			// 0 means every port in the range was busy.
			return 0;
		}

		/// <summary>
		/// Gets next to avaiable port
		/// </summary>
		/// <returns>Port or "-1" if a serious error occured</returns>
		private int GetNextPort()
		{
			// Check if port is avaiable
			TcpListener tmpSock = new TcpListener(m_ipadr, m_nextport);
			try
			{
				tmpSock.Start();

				// Port is avaiable!
				tmpSock.Stop();
				// m_nextport is not moved past a free port, so the next call returns the same port
				// again.
				return m_nextport;
			}
			catch (SocketException se)
			{
				Trace.WriteLine("Socket error:" + se.Message, ToString());
				m_nextport++;
				return 0;
			}
			catch
			{
				return -1;
			}
		}
	}
}
