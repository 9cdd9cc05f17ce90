using System;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Lormevan.OXE.Abca;
using Xunit;

namespace EldaNix.Tests
{
    /// <summary>
    /// The PBX link: Abca signs in through the native link library (stubs/abca) to the PBX stand-in
    /// (stubs/PbxServer) on 127.0.0.1, as OXELib drives it. Needs an X display (xvfb-run).
    /// </summary>
    public class LormevanOXELinkTests
    {
        [Fact]
        public void SignsInOnBothSessionsAndReceivesAPushedCall()
        {
            int port = PbxServer.Server.FreePort();
            var server = new PbxServer.Server("1000");
            server.Start(port);
            var abca = new Abca(null);
            var ready = new BlockingCollection<Abca.TSESSION_NAME>();
            var waiting = new BlockingCollection<Abca.AbcaWaitingCallMessage.TWAIT_LIST>();
            abca.OnAbcaReady += (sender, session) => ready.Add(session);
            abca.OnAbcaCallWaiting += (sender, message) => message.WaitList.ForEach(waiting.Add);
            try
            {
                // Start needs the notification window, which the Abca thread creates.
                bool started = false;
                for (int i = 0; i < 50 && !started; i++)
                {
                    Thread.Sleep(100);
                    started = abca.Start("1000", "127.0.0.1:" + port);
                }
                Assert.True(started);

                // Ready comes once BLF has started, and again on the first waiting-call event.
                Assert.True(ready.TryTake(out var first, 10000));
                Assert.Equal(Abca.TSESSION_NAME.SS_SBC_BLF, first);
                Assert.True(ready.TryTake(out var signedIn, 10000));
                Assert.Equal(Abca.TSESSION_NAME.SS_SBC_EXTENDED, signedIn);

                server.Command("call 2001 1000");
                Assert.True(waiting.TryTake(out var entry, 10000));
                Assert.Equal(Abca.T_LIST_NUMBER.E_LIST_NEXT_CALL, entry.ListNumber);
                Assert.Equal(Abca.T_LIST_ACTION.E_A_LIST_INSERT, entry.ListAction);
                Assert.Equal("2001", entry.WaitText);
            }
            finally
            {
                abca.Stop(true);
                server.Stop();
                EndMessageLoop(abca);
            }
        }

        /// <summary>
        /// Without a main window the link's thread runs its window's message loop until the process ends; in this one
        /// test process it is ended after each test, as several message loops left running upset Mono's windowing for
        /// later tests. With a main window the link's window is on the caller's thread and only goes.
        /// </summary>
        internal static void EndMessageLoop(Abca abca)
        {
            // Its timers go too: a reconnect from one would take the one native link over from a later test.
            foreach (var timer in new[] { "heartbeatTimer", "monitorTimer" })
                ((IDisposable)typeof(Abca).GetField(timer, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(abca)).Dispose();
            var window = (Control)typeof(Abca).GetField("messageBuffer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(abca);
            if (window.InvokeRequired)
                window.Invoke(new Action(Application.ExitThread));
            else
                window.Dispose();
        }
    }
}
