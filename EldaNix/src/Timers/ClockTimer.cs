/*
 * Raises OnTimeEvent when the wall clock reaches a given Time, once or repeatedly every few hours,
 * minutes or seconds. It polls with a System.Timers.Timer whose interval is the time left until
 * nextEvent, capped at 60 seconds, so long waits are split into one-minute steps. Each Elapsed
 * callback checks the clock, raises the event and advances nextEvent when it is due, then re-arms
 * the timer with a freshly computed interval. Nothing runs until Start is called or Enabled is set
 * to true.
 */
namespace EldaNix.Timers {
    using System;
    using System.Timers;

    public class ClockTimer {

        // Types.
 
        public enum IntervalType {
            /// <summary>
            /// Void means fire once; the other values choose the unit that repeatValue counts.
            /// </summary>
            Void			= 0,
            Hour		= 1,
            Minute		= 2,
            Second		= 3
        }

        // Vars.

        private System.Timers.Timer myTimer = new System.Timers.Timer();
        /// <summary>
        /// nextEvent is the absolute time of the next firing; the constructor takes it from
        /// Time.ToDateTime, so a time already past today starts tomorrow.
        /// </summary>
        private Time timeReference;
        private DateTime nextEvent;
        private IntervalType repeatInterval;
        private double repeatValue;

        // Constants.

        private const double  MINIMUMINTERVAL = 100;
        private const double  MAXIMUMINTERVAL = 60000;
        private const double  ONESECOND       = 1000;

        // Events.

        public event ClockTimerEventHandler OnTimeEvent;
        /// <summary>
        /// Handlers run on the thread System.Timers.Timer uses for Elapsed, which is a thread-pool
        /// thread when no synchronizing object is set.
        /// </summary>
        public delegate void ClockTimerEventHandler(DateTime timeStamp);

        // Properties.

        public bool Enabled {
            get    { return myTimer.Enabled; }
            // Setting true goes through Start, which recomputes the interval; setting false only
            // stops the timer and keeps nextEvent.
            set {
                if (value == true) {
                    Start();
                } else {
                    Stop();
                }
            }
        }

        public DateTime NextEvent {
            get { return nextEvent; }
        }

        // Constructors.

        public ClockTimer() {
        }

        public ClockTimer(Time eventTime) : this(eventTime, IntervalType.Void, 1) {
        }

        /// <summary>
        /// Stores the schedule and subscribes to Elapsed, but does not start the timer.
        /// </summary>
        public ClockTimer(Time eventTime, IntervalType repeatInterval, int repeatValue) {
            // Save event info.
            this.timeReference   = eventTime;
            this.nextEvent       = timeReference.ToDateTime();
            this.repeatInterval = repeatInterval;
            this.repeatValue     = Convert.ToDouble(repeatValue);

            InitializeClass();
        }

        private void InitializeClass() {
            // Setup events.
            myTimer.Elapsed += new ElapsedEventHandler(myTimer_Elapsed);
        }

        private void RaiseOnTimeEvent() {
            DateTime currentTime = DateTime.Now;
            RaiseOnTimeEvent(currentTime);    
        }

        /// <summary>
        /// Invoking with no subscribers throws, and that exception, like any thrown by a handler,
        /// is only traced, so the schedule carries on.
        /// </summary>
        private void RaiseOnTimeEvent(DateTime timeStamp) {
            try {
                OnTimeEvent.Invoke(timeStamp);
            } catch (Exception err) {
                System.Diagnostics.Trace.WriteLine("RaiseOnTimeEvent() " + err.Message);
            }
        }

        /// <summary>
        /// Returns milliseconds until nextEvent, e.g. 2.5 s ahead gives 2500 and 90 s ahead is
        /// capped at 60000. Once nextEvent is now or past, it returns 100 so the due event is
        /// picked up quickly.
        /// </summary>
        private double GetTimerInterval() {
            TimeSpan t;

            DateTime currentTime = DateTime.Now;
            if (nextEvent.CompareTo(currentTime) <= 0) {
                return MINIMUMINTERVAL;
            } else {
                t = nextEvent.Subtract(currentTime);
            }
            double value = t.TotalSeconds * ONESECOND;
            if (value >= MAXIMUMINTERVAL) {
                return MAXIMUMINTERVAL;
            } else {
                return value;
            }
        }

        /// <summary>
        /// Adds one period only. If the clock is already past the new time, GetTimerInterval then
        /// returns 100 ms and the event fires again almost at once until nextEvent catches up. Void
        /// leaves nextEvent unchanged.
        /// </summary>
        private void SetNextEventTime() {
            switch (repeatInterval) {
                case IntervalType.Hour:
                    nextEvent = nextEvent.AddHours(repeatValue);
                    break;
                case IntervalType.Minute:
                    nextEvent = nextEvent.AddMinutes(repeatValue);
                    break;
                case IntervalType.Second:
                    nextEvent = nextEvent.AddSeconds(repeatValue);
                    break;
            }
        }

        private void myTimer_Elapsed(object sender, ElapsedEventArgs e) {
            bool restartTimer = true;
            try {
                DateTime currentTime = DateTime.Now;
                string msg = "myTimer_Elapsed() fired at "
                    + currentTime.ToLongTimeString() + "." + currentTime.Millisecond.ToString() + "...";
                // Ticks can arrive before nextEvent because the interval is capped at a minute;
                // those ticks are logged and the timer is only re-armed.
                if (currentTime.CompareTo(nextEvent) >= 0) {
                    msg = msg + "accepted.";
                    System.Diagnostics.Trace.WriteLine(msg);
                    // Event has expired.
                    // Stop timer.
                    Stop();
                    // Fire event.
                    RaiseOnTimeEvent(currentTime);
                    // Setup next event.
                    if (repeatInterval == IntervalType.Void) {
                        // No need to restart the timer.
                        restartTimer = false;
                    } else {
                        SetNextEventTime();
                    }
                } else {
                    msg = msg + "ignored.";
                    System.Diagnostics.Trace.WriteLine(msg);
                }

                // After a one-shot event the timer was stopped above and stays off. Otherwise a
                // changed interval needs Restart, because Interval is set only in Start; with an
                // unchanged interval the timer is started again only if it was stopped.
                if (restartTimer == true) {
                    // Restart timer with new interval.
                    if (GetTimerInterval() != myTimer.Interval) {
                        // Next event will not occur until after this current interval.  Need to restart the timer.
                        Restart();
                    } else {
                        // Keep interval and restart timer.
                        if (myTimer.Enabled == false) {
                            Start();
                        }
                    }
                }
            } catch(Exception err) {
                System.Diagnostics.Trace.WriteLine("myTimer_Elapsed() " + err.Message);
            }
        }

        /// <summary>
        /// Recomputes the interval from the current nextEvent on every call, so calling it again
        /// measures the wait from the present clock.
        /// </summary>
        public void Start() {
            if (myTimer.Enabled == true) {
                Stop();
            }
            myTimer.Interval = GetTimerInterval();
            System.Diagnostics.Trace.WriteLine("myTimer.Interval = " + myTimer.Interval.ToString());
            // Start timer.
            myTimer.Start();
        }

        public void Restart() {
            Stop();
            Start();
        }

        public void Stop() {
            if (myTimer.Enabled == true) {
                myTimer.Stop();
            }
        }
    }
}
