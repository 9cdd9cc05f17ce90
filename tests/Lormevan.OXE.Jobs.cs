using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Storage;
using Lormevan.OXE;
using Lormevan.OXE.Abca;
using Lormevan.OXE.Controls.CallQueue;
using Lormevan.OXE.Controls.Settings;
using Lormevan.OXE.Dialogs;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms.CallWindow;
using EldaNix.Windows.Forms.Lists;
using EldaNix.Windows.Forms.Rendering;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace EldaNix.Tests
{
    /// <summary>
    /// The operator's jobs, through OXELib as the program joins it (Initialize, then the machine and user settings),
    /// signed in through the link stand-in (stubs/abca) to the PBX stand-in (stubs/PbxServer). Needs an X display.
    /// </summary>
    public class LormevanOXEJobsTests : IDisposable
    {
        /// <summary>The program's engine: records each call; answers with defaults.</summary>
        private class Engine : RealProxy
        {
            /// <summary>
            /// Filled from the link's threads and read by the test thread, so every access takes
            /// lock(Calls).
            /// </summary>
            public readonly List<Tuple<string, object[]>> Calls = new List<Tuple<string, object[]>>();
            public readonly Dictionary<string, Delegate> Events = new Dictionary<string, Delegate>();
            public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
            public string Entered;
            /// <summary>A log line at which the link is held a while, so the exchange answers what was sent before it.</summary>
            public string HoldAt;
            public AgentState AgentState;
            public Engine() : base(typeof(IOperatorEngine)) { }

            /// <summary>
            /// A copy made under the lock, so callers can enumerate while new calls come in.
            /// </summary>
            public IEnumerable<object[]> Of(string name)
            {
                lock (Calls)
                    return Calls.Where(c => c.Item1 == name).Select(c => c.Item2).ToList();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                // A value-type result must not be null in the ReturnMessage, so it defaults to a
                // new instance (false, 0); void and reference types return null.
                object result = method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
                lock (Calls)
                    Calls.Add(Tuple.Create(call.MethodName, call.Args));
                switch (call.MethodName)
                {
                    case "WriteToLog":
                        // Sleeping inside the log call holds up the logging thread, so the
                        // exchange's answer to what was sent before reaches the link first.
                        if (HoldAt != null && call.Args.OfType<string>().Any(a => a.Contains(HoldAt)))
                            Thread.Sleep(200);
                        break;
                    case "WriteFileToDisk":
                        Files[(string)call.Args[0]] = (string)call.Args[1];
                        result = true;
                        break;
                    case "ReadFileFromDisk":
                        // A file never written reads back as null.
                        result = Files.TryGetValue((string)call.Args[0], out var text) ? text : null;
                        break;
                    case "GetFiles":
                    case "GetIsolatedStorageFiles":
                        result = new string[0];
                        break;
                    case "HasFeature":
                        // The statistics plugin (017) and the call notifier (006) are loaded.
                        result = (LoadedFeatures)call.Args[0] == LoadedFeatures.CallStatistics
                            || (AgentState != null && (LoadedFeatures)call.Args[0] == LoadedFeatures.IloMessageManager);
                        break;
                    case "GetCurrentEnteredPhoneNumber":
                        result = Entered;
                        break;
                    case "get_ContactCenterAgentState":
                        result = AgentState;
                        break;
                    case "HasSpecificPluginByUUID":
                        // Only this one plugin id is reported present.
                        result = (string)call.Args[0] == "FE684ACA-FC88-4DEF-A3C7-AD32C1C074CC";
                        break;
                    default:
                        // Subscriptions arrive as add_X calls; handlers are combined under X, so a
                        // test can raise the event itself.
                        if (call.MethodName.StartsWith("add_"))
                            Events[call.MethodName.Substring(4)] = Delegate.Combine(Events.TryGetValue(call.MethodName.Substring(4), out var d) ? d : null, (Delegate)call.Args[0]);
                        else if (method.ReturnType == typeof(bool))
                            result = call.MethodName != "get_IsMultiInstance";
                        break;
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private readonly PbxServer.Server server;
        private readonly Engine engine = new Engine();
        private readonly Form form = new Form();
        private readonly OXELib lib = new OXELib();
        private readonly int port;

        public LormevanOXEJobsTests() : this(null)
        {
        }

        /// <param name="files">The folder of the exchange's files; none: it hands out none.</param>
        private LormevanOXEJobsTests(string files)
        {
            port = PbxServer.Server.FreePort();
            // The console number here must match the extension in the Devices setting below.
            server = new PbxServer.Server("1000") { Folder = files };
            server.Start(port);
            form.CreateControl();
            // The transparent proxy sends every engine call OXELib makes through Engine.Invoke.
            lib.Initialize(RunningMode.Production, form, (IOperatorEngine)engine.GetTransparentProxy());
            ((EventHandler)engine.Events["OnPluginsLoadComplete"])(engine, EventArgs.Empty);
            // The program places the registered controls in its window, in its colours.
            form.Controls.AddRange(engine.Of("RegisterFeatureControl").Select(a => (Control)a[2]).Concat(engine.Of("RegisterToolbar").Select(a => (Control)a[0])).ToArray());
            // A local copy because ApplyProfile takes the profile by ref.
            var profile = ColorProfile.ActiveProfile;
            ColorProfile.ApplyProfile(form, ref profile);
            var machine = new SettingsDocument(lib.SettingsDocumentName);
            // The device id is extension@host:port and points at the server started above.
            machine["Devices"].Value = "<Devices><Device id=\"1000@127.0.0.1:" + port + "\" descr=\"\" /></Devices>";
            lib.OnReceiveMachineSettings(machine);
            lib.OnReceiveUserSettings(null);
            lib.OnApplicationFinishedLoading();
            // Construction fails unless a sign-on state has been reported; SignedOn reads the last
            // one and needs at least one.
            Assert.True(Pump(() => engine.Of("SignedOnState").Any()), "signed in");
        }

        public void Dispose()
        {
            // The messages the link has handed to the window are handled before it goes.
            Pump(() => false, 200);
            // Unload comes between two pumps so messages queued on either side of it are handled
            // on this thread.
            lib.Unload();
            Pump(() => false, 200);
            server.Stop();
            // Reached by reflection because the field is private; the name must match the field in
            // OXELib.
            LormevanOXELinkTests.EndMessageLoop((Abca)typeof(OXELib).GetField("abcaClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lib));
            form.Dispose();
        }

        /// <summary>Runs the window's messages until the condition holds (10 s at most).</summary>
        private static bool Pump(Func<bool> condition, int milliseconds = 10000)
        {
            // Application.DoEvents on this thread delivers what the link posts to the window, so a
            // condition that waits on the window only moves while this loop runs.
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition())
                    return true;
                // The short sleep keeps the loop from spinning.
                Thread.Sleep(20);
            }
            return false;
        }

        private CallQueueList Queue => (CallQueueList)Control(LoadedFeatures.CallQueue);
        private CallWindowContainer<Abca.AbcaCallHandlingMessage> Windows => (CallWindowContainer<Abca.AbcaCallHandlingMessage>)Control(LoadedFeatures.CallWindow);

        private Control Control(LoadedFeatures feature)
        {
            // The registration arguments are read as feature at index 1 and control at index 2;
            // First throws if the feature never registered.
            return (Control)engine.Of("RegisterFeatureControl").First(a => (LoadedFeatures)a[1] == feature)[2];
        }

        /// <summary>The key of a registered toolbar (soft keys, function keys) whose text holds this.</summary>
        private ToolStripItem Key(string text)
        {
            ToolStripItem key = null;
            // The assignment inside the lambda keeps the key found; only available and enabled
            // items count, matched by exact name or by caption.
            Pump(() => (key = engine.Of("RegisterToolbar").SelectMany(a => ((ToolStrip)a[0]).Items.Cast<ToolStripItem>())
                .FirstOrDefault(i => i.Available && i.Enabled && (i.Name == text || i.Text.Contains(text)))) != null, 5000);
            Assert.True(key != null, "key " + text);
            return key;
        }

        /// <summary>
        /// Last throws if no sign-on state was ever reported.
        /// </summary>
        private bool SignedOn => (bool)engine.Of("SignedOnState").Last()[0];

        private void SignOn()
        {
            Key("Day").PerformClick();
            Assert.True(Pump(() => SignedOn));
        }

        /// <summary>The text of the call window showing this party, once one does.</summary>
        private bool Shows(CallWindowEx<Abca.AbcaCallHandlingMessage> window, string party)
        {
            // CallId above 0 means the window holds a call; a null row text counts as empty.
            return Pump(() => window.CallId > 0 && Enum.GetValues(typeof(CallWindowEx<Abca.AbcaCallHandlingMessage>.CallInfoRow))
                .Cast<CallWindowEx<Abca.AbcaCallHandlingMessage>.CallInfoRow>().Any(r => (window.GetCallInfoText(r) ?? "").Contains(party)));
        }

        private void Answer(string caller)
        {
            server.Command("call " + caller + " 1000");
            Assert.True(Pump(() => Queue.HasCallsInQueues()));
            Assert.True(lib.AnswerCall());
            Assert.True(Shows(Windows.CallWindowLeft, caller), "left window shows " + caller);
        }

        private bool ServerHas(string line)
        {
            // The server's list is asked again on every pass of the pump.
            return Pump(() => server.Command("list").Contains(line));
        }

        /// <summary>A list in the program's window scrolls while the link's frames come in (a hang, not a failure, when
        /// another thread reads the window events: Mono's ScrollWindow waits for its exposure event).</summary>
        [Fact]
        public void ScrollsAListWhileTheLinkRuns()
        {
            var list = new ListView { View = View.Details, Dock = DockStyle.Fill };
            list.Columns.Add("");
            list.Items.AddRange(Enumerable.Range(0, 500).Select(i => new ListViewItem(i.ToString())).ToArray());
            form.Controls.Add(list);
            list.BringToFront();
            form.Show();
            SignOn();
            server.Command("call 2001 1000");
            // 100 alternating scrolls end on i = 99, which is odd, so the last call shows item 0
            // and the top item must be 0.
            for (int i = 0; i < 100; i++)
                list.EnsureVisible(i % 2 == 0 ? 499 : 0);
            Assert.Equal(0, list.TopItem.Index);
            Assert.True(Pump(() => Queue.HasCallsInQueues()));
        }

        [Fact]
        public void SignsOnAndOff()
        {
            Assert.False(SignedOn);
            SignOn();
            Key("Night").PerformClick();
            Assert.True(Pump(() => !SignedOn));
        }

        [Fact]
        public void QueuesCallsWithPriorityAndCounters()
        {
            SignOn();
            server.Command("call 2001 1000");
            server.Command("call 2002 1000 vip");
            server.Command("camp 2003 1000");
            // The camped call goes to the right queue and is sent last, so waiting for it covers
            // the two before it.
            Assert.True(Pump(() => Queue.GetItemTextAt(CallQueueTargets.Right, 0) == "2003"));
            Assert.Equal("2001", Queue.GetItemTextAt(CallQueueTargets.Left, 0));
            // The call sent with vip is the second entry of the next-call list.
            var vip = Queue.GetItemAtPosition(new Abca.AbcaWaitingCallMessage.TWAIT_LIST { ListNumber = Abca.T_LIST_NUMBER.E_LIST_NEXT_CALL }, 1);
            Assert.True(vip.IsVipOrEmergency);
            var bar = (IQueueBarInfo)engine.Of("UpdateQueueBar").Last(a => a[0] is IQueueBarInfo)[0];
            // Counters in the order Normal, Medium, Urgent: one plain call, the vip and the camped
            // one.
            Assert.Equal(new[] { 1, 2, 1 }, new[] { bar.Normal, bar.Medium, bar.Urgent });
        }

        [Fact]
        public void AnswersTheNextCall()
        {
            SignOn();
            Answer("2001");
            Assert.True(ServerHas("active: call 1 2001"));
        }

        [Fact]
        public void AnswersAChosenQueueEntry()
        {
            SignOn();
            server.Command("call 2001 1000");
            server.Command("call 2002 1000");
            Assert.True(Pump(() => Queue.GetItemTextAt(CallQueueTargets.Left, 1) == "2002"));
            var list = Queue.Controls.Cast<Control>().First().Controls.OfType<ListView>().Single();
            // Reading Handle creates the native list, so the selection and double-click act on a
            // real control.
            Assert.NotEqual(IntPtr.Zero, list.Handle);
            list.Items[1].Selected = true;
            // OnDoubleClick is protected, hence the reflection.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            Assert.True(Shows(Windows.CallWindowLeft, "2002"));
        }

        [Fact]
        public void MakesACall()
        {
            SignOn();
            Assert.True(lib.MakeCall("1001"));
            Assert.True(Shows(Windows.CallWindowLeft, "1001"));
        }

        [Fact]
        public void TransfersAfterConsulting()
        {
            SignOn();
            Answer("2001");
            Assert.True(lib.MakeCall("1002"));
            Assert.True(ServerHas("held: call 1 2001"));
            Key("Transfer").PerformClick();
            Assert.True(Pump(() => !server.Command("list").Contains("call ")));
            // Both windows empty (CallId of 0 or less) once the transfer has gone through.
            Assert.True(Pump(() => Windows.CallWindowLeft.CallId <= 0 && Windows.CallWindowRight.CallId <= 0));
        }

        [Fact]
        public void TransfersBlind()
        {
            var user = new SettingsDocument(lib.SettingsDocumentName);
            user["OptBlindTransfer"].Value = "True";
            lib.OnReceiveUserSettings(user);
            SignOn();
            Answer("2001");
            Assert.True(lib.MakeCall("1002"));
            Assert.True(Pump(() => !server.Command("list").Contains("call ")));
        }

        [Fact]
        public void HoldsAlternatesAndReleases()
        {
            SignOn();
            Answer("2001");
            Assert.True(lib.MakeCall("1002"));
            // The consultation call may land in either window.
            Assert.True(Shows(Windows.CallWindowRight, "1002") || Shows(Windows.CallWindowLeft, "1002"));
            Key("Alternate").PerformClick();
            Assert.True(ServerHas("active: call 1 2001"));
            Key("Release").PerformClick();
            Assert.True(ServerHas("active: call 2 1000 -> 1002"));
            Key("Hold").PerformClick();
            Assert.True(Pump(() => Queue.HasCallsInHeldQueue()));
        }

        [Fact]
        public void FunctionKeysShowAndDialTheirNumbers()
        {
            SignOn();
            // The function key shows its key and its number in AccessibleName.
            Assert.Equal("F2 1002", Key("F2").AccessibleName);
            Key("F2").PerformClick();
            Assert.True(Shows(Windows.CallWindowLeft, "1002"));
        }

        [Fact]
        public void StatusBarShowsConnectionAndSignOn()
        {
            var items = engine.Of("RegisterStatusbarItem").Select(a => (ToolStripItem)a[0]).ToDictionary(i => i.Name);
            Func<string, bool> active = name => ((OXELib.StatusBarItemInfo)items[name].Tag).Active;
            Assert.True(active("IMG_CNX"));
            // Before sign-on the plugin image is inactive and the Day item disabled.
            Assert.False(active("IMG_PLUGIN") || items["IMG_DAY"].Enabled);
            SignOn();
            Assert.True(active("IMG_PLUGIN") && items["IMG_DAY"].Enabled);
        }

        [Fact]
        public void BusyLampsPostPresenceForPanelDevices()
        {
            var tile = new StatusData { Identifier = "1001", Action = DeviceActions.StartMonitor };
            tile.Status.DeviceType = StatusType.PCX;
            lib.OnStartMonitor(new[] { tile });
            Func<TelStatus, bool> posted = s => Pump(() => engine.Of("PostPresenceData").Select(a => (StatusData)a[0]).Any(d => d.Identifier == "1001" && d.Status.TelStatus == s));
            Assert.True(posted(TelStatus.Idle));
            server.Command("lamp 1001 busy");
            Assert.True(posted(TelStatus.Busy));
        }

        [Fact]
        public void KeepsTheCallHistory()
        {
            SignOn();
            Answer("2001");
            Key("Release").PerformClick();
            // The history is written through WriteFileToDisk and so lands in engine.Files.
            Assert.True(Pump(() => engine.Files.ContainsKey("CallHistory.txt")));
            var group = ((PhoneList)Control(LoadedFeatures.CallMonitoring)).ActiveGroup;
            Assert.Contains(group.Items, i => i.ToString().Contains("2001"));
        }

        /// <summary>A waiting caller is logged with no call-type image (-1); the call log paints its row.</summary>
        [Fact]
        public void PaintsAWaitingCallerInTheCallHistory()
        {
            SignOn();
            server.Command("call 0622222222 1000");
            var view = Control(LoadedFeatures.CallMonitoring).Controls.OfType<ListView>().Single();
            ListViewItem row = null;
            // Sub-item 1 holds the caller's number.
            Assert.True(Pump(() => (row = view.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems[1].Text == "0622222222")) != null));
            // Each column painted as the list view paints it.
            using (var bitmap = new Bitmap(100, 20))
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                for (int c = 0; c < view.Columns.Count; c++)
                    typeof(ListView).GetMethod("OnDrawSubItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] {
                        new DrawListViewSubItemEventArgs(graphics, new Rectangle(0, 0, 100, 20), row, row.SubItems[c], row.Index, c, view.Columns[c], ListViewItemStates.Default) });
        }

        [Fact]
        public void ReceivesAndSendsMiniMessages()
        {
            SignOn();
            server.Command("msg Hello");
            frmMiniMessage form = null;
            // The form is looked up among the open forms and its whole control tree searched,
            // since the text sits in nested controls.
            Assert.True(Pump(() => (form = Application.OpenForms.OfType<frmMiniMessage>().FirstOrDefault()) != null && All(form).Any(c => c.Text == "Hello")));
            All(form).OfType<TextBox>().First(t => t.Visible).Text = "Thanks";
            All(form).OfType<Button>().First(b => b.Name == "buttonOk").PerformClick();
            Assert.True(ServerHas("mini message \"Thanks\""));
            // A sent message clears the box and greys OK out; the next one typed sends again.
            All(form).OfType<TextBox>().First(t => t.Visible).Text = "Bye";
            All(form).OfType<Button>().First(b => b.Name == "buttonOk").PerformClick();
            Assert.True(ServerHas("mini message \"Bye\""));
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Depth first, each parent before its children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void DialsOnCgiMakeCall()
        {
            var user = new SettingsDocument(lib.SettingsDocumentName);
            user["OptCgi"].Value = "True";
            lib.OnReceiveUserSettings(user);
            SignOn();
            // The CGI listener must be up on this port once OptCgi is set.
            using (var client = new TcpClient("127.0.0.1", 7777))
            {
                var stream = client.GetStream();
                var request = Encoding.ASCII.GetBytes("makecall=1003");
                stream.Write(request, 0, request.Length);
                var answer = new byte[8];
                stream.ReadTimeout = 5000;
                // The answer is taken to arrive whole in one read of 8 bytes.
                Assert.Equal(8, stream.Read(answer, 0, 8));
                Assert.Equal("4059 ACK", Encoding.ASCII.GetString(answer));
            }
            Assert.True(Shows(Windows.CallWindowLeft, "1003"));
        }

        [Fact]
        public void SettingsPagesSaveAndReadBack()
        {
            Assert.True(lib.GetSettingsControls(out var pages));
            var system = pages.Select(p => p.Control).OfType<OXESystemSettings>().Single();
            var user = pages.Select(p => p.Control).OfType<OXEUserSettings>().Single();
            system.Settings.AreaCode = "31";
            user.Settings.OptBlindTransfer = true;
            lib.OnSettingsControlsChanged(pages);
            // Saved as documents, given back at the next start, shown again on the pages.
            lib.OnReceiveMachineSettings(lib.OnRequestMachineSettings(false));
            lib.OnReceiveUserSettings(lib.OnRequestUserSettings(false));
            Assert.True(lib.GetSettingsControls(out pages));
            Assert.Equal("31", pages.Select(p => p.Control).OfType<OXESystemSettings>().Single().Settings.AreaCode);
            Assert.True(pages.Select(p => p.Control).OfType<OXEUserSettings>().Single().Settings.OptBlindTransfer);
            // The pages come in this order, with these titles.
            Assert.Equal(new[] { "PCX Connection", "Call Handling" }, pages.Select(p => p.Title));
        }

        [Fact]
        public void NotifiesPluginsAndCountsStatistics()
        {
            SignOn();
            Answer("2001");
            Assert.True(Pump(() => engine.Of("NotifyCallEvent").Any() && engine.Of("AddStatistics").Any()));
            Assert.Contains("<CallingDevice><Name /><Number>2001</Number></CallingDevice>", ((EldaNix.Operator.Interfaces.EventSink.Callhandling.CallNotification)engine.Of("NotifyCallEvent").Last()[0]).Event.ToString());
        }

        [Fact]
        public void ReconnectsAfterTheLinkDrops()
        {
            server.Stop();
            // A dropped link must raise a notification and report signed off.
            Assert.True(Pump(() => engine.Of("ShowMessageNotification").Any() && !SignedOn));
            // Counted before the restart so a new sign-in can be told apart from the old ones.
            int signIns = engine.Of("SignedOnState").Count();
            // Same console and port, because the configured device still points there.
            var again = new PbxServer.Server("1000");
            again.Start(port);
            try
            {
                // The link is opened again after 10 s.
                Assert.True(Pump(() => engine.Of("SignedOnState").Count() > signIns && again.Command("list").Contains("consoles: 1000"), 25000));
            }
            finally
            {
                // Stopped in finally so the port is freed even when the wait fails.
                again.Stop();
            }
        }

        [Fact]
        public void BadDeviceAsksForAnother()
        {
            var chosen = new List<string>();
            // A Forms timer ticks on the UI thread, including inside the dialog's modal loop, so
            // it can pick a device while the dialog blocks.
            var picker = new System.Windows.Forms.Timer { Interval = 200 };
            picker.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<frmDeviceSelectionDialog>().FirstOrDefault();
                if (dialog == null || !dialog.Visible)
                    return;
                var list = dialog.Controls.OfType<ListBox>().Single();
                // First pick is entry 0 (the bad 9999), then entry 1 (1000), as the assertion
                // below expects.
                list.SelectedIndex = chosen.Count == 0 ? 0 : 1;
                chosen.Add(dialog.SelectedDevice.Device);
                dialog.Controls.OfType<Button>().First(b => b.Name == "buttonOk").PerformClick();
            };
            picker.Start();
            int signIns = engine.Of("SignedOnState").Count();
            // The exchange acknowledges the stop of the signed-in sessions before the restart closes them.
            engine.HoldAt = "Stop()::Closing session SS_SBC_EXTENDED";
            var machine = new SettingsDocument(lib.SettingsDocumentName);
            machine["Devices"].Value = "<Devices><Device id=\"9999@127.0.0.1:" + port + "\" descr=\"\" /><Device id=\"1000@127.0.0.1:" + port + "\" descr=\"\" /></Devices>";
            lib.OnReceiveMachineSettings(machine);
            Assert.True(Pump(() => engine.Of("SignedOnState").Count() > signIns, 15000));
            // Stopped before asserting, so no further pick changes the list.
            picker.Stop();
            Assert.Equal(new[] { "9999", "1000" }, chosen);
        }

        /// <summary>Triggers the shortcut once the exchange's menu offers its function.</summary>
        private void Shortcut(string id)
        {
            // The id completes a fixed callback id; the trigger returns false until the menu
            // offers the function, so it is retried.
            Assert.True(Pump(() => lib.OnShortcutActionTriggered(this, "a0d7dd18-1d82-4760-b81e-cc0a2fa21" + id), 5000), "shortcut " + id);
        }

        /// <summary>A soft key by its caption, paging right through the soft keys until it shows.</summary>
        private ToolStripItem SoftKey(string text)
        {
            var items = engine.Of("RegisterToolbar").SelectMany(a => ((ToolStrip)a[0]).Items.Cast<ToolStripItem>()).ToList();
            // Single throws unless there is exactly one SR item, the key that pages right.
            ToolStripItem key = null, right = items.Single(i => i.Name == "SR");
            Assert.True(Pump(() =>
            {
                key = items.FirstOrDefault(i => i.Enabled && i.Text.EndsWith(text));
                // Pages right one step per pass, only while nothing matched and more pages remain.
                if (key == null && right.Enabled)
                    right.PerformClick();
                return key != null;
            }, 5000), text);
            return key;
        }

        [Theory]
        [InlineData("aaf", "E_FI_CALLBACK", null)]
        [InlineData("aae", "E_FI_ASSOCIATE", null)]
        [InlineData("aal", "E_FI_VOICE_MAIL", null)]
        [InlineData("aaj", "E_FI_INTRUDE_ON", "Intrusion")]
        [InlineData("aah", "E_FI_BWD_OVERRIDE", "Ss ext ring")]
        [InlineData("aai", "E_FI_FWD_OVERRIDE", "Ss ext ring")]
        [InlineData("aag", "E_FI_RECORD_START", "Record online")]
        public void CallFunctionShortcutsReachTheExchange(string shortcut, string function, string shown)
        {
            SignOn();
            Answer("2001");
            Shortcut(shortcut);
            Assert.True(ServerHas("last function " + function));
            // With no caption expected, the function ends the call.
            if (shown == null)
                Assert.True(Pump(() => Windows.CallWindowLeft.CallId <= 0 && !server.Command("list").Contains("call ")));
            else
                Assert.True(Shows(Windows.CallWindowLeft, shown), shown);
        }

        [Fact]
        public void IntrusionAndRecordingAreEndedByTheSameShortcut()
        {
            SignOn();
            Answer("2001");
            Shortcut("aaj");
            // The same shortcut ends the function only once the soft key with the "off" caption is
            // showing.
            SoftKey("Intrude off");
            Shortcut("aaj");
            Assert.True(ServerHas("last function E_FI_INTRUDE_OFF"));
            Shortcut("aag");
            SoftKey("Record stop");
            Shortcut("aag");
            Assert.True(ServerHas("last function E_FI_RECORD_STOP"));
        }

        [Fact]
        public void FastCallRingsTheReservedParty()
        {
            var user = new SettingsDocument(lib.SettingsDocumentName);
            user["OptFastCall"].Value = user["OptFastCallGlobal"].Value = "True";
            lib.OnReceiveUserSettings(user);
            SignOn();
            // The dialled extension is reserved; a fast call rings it without the Call key.
            Assert.True(lib.MakeCall("1002"));
            Assert.True(ServerHas("last function E_FI_CALL"));
        }

        [Fact]
        public void SoftKeysPageThroughTheExchangeMenu()
        {
            SignOn();
            Answer("2001");
            var left = engine.Of("RegisterToolbar").SelectMany(a => ((ToolStrip)a[0]).Items.Cast<ToolStripItem>()).Single(i => i.Name == "SL");
            // SL stays disabled on the first page; paging right to find Callback enables it.
            Assert.True(Pump(() => !left.Enabled));
            SoftKey("Callback").PerformClick();
            Assert.True(left.Enabled);
            Assert.True(ServerHas("last function E_FI_CALLBACK"));
        }

        [Fact]
        public void DigitsAreOverdialledInDtmfMode()
        {
            SignOn();
            Answer("2001");
            SoftKey("Switch dtmf").PerformClick();
            Assert.True(ServerHas("DTMF mode"));
            var box = new EldaNix.Windows.Forms.SearchBox<KeyValueItem> { Value = new KeyValueItem { IsFixed = true } };
            Pump(() => false, 300);
            // Each keystroke reports the whole number typed so far; only the resulting "42" is
            // expected at the exchange.
            foreach (var typed in new[] { "4", "42" })
            {
                engine.Entered = typed;
                ((EventHandler)engine.Events["OnCallNSearchInputTextChanged"])(box, EventArgs.Empty);
            }
            Assert.True(ServerHas("DTMF mode, digits \"42\""));
            // Digits overdialled in DTMF mode leave the call active.
            Assert.Contains("active: call 1 2001", server.Command("list"));
        }

        [Fact]
        public void KeyboardSchemaDefaultsExportImportAndTranslation()
        {
            Assert.True(lib.RestoreDefaultKeyboardSchema());
            // The callback id followed by the key's name, one string per action.
            var defaults = lib.KeyboardActions.Select(a => a.CallbackID + a.Keys).ToList();
            Assert.Contains("a0d7dd18-1d82-4760-b81e-cc0a2fa21aab" + Keys.Subtract, defaults);
            var path = System.IO.Path.GetTempFileName();
            try
            {
                Assert.True(lib.SaveKeyboardSchemaToFile(path));
                // A key changed after saving, so the load must bring the saved value back.
                lib.KeyboardActions.Single(a => a.CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aab").Keys = Keys.F11;
                Assert.True(lib.LoadKeyboardSchemaFromFile(path));
                Assert.Equal(defaults, lib.KeyboardActions.Select(a => a.CallbackID + a.Keys));
            }
            finally
            {
                System.IO.File.Delete(path);
            }
            var translated = lib.GetTranslatedShortcuts();
            Assert.All(translated, a => Assert.False(string.IsNullOrEmpty(a.Description), a.CallbackID));
            // Descriptions come sorted in ascending order.
            Assert.Equal(translated.Select(a => a.Description).OrderBy(d => d), translated.Select(a => a.Description));
        }

        [Fact]
        public void LaunchesTheExternalProgramOnAnAnsweredCall()
        {
            // A fresh folder per run so the args file of an earlier run cannot satisfy the check.
            var dir = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var script = System.IO.Path.Combine(dir, "launch.sh");
            try
            {
                System.IO.File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > " + dir + "/args\n");
                // The script needs the execute bit to be started; chmod ties this test to Unix.
                System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
                var user = new SettingsDocument(lib.SettingsDocumentName);
                user["AppLaunchPath"].Value = script;
                lib.OnReceiveUserSettings(user);
                SignOn();
                Answer("0301234567");
                // The caller's number first, under the default key (the settings name none here), then the name and entity.
                Assert.True(Pump(() => System.IO.File.Exists(dir + "/args") && System.IO.File.ReadAllText(dir + "/args").StartsWith("number=0301234567,")));
            }
            finally
            {
                // Recursive, since the folder also holds the args file.
                System.IO.Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ContactCentreHandlesTheReleaseOfAnAgentCall()
        {
            // Set before raising OnPluginsLoadComplete again, so HasFeature then reports
            // IloMessageManager loaded.
            engine.AgentState = new AgentState { Inbound = ContactCenterAgentState.Connected };
            ((EventHandler)engine.Events["OnPluginsLoadComplete"])(engine, EventArgs.Empty);
            SignOn();
            Answer("2001");
            Shortcut("aab");
            // Exactly one call action goes to the contact centre, and the call stays active at the
            // exchange.
            var action = (ContactCenterCallAction)engine.Of("InvokeCallAction").Single()[0];
            Assert.Equal(CallAction.Release, action.Action);
            Assert.Contains("active: call 1 2001", server.Command("list"));
        }

        /// <summary>Signed in to an exchange that hands out files (the stand-in's sample set).</summary>
        public class WithFiles
        {
            [Fact]
            public void DownloadsTheExchangesFilesAtSignIn()
            {
                // Built through the private constructor with the sample folder and disposed at the
                // end of the block.
                using (var jobs = new LormevanOXEJobsTests(PbxServer.Server.Samples))
                {
                    // Block by block, with a progress bar, into the user's OXEFiles.
                    Assert.True(Pump(() => jobs.engine.Files.TryGetValue(Path.Combine("OXEFiles", "RDV"), out var last) && last.Length > 0));
                    foreach (var name in new[] { "MSG", "EXT", "GSVC", "GUID", "MESS", "RDV" })
                        Assert.Equal(File.ReadAllText(Path.Combine(PbxServer.Server.Samples, name)), jobs.engine.Files[Path.Combine("OXEFiles", name)]);
                    Assert.Contains(jobs.engine.Of("RegisterStatusbarItem"), a => a[0] is ToolStripProgressBar);
                }
            }
        }

        /// <summary>A '+' number of another country loses the trunk zero written after its two-digit country code.</summary>
        [Fact]
        public void ForeignNumbersLoseTheTrunkZeroAfterTheCountryCode()
        {
            Assert.True(lib.GetSettingsControls(out var pages));
            var system = pages.Select(p => p.Control).OfType<OXESystemSettings>().Single();
            system.Settings.CountryCode = "33";
            system.Settings.InternationalCode = "00";
            lib.OnSettingsControlsChanged(pages);
            // With 33 as our own code and 00 as the international prefix, "+64 (0)9 123 4567"
            // becomes 00 + 64 + 91234567 = "006491234567".
            Assert.Equal("006491234567", lib.FormatPhoneNumber("+64 (0)9 123 4567"));
            Assert.Equal("00861012345678", lib.FormatPhoneNumber("+86 (0)10 1234 5678"));
        }

        /// <summary>With the user's own soft key order, functions it does not list (it holds 133 of them) still show.</summary>
        [Fact]
        public void CustomSoftKeyOrderShowsUnlistedFunctions()
        {
            // E_FI_CALLBACK and E_FI_NOT_DEFINED are left out, so Callback is one of the functions
            // the order does not list.
            var listed = Enum.GetValues(typeof(Abca.T_SBC_FI_FUNCTION)).Cast<Abca.T_SBC_FI_FUNCTION>()
                .Where(f => f != Abca.T_SBC_FI_FUNCTION.E_FI_NOT_DEFINED && f != Abca.T_SBC_FI_FUNCTION.E_FI_CALLBACK).Take(133);
            var user = new SettingsDocument(lib.SettingsDocumentName);
            // False makes the SKeys order below apply instead of the default one.
            user["OptDefaultSKeys"].Value = "False";
            user["SKeys"].Value = "<skeys>" + string.Concat(listed.Select(f => "<skey value=\"" + f + "\" />")) + "</skeys>";
            lib.OnReceiveUserSettings(user);
            SignOn();
            Answer("2001");
            SoftKey("Callback").PerformClick();
            Assert.True(ServerHas("last function E_FI_CALLBACK"));
        }
    }
}
