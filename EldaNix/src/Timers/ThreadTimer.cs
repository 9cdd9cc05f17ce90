/*
 * Raises OnThreadTimer on a repeating schedule that begins at a time of day, checking the clock
 * once a second with a System.Threading.Timer. The constructor picks the first firing time today,
 * moves it forward when it has already passed, and creates the timer disarmed. Start advances the
 * firing time past now and arms the one-second polling. On each tick, once the clock reaches
 * nextFieringTime, the firing time is advanced before OnThreadTimer is raised; every member
 * catches its exceptions and writes them to Trace.
 */
namespace EldaNix.Timers {
    using System;
    using System.Threading;
    using EldaNix.Common;
    using System.Diagnostics;

    public class ThreadTimer {

        public ThreadTimer(Time startTime, ClockTimer.IntervalType intervalType, int intervalValue) {
            try {
                // Now truncated to the minute, so a start time within the current minute but with
                // seconds, such as 10:15:30 when it is 10:15:45, still counts as ahead.
                DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
                DateTime StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, startTime.Hour, startTime.Minute, startTime.Second);

                if (StartTime <= dt) {
                    // Hourly schedules step forward by the interval until past now, keeping the
                    // original minute; second and minute schedules start at the next whole minute.
                    // Example: start 08:00, every 3 hours, now 13:20 gives 14:00. A non-positive
                    // hour interval first moves the start to tomorrow.
                    switch (intervalType) {
                        case ClockTimer.IntervalType.Hour:
                            if (intervalValue <= 0) StartTime = StartTime.AddDays(1);
                            while (StartTime <= dt) StartTime = StartTime.AddHours(intervalValue);
                            break;
                        case ClockTimer.IntervalType.Second:
                        case ClockTimer.IntervalType.Minute:
                            StartTime = dt.AddMinutes(1);
                            break;
                    }
                }
                nextFieringTime = StartTime;

                this.intervalType = intervalType;
                this.intervalValue = intervalValue;

                autoEvent = new AutoResetEvent(false);
                tmrCallBack = new TimerCallback(timer_Elapsed);
                // Created with both due time and period infinite, so nothing fires until Start
                // calls Change.
                tTimer = new Timer(tmrCallBack, autoEvent, Timeout.Infinite, Timeout.Infinite);
            } catch (Exception err) {
                Trace.WriteLine(err);
            }
        }
		
        private const int TIMERINTERVAL = 1000;

        public event ThreadTimerEventHandler OnThreadTimer;
        public delegate void ThreadTimerEventHandler(object sender);

        private AutoResetEvent autoEvent;
        private TimerCallback tmrCallBack;
        private Timer tTimer;
        private ClockTimer.IntervalType intervalType;
        private DateTime nextFieringTime;
        private int intervalValue;

        /// <summary>
        /// Compares the clock, at whole seconds, with nextFieringTime. The time is advanced before
        /// the event is raised, so a handler that throws does not cause a repeat on the next tick.
        /// </summary>
        private void timer_Elapsed(object stateInfo) {
            DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            try {
                if (dt >= nextFieringTime) {
                    this.SetNextFieringTime();
                    OnThreadTimer.Invoke(this);
                }
            } catch (Exception err) {
                Trace.WriteLine(err);
            }
        }

        /// <summary>
        /// Adds whole intervals until nextFieringTime is after now, skipping any missed slots: next
        /// 10:00, every 2 hours, now 13:30 gives 14:00. A Void interval stops the timer instead.
        /// </summary>
        private void SetNextFieringTime() {
            try {
                DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                while (dt.CompareTo(nextFieringTime) >= 0) {
                    switch (intervalType) {
                        case ClockTimer.IntervalType.Hour:
                            nextFieringTime = nextFieringTime.AddHours(intervalValue);
                            break;
                        case ClockTimer.IntervalType.Minute:
                            nextFieringTime = nextFieringTime.AddMinutes(intervalValue);
                            break;
                        case ClockTimer.IntervalType.Second:
                            nextFieringTime = nextFieringTime.AddSeconds(intervalValue);
                            break;
                        default:
                            this.Stop();
                            return;
                    }
                }
            } catch (Exception err) {
                Trace.WriteLine(err);
            }
        }

        public void Start() {
            try {
                SetNextFieringTime();
                // Ticks start after one second and repeat every second; the firing decision is
                // made in timer_Elapsed, not by the timer period.
                tTimer.Change(TIMERINTERVAL, TIMERINTERVAL);
            } catch (Exception err) {
                Trace.WriteLine(err);
            }
        }

        /// <summary>
        /// Disarms the timer without touching nextFieringTime; a later Start resumes from it after
        /// skipping slots that have already passed.
        /// </summary>
        public void Stop() {
            try {
                tTimer.Change(Timeout.Infinite, Timeout.Infinite);
            } catch (Exception err) {
                Trace.WriteLine(err);
            }
        }
    }
}
