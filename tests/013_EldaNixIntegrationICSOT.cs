using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using EldaNix.Integration.ICS.OT.Api;
using EldaNix.Integration.ICS.OT.Api.ContactProfile;
using EldaNix.Integration.ICS.OT.Api.Presence;
using EldaNix.Integration.ICS.OT.Settings;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Presence.Base.Enums;
using Xunit;
using PresenceState = EldaNix.Integration.ICS.OT.IcsPresence.PresenceState;

namespace EldaNix.Tests
{
    /// <summary>
    /// The OT client started as 007 starts it (IcsFactory.Instance.Init), against the stand-in server
    /// (stubs/IcsServer) on 127.0.0.1 over http.
    /// </summary>
    public sealed class IcsOtFixture : IDisposable
    {
        private const string Users = @"{ ""users"": [
  { ""loginName"": ""jdoe"", ""firstName"": ""John"", ""lastName"": ""Doe"", ""companyPhone"": ""2001"", ""type"": ""MULTIMEDIA"", ""state"": ""FREE"",
    ""devices"": [ { ""id"": ""2001"", ""type"": ""DESKPHONE"", ""state"": ""IN_SERVICE"" } ], ""presences"": [ { ""type"": ""im"", ""value"": ""free"" } ] },
  { ""loginName"": ""asmith"", ""firstName"": ""Anna"", ""lastName"": ""Smith"", ""companyPhone"": ""2002"", ""type"": ""STANDARD"", ""state"": ""BUSY"",
    ""devices"": [ { ""id"": ""2002"", ""type"": ""DESKPHONE"", ""state"": ""IN_SERVICE"" } ], ""presences"": [ { ""type"": ""im"", ""value"": ""busy"" } ] } ] }";

        private readonly string _file = Path.GetTempFileName();
        public readonly IcsServer.Server Server;
        public readonly IIcsFactory Factory = IcsFactory.Instance;
        public readonly ManualResetEventSlim Ready = new ManualResetEventSlim();
        public ApiUsersEventArgs UsersReceived;
        public readonly BlockingCollection<PresenceRichPresenceCompleteArg> Rich = new BlockingCollection<PresenceRichPresenceCompleteArg>();
        public readonly BlockingCollection<TelephonicPresenceCompleteArg> Telephonic = new BlockingCollection<TelephonicPresenceCompleteArg>();
        public readonly BlockingCollection<NotificationServerCompleteArg> Notified = new BlockingCollection<NotificationServerCompleteArg>();

        public IcsOtFixture()
        {
            File.WriteAllText(_file, Users);
            Server = new IcsServer.Server(_file);
            var port = IcsServer.Server.FreePort();
            Server.Start(port);

            Factory.ConversationUsersReceived += (s, e) => UsersReceived = e;
            Factory.ApiReady += (s, e) => Ready.Set();
            Factory.RichPresenceReceived += (s, e) => Rich.Add(e);
            Factory.TelephonicPresenceReceived += (s, e) => Telephonic.Add(e);
            Factory.NotificationReceived += (s, e) => Notified.Add(e);
            Factory.Init(false, new IcsFallbackLogger(), new IcsSettings
            {
                LocatorHostname = "127.0.0.1:" + port, LocatorUseHttps = false, AdminUsername = "admin", AdminPassword = "pw"
            });
            Ready.Wait(TimeSpan.FromSeconds(20));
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
        public void StartUpFindsTheRestApiOpensTheSessionAndCachesTheUsers()
        {
            Assert.True(_ot.Ready.IsSet);
            Assert.Equal("11", _ot.Factory.Api.ServerInfo.serverInfo.productVersion.major);
            Assert.Equal(new[] { "2001", "2002" }, _ot.UsersReceived.Users.Select(u => u.companyPhone).OrderBy(x => x));
        }

        [Fact]
        public void RichPresenceLookupAnswersWithStateRoutingAndIm()
        {
            var lookup = new Lookup { Number = "2002", Purpose = PresenceLookupPurpose.Manual };
            _ot.Factory.Api.QueryRichPresence(lookup);
            Assert.True(_ot.Rich.TryTake(out var e, Wait));
            Assert.True(e.Success);
            Assert.Equal("2002", e.PhoneNumber);
            Assert.Same(lookup, ((ObjectPair)e.UserState).Second);
            Assert.Equal("asmith", ((ContactProfile)((ObjectPair)e.UserState).First).LoginName);
            Assert.True(e.Presence.HasRoutingState);
            Assert.False(e.Presence.IsForwarded);
            Assert.Single(e.Presence.PhoneStateObject.calls);
            Assert.Equal(PresenceState.BUSY, e.Presence.Presence.ImPresence.imPresence);

            // A number no user has is answered as a failure carrying the lookup.
            var unknown = new Lookup { Number = "9999", Purpose = PresenceLookupPurpose.Manual };
            _ot.Factory.Api.QueryRichPresence(unknown);
            Assert.True(_ot.Rich.TryTake(out e, Wait));
            Assert.False(e.Success);
            Assert.Same(unknown, ((ObjectPair)e.UserState).Second);
        }

        [Fact]
        public void MonitoringReportsTheStatusAndTurnsAPushedStateIntoStatusData()
        {
            _ot.Factory.Api.StartDeviceStateMonitoring(new[] { "2001" }, null);
            Assert.True(_ot.Telephonic.TryTake(out var t, Wait));
            var status = Assert.Single(t.Presences);
            Assert.Equal("2001", status.Identifier);
            Assert.Equal(TelStatus._1_AVAILABLE, status.Status.TelStatus);
            Assert.Equal(DataStatus._2_AVAILABLE, status.Status.DataStatus);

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
        }
    }
}
