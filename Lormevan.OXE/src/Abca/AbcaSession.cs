using System;
using System.Text;
using System.Timers;
using System.Windows.Forms;

namespace Lormevan.OXE.Abca
{
    public partial class Abca
    {
        /// <summary>Set once the hidden window exists: Start and Restart need it.</summary>
        private readonly System.Threading.ManualResetEvent windowCreated = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// Creates the hidden window the native layer posts to. With the feature's main window it is
        /// created on that window's thread, whose message loop reads the posted frames and hands them
        /// to HandleMessage there, in arrival order: the window's controls are not thread-safe under
        /// Mono, and under Mono a second thread's message loop on the same X connection takes events
        /// the window's thread waits for (ScrollWindow's exposures), which hangs it. Without a main
        /// window this is the body of the Abca thread, which runs the window's message loop.
        /// </summary>
        private void LaunchAbca()
        {
            InitNotificationWindow();
            // Creating the handle binds the window to this thread.
            logger("LaunchAbca()::Notification window 0x{0:X}", messageBuffer.Handle.ToInt64());
            windowCreated.Set();
            if (oxeLibrary?.MainForm == null)
                Application.Run();
        }

        /// <summary>
        /// Opens a session for the operator device on the given hosts. The device is kept for the
        /// association that follows the start of each session. The keep-alive timer runs until the
        /// open is acknowledged.
        /// </summary>
        private bool OpenSession(TSESSION_NAME session, string device, string hosts)
        {
            associatedDevice = device;
            StartKeepAliveTimer();
            return OpenSessionToHost(session, device, hosts);
        }

        private unsafe bool OpenSessionToHost(TSESSION_NAME session, string device, string hosts)
        {
            logger("OpenSessionToHost({0}, {1}@{2})", session, device, hosts);
            var hostBytes = Encoding.ASCII.GetBytes(hosts + "\0");
            var deviceBytes = Encoding.ASCII.GetBytes(device + "\0");
            fixed (byte* host = hostBytes)
            fixed (byte* dev = deviceBytes)
            {
                return OpenSessionToHost(session, host, dev);
            }
        }

        /// <summary>
        /// A session was closed by the exchange or failed: reconnect later.
        /// </summary>
        private void HandleSessionClosed()
        {
            logger("HandleSessionClosed()");
            connected = false;
            StopKeepAliveTimer();
            StartReconnect();
        }

        /// <summary>
        /// The reconnect delay is over: open the sessions again.
        /// </summary>
        private void AbcaWatchDogTimerExpired(object sender, ElapsedEventArgs e)
        {
            logger("AbcaWatchDogTimerExpired()::Reconnecting");
            Restart(true);
        }

        /// <summary>
        /// No acknowledgement came for the open request: reconnect later.
        /// </summary>
        private void AbcaRetryTimerElapsed(object sender, ElapsedEventArgs e)
        {
            logger("AbcaRetryTimerElapsed()::Open session not acknowledged");
            StartReconnect();
        }
    }
}
