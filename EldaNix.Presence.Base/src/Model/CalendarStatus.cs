using System;
using Newtonsoft.Json;

namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// Class to hold calendar status information.
	/// </summary>
	public class CalendarStatus
	{
		/// <summary>
		/// Get/Set the event subject
		/// </summary>
		public string Subject { get; set; }

		/// <summary>
		/// Get/Set the event text.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Get/Set the event starting time.
		/// </summary>
		public DateTime Starts { get; set; }

		/// <summary>
		/// Get/Set the event end time.
		/// </summary>
		public DateTime Ends { get; set; }

		/// <summary>
		/// Initialize the instance.
		/// </summary>
		public CalendarStatus()
		{
			Subject = string.Empty;
			Description = string.Empty;
			Starts = DateTime.MinValue;
			Ends = DateTime.MinValue;
		}

		/// <summary>
		/// Return a string representation of this object.
		/// </summary>
		public override string ToString()
		{
			// An end time on the MinValue date counts as unset, and the whole status is then shown
			// as Undefined.
			if (Ends.Date.CompareTo(DateTime.MinValue.Date) <= 0)
				return "Undefined";

			string format = "Subject: {0}, Starts:{1}, Ends:{2}";
			string s = string.IsNullOrEmpty(Subject) ? "[Empty]" : Subject;
			// Start and end are shown in the current culture, so the text differs between
			// machines.
			string n = (Starts.Date.CompareTo(DateTime.MinValue.Date) > 0) ?
				Starts.ToString(System.Globalization.CultureInfo.CurrentCulture) : "[Undefined]";
			string e = (Ends.Date.CompareTo(DateTime.MinValue.Date) > 0) ?
				Ends.ToString(System.Globalization.CultureInfo.CurrentCulture) : "[Undefined]";

			return string.Format(format, s, n, e);
		}
	}
}
