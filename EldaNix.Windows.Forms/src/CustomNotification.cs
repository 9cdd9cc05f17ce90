/*
 * A borderless, always-on-top popup window that closes itself after a delay. When it becomes
 * visible it starts a System.Timers.Timer and dims to 75% opacity. Hovering the mouse stops the
 * timer and restores full opacity, and leaving restarts the full countdown. The timer's Elapsed
 * event runs off the UI thread, so closing and opacity changes go through Invoke whenever
 * InvokeRequired is true. Closing hides the form, and that visibility change stops the timer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace EldaNix.Windows.Forms
{
    public class CustomNotification : Form
    {
        #region Data Members
        private System.Timers.Timer displayTimer = null;
        /// <summary>
        /// Delay in milliseconds before the popup closes, so 30000 is 30 seconds; it is stored as a
        /// float and converted to the timer's double Interval.
        /// </summary>
        private float hideInterval = 30000f;
        #endregion

        public CustomNotification()
        {
            SetStyle(ControlStyles.ContainerControl | ControlStyles.AllPaintingInWmPaint, true);

            displayTimer = new System.Timers.Timer();
            displayTimer.Elapsed += OnDisplayTimerElapsed;
            displayTimer.Interval = hideInterval;
            FormBorderStyle = FormBorderStyle.None;
            BackColor = System.Drawing.SystemColors.Window;
            TopLevel = true;
            ShowInTaskbar = false;
            ShowIcon = false;
            TopMost = true;
            Text = "Popup...";
        }

        /// <summary>
        /// Runs on each visibility change. Hiding stops the countdown so a hidden form is not
        /// closed later. Showing captures the mouse, dims the form to 0.75 and starts the
        /// countdown.
        /// </summary>
        private void SafeVisibilityCheck()
        {
            if (!Visible)
                displayTimer.Stop();
            else
            {
                Capture = true;
                if (InvokeRequired)
                    Invoke(new Action<float>(SafeSetOpacity), 0.75f);
                else
                    SafeSetOpacity(0.75f);
                displayTimer.Start();
            }
        }

        private void SafeSetOpacity(float newOpacity)
        {
            Opacity = newOpacity;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (InvokeRequired)
                Invoke(new Action(() => SafeVisibilityCheck()));
            else
                SafeVisibilityCheck();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            displayTimer.Stop();

            if (InvokeRequired)
                Invoke(new Action<float>(SafeSetOpacity), 1f);
            else
                SafeSetOpacity(1f);

            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Interval is reset before restarting so each leave begins a full countdown from
            // HideInterval.
            displayTimer.Interval = hideInterval;
            displayTimer.Start();

            if (InvokeRequired)
                Invoke(new Action<float>(SafeSetOpacity), 0.75f);
            else
                SafeSetOpacity(0.75f);

            base.OnMouseLeave(e);
        }

        private void OnDisplayTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so Close is marshalled
            // to the form's thread.
            if (InvokeRequired)
                Invoke(new Action(() => Close()));
            else
                Close();
        }

        public float HideInterval
        {
            get
            {
                return hideInterval;
            }
            set
            {
                hideInterval = value;
                // This also updates the timer; System.Timers.Timer rejects a zero or negative
                // interval with an exception.
                displayTimer.Interval = value;
            }
        }
    }
}
