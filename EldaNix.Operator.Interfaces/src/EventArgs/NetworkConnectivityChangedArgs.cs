/*
 * Event data pairing whether the network is available with the time that state changed, both
 * filled in by the constructor.
 */
using System;

namespace EldaNix.Operator.Interfaces.EventArgs
{
	public class NetworkConnectivityChangedArgs : System.EventArgs
	{
		public DateTime EventTime;
		public bool NetworkIsAvailable;

		public NetworkConnectivityChangedArgs(bool isAvailable, DateTime eventTime)
		{
			this.NetworkIsAvailable = isAvailable;
			this.EventTime = eventTime;
		}
	}
}
