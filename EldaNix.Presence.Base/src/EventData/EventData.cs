using System;

using EldaNix.Presence.Base.Interface;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Presence.Base.EventData
{
	public class ProviderStatusChangedArg : EventArgs
	{
		/// <summary>
		/// customMessage is kept whatever the status; see CustomMessage for when it counts.
		/// </summary>
		public ProviderStatusChangedArg(ProviderStatus status, string customMessage)
		{
			Status = status;
			CustomMessage = customMessage;
		}

		public ProviderStatus Status { get; }

		/// <summary>
		/// The status text when <see cref="Status"/> is <see cref="ProviderStatus.Custom"/>.
		/// </summary>
		public string CustomMessage { get; }
	}

	/// <summary>
	/// Holds the array it is given, not a copy, so a handler that changes entries changes the
	/// sender's array.
	/// </summary>
	public class StatusDataChangedArg : EventArgs
	{
		public StatusDataChangedArg(IPresenceProvider provider, StatusData[] statusData)
		{
			Provider = provider;
			StatusData = statusData;
		}

		public IPresenceProvider Provider { get; }

		public StatusData[] StatusData { get; }
	}

	public class CalendarItemRequestArg : EventArgs
	{
		public CalendarItemRequestArg(ICalendarItemsRequest request)
		{
			Request = request;
		}

		public ICalendarItemsRequest Request { get; }
	}

	public class CalendarItemResponseArg : EventArgs
	{
		public CalendarItemResponseArg(IPresenceProvider provider, ICalendarItemsResponse response)
		{
			Provider = provider;
			Response = response;
		}

		public IPresenceProvider Provider { get; }

		public ICalendarItemsResponse Response { get; }
	}
}
