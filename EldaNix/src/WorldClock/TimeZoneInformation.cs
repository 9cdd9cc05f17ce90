/*
 * Reads the Windows time zone definitions under the registry's Time Zones key, decodes each binary
 * Tzi value into a private TZI struct and keeps the resulting objects in a static cache that is
 * filled under a lock on first use. The lookups by index, subkey name, display name and the
 * system's current settings all go through EnumZonesSorted, which returns a new list sorted by
 * bias each time. Conversions between UTC and a zone's local time rebuild a native
 * TIME_ZONE_INFORMATION from the decoded data and call kernel32 through the SYSTEMTIME and
 * FILETIME structs. Daylight checks compare the string forms of two computed times, and ClearZones
 * drops the cache so the next lookup rereads the registry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Microsoft.Win32;
using EldaNix.Common;

namespace EldaNix.WorldClock
{
    /// <summary>
    /// Time zone information read from the system registry.
    /// </summary>
    public class TimeZoneInformation
    {
        /// <summary>
        /// Shared cache for EnumZones and EnumZonesSorted; null means not loaded yet. Both check it
        /// once outside the lock and again inside, so only one thread reads the registry.
        /// </summary>
        private static TimeZoneInformation[] s_zones = null;
        private static readonly object s_lockZones = new object();
        
        /// <summary>
        /// Private .ctor
        /// </summary>
		private TimeZoneInformation()
		{		}

		#region public properties

        /// <summary>
        /// Cached result of IsDaylightTime for this instance; once isDaylightTimeSet is true the
        /// answer is never recomputed, even after the clock passes a shift date.
        /// </summary>
        bool isDaylightTime;
        bool isDaylightTimeSet;

        /// <summary>
        /// Gets an indicating if the internal timezone is i daylight time.
        /// </summary>
        public bool IsDaylightTime
        {
            get
            {
                if (!isDaylightTimeSet)
                {
                    // Converts now into zone time through the native call and, separately, adds
                    // the full daylight offset to UTC. Example: stored bias -60 and daylightBias
                    // -60 give DaylightBias 120, so UTC 10:00 becomes 12:00; the native conversion
                    // gives 12:00 in summer and 11:00 otherwise, so the strings match only in
                    // daylight time.
                    DateTime local = FromUniversalTime(DateTime.UtcNow);
                    DateTime check = DateTime.UtcNow.AddMinutes(DaylightBias);
                    int result = local.ToString().CompareTo(check.ToString());
                    isDaylightTime = result == 0;
                    isDaylightTimeSet = true;
                }
                return isDaylightTime;
            }
        }

        public string CurrentName
        {
            get
            {
                // Both CurrentName and CurrentBias pick their value from the cached IsDaylightTime
                // result.
                if (IsDaylightTime)
                    return DaylightName;
                else
                    return StandardName;
            }
        }

        public int CurrentBias
        {
            get
            {
                // Returns minutes east of UTC: for stored bias 300 and daylightBias -60 this is
                // -240 in daylight time and -300 otherwise.
                if (IsDaylightTime)
                    return DaylightBias;
                else
                    return StandardBias;
            }
        }

        #endregion
        #region static methods

        public static bool IsDateInDaylightTime(ref TimeZoneInformation tz, DateTime utcDate)
        {
            // The ref parameter is only read; it is passed on unchanged.
            return IsDaylightSaving(utcDate, tz);
        }

        /// <summary>
        /// Determines if the given UTC date is daylight for this timezone
        /// </summary>
        /// <param name="utcDate">DateTime to check</param>
        /// <returns>True or false</returns>
        public static bool IsDaylightSaving(DateTime utcDate, TimeZoneInformation forWhatZone)
        {
            DateTime local = forWhatZone.FromUniversalTime(utcDate);
            // Example: stored bias -60 and daylightBias -60 make DaylightBias 120, so check is
            // utcDate plus two hours.
            DateTime check = utcDate.AddMinutes(forWhatZone.DaylightBias);          // DaylightBias is negative

            return (local.ToString().CompareTo(check.ToString()) == 0);
        }

        /// <summary>
        /// Gets the current time zone information for the system
        /// </summary>
        public static TimeZoneInformation CurrentTimeZone
        {
			get
			{
                // Filled by GetTimeZoneInformation with the system's active settings, then matched
                // against every cached zone in bias order.
                TIME_ZONE_INFORMATION current;
				TimeZoneInformation[] zones = EnumZonesSorted().ToArray();

                NativeMethods.GetTimeZoneInformation(out current);

                for (int i = 0; i < zones.Length; i++)
                {
                    // Bias, standard bias and standard name must all match exactly before the
                    // daylight fields are looked at.
                    if (zones[i].m_tzi.bias == current.Bias &&
                        zones[i].m_tzi.standardBias == current.StandardBias &&
                        zones[i].m_standardName == current.StandardName)
                    {
                        // The system's daylight bias and daylight name are also accepted when they
                        // equal the zone's standard values.
                        if (zones[i].m_tzi.daylightBias == current.DaylightBias ||
                            zones[i].m_tzi.standardBias == current.DaylightBias)
                        {
                            if (zones[i].m_daylightName == current.DaylightName ||
                                zones[i].m_standardName == current.DaylightName)
                            {
                                // The first zone in sorted order that passes all three checks
                                // wins; null is returned when none does.
                                return zones[i];
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Looks up a time zone by time zone index and returns the time zone object.
        /// </summary>
        public static TimeZoneInformation FromIndex(int index)
        {
            // Index is -1 for every zone when the OS major version is 6 or later, so there any
            // other index throws and -1 returns the first zone in sorted order.
            TimeZoneInformation[] zones = EnumZonesSorted().ToArray();

            for (int i = 0; i < zones.Length; i++)
            {
                if (zones[i].Index == index)
                    return zones[i];
            }
            throw new ArgumentOutOfRangeException("index", index, "Unknown time zone index");
        }

		/// <summary>
		/// Looks up a time zone object by the name of the timezone
		/// </summary>
		public static TimeZoneInformation FromName(string zoneName)
		{
			TimeZoneInformation[] zones = EnumZonesSorted().ToArray();
            // Scans from the end, so among equal names the last in sorted order is returned; no
            // match throws instead of returning null.
            for (int i = zones.Length - 1; i >= 0; i--)
            {
                if (zones[i].m_name == zoneName)
                {
                    return zones[i];
                }
            }
            throw new ArgumentOutOfRangeException("zoneName", "The given timezone name doesn't exist in collection '" + zoneName + "'");
		}

        /// <summary>
        /// Returns index to given time zone display name
        /// </summary>
        public static TimeZoneInformation FromDisplayName(string displayName)
        {
            // Same backward scan as FromName, but an unknown display name gives null rather than
            // an exception.
            TimeZoneInformation[] zones = EnumZonesSorted().ToArray();
            for (int i = zones.Length - 1; i >= 0; i--)
            {
                if (zones[i].DisplayName == displayName)
                {
                    return zones[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the complete list of time zones for the system in an array.
        /// </summary>
        [System.Obsolete("This method is replaced with the method EnumZonesSorted() instead")]
		public static TimeZoneInformation[] EnumZones()
		{
			// This list is only filled when this call is the one that loads the cache.
			List<TimeZoneInformation> l = new List<TimeZoneInformation>();
			if (s_zones == null)
			{
				lock (s_lockZones)
				{
					if (s_zones == null)
					{
						// OpenSubKey returns null if the key is missing, and the foreach below
						// would then throw before the cache is set.
						using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones"))
						{
							foreach (string subKeyName in key.GetSubKeyNames())
							{
								using (RegistryKey subkey = key.OpenSubKey(subKeyName))
								{
									// Traces every subkey name read from the registry.
									System.Diagnostics.Trace.WriteLine("TimeZoneInformation::" + subKeyName);

									// Get the registry data
									TimeZoneInformation info = new TimeZoneInformation();
									info.m_name = subKeyName;
									info.m_displayName = (string)subkey.GetValue("Display");
									info.m_standardName = (string)subkey.GetValue("Std");
									info.m_daylightName = (string)subkey.GetValue("Dlt");
									// InitTzi throws when the blob is not 44 bytes; the exception
									// leaves the lock with s_zones still null, so the next call
									// retries the whole load.
									info.InitTzi((byte[])subkey.GetValue("Tzi"));

                                    // Init time structs
                                    info.m_stdDate = CalculateShiftDate(DateTime.UtcNow.Year,
                                                                        info.m_tzi.standardDate.wMonth, info.m_tzi.standardDate.wDayOfWeek, info.m_tzi.standardDate.wDay,
                                                                        info.m_tzi.standardDate.wHour, info.m_tzi.standardDate.wMinute, info.m_tzi.standardDate.wSecond);
                                    // Shift dates are worked out for the current year, as in
                                    // EnumZonesSorted.
                                    info.m_daylDate = CalculateShiftDate(DateTime.UtcNow.Year,
                                                                         info.m_tzi.daylightDate.wMonth, info.m_tzi.daylightDate.wDayOfWeek, info.m_tzi.daylightDate.wDay,
                                                                         info.m_tzi.daylightDate.wHour, info.m_tzi.daylightDate.wMinute, info.m_tzi.daylightDate.wSecond);

                                    // Init VISTA extra properties
                                    if (Environment.OSVersion.Version.Major < 6)
                                    {
                                        // Unboxing the registry value to int throws if the Index
                                        // value is absent.
                                        info.m_index = (int)subkey.GetValue("Index");
                                    }
                                    else
                                    {
                                        info.m_index = -1;
                                    }

									l.Add(info);
								}
							}
						}
						s_zones = new TimeZoneInformation[l.Count];
						l.CopyTo(s_zones);
					}
				}
			}
            l.Sort(SortZones);
			// Returns the shared cached array itself, in the order the subkeys were read, so
			// changes a caller makes to it change the cache.
			return s_zones;
		}

		public static List<TimeZoneInformation> EnumZonesSorted()
		{
			// After the cache check this list is emptied and refilled from s_zones, so both the
			// loading call and later calls return a new list with the same contents.
			List<TimeZoneInformation> l = new List<TimeZoneInformation>();
			if (s_zones == null)
			{
				lock (s_lockZones)
				{
					if (s_zones == null)
					{
						using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones"))
						{
							string[] subKeyNames = key.GetSubKeyNames();
							int currentYear = DateTime.UtcNow.Year;
							foreach (string subKeyName in subKeyNames)
							{
								using (RegistryKey subkey = key.OpenSubKey(subKeyName))
								{
									// Get the registry data
									TimeZoneInformation info = new TimeZoneInformation();
									info.m_name = subKeyName;
									info.m_displayName = (string)subkey.GetValue("Display");
									info.m_standardName = (string)subkey.GetValue("Std");
									info.m_daylightName = (string)subkey.GetValue("Dlt");

                                    // Init VISTA extra properties
                                    if (Environment.OSVersion.Version.Major < 6)
                                    {
                                        // Cast requires an Index value of type DWORD; a missing
                                        // value throws during the load.
                                        info.m_index = (int)subkey.GetValue("Index");
                                    }
                                    else
                                    {
                                        info.m_index = -1;
                                    }

									// Must run before the shift dates below, which read m_tzi.
									info.InitTzi((byte[])subkey.GetValue("Tzi"));

                                    // Init time structs

                                    info.m_stdDate = CalculateShiftDate(DateTime.UtcNow.Year,                                                                            // Current year
                                                                        info.m_tzi.standardDate.wMonth, info.m_tzi.standardDate.wDayOfWeek, info.m_tzi.standardDate.wDay,
                                                                        info.m_tzi.standardDate.wHour, info.m_tzi.standardDate.wMinute, info.m_tzi.standardDate.wSecond);

                                    info.m_daylDate = CalculateShiftDate(DateTime.UtcNow.Year,
                                                                         info.m_tzi.daylightDate.wMonth, info.m_tzi.daylightDate.wDayOfWeek, info.m_tzi.daylightDate.wDay,
                                                                         info.m_tzi.daylightDate.wHour, info.m_tzi.daylightDate.wMinute, info.m_tzi.daylightDate.wSecond);

									l.Add(info);
								}
							}
						}

						s_zones = new TimeZoneInformation[l.Count];
						l.CopyTo(s_zones);
					}
				}
			}

            // Only true for the call that loaded the cache; clearing avoids adding the zones
            // twice.
            if (l.Count > 0)
            {
                l.Clear();
            }

            l.AddRange(s_zones);

			// Sort by bias
			l.Sort(SortZones);
			// The list is new for each call, but the TimeZoneInformation objects in it are the
			// cached ones.
			return l;
		}

		/// <summary>
		/// Sorting comparer
		/// </summary>
		private static int SortZones(TimeZoneInformation t1, TimeZoneInformation t2)
		{
			// Ascending Bias puts western zones first: UTC-07:00 (Bias -420) sorts before
			// UTC+01:00 (Bias 60). Equal biases fall back to a culture-sensitive display name
			// comparison.
			int result = t1.Bias.CompareTo(t2.Bias);
			if (result == 0)
			{
				// same time for standard time (i.e. winter time)
				// sort the display name for the zones then
				result = t1.DisplayName.CompareTo(t2.DisplayName);
				// Reached only when the two display names compare as equal, so the length
				// comparison then decides.
				if (result == 0)
				{
					// Same bias and sadly a time zone that is located in more than one country in the same offset
					// The shortest wins!
					// i.e. US Mountain Standard Time (UTC-07:00) Arizona, (UTC-07:00) Chihuahua, La Paz, Mazatlan, (UTC-07:00) Mountain Time (US & Canada)
					result = t1.DisplayName.Length.CompareTo(t2.DisplayName.Length);
				}
			}
			return result;
		}

        /// <summary>
        /// Clears the zones.
        /// </summary>
        public static void ClearZones()
        {
            // Done without the lock; objects already handed out stay usable, and the next
            // enumeration rereads the registry.
            s_zones = null;
        }

		/// <summary>
		/// Native Win32 functions used by TimeZoneInformation
		/// </summary>
        private struct NativeMethods
        {
            /// <summary>
            /// Every P/Invoke declaration here binds to kernel32.dll; callers do not check the bool
            /// results.
            /// </summary>
            const string KERNEL32 = "kernel32.dll";

            [DllImport(KERNEL32)]
            public static extern uint GetTimeZoneInformation(out TIME_ZONE_INFORMATION lpTimeZoneInformation);

            [DllImport(KERNEL32)]
            public static extern bool SystemTimeToTzSpecificLocalTime(
                [In] ref TIME_ZONE_INFORMATION lpTimeZone, [In] ref SYSTEMTIME lpUniversalTime, out SYSTEMTIME lpLocalTime);

            [DllImport(KERNEL32)]
            public static extern bool SystemTimeToFileTime([In] ref SYSTEMTIME lpSystemTime, out System.Runtime.InteropServices.ComTypes.FILETIME lpFileTime);

            [DllImport(KERNEL32)]
            public static extern bool FileTimeToSystemTime([In] ref System.Runtime.InteropServices.ComTypes.FILETIME lpFileTime, out SYSTEMTIME lpSystemTime);

            [DllImport(KERNEL32, CallingConvention = CallingConvention.StdCall)]
            public static extern bool TzSpecificLocalTimeToSystemTime(
                ref TIME_ZONE_INFORMATION lpTimeZone, ref SYSTEMTIME lpLocalTime, out SYSTEMTIME lpUniversalTime);
        }
		
		/// <summary>
		/// Win32 structs is the key to calling API functions in Windows
		/// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            /// <summary>
            /// Eight 16-bit fields, 16 bytes, in the Win32 SYSTEMTIME order.
            /// </summary>
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct TIME_ZONE_INFORMATION
        {
            /// <summary>
            /// Mirrors the Win32 TIME_ZONE_INFORMATION; the two names are fixed 32-character
            /// Unicode buffers.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int Bias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string StandardName;
            public SYSTEMTIME StandardDate;
            [MarshalAs(UnmanagedType.I4)]
            public int StandardBias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DaylightName;
            public SYSTEMTIME DaylightDate;
            [MarshalAs(UnmanagedType.I4)]
            public int DaylightBias;
        }

		/// <summary>
		/// Field order matches the registry Tzi blob: three 4-byte biases (12 bytes) then two
		/// 16-byte SYSTEMTIMEs, 44 bytes in all.
		/// </summary>
		private struct TZI
		{
			public int bias;
			public int standardBias;
			public int daylightBias;
			public SYSTEMTIME standardDate;
			public SYSTEMTIME daylightDate;
		}


		private void InitTzi(byte[] info)
		{
			// Marshal.SizeOf of TZI is 44, so any other blob length is rejected before any read.
			if (info.Length != Marshal.SizeOf(m_tzi))
				throw new ArgumentException("Information size is incorrect", "info");

			// Pinning keeps the array at a fixed address while raw reads use AddrOfPinnedObject;
			// finally frees the handle even if a read throws.
			GCHandle handle = GCHandle.Alloc(info, GCHandleType.Pinned);

			try
			{
                // Offsets 0, 4 and 8 hold bias, standardBias and daylightBias as 32-bit integers.
                m_tzi.bias = Marshal.ReadInt32(handle.AddrOfPinnedObject(), 0);
                m_tzi.standardBias = Marshal.ReadInt32(handle.AddrOfPinnedObject(), 4);
                m_tzi.daylightBias = Marshal.ReadInt32(handle.AddrOfPinnedObject(), 8);

                // The standard-date SYSTEMTIME occupies bytes 12 to 27; each 16-bit read is
                // reinterpreted as unsigned.
                Int16 i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 12);
                this.m_tzi.standardDate.wYear = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 14);
                this.m_tzi.standardDate.wMonth = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 16);
                this.m_tzi.standardDate.wDayOfWeek = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 18);
                this.m_tzi.standardDate.wDay = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 20);
                this.m_tzi.standardDate.wHour = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 22);
                this.m_tzi.standardDate.wMinute = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 24);
                this.m_tzi.standardDate.wSecond = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 26);
                this.m_tzi.standardDate.wMilliseconds = (UInt16)i16;

                // The daylight-date SYSTEMTIME occupies bytes 28 to 43.
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 28);
                this.m_tzi.daylightDate.wYear = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 30);
                this.m_tzi.daylightDate.wMonth = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 32);
                this.m_tzi.daylightDate.wDayOfWeek = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 34);
                this.m_tzi.daylightDate.wDay = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 36);
                this.m_tzi.daylightDate.wHour = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 38);
                this.m_tzi.daylightDate.wMinute = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 40);
                this.m_tzi.daylightDate.wSecond = (UInt16)i16;
                i16 = Marshal.ReadInt16(handle.AddrOfPinnedObject(), 42);
                this.m_tzi.daylightDate.wMilliseconds = (UInt16)i16;
			}
			finally
			{
				handle.Free();
			}
		}

        /// <summary>
        /// Calculated the datetime of the shift
        /// </summary>
        private static DateTime CalculateShiftDate(int year, int month, int weekDay, int weekOffset, int hour, int minute, int second)
        {
            // Month 0 in the registry data gives DateTime.MinValue instead of a shift date.
            if (month <= 0)
                return DateTime.MinValue;

            int day = 1;
            int day2 = 1;
            // Parsing the number as a string maps 0 to Sunday through 6 to Saturday.
            DayOfWeek dayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), weekDay.ToString());
            // Utilities.DaysInMonth, indexed by month minus one, gives the limit used when the
            // wanted week runs past the month.
            int days = Utilities.DaysInMonth[month - 1];
            DateTime d = new DateTime(year, month, day2);

            // Walks forward from the 1st to the first matching weekday; day2 ends as its day
            // number.
            while (d.DayOfWeek != dayOfWeek)
            {
                d = d.AddDays(1);
                day2++;
            }

            // weekOffset picks the occurrence. Example: March 2024, Sunday, offset 5: the first
            // Sunday is the 3rd, so day = 3 + 4 * 7 = 31, which fits, giving March 31 at the given
            // hour.
            if (weekOffset > 1)
            {
                day = day2 + ((weekOffset - 1) * 7);
            }
            else
            {
                day = day2;
            }

            // Overflow means the last such weekday. Example: October 2024, Sunday, offset 5: first
            // Sunday the 6th, day 34 is past 31, so it starts at October 31 and steps back to
            // Sunday October 27.
            if (day > days)
            {
                d = new DateTime(year, month, days, hour, minute, second);
                while (d.DayOfWeek != dayOfWeek)
                {
                    d = d.AddDays(-1);
                }
            }
            else
            {
                d = new DateTime(year, month, day, hour, minute, second);
            }
            return d;
        }

		/// <summary>
		/// Bias for timezone
		/// </summary>
		public int Bias
		{
			// Windows stores minutes to add to local time to reach UTC; negating gives minutes
			// east of UTC, so stored 300 becomes -300 for UTC-05:00.
			get { return -m_tzi.bias; }
		}

		/// <summary>
		/// Gets the bias for standard time bias
		/// </summary>
		public int StandardBias
		{
			// Combines base and standard bias, negated: stored 300 and 0 give -300.
			get { return -(m_tzi.bias + m_tzi.standardBias); }
		}

		/// <summary>
		/// Gets the bias for daylight savings bias
		/// </summary>
		public int DaylightBias
		{
			// Stored 300 and -60 give -240, the offset from UTC while daylight time applies.
			get { return -(m_tzi.bias + m_tzi.daylightBias); }
		}

		/// <summary>
		/// Gets the canonical name of the time zone
		/// </summary>
		private string m_name;

		/// <summary>
		/// Gets the unique display name of the time zone
		/// </summary>
		public string Name
		{
			// Holds the registry subkey name the zone was read from.
			get { return m_name; }
		}

		/// <summary>
		/// Gets the display name for the standard time zone
		/// </summary>
		private string m_displayName;

        public string DisplayName
		{
			get { return m_displayName; }
		}
		/// <summary>
		/// Gets the display name for the time zone index
		/// </summary>
		private int m_index;
        /// <summary>
        /// Publicly settable; FromIndex matches against whatever value is here.
        /// </summary>
        public int Index
		{
			get { return m_index; }
			set { m_index = value; }
		}

		/// <summary>
		/// Gets the standard time zone name
        /// </summary>
		private string m_standardName;

        public string StandardName
		{
			get { return m_standardName; }
		}

		/// <summary>
		/// Gets the date for daylight time
		/// </summary>
        private DateTime m_daylDate;

        /// <summary>
        /// Returns the standard-time shift computed for the load year, or DateTime.MinValue when
        /// the zone has none.
        /// </summary>
        public DateTime StandardDate
		{
			get { return m_stdDate; }
		}

		/// <summary>
		/// Gets the daylight name for the time zone
        /// </summary>

		private string m_daylightName;
        public string DaylightName
		{
			get { return m_daylightName; }
		}

		/// <summary>
		/// Gets the date for standard time
		/// </summary>
		private DateTime m_stdDate;

        /// <summary>
        /// Returns the daylight-time shift computed for the load year, or DateTime.MinValue when
        /// the zone has none.
        /// </summary>
        public DateTime DaylightDate
		{
			get { return m_daylDate; }
		}

		/// <summary>
		/// Filled only by InitTzi during enumeration; every bias, date and native conversion reads
		/// from it.
		/// </summary>
		private TZI m_tzi;

		public DateTime GetStandardDateForYear(int newYear)
		{
            // Years 1 to 9999 are computed from the stored rule; any other year falls back to the
            // load-year date.
            if (newYear >= DateTime.MinValue.Year && newYear <= DateTime.MaxValue.Year)
			    return CalculateShiftDate(newYear, m_tzi.standardDate.wMonth, m_tzi.standardDate.wDayOfWeek, 
					    m_tzi.standardDate.wDay, m_tzi.standardDate.wHour, m_tzi.standardDate.wMinute, 
					    m_tzi.standardDate.wSecond);
            return StandardDate;
        }

		public DateTime GetDaylightDateForYear(int newYear)
		{
            if (newYear >= DateTime.MinValue.Year && newYear <= DateTime.MaxValue.Year)
			    return CalculateShiftDate(newYear, m_tzi.daylightDate.wMonth, m_tzi.daylightDate.wDayOfWeek, 
					    m_tzi.daylightDate.wDay, m_tzi.daylightDate.wHour, m_tzi.daylightDate.wMinute, 
					    m_tzi.daylightDate.wSecond);
            return DaylightDate;
        }

		private TIME_ZONE_INFORMATION TziNative()
		{
			// Only biases and dates are copied; the two name strings stay null.
			TIME_ZONE_INFORMATION tzi = new TIME_ZONE_INFORMATION();
			tzi.Bias = m_tzi.bias;
			tzi.StandardDate = m_tzi.standardDate;
			tzi.StandardBias = m_tzi.standardBias;

			tzi.DaylightDate = m_tzi.daylightDate;
			tzi.DaylightBias = m_tzi.daylightBias;
			tzi.StandardDate = m_tzi.standardDate;
			tzi.DaylightDate = m_tzi.daylightDate;
			return tzi;
		}

        public DateTime FromUniversalTime(DateTime utc)
        {
            // UTC goes in as a SYSTEMTIME, the native call applies this zone's rule, and the
            // result is turned back into a DateTime.
            SYSTEMTIME x = DateTimeToSystemTime(utc);
            TIME_ZONE_INFORMATION tz = TziNative();
            SYSTEMTIME y;
            NativeMethods.SystemTimeToTzSpecificLocalTime(ref tz, ref x, out y);
            return SystemTimeToDateTime(ref y);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException through FromIndex for an unknown index.
        /// </summary>
        public static DateTime FromUniversalTime(int index, DateTime utc)
        {
            return FromIndex(index).FromUniversalTime(utc);
        }

        public static DateTime FromUniversalTime(int index, float biazOffset, DateTime utc)
        {
            // The extra offset is in minutes and added after conversion, so 30 shifts the result
            // half an hour later.
            return FromUniversalTime(index, utc).AddMinutes(biazOffset);
        }

        public DateTime ToUniversalTime(DateTime local)
        {
            SYSTEMTIME x = DateTimeToSystemTime(local);
            TIME_ZONE_INFORMATION tz = this.TziNative();
            try
            {
                SYSTEMTIME y;
                // The entry point can be missing in kernel32; that case is rethrown as
                // NotSupportedException with the original as inner exception.
                NativeMethods.TzSpecificLocalTimeToSystemTime(ref tz, ref x, out y);
                return SystemTimeToDateTime(ref y);
            }
            catch (EntryPointNotFoundException ex)
            {
                throw new NotSupportedException(
                    "This method is not supported on this operating system", ex);
            }
        }

        public static DateTime ToUniversalTime(int index, DateTime local)
        {
            // Same lookup and exception rules as the index-based FromUniversalTime.
            return FromIndex(index).ToUniversalTime(local);
        }

        public static DateTime ToUniversalTime(int index, float biazOffset, DateTime local)
        {
            // Adds biazOffset minutes after the conversion to UTC.
            return ToUniversalTime(index, local).AddMinutes(biazOffset);
        }

        private static SYSTEMTIME DateTimeToSystemTime(DateTime dt)
        {
            SYSTEMTIME st;
            System.Runtime.InteropServices.ComTypes.FILETIME ft;
            // Splits DateTime.Ticks into the high and low 32 bits of a FILETIME;
            // SystemTimeToDateTime joins them back the same way.
            ft.dwHighDateTime = (int)(dt.Ticks >> 32);
            ft.dwLowDateTime = (int)(dt.Ticks & 0xffffffff);
            NativeMethods.FileTimeToSystemTime(ref ft, out st);
            return st;
        }

        private static DateTime SystemTimeToDateTime(ref SYSTEMTIME st)
        {
            System.Runtime.InteropServices.ComTypes.FILETIME ft;
            // Years up to 1601 are replaced with the current UTC year before converting back.
            if (st.wYear <= 1601)
                st.wYear = (ushort)DateTime.UtcNow.Year;

            NativeMethods.SystemTimeToFileTime(ref st, out ft);
            // The low half is cast to uint first so its sign bit is not spread into the high 32
            // bits.
            return new DateTime((((long)ft.dwHighDateTime) << 32) | (uint)ft.dwLowDateTime);
        }

        /// <summary>
        /// Returns the difference in time between two time zones
        /// </summary>
        public static TimeSpan TimeZoneDiff(int timeZoneA, int timeZoneB)
        {
            // The result is zone B's local time minus zone A's, so it is positive when B's clock
            // is ahead; both indexes go through FromIndex and can throw.
            DateTime now = TimeZoneInformation.FromUniversalTime(timeZoneA, DateTime.UtcNow);
            return TimeZoneInformation.FromUniversalTime(timeZoneB, DateTime.UtcNow) - now;
        }


        /// <summary>
        /// Overridden implementation of ToString() method
        /// </summary>
        public override string ToString()
		{
			// Returns the registry Display value, which is null if that value was missing.
			return m_displayName;
		}

        #endregion
    }
}
