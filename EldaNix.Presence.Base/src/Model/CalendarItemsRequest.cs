using System;
using System.Globalization;

using Newtonsoft.Json;

using EldaNix.Presence.Base.Interface;
using EldaNix.Presence.Base.Enums;

namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// Container class for requesting Calendar Items.
	/// </summary>
	public class CalendarItemsRequest : ICalendarItemsRequest
	{
		/// <summary>
		/// Auto-generated identifier for this class. This will allow generation of requests
		/// made at different points and times to be distinguished from one another.
		/// <para>Using GUID generator is not guaranteed to generate unique identifiers when
		/// called rapidly (within the same clock cycle). For this reason I use this idea to merge
		/// the current day-of-week into the generated uuid. This will ensure the uniqueness within
		/// a given week.
		/// </para>
		/// <para>
		/// We can track 7-days in advance. This should work past the current day-of-the-week since
		/// I use UTC to get my day-of-the-week, but I can't verify this at this time.
		/// </para>
		/// </summary>
		public Guid RequestId { get; private set; }

		/// <summary>
		/// A ':' separated string of 2 values to identify this request instance.
		/// </summary>
		public string Identifier { get; set; }

		/// <summary>
		/// Start time of the calendar items requested.
		/// </summary>
		public DateTime StartTime { get; set; }

		/// <summary>
		/// End time of the calendar items requested.
		/// </summary>
		public DateTime EndTime { get; set; }

		/// <summary>
		/// Initialise control members.
		/// </summary>
		public CalendarItemsRequest()
		{
			// The id is created once per instance and cannot be changed from outside, so it marks
			// this request for its whole life.
			RequestId = CreateGuid();
			Identifier = string.Empty;
			StartTime = DateTime.MinValue;
			EndTime = DateTime.MinValue;
		}

		#region ICalendarItemsRequest Members

		/// <summary>
		/// Determine if the values are valid.
		/// </summary>
		/// <returns><c>true</c> if valid, otherwise <c>false</c></returns>
		public bool IsValid()
		{
			// Valid only while the current UTC day matches the day stored at creation; a request
			// made just before UTC midnight turns invalid straight after it.
			byte[] bArray = RequestId.ToByteArray();
			return bArray[8] == (byte)DateTime.UtcNow.DayOfWeek;
		}

		/// <summary>
		/// Create a new guid encoding the day-of-the-week in byte 9.
		/// </summary>
		private Guid CreateGuid()
		{
			// DayOfWeek is 0 for Sunday through 6 for Saturday, so the stored byte is always 0 to
			// 6.
			byte day = (byte)DateTime.UtcNow.DayOfWeek;
			byte[] id = Guid.NewGuid().ToByteArray();
			// ToByteArray always yields 16 bytes, so byte index 8 is always overwritten; IsValid
			// reads the same index.
			if (id.Length == 16)
				id[8] = day;
			return new Guid(id);
		}

		#endregion
	}
}
