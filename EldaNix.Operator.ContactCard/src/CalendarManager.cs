/*
 * Fetches calendar items for one identifier from the presence service over HTTP and reports the
 * outcome through RequestCalendarItemsComplete. The work runs on the calling thread: a JSON POST
 * goes to port 55070 of the configured host. The event is raised from a finally block on every
 * path, including an empty host or a thrown error. It carries a default response with Success
 * false and no items unless a 200 reply with a non-empty body replaces it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.Interfaces;
using EldaNix.Presence.Base.Model;
using System.Globalization;
using EldaNix.Extensions;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace EldaNix.Operator.ContactCard
{
	/// <summary>
	/// CalendarManager Implementation
	/// </summary>
	public class CalendarManager : ICalendarManager
	{
		#region Member Variables
		/// <summary>
		/// Fixed port of the presence service; only the host comes from machine settings.
		/// </summary>
		private const int PresenceServicePort = 55070;
		#endregion Member Variables

		/// <summary>
		/// Request Calendar Items Complete
		/// </summary>
		public event EventHandler<CalendarItemResponseEventArgs> RequestCalendarItemsComplete;

		/// <summary>
		/// constructor
		/// </summary>
		public CalendarManager(IMachineSettingsEx machineSettings)
		{
			// Null settings or a null host leave an empty string, so every later request skips the
			// network call but still raises the completion event.
			PresenceServiceHost = machineSettings?.PresenceServiceHost ?? string.Empty;
		}

        /// <summary>
        /// request calendar items async
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="startDate"></param>
        /// <param name="days"></param>
        public void RequestCalendarItemsAsync(string identifier, DateTime startDate, int days = 1)
		{
      // EndTime is midnight, days after the start's date, while StartTime keeps its time of day: a
      // start of 10:30 with days = 1 ends at 00:00 of the next day.
      var calendarRequest = new CalendarItemsRequest
      {
        StartTime = startDate,
        EndTime = startDate.Date.AddDays(days),
        Identifier = identifier
      };

      // These locals are captured by the response callback below, which overwrites them with the
      // real status before the OK check reads them.
      var responseStatusCode = HttpStatusCode.OK;
      var responseStatusDescr = string.Empty;

      var response = new CalendarItemsResponse
      {
        CalendarItems = null,
        Request = calendarRequest,
        Response = $"[{responseStatusCode.ToString()}] {responseStatusDescr} ",
        Success = false
      };

			try
			{
				SendIfHostIsReachable();
			}
			catch (Exception ex)
			{
				Trace.WriteLine($"CalendarManager::Error: {ex}");
			}
			finally 
			{
				// Raised even after an exception or an empty host, so subscribers always get
				// exactly one completion per call.
				RequestCalendarItemsComplete?.Invoke(this, new CalendarItemResponseEventArgs(response, null));
			}

			void SendIfHostIsReachable()
			{
        if (string.IsNullOrEmpty(PresenceServiceHost)) return;

        var isIpv6 = Uri.CheckHostName(PresenceServiceHost).Equals(UriHostNameType.IPv6);

        Trace.WriteLine($"CalendarManager::Requesting calendar items for {identifier} between {startDate} and {startDate.AddDays(days)}");

        var uri = $"http://{(isIpv6 ? "[" : string.Empty)}{PresenceServiceHost}{(isIpv6 ? "]" : string.Empty)}:{PresenceServicePort}/Calendar";
        var responseString = uri.PostJsonToUrl(calendarRequest, request =>
        {
          request.Timeout = 5000;

        }, webResponse =>
        {
          // Captures the HTTP status for the check below; the outer method shares these locals
          // through the closure.
          responseStatusCode = webResponse.StatusCode;
          responseStatusDescr = webResponse.StatusDescription;
        });

        if (responseStatusCode == HttpStatusCode.OK)
        {
          if (!string.IsNullOrEmpty(responseString))
          {
            // Replaces the default response object entirely, so the finally block hands on
            // whatever the service returned.
            response = responseString.FromJson<CalendarItemsResponse>();
          }
        }
      }
		}

		/// <summary>
		/// PresenceServiceHost
		/// </summary>
		public string PresenceServiceHost { get; set; }

	}
}
