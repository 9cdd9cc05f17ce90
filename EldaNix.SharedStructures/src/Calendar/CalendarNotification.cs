/*
 * Carries a subscription's ID, watermark, timestamp and user identification, plus the calendar
 * server it belongs to, with two checks on what is filled in.
 */
namespace EldaNix.SharedStructures.Calendar
{
	using System;

	using EldaNix.Types.Enums;

	/// <summary>
	/// Summary description for CalendarNotification.
	/// </summary>
	[Serializable]
	public class CalendarNotification
	{
		public string SubscribeID;
		public string Watermark;
		public DateTime TimeStamp;
		public string UserIdentification;
		public CalendarServerBase CalendarServer;

		public CalendarNotification()
			:this("", "", DateTime.MinValue, "", null)
		{
		}

		public CalendarNotification(string sid, string watermark, DateTime timestamp, string userIdentification, CalendarServerBase calendarServer)
		{
			this.SubscribeID = sid;
			this.Watermark = watermark;
			this.TimeStamp = timestamp;
			this.UserIdentification = userIdentification;
			this.CalendarServer = calendarServer;
		}

		public bool IsEmpty
		{
			// True only in the parameterless-constructor state; null and empty strings count
			// alike.
			get { return (this.CalendarServer == null && string.IsNullOrEmpty(this.SubscribeID) && string.IsNullOrEmpty(this.Watermark) && string.IsNullOrEmpty(this.UserIdentification) && this.TimeStamp == DateTime.MinValue); }
		}

		public bool HasServerAttached
		{
			// A server built by CalendarServerBase() has Type Unknown, so it counts as not
			// attached although the reference is set.
			get { return (this.CalendarServer != null && this.CalendarServer.Type != CalendarType.Unknown); }
		}
	}
}
