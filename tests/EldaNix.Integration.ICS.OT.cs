using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Authentication;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Integration.ICS.OT.Api;
using EldaNix.Integration.ICS.OT.Api.ContactProfile;
using EldaNix.Integration.ICS.OT.Api.Presence;
using EldaNix.Integration.ICS.OT.Api.Rest;
using EldaNix.Integration.ICS.OT.Settings;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Presence.Base.Model;
using Lormevan.OXE;
using EldaNix.Presence.Base.Enums;
using Xunit;
using PresenceState = EldaNix.Integration.ICS.OT.IcsPresence.PresenceState;

namespace EldaNix.Tests
{
    /// <summary>
    /// The OT client started as 007 starts it (IcsFactory.Instance.Init with https, as 007 saves it), against the
    /// stand-in server (stubs/IcsServer) on 127.0.0.1, whose certificate make-cert.sh made trusted.
    /// </summary>
    public sealed class IcsOtFixture : IDisposable
    {
        internal const string Users = @"{ ""admin"": { ""loginName"": ""admin"", ""password"": ""pw"" }, ""timeToLive"": 2, ""users"": [
  { ""loginName"": ""jdoe"", ""firstName"": ""John"", ""lastName"": ""Doe"", ""companyPhone"": ""2001"", ""type"": ""MULTIMEDIA"", ""state"": ""FREE"",
    ""devices"": [ { ""id"": ""2001"", ""type"": ""DESKPHONE"", ""state"": ""IN_SERVICE"" } ], ""presences"": [ { ""type"": ""im"", ""value"": ""free"" } ] },
  { ""loginName"": ""asmith"", ""firstName"": ""Anna"", ""lastName"": ""Smith"", ""companyPhone"": ""2002"", ""type"": ""STANDARD"", ""state"": ""BUSY"",
    ""devices"": [ { ""id"": ""2002"", ""type"": ""DESKPHONE"", ""state"": ""IN_SERVICE"" } ],
    ""presences"": [ { ""type"": ""im"", ""value"": ""busy"" }, { ""type"": ""note"", ""value"": ""Back at 3"" } ],
    ""routing"": { ""appliedProfile"": { ""id"": ""1"", ""name"": ""DEFAULT"" }, ""currentDeviceId"": ""2002"",
      ""presentationRoutes"": [ { ""destinations"": [ { ""type"": ""OFFICE"", ""deviceId"": ""2002"", ""acceptable"": true, ""selected"": true } ] } ],
      ""forwardRoutes"": [ { ""destinations"": [ { ""type"": ""VOICEMAIL"", ""number"": ""8000"", ""acceptable"": true, ""selected"": true } ] } ],
      ""overflowRoutes"": [ { ""overflowType"": ""BUSY"", ""destinations"": [ { ""type"": ""NUMBER"", ""number"": ""2001"", ""acceptable"": true, ""selected"": true } ] } ] } } ] }";

        private readonly string _file = Path.GetTempFileName();
        public IcsServer.Server Server;
        public readonly IcsSettings Settings;
        public readonly IIcsFactory Factory = IcsFactory.Instance;
        public readonly ManualResetEventSlim Ready = new ManualResetEventSlim();
        public int Shutdowns;
        public ApiUsersEventArgs UsersReceived;
        public readonly BlockingCollection<IcsApiInitializationErrorArg> Errors = new BlockingCollection<IcsApiInitializationErrorArg>();
        public readonly BlockingCollection<PresenceRichPresenceCompleteArg> Rich = new BlockingCollection<PresenceRichPresenceCompleteArg>();
        public readonly BlockingCollection<TelephonicPresenceCompleteArg> Telephonic = new BlockingCollection<TelephonicPresenceCompleteArg>();
        public readonly BlockingCollection<NotificationServerCompleteArg> Notified = new BlockingCollection<NotificationServerCompleteArg>();

        public IcsOtFixture() : this(true)
        {
        }

        /// <summary>
        /// Without REST the server's REST root answers 404 and the client listens for SOAP callbacks.
        /// </summary>
        internal IcsOtFixture(bool rest, string users = Users)
        {
            File.WriteAllText(_file, users);
            Server = new IcsServer.Server(_file);
            var port = IcsServer.Server.FreePort();
            Server.Start(port, true);
            if (!rest) Server.Command("rest off");

            Settings = new IcsSettings
            {
                LocatorHostname = "127.0.0.1:" + port, LocatorUseHttps = true, AdminUsername = "admin", AdminPassword = "pw",
                NotificationPort = rest ? 0 : IcsServer.Server.FreePort()
            };
            Factory.Init(false, new IcsFallbackLogger(), Settings);
            Factory.ApiReady += (s, e) => Ready.Set();
            Factory.ApiShutdown += (s, e) => Interlocked.Increment(ref Shutdowns);
            Factory.InitializationError += (s, e) => Errors.Add(e);
            Factory.ConversationUsersReceived += (s, e) => UsersReceived = e;
            Factory.RichPresenceReceived += (s, e) => Rich.Add(e);
            Factory.TelephonicPresenceReceived += (s, e) => Telephonic.Add(e);
            Factory.NotificationReceived += (s, e) => Notified.Add(e);
            Ready.Wait(TimeSpan.FromSeconds(20));
        }

        /// <summary>
        /// A new server on the same port, which knows none of the sessions the old one gave.
        /// </summary>
        public void RestartServer()
        {
            Server.Stop();
            Server = new IcsServer.Server(_file);
            Server.Start(int.Parse(Settings.LocatorHostname.Split(':')[1]), true);
        }

        public void Dispose()
        {
            Factory.Shutdown();
            Server.Stop();
            File.Delete(_file);
        }
    }

    public class EldaNixIntegrationICSOTTests : IClassFixture<IcsOtFixture>
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);
        private readonly IcsOtFixture _ot;

        private class Lookup : IOpenTouchPresenceLookup
        {
            public string Number { get; set; }
            public PresenceLookupPurpose Purpose { get; set; }
            public int CallId { get; set; } = -1;
        }

        public EldaNixIntegrationICSOTTests(IcsOtFixture ot)
        {
            _ot = ot;
        }

        [Fact]
        public void StartUpOverHttpsFindsTheRestApiOpensTheSessionKeepsItAliveAndCachesTheUsers()
        {
            Assert.True(_ot.Ready.IsSet);
            Assert.StartsWith("https://127.0.0.1:", _ot.Factory.Api.Urls.RestApi);
            Assert.Equal("11", _ot.Factory.Api.ServerInfo.serverInfo.productVersion.major);
            Assert.Equal(new[] { "2001", "2002" }, _ot.UsersReceived.Users.Select(u => u.companyPhone).OrderBy(x => x));
            // A session living 2 s is kept alive every second.
            var keepAlives = _ot.Server.KeepAlives;
            Assert.True(SpinWait.SpinUntil(() => _ot.Server.KeepAlives >= keepAlives + 2, Wait));
        }

        [Fact]
        public void RichPresenceLookupAnswersWithProfilePresenceRoutingAndPhoneState()
        {
            var lookup = new Lookup { Number = "2002", Purpose = PresenceLookupPurpose.Manual };
            _ot.Factory.Api.QueryRichPresence(lookup);
            Assert.True(_ot.Rich.TryTake(out var e, Wait));
            Assert.True(e.Success);
            Assert.Equal("2002", e.PhoneNumber);
            Assert.Same(lookup, ((ObjectPair)e.UserState).Second);
            var profile = (ContactProfile)((ObjectPair)e.UserState).First;
            Assert.Equal(new[] { "asmith", "Anna", "Smith" }, new[] { profile.LoginName, profile.FirstName, profile.SurName });
            var presence = e.Presence;
            Assert.Equal(PresenceState.BUSY, presence.Presence.ImPresence.imPresence);
            Assert.Equal("Back at 3", presence.Presence.Note);
            Assert.Equal(MediaState.ACTIVE, presence.PhoneState);
            Assert.True(presence.IsForwarded);
            Assert.Equal(DestinationType.VOICEMAIL, presence.RoutingForwardDestinationType);
            Assert.Equal(OverflowType.BUSY, presence.RoutingOverflowType);
            Assert.Equal("2001", presence.RoutingOverflowDestinationNumber);
            Assert.Equal("Default", presence.AppliedRoutingProfileName());
            Assert.Equal("Office", presence.CurrentRoutingDeviceNumber());

            // A number no user has is answered as a failure carrying the lookup.
            var unknown = new Lookup { Number = "9999", Purpose = PresenceLookupPurpose.Manual };
            _ot.Factory.Api.QueryRichPresence(unknown);
            Assert.True(_ot.Rich.TryTake(out e, Wait));
            Assert.False(e.Success);
            Assert.Same(unknown, ((ObjectPair)e.UserState).Second);
        }

        /// <summary>
        /// 007's dialling lookup (GetContact): only a conversation (MULTIMEDIA) user is answered with presence; for a
        /// connection user the failure carries the lookup, and 007 then dials the number itself.
        /// </summary>
        [Fact]
        public void DiallingLookupAnswersConversationUsersOnly()
        {
            var conversation = new Lookup { Number = "2001", Purpose = PresenceLookupPurpose.GetContact };
            _ot.Factory.Api.QueryRichPresence(conversation);
            Assert.True(_ot.Rich.TryTake(out var e, Wait));
            Assert.True(e.Success);
            Assert.Same(conversation, ((ObjectPair)e.UserState).Second);
            Assert.Equal(PresenceState.ONLINE, e.Presence.Presence.ImPresence.imPresence);

            var connection = new Lookup { Number = "2002", Purpose = PresenceLookupPurpose.GetContact };
            _ot.Factory.Api.QueryRichPresence(connection);
            Assert.True(_ot.Rich.TryTake(out e, Wait));
            Assert.False(e.Success);
            Assert.Same(connection, ((ObjectPair)e.UserState).Second);
        }

        [Fact]
        public void MonitoringReportsStatusAndRoutingAndTurnsPushedStatesIntoStatusData()
        {
            _ot.Factory.Api.StartDeviceStateMonitoring(new[] { "2001", "2002" }, null);
            var statuses = new[] { _ot.Telephonic.Take(new CancellationTokenSource(Wait).Token), _ot.Telephonic.Take(new CancellationTokenSource(Wait).Token) }
                .SelectMany(t => t.Presences).ToDictionary(s => s.Identifier, s => s.Status);
            Assert.Equal(TelStatus._1_AVAILABLE, statuses["2001"].TelStatus);
            Assert.Equal(DataStatus._2_AVAILABLE, statuses["2001"].DataStatus);
            Assert.Equal(ForwardStatus.Disable_1, statuses["2001"].ForwardStatus);
            Assert.Equal(TelStatus._2_BUSY, statuses["2002"].TelStatus);
            Assert.Equal(ForwardStatus.ToVoiceMail_7, statuses["2002"].ForwardStatus);
            Assert.Equal(Environment.NewLine + "8000", statuses["2002"].CustomStatus);
            Assert.Equal("Back at 3", statuses["2002"].Where);

            // The notification channel opens on its own thread: push until a subscription takes it.
            var deadline = DateTime.Now + Wait;
            while (!_ot.Server.Command("state jdoe BUSY").StartsWith("1 ") && DateTime.Now < deadline)
                Thread.Sleep(200);
            Assert.True(_ot.Notified.TryTake(out var n, Wait));
            Assert.Equal("2001", n.Presence.Identifier);
            Assert.Equal(TelStatus._2_BUSY, n.Presence.Status.TelStatus);

            _ot.Server.Command("device jdoe OUT_OF_SERVICE");
            Assert.True(_ot.Notified.TryTake(out n, Wait));
            Assert.Equal(TelStatus._13_OUT_OF_SERVICE, n.Presence.Status.TelStatus);

            _ot.Factory.Api.StopDeviceStateMonitoring(null);
            Assert.StartsWith("0 ", _ot.Server.Command("state jdoe FREE"));
            _ot.Server.Command("device jdoe IN_SERVICE");
        }

        [Fact]
        public void ShutdownEndsSessionAndSubscriptionAndAStartAfterItIsReadyAgain()
        {
            _ot.Factory.Api.StartDeviceStateMonitoring(new[] { "2001" }, null);
            Assert.True(_ot.Telephonic.TryTake(out _, Wait));
            var deadline = DateTime.Now + Wait;
            while (!_ot.Server.Command("state jdoe FREE").StartsWith("1 ") && DateTime.Now < deadline)
                Thread.Sleep(200);
            Assert.True(_ot.Notified.TryTake(out _, Wait));

            var shutdowns = _ot.Shutdowns;
            _ot.Factory.Shutdown();
            Assert.Equal(shutdowns + 1, _ot.Shutdowns);
            Assert.StartsWith("0 ", _ot.Server.Command("state jdoe FREE"));
            Thread.Sleep(300);
            var keepAlives = _ot.Server.KeepAlives;
            Thread.Sleep(2500);
            Assert.Equal(keepAlives, _ot.Server.KeepAlives);

            // 007 starts a stopped integration as the first time.
            _ot.Ready.Reset();
            _ot.Factory.Init(false, new IcsFallbackLogger(), _ot.Settings);
            Assert.True(_ot.Ready.Wait(Wait));
        }

        // The server lists no current REST version (down), or turns the session open away (busy), while 007 starts
        // the integration again.
        [Theory]
        [InlineData("rest down", typeof(InvalidOperationException))]
        [InlineData("rest busy", typeof(System.Net.WebException))]
        public void AnInitialisationErrorIsReportedAndInitialisesAgainTenSecondsLater(string command, Type errorType)
        {
            _ot.Server.Command(command);
            _ot.Ready.Reset();
            _ot.Factory.Init(true, new IcsFallbackLogger(), _ot.Settings);
            Assert.True(_ot.Errors.TryTake(out var error, Wait));
            Assert.IsType(errorType, error.Error);

            _ot.Server.Command("rest on");
            Assert.False(_ot.Ready.Wait(TimeSpan.FromSeconds(8)));
            Assert.True(_ot.Ready.Wait(Wait));
        }

        [Fact]
        public void AWrongPasswordIsReportedAsInvalidCredentialsAndNotRetried()
        {
            _ot.Settings.AdminPassword = "wrong";
            try
            {
                _ot.Ready.Reset();
                _ot.Factory.Init(true, new IcsFallbackLogger(), _ot.Settings);
                Assert.True(_ot.Errors.TryTake(out var error, Wait));
                Assert.IsType<InvalidCredentialException>(error.Error);
                Assert.Equal("GetSessionUrls: Authentication failed for user admin", error.Error.Message);
                Assert.False(_ot.Errors.TryTake(out _, TimeSpan.FromSeconds(12)));
            }
            finally
            {
                _ot.Settings.AdminPassword = "pw";
            }
            _ot.Factory.Init(true, new IcsFallbackLogger(), _ot.Settings);
            Assert.True(_ot.Ready.Wait(Wait));
        }

        [Fact]
        public void KeepAlivesRefusedByARestartedServerLogInAgain()
        {
            _ot.Ready.Reset();
            _ot.RestartServer();
            // The third refused keep-alive (one second, then five and five) restarts the login.
            Assert.False(_ot.Ready.Wait(TimeSpan.FromSeconds(5)));
            Assert.True(_ot.Ready.Wait(TimeSpan.FromSeconds(25)));
        }

        [Fact]
        public void AfterARestartedServerLogsInAgainMonitoredStatesArriveOnTheNewSession()
        {
            _ot.Factory.Api.StartDeviceStateMonitoring(new[] { "2002" }, null);
            Assert.True(_ot.Telephonic.TryTake(out _, Wait));
            _ot.Ready.Reset();
            _ot.RestartServer();
            Assert.True(_ot.Ready.Wait(TimeSpan.FromSeconds(30)));
            // 007 starts monitoring again once the API is ready.
            _ot.Factory.Api.StartDeviceStateMonitoring(new[] { "2002" }, null);
            Assert.True(_ot.Telephonic.TryTake(out _, Wait));
            while (_ot.Notified.TryTake(out _)) { }
            var deadline = DateTime.Now + Wait;
            while (!_ot.Server.Command("state asmith BUSY").StartsWith("1 ") && DateTime.Now < deadline)
                Thread.Sleep(200);
            Assert.True(_ot.Notified.TryTake(out var n, Wait));
            Assert.Equal("2002", n.Presence.Identifier);
            // Once: the new login does not add a second handler.
            Assert.False(_ot.Notified.TryTake(out _, 1000));
            _ot.Factory.Api.StopDeviceStateMonitoring(null);
        }

        [Fact]
        public void SettingsViewShowsSavesAndTestsTheAdminCredentials()
        {
            var presenter = _ot.Factory.SettingsPresenter;
            var view = presenter.View;
            Assert.Equal(new object[] { _ot.Settings.LocatorHostname, true, "admin", "pw" }, new object[] { view.Hostname, view.UseHttps, view.AdminUser, view.AdminPassword });
            var result = (Label)view.This.Controls.Find("lblTestCredsResult", true).Single();
            var test = (Button)view.This.Controls.Find("btnTestCreds", true).Single();

            string Test(string password)
            {
                view.AdminPassword = password;
                result.Text = "?";
                test.PerformClick();
                Assert.True(SpinWait.SpinUntil(() => result.Text != "?" && result.Text != string.Empty, Wait));
                return result.Text;
            }

            Assert.Equal("ERROR_AUTHENTICATION_FAILED", Test("wrong"));
            Assert.Equal(Color.MediumVioletRed, result.ForeColor);
            Assert.Equal("SUCCESS", Test("pw"));
            Assert.Equal(Color.DarkBlue, result.ForeColor);

            view.NotificationPort = 4711;
            view.NotificationPublicUrl = "http://127.0.0.1:4711/";
            presenter.Save();
            try
            {
                Assert.Equal(4711, _ot.Settings.NotificationPort);
                Assert.Equal("http://127.0.0.1:4711/", _ot.Settings.NotificationPublicUrl);
                Assert.Equal("pw", _ot.Settings.AdminPassword);
            }
            finally
            {
                _ot.Settings.NotificationPort = 0;
                _ot.Settings.NotificationPublicUrl = string.Empty;
            }
        }

        /// <summary>
        /// Once it has found REST the factory keeps to it, so the SOAP fallback runs in a fresh program (domain).
        /// </summary>
        [Fact]
        public void WithoutRestTheSoapServicesServeLoginLookupMonitoringAndCallbacks()
        {
            var domain = AppDomain.CreateDomain("fresh console", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(SoapScenario);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// A user without an office phone, listed first, leaves the others found by number (a fresh program, as above).
        /// </summary>
        [Fact]
        public void AUserWithoutOfficePhoneLeavesTheOthersFoundByNumber()
        {
            var domain = AppDomain.CreateDomain("fresh console", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(NoPhoneScenario);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void NoPhoneScenario()
        {
            using (var ot = new IcsOtFixture(true, IcsOtFixture.Users.Replace(@"""users"": [", @"""users"": [ { ""loginName"": ""guest"", ""type"": ""STANDARD"", ""state"": ""FREE"" },")))
            {
                Assert.True(ot.Ready.IsSet);
                var lookup = new Lookup { Number = "2002", Purpose = PresenceLookupPurpose.Manual };
                ot.Factory.Api.QueryRichPresence(lookup);
                Assert.True(ot.Rich.TryTake(out var e, Wait));
                Assert.True(e.Success);
                Assert.Equal("asmith", ((ContactProfile)((ObjectPair)e.UserState).First).LoginName);
            }
        }

        private static void SoapScenario()
        {
            using (var ot = new IcsOtFixture(false))
            {
                Assert.True(ot.Ready.IsSet);
                var urls = ot.Factory.Api.Urls;
                Assert.Equal($"https://{ot.Settings.LocatorHostname}/api/services/IcsPresence", urls.PresenceUrl);
                Assert.Equal(4, urls.Count);

                var lookup = new Lookup { Number = "2002", Purpose = PresenceLookupPurpose.GetContact };
                ot.Factory.Api.QueryRichPresence(lookup);
                Assert.True(ot.Rich.TryTake(out var e, Wait));
                Assert.True(e.Success);
                Assert.Equal("2002", e.UserId);
                Assert.Equal("Smith", ((ContactProfile)((ObjectPair)e.UserState).First).SurName);
                Assert.Equal(PresenceState.BUSY, e.Presence.Presence.ImPresence.imPresence);
                Assert.Equal(EldaNix.Integration.ICS.OT.IcsPresence.TelephonicAvailability.ON_THE_PHONE, e.Presence.TelephonicAvailability);
                Assert.True(e.Presence.IsForwarded);
                Assert.Equal(EldaNix.Integration.ICS.OT.IcsPresence.ForwardTargetType.VOICEMAIL, e.Presence.ForwardTargetType);
                Assert.Equal("8000", e.Presence.TargetNumber);

                ot.Factory.Api.StartDeviceStateMonitoring(new[] { "2001" }, null);
                Assert.True(ot.Telephonic.TryTake(out var t, Wait));
                Assert.Equal("2001", t.Presences.Single().Identifier);
                Assert.Equal(TelStatus.Available, t.Presences.Single().Status.TelStatus);

                // The subscription goes out after the answer: call back until it is there.
                var deadline = DateTime.Now + Wait;
                while (!ot.Server.Command("state jdoe BUSY").StartsWith("1 ") && DateTime.Now < deadline)
                    Thread.Sleep(200);
                Assert.True(ot.Notified.TryTake(out var n, Wait));
                Assert.Equal("2001", n.Presence.Identifier);
                Assert.Equal(TelStatus.OnThePhone, n.Presence.Status.TelStatus);
            }
        }
    }

    /// <summary>
    /// 007 as the program runs it against the stand-in: machine settings naming the locator host start the client, a
    /// presence snapshot is answered from the stand-in and a state typed into the stand-in reaches the engine.
    /// </summary>
    public class IcsOtThroughOxeTests
    {
        private sealed class Engine : RealProxy
        {
            public readonly BlockingCollection<IMethodCallMessage> Calls = new BlockingCollection<IMethodCallMessage>();

            public Engine() : base(typeof(IOperatorEngine)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "OnGetPresenceSnapshotComplete" || call.MethodName == "PostPresenceData") Calls.Add(call);
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                return new ReturnMessage(type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void MachineSettingsNamingTheHostStartTheClientWhoseAnswersReachTheEngine()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, IcsOtFixture.Users);
            var server = new IcsServer.Server(file);
            var port = IcsServer.Server.FreePort();
            server.Start(port, true);
            var engine = new Engine();
            var lib = new OXELib();
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(OXELib).GetField("operatorEngine", flags).SetValue(lib, engine.GetTransparentProxy());
            try
            {
                var settings = new OxeMachineSettings { OpenTouchSettings = new IcsSettings { LocatorHostname = "127.0.0.1:" + port, AdminUsername = "admin", AdminPassword = "pw" } };
                lib.OnReceiveMachineSettings(OxeMachineSettings.CreateSettingsDocument(lib.SettingsDocumentName, settings));
                Assert.True(SpinWait.SpinUntil(() => typeof(OXELib).GetField("apiState", flags).GetValue(lib).ToString() == "Ready", 20000));

                lib.GetPresenceSnapshot("2002");
                Assert.True(engine.Calls.TryTake(out var call, 15000));
                var snapshot = ((System.Collections.Generic.List<StatusData>)call.Args[0]).Single();
                Assert.Equal("2002", snapshot.Identifier);
                Assert.Equal(DataStatus.Busy, snapshot.Status.DataStatus);

                lib.OnStartMonitor(new[] { new StatusData("2001", new StatusInfo()) { Action = DeviceActions.StartMonitor } });
                var deadline = DateTime.Now.AddSeconds(15);
                while (!server.Command("state jdoe BUSY").StartsWith("1 ") && DateTime.Now < deadline)
                    Thread.Sleep(200);
                Assert.True(SpinWait.SpinUntil(() => engine.Calls.TryTake(out call, 1000)
                    && ((StatusData)call.Args[0]).Status.TelStatus == TelStatus._2_BUSY, 15000));
                Assert.Equal("2001", ((StatusData)call.Args[0]).Identifier);
            }
            finally
            {
                // The factory is one per process and keeps this feature set's handlers: its device leaves the list.
                typeof(OXELib).GetMethod("RemoveMonitoredDevices", flags).Invoke(lib, new object[] { new[] { "2001" } });
                typeof(OXELib).GetMethod("ShutdownOpenTouchIntegration", flags).Invoke(lib, null);
                server.Stop();
                File.Delete(file);
            }
        }
    }
}
