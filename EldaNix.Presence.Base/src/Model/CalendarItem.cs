using System;

using Newtonsoft.Json;

using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Interface;

namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// Container class for calendar item data.
	/// </summary>
	public class CalendarItem : ICalendarItemBase
	{
		/// <summary>
		/// Store the email address of the owner of the calendar.
		/// </summary>
		public string EmailAddress { get; set; }

		/// <summary>
		/// Store the subject for the calendar item.
		/// </summary>
		public string Subject { get; set; }

		/// <summary>
		/// Store the location for the calendar item.
		/// </summary>
		public string Location { get; set; }

		/// <summary>
		/// Store the notes or body text for the calendar item.
		/// </summary>
		public string Body { get; set; }

		/// <summary>
		/// Store the start time for this event.
		/// </summary>
		public DateTime StartTime { get; set; }

		/// <summary>
		/// Store the end time for this event.
		/// </summary>
		public DateTime EndTime { get; set; }

		/// <summary>
		/// Store the importance of this event.
		/// </summary>
		public ItemImportance Importance { get; set; }

		/// <summary>
		/// Store the privacy/sensitivity that is to be applied to this event.
		/// </summary>
		public ItemSensitivity Sensitivity { get; set; }

		/// <summary>
		/// Store the legacy free/busy status for this event.
		/// </summary>
		public ItemLegacyFreeBusyStatus LegacyFreeBusyType { get; set; }

		/// <summary>
		/// Is the event recurrent.
		/// </summary>
		public bool IsRecurrent { get; set; }

		/// <summary>
		/// The timezone information this event is meant for.
		/// </summary>
		public TimeZone TimeZone { get; set; }

		/// <summary>
		/// Default constructor. Initialises the fields to default values.
		/// </summary>
		public CalendarItem()
		{
			// Text fields start empty rather than null so callers can format them without checks.
			EmailAddress = string.Empty;
			Subject = string.Empty;
			Location = string.Empty;
			Body = string.Empty;
			// MinValue marks a time that has not been set; CalendarStatus.ToString relies on the
			// same convention.
			StartTime = DateTime.MinValue;
			EndTime = DateTime.MinValue;
			Importance = ItemImportance.None;
			Sensitivity = ItemSensitivity.None;
			LegacyFreeBusyType = ItemLegacyFreeBusyStatus.None;
			IsRecurrent = false;
			// The zone is taken from the machine that builds the item, not from the calendar
			// owner.
			TimeZone = TimeZone.CurrentTimeZone;
		}
	}
}
