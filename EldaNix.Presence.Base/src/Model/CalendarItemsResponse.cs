using System.Collections.Generic;
using Newtonsoft.Json;

using EldaNix.Presence.Base.Interface;

namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// Container class for notifying Calendar Items requesters of results.
	/// </summary>
	public class CalendarItemsResponse : ICalendarItemsResponse
	{
		/// <summary>
		/// Determine if the request processing was successful.
		/// </summary>
		[JsonProperty(PropertyName = "Success")]
		public bool Success { get; set; }

		/// <summary>
		/// If an error occured this string will contain it.
		/// </summary>
		[JsonProperty(PropertyName = "Response")]
		public string Response { get; set; }

		/// <summary>
		/// Container that holds the request parameters.
		/// </summary>
		[JsonProperty(PropertyName = "Request")]
		public CalendarItemsRequest Request { get; set; }

		/// <summary>
		/// Container that holds the available CalendarItem objects that matched
		/// the specified request.
		/// </summary>
		[JsonProperty(PropertyName = "CalendarItems")]
		public List<CalendarItem> CalendarItems { get; set; }

		/// <summary>
		/// Initialse the container.
		/// </summary>
		public CalendarItemsResponse()
		{
			// Starts as failed with an empty item list, so a response that is never filled in
			// reports failure and a count of 0.
			Success = false;
			Response = string.Empty;
			Request = new CalendarItemsRequest();
			CalendarItems = new List<CalendarItem>();
		}

		/// <summary>
		/// Return a string summarizing this container.
		/// </summary>
		public override string ToString()
		{
			// A failed response shows its error text instead of the item count.
			if( Success )
				return string.Format("CalendarItemsResponse::Id:{0}, ItemCount:{1}", Request.Identifier, CalendarItems.Count);
			else
				return string.Format("CalendarItemsResponse::Id:{0}, Response:{1}", Request.Identifier, Response);
		}
	}
}
