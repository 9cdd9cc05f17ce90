using System;

namespace EldaNix.Core
{
	/// <summary>
	/// This class provides miscellaneous math operations
	/// </summary>
	public static class Math
	{
		/// <summary>
		/// Round up the minutes off the passed in date if it is greater than 2 from the last minute
		/// otherwise round it down.
		/// </summary>
		/// <param name="time">DateTime</param>
		public static void RoundMinute(ref DateTime time)
		{
			RoundMinute(ref time, 2);
		}

		/// <summary>
		/// Round up the minutes off the passed in date if it is greater than the specified offset from the last minute
		/// otherwise round it down.
		/// </summary>
		/// <param name="time">DateTime</param>
		/// <param name="offset">The offset used to determine whether to round up or down</param>
		public static void RoundMinute(ref DateTime time, int offset)
		{
			RoundMinute(ref time, offset, 5);
		}

		/// <summary>
		/// Round up the minutes off the passed in date if it is greater than the specified offset from
		/// the <paramref name="roundvalue"/>, otherwise round it down.
		/// </summary>
		/// <param name="time">DateTime</param>
		/// <param name="offset">The offset used to determine whether to round up or down</param>
		/// <param name="roundvalue">The value to round to</param>
		public static void RoundMinute(ref DateTime time, int offset, int roundvalue)
		{
			// Seconds and smaller parts are dropped only when the minute is not already a
			// multiple, so 10:30:45 comes back unchanged.
			DateTime basedate = new DateTime(time.Year, time.Month, time.Day, time.Hour,
											 time.Minute, 0);
			// Minutes past the last multiple of roundvalue. With offset 2 and roundvalue 5, 10:33
			// becomes 10:35 and 10:32 becomes 10:30.
			int rmndr = ((time.Minute + roundvalue) % roundvalue);
			if (rmndr == 0)
				return;

			time = basedate;

			if (rmndr > offset)
				time = time.AddMinutes(roundvalue - rmndr);
			else
				time = time.AddMinutes(-rmndr);
		}
	}
}
