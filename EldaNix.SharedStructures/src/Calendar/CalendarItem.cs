/*
 * Holds one calendar entry for a user: its source, identifier, subject, details, start and end,
 * recurrence tag and time zone name, plus absence-trigger, forwarding and start-action settings.
 * The parameterless form passes CalendarType.Unknown, user ID -1, empty strings and
 * DateTime.MinValue times. The eight-argument form leaves TimeZoneName empty before reaching the
 * nine-argument one.
 */
namespace EldaNix.SharedStructures.Calendar
{
	using System;

	using EldaNix.Types.Consts;
	using EldaNix.Types.Enums;

	/// <summary>
	/// CalendarItem
	/// </summary>
	[Serializable]
	public	class	CalendarItem
	{
		public CalendarType Source;
		public string Identifier;
		public	long			TellusUserID;
		public	string			Subject;
		public	string			Details;
		public	DateTime		Start;
		public	DateTime		End;
		public string RecurrenceTag;
        public CalendarAbsenceTrigger AbsenceTriggerData;
		public string ForwardDestination;
		public ActionTypes StartAction;
		public string TimeZoneName;

		public	CalendarItem()
			:this(CalendarType.Unknown, "", -1, "", "", DateTime.MinValue, DateTime.MinValue, "")
		{
		}

		public	CalendarItem(
			CalendarType source, 
			string identifier, 
			long tellusUserID, 
			string subject, 
			string details, 
			DateTime start, 
			DateTime end, 
			string recurrenceTag)
			:this(source, identifier, tellusUserID, subject, details, start, end, recurrenceTag, string.Empty)
		{
		}

		public	CalendarItem(
			CalendarType source, 
			string identifier, 
			long tellusUserID, 
			string subject, 
			string details, 
			DateTime start, 
			DateTime end, 
			string recurrenceTag, 
			string timeZoneName)
		{
			this.Source = source;
			this.Identifier = identifier;
			this.TellusUserID = tellusUserID;
			this.Subject = subject;
			this.Details = details;
			this.Start = start;
			this.End = end;
			this.RecurrenceTag = recurrenceTag;
			// No constructor takes these three, so they always start as null, empty and None and
			// must be set afterwards.
			this.AbsenceTriggerData = null;
			this.ForwardDestination = string.Empty;
			this.StartAction = ActionTypes.None;
			this.TimeZoneName = timeZoneName;
		}
	}
}
