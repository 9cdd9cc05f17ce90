/*
 * Holds an hour, minute and second and maps them onto a concrete DateTime today or tomorrow. The
 * property setters ignore out-of-range values, so the stored fields always form a valid time of
 * day. The Add methods go through ToDateTime and SetTime, so they wrap past midnight and drop the
 * date.
 */
namespace EldaNix.Timers {
    using System;
    using System.Text;

    public class Time {

        /// <summary>
        /// Hour, minute and second at indexes 0, 1 and 2; an instance starts as 00:00:00.
        /// </summary>
        private int[] timeStamp = new int[3];

        public Time() : this(0, 0, 0) {
        }

        /// <summary>
        /// Goes through the checking setters, so a bad value such as hour 25 leaves that field at
        /// 0.
        /// </summary>
        public Time(int hour, int minute, int second) {
            this.Hour   = hour;
            this.Minute = minute;
            this.Second = second;
        }

        private bool InRange(int value, int minimum, int maximum) {
            if (value >= minimum && value <= maximum) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zero-pads each field to two digits, e.g. 7:05:09 gives "07:05:09".
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append(Hour.ToString().PadLeft(2, '0'));
            sb.Append(":");
            sb.Append(Minute.ToString().PadLeft(2, '0'));
            sb.Append(":");
            sb.Append(Second.ToString().PadLeft(2, '0'));
            return sb.ToString();
        }

        /// <summary>
        /// The current time is cut to the minute before the comparison, so with now at 14:30:45 a
        /// time of 14:30:10 stays today while 14:29:59 moves to tomorrow.
        /// </summary>
        public DateTime ToDateTime() {
            //assume we need to use today's date for the time
            DateTime timeT = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 
                                                timeStamp[0], timeStamp[1], timeStamp[2]);
            DateTime tNow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 
                                                DateTime.Now.Hour, DateTime.Now.Minute, 0);

            //Comparing the time shown to the time now . if the time given to the Calendar timers time was yesterday then add one day
            if (timeT < tNow) {
                timeT = timeT.AddDays(1);
            }
            System.Diagnostics.Trace.WriteLine("Fieringtime is " + timeT.ToString());
            return timeT;
        }

        /// <summary>
        /// The result keeps only the time of day: 23:00 plus 2 hours becomes 01:00, and a negative
        /// count wraps backwards the same way.
        /// </summary>
        public void AddHours(int hours) {
            DateTime dt = this.ToDateTime();
            dt = dt.AddHours(Convert.ToDouble(hours));
            this.SetTime(dt);
        }

        public void AddMinutes(int minutes) {
            DateTime dt = this.ToDateTime();
            dt = dt.AddMinutes(Convert.ToDouble(minutes));
            this.SetTime(dt);
        }

        public void AddSeconds(int seconds) {
            DateTime dt = this.ToDateTime();
            dt = dt.AddSeconds(Convert.ToDouble(seconds));
            this.SetTime(dt);
        }

        /// <summary>
        /// Copies without range checks; the values come from another Time, whose own setters kept
        /// them in range.
        /// </summary>
        public void SetTime(Time time) {
            timeStamp[0] = time.Hour;
            timeStamp[1] = time.Minute;
            timeStamp[2] = time.Second;
        }

        public void SetTime(int hour, int minute, int second) {
            Hour = hour;
            Minute = minute;
            Second = second;
        }

        /// <summary>
        /// DateTime fields are always in range, so the checks are skipped; the date part is
        /// dropped.
        /// </summary>
        public void SetTime(DateTime dateTime) {
            timeStamp[0] = dateTime.Hour;
            timeStamp[1] = dateTime.Minute;
            timeStamp[2] = dateTime.Second;
        }

        public int Hour {
            get { return timeStamp[0]; }
            set {
                // Out-of-range values are ignored rather than rejected, so Hour = 24 leaves the
                // previous hour in place.
                if (InRange(value, 0, 23)) {
                    timeStamp[0] = value;
                }
            }
        }

        public int Minute {
            get { return timeStamp[1]; }
            set {
                if (InRange(value, 0, 59)) {
                    timeStamp[1] = value;
                }
            }
        }

        public int Second {
            get { return timeStamp[2]; }
            set {
                if (InRange(value, 0, 59)) {
                    timeStamp[2] = value;
                }
            }
        }
    }
}
