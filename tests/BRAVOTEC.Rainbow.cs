using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using BRAVOTEC.Rainbow;
using BRAVOTEC.Rainbow.Controls;
using EldaNix.Cryptography;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using Xunit;

namespace EldaNix.Tests
{
    /// <summary>
    /// Each test gets a new instance, so the engine, owner form, temp file and plugin list belong
    /// to one test only. The JSON in Cloud is written to the temp file, and system 99 is pointed at
    /// that file.
    /// </summary>
    public class BRAVOTECRainbowTests : IDisposable
    {
        // The stand-in cloud (stubs/Rainbow): op signs in and has bob (busy on the phone) and eve (another
        // company, no professional email) in the roster; 25 "Many" users feed the result limit.
        private static readonly string Cloud = @"{ ""users"": [
  { ""id"": ""u1"", ""loginEmail"": ""op@example.com"", ""password"": ""pw"", ""companyId"": ""c1"", ""roster"": [ ""bob@example.com"", ""eve@example.com"" ] },
  { ""id"": ""u2"", ""loginEmail"": ""bob@example.com"", ""password"": ""pw"", ""firstName"": ""Bob"", ""lastName"": ""Smith"", ""companyId"": ""c1"",
    ""companyName"": ""Example"", ""jobTitle"": ""Sales"", ""tags"": [ ""sales"" ], ""roster"": [ ""op@example.com"" ],
    ""emails"": [ { ""email"": ""bob.smith@example.com"", ""type"": ""professional"" } ], ""phoneNumbers"": [ { ""number"": ""4711"", ""deviceType"": ""desk"" } ],
    ""presence"": { ""presenceLevel"": ""busy"", ""presenceDetails"": ""busyPhone"" } },
  { ""id"": ""u3"", ""loginEmail"": ""eve@example.com"", ""firstName"": ""Eve"", ""companyId"": ""c2"", ""presence"": { ""presenceLevel"": ""online"" } },
  " + string.Join(",", Enumerable.Range(1, 25).Select(i => $@"{{ ""id"": ""m{i}"", ""loginEmail"": ""m{i}@example.com"", ""lastName"": ""Many"" }}")) + " ] }";

        // The host (002's MainForm): every IOperatorEngine member answers a default; calls are recorded.
        private class Engine : RealProxy
        {
            /// <summary>
            /// The plugin may call the engine from threads other than the test's, so both the
            /// recording and the reading take this lock.
            /// </summary>
            private readonly List<object[]> _calls = new List<object[]>();

            public Engine() : base(typeof(IOperatorEngine)) { }

            public IOperatorEngine Proxy => (IOperatorEngine)GetTransparentProxy();

            /// <summary>
            /// Returns a copy of the arguments of every recorded call to the named member, without
            /// the name. Callers can enumerate it while more calls arrive.
            /// </summary>
            public List<object[]> Args(string name)
            {
                lock (_calls) return _calls.Where(c => (string)c[0] == name).Select(c => c.Skip(1).ToArray()).ToList();
            }

            /// <summary>
            /// Counts connection attempts: three-argument WriteToLog calls whose message begins
            /// "Rainbow: Starting". If the plugin changes that log text, every restart assertion
            /// fails.
            /// </summary>
            public int Starts => Args("WriteToLog").Count(a => a.Length == 3 && ((string)a[1]).StartsWith("Rainbow: Starting"));

            public List<StatusData> Posted(string id) => Args("PostPresenceData").Select(a => (StatusData)a[0]).Where(x => x.Identifier == id).ToList();

            /// <summary>
            /// Accepts any IOperatorEngine member. Value-type returns get their default (false, 0,
            /// the zero enum) rather than null; reference types and void get null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                lock (_calls) _calls.Add(new object[] { method.Name }.Concat(call.Args).ToArray());
                var type = method.ReturnType;
                var result = type == typeof(void) || !type.IsValueType ? null : Activator.CreateInstance(type);
                // Out arguments are not filled in, so any out parameter comes back as its default.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private readonly Engine _engine = new Engine();
        private readonly Form _owner = new Form();
        private readonly string _file = Path.GetTempFileName();
        private readonly List<RainbowPlugin> _plugins = new List<RainbowPlugin>();

        /// <summary>
        /// Every test starts from the unedited Cloud JSON. Tests that edit or read the file see
        /// only their own changes.
        /// </summary>
        public BRAVOTECRainbowTests() => File.WriteAllText(_file, Cloud);

        public void Dispose()
        {
            // Plugins are unloaded before the file they connect to is deleted.
            _plugins.ForEach(p => p.Unload());
            _owner.Dispose();
            File.Delete(_file);
        }

        /// <summary>
        /// Polls every 50 ms for at most 5 seconds. A condition that already holds returns at once.
        /// After the deadline, the assertion fails with the given text.
        /// </summary>
        private static void Until(Func<bool> condition, string what)
        {
            var end = DateTime.Now.AddSeconds(5);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, what);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Only system 99 is redirected to the temp file, and this happens before LoadSystem. Any
        /// other id keeps its own host, and the tests expect the login to fail there. The edit runs
        /// after LoadSystem, so it changes the loaded settings.
        /// </summary>
        private SettingsDocument SystemDocument(int system = 99, Action<SystemSettings> edit = null)
        {
            var settings = new SystemSettings();
            settings.Systems.Single(x => x.Id == 99).Host = _file;
            settings.LoadSystem(system);
            edit?.Invoke(settings);
            return SystemSettings.CreateSettingsDocument("BEF88610-B710-4A76-B63C-D398E48DE77D", settings);
        }

        /// <summary>
        /// The default password "pw" matches the users in Cloud, and the default search flag
        /// includes the plugin in directory search.
        /// </summary>
        private static SettingsDocument UserDocument(string user, string password = "pw", bool search = true) =>
            UserSettings.CreateSettingsDocument("BEF88610-B710-4A76-B63C-D398E48DE77D", new UserSettings { User = user, Password = password, IncludeInSearch = search });

        // As 002 joins a plugin: Initialize, loading finished, then the saved machine and user documents.
        private RainbowPlugin Start(SettingsDocument user, SettingsDocument system = null, bool online = true)
        {
            // The plugin is listed before Initialize so that Dispose unloads it even if a later
            // assertion fails.
            var plugin = new RainbowPlugin();
            _plugins.Add(plugin);
            Assert.True(plugin.Initialize(RunningMode.Operator, _owner, _engine.Proxy));
            plugin.OnApplicationFinishedLoading();
            // Machine settings go in before user settings; Start waits for a login only when
            // online is true.
            plugin.OnReceiveMachineSettings(system ?? SystemDocument());
            plugin.OnReceiveUserSettings(user);
            // Pass online false when no login is expected, such as an empty user, a failing host
            // or a wrong password.
            if (online) Until(() => plugin.Online, "not logged in");
            return plugin;
        }

        // As 002's settings dialog: each changed page goes back to the plugin alone.
        private static void ChangeSettings<T>(RainbowPlugin plugin, Action<T> edit) where T : SettingsControl
        {
            Assert.True(plugin.GetSettingsControls(out var controls));
            var info = controls.Single(c => c.Control is T);
            edit((T)info.Control);
            // Only the edited page is handed back, as the settings dialog does.
            plugin.OnSettingsControlsChanged(new[] { info });
        }

        [Fact]
        public void ConnectsWithChosenSystemAndCredentials_DisconnectsOnUnload()
        {
            var plugin = Start(UserDocument("op@example.com"));
            Assert.True(plugin.ContainsContact("bob@example.com"));

            Assert.True(plugin.Unload());
            Assert.False(plugin.Online);
            Assert.False(plugin.ContainsContact("bob@example.com"));

            // No user: nothing starts. The predefined system's host is no stand-in file: the login fails.
            Start(UserDocument(""), online: false);
            // An empty user gives no "Starting" log, so the count stays at 1.
            Assert.Equal(1, _engine.Starts);
            Start(UserDocument("op@example.com"), SystemDocument(1), online: false);
            Assert.Equal(2, _engine.Starts);
            // The failed login is reported asynchronously, so the test polls for the notification.
            Until(() => _engine.Args("ShowMessageNotification").Any(), "no login error");
        }

        [Fact]
        public void RestartsOnlyWhenCredentialsProxyOrSystemChange()
        {
            var plugin = Start(UserDocument("op@example.com"));
            Assert.Equal(1, _engine.Starts);

            ChangeSettings<UserSettingsControl>(plugin, c => c.Settings = new UserSettings { User = "op@example.com", Password = "pw", IncludeInSearch = false });
            ChangeSettings<SystemSettingsControl>(plugin, c => c.Settings.Systems.Single(x => x.Id == 99).ApplicationId = "other");
            // Neither the search flag nor the application id of system 99 counts as a reason to
            // reconnect.
            Assert.Equal(1, _engine.Starts);

            ChangeSettings<UserSettingsControl>(plugin, c => c.Settings = new UserSettings { User = "bob@example.com", Password = "pw" });
            Assert.Equal(2, _engine.Starts);
            // Bob's roster holds op, so seeing op as a contact proves the session now belongs to
            // bob.
            Until(() => plugin.ContainsContact("op@example.com"), "not bob's session");

            ChangeSettings<SystemSettingsControl>(plugin, c => c.Settings.ProxyUrl = "http://127.0.0.1:3128");
            Assert.Equal(3, _engine.Starts);
            ChangeSettings<SystemSettingsControl>(plugin, c => c.Settings.LoadSystem(1));
            Assert.Equal(4, _engine.Starts);
            // System 1 keeps its own host, so this restart ends offline with a login notification.
            Until(() => !plugin.Online && _engine.Args("ShowMessageNotification").Any(), "still on the custom system");
        }

        [Fact]
        public void LoginErrorShowsNotification_HiddenWhenCredentialsChange()
        {
            var plugin = Start(UserDocument("op@example.com", "wrong"), online: false);
            Until(() => _engine.Args("ShowMessageNotification").Any(), "no login error");
            // Single checks that the failed login raised exactly one notification.
            var shown = _engine.Args("ShowMessageNotification").Single();
            Assert.Same(plugin, shown[0]);
            Assert.StartsWith("Rainbow: ", (string)shown[1]);
            Assert.Contains("op@example.com", (string)shown[1]);
            Assert.False(plugin.Online);

            ChangeSettings<UserSettingsControl>(plugin, c => c.Settings = new UserSettings { User = "op@example.com", Password = "pw" });
            // The hide is checked without polling, so it must happen while the changed settings
            // are handled.
            Assert.Same(plugin, _engine.Args("HideMessageNotification").Single()[0]);
            Until(() => plugin.Online, "not logged in");
        }

        [Fact]
        public void LivePresenceGoesToBusyLampsByEmail_SnapshotReplaysIt()
        {
            var plugin = Start(UserDocument("op@example.com"));
            // Presence is keyed by the professional email when the user has one (bob.smith@),
            // otherwise by the login email (eve@).
            Until(() => _engine.Posted("bob.smith@example.com").Any() && _engine.Posted("eve@example.com").Any(), "no presence");
            var bob = _engine.Posted("bob.smith@example.com").Last();
            Assert.IsType<StatusBLFData>(bob);
            // The busyPhone detail maps to Busy with "BusyPhone" as Where.
            Assert.Equal(new object[] { StatusType.ThirdPartyWithPresence, DataStatus.Busy, "BusyPhone" },
                new object[] { bob.Status.DeviceType, bob.Status.DataStatus, bob.Status.Where });
            Assert.Equal(DataStatus.Available, _engine.Posted("eve@example.com").Last().Status.DataStatus);

            // A do-not-disturb with an end time shows that end; it arrives within a second of the edit.
            File.WriteAllText(_file, Cloud.Replace(@"""presenceLevel"": ""busy"", ""presenceDetails"": ""busyPhone""",
                @"""presenceLevel"": ""dnd"", ""presenceDetails"": ""busyDoNotDisturb"", ""until"": ""2030-01-01T12:00:00"""));
            // The dnd level with an until time maps to Meeting, and the until time becomes the
            // calendar end.
            Until(() => _engine.Posted("bob.smith@example.com").Last().Status.DataStatus == DataStatus.Meeting, "no presence change");
            Assert.Equal(new DateTime(2030, 1, 1, 12, 0, 0), _engine.Posted("bob.smith@example.com").Last().Status.CalendarStatus.Ends);

            // Posts are counted first so that only the snapshot's replay is read. The unknown
            // "nobody" address adds nothing, hence Single.
            int posts = _engine.Args("PostPresenceData").Count;
            plugin.SnapshotDevice(new[] { new StatusData { Identifier = "bob.smith@example.com" }, new StatusData { Identifier = "nobody@example.com" } });
            var replay = _engine.Args("PostPresenceData").Skip(posts).Select(a => (StatusData)a[0]).Single();
            Assert.Equal(new object[] { "bob.smith@example.com", DataStatus.Meeting }, new object[] { replay.Identifier, replay.Status.DataStatus });
        }

        [Fact]
        public void DirectorySearch_SingleField_AtMost20_IntoUnifiedResults()
        {
            // Mapping BRAVOTECAttributes1 to JobTitle puts bob's "Sales" job title into that
            // field.
            var plugin = Start(UserDocument("op@example.com"), SystemDocument(edit: s => s.AttributeMappings[WellKnownSearchType.BRAVOTECAttributes1] = "JobTitle"));
            Assert.True(plugin is ISearchableDirectory);
            Assert.True(plugin.SearchEnabled);
            Until(() => _engine.Posted("bob.smith@example.com").Any(), "no presence");

            var first = plugin.Search(new UnifiedDirectorySearchQuery("smith") { Timeout = 5000 });
            var bob = (UnifiedDirectoryDetails)first.Single();
            Assert.Equal(UnifiedDirectoryType.Rainbow, bob.Type);
            Assert.Equal("u2", bob.Identifiers[UnifiedDirectoryType.Rainbow]);
            Assert.Equal(DataStatus.Busy, bob.Presence.Status.DataStatus);
            var fields = bob.Searchables.ToDictionary(x => x.SearchType, x => x.Result.Data);
            Assert.Equal("4711", fields[WellKnownSearchType.BusinessPhone]);
            // The display name is last name, then first name.
            Assert.Equal("Smith Bob", fields[WellKnownSearchType.DisplayName]);
            // Tag1 carries bob's tag "sales"; BRAVOTECAttributes1 carries the mapped job title
            // "Sales".
            Assert.Equal(new[] { "Bob", "Smith", "Example", "sales", "Sales", "bob.smith@example.com" },
                new[] { WellKnownSearchType.Firstname, WellKnownSearchType.Lastname, WellKnownSearchType.CompanyName, WellKnownSearchType.Tag1, WellKnownSearchType.BRAVOTECAttributes1, WellKnownSearchType.Email }.Select(x => fields[x]));

            // A number is matched exactly; a tag field searches the tags.
            Assert.Single(plugin.Search(new UnifiedDirectorySearchQuery("4711")));
            // A number must match whole, so "471" finds nothing.
            Assert.Empty(plugin.Search(new UnifiedDirectorySearchQuery("471")));
            Assert.Single(plugin.Search(new UnifiedDirectorySearchQuery("sal", UnifiedSearchType.Default, WellKnownSearchType.Tag1)));
            // 25 users match "Many"; the result is capped at 20.
            Assert.Equal(20, plugin.Search(new UnifiedDirectorySearchQuery("Many")).Count);
            // Later searches leave an earlier caller's results as they were.
            Assert.Same(bob, first.Single());

            // Combined fields and presence queries are not for Rainbow; nor is anything when left out of search.
            Assert.Empty(plugin.Search(new UnifiedDirectorySearchQuery(UnifiedSearchType.Default, new List<UnifiedDirectoryQueryInfo>
            {
                new UnifiedDirectoryQueryInfo { Query = "Bob", FieldType = WellKnownSearchType.Firstname },
                new UnifiedDirectoryQueryInfo { Query = "Smith", FieldType = WellKnownSearchType.Lastname }
            })));
            // A presence-type query returns nothing, even for a name that matches.
            Assert.Empty(plugin.Search(new UnifiedDirectorySearchQuery("smith", UnifiedSearchType.Presence)));
            ChangeSettings<UserSettingsControl>(plugin, c => c.Settings = new UserSettings { User = "op@example.com", Password = "pw", IncludeInSearch = false });
            Assert.Empty(plugin.Search(new UnifiedDirectorySearchQuery("smith")));
        }

        [Fact]
        public void SendMessage_UrgentOrStandard_ReportsThroughCallback()
        {
            var plugin = Start(UserDocument("op@example.com"));
            var results = new List<MessageCallBack>();
            plugin.SendMessage("bob.smith@example.com", "Call 4711", RainbowMessagePriority.High, results.Add);
            plugin.SendMessage("eve@example.com", "Hello", RainbowMessagePriority.Standard, results.Add);
            plugin.SendMessage("new@example.com", "Hi", RainbowMessagePriority.Standard, results.Add);

            // The results are asserted straight after the calls, so each callback has run by the
            // time SendMessage returns. new@ is not in Cloud, so it fails and its message names
            // the address.
            Assert.Equal(new[] { true, true, false }, results.Select(x => x.Success));
            Assert.Contains("new@example.com", results[2].Message);
            // Delivered messages are written back to the file with their priority; the failed one
            // is not.
            string file = File.ReadAllText(_file);
            Assert.Contains("\"priority\": \"High\"", file);
            Assert.Contains("\"priority\": \"Standard\"", file);
            Assert.DoesNotContain("\"Hi\"", file);
        }

        [Fact]
        public void RosterAndInvitations()
        {
            var plugin = Start(UserDocument("op@example.com"));
            Assert.True(plugin.ContainsContact("eve@example.com"));
            // Bob shares op's company c1; eve belongs to c2 and has no professional email.
            Assert.True(plugin.CanSendUrgentMessageToContact("bob.smith@example.com"));
            Assert.False(plugin.CanSendUrgentMessageToContact("eve@example.com"));

            Assert.False(plugin.IsInvited("new@example.com"));
            plugin.InviteUser("new@example.com");
            Assert.True(plugin.IsInvited("new@example.com"));
            // Bob is already in the roster and new@ has just been invited, so only other@ is
            // offered.
            Assert.Equal(new[] { "other@example.com" }, plugin.GetAvailableInvitees(new List<string> { "bob@example.com", "new@example.com", "other@example.com" }));
        }

        [Fact]
        public void SettingsSavedEncrypted_ReadBack_LegacyDesRead()
        {
            var plugin = Start(UserDocument("op@example.com"), SystemDocument(edit: s =>
            {
                s.Systems.Single(x => x.Id == 99).ApplicationKey = "secret";
                s.ProxyUser = "proxy";
                s.ProxyPassword = "proxypw";
                s.AttributeMappings[WellKnownSearchType.Name] = "NickName";
            }));
            ChangeSettings<UserSettingsControl>(plugin, c => c.Settings.IncludeInSearch = false);
            var user = plugin.OnRequestUserSettings(false);
            var system = plugin.OnRequestMachineSettings(false);
            Assert.Equal(new[] { "op@example.com", "False" }, new[] { user["User"].Value, user["IncludeInSearch"].Value });
            // Version 1 marks the AES-encrypted password; version 0 marks the old DES format read
            // below.
            Assert.Equal(1, user["Password"].Version);
            Assert.Equal("pw", Crypto.AesDecrypt(user["Password"].Value));
            // The application key must not appear as plain text in the saved document.
            Assert.DoesNotContain("secret", system["CustomAppSecret"].Value);
            // Attribute mappings are saved as "Field:Attribute" text.
            Assert.Equal(new[] { "99", _file, "Name:NickName" }, new[] { system["SystemId"].Value, system["CustomHost"].Value, system["AttributeMappings"].Value });

            // Read back by a new plugin, as on the next start from the settings files' XML (element versions
            // in "v"): the pages show what was saved.
            SettingsDocument Reload(SettingsDocument doc) => EldaNix.Branevo.Operator.Settings.SettingsHelper.DocumentsFromXML(
                EldaNix.Branevo.Operator.Settings.SettingsHelper.FeatureSetsSettingsToXML(new[] { doc }))[0];
            // The round trip through XML has to keep the element versions; otherwise the passwords
            // would not decrypt.
            var again = Start(Reload(user), Reload(system), online: false);
            Assert.True(again.GetSettingsControls(out var controls));
            var userPage = controls.Select(c => c.Control).OfType<UserSettingsControl>().Single().Settings;
            var systemPage = controls.Select(c => c.Control).OfType<SystemSettingsControl>().Single().Settings;
            Assert.Equal(new object[] { "op@example.com", "pw", false }, new object[] { userPage.User, userPage.Password, userPage.IncludeInSearch });
            Assert.Equal(new object[] { 99, "secret", "proxypw", "NickName" },
                new object[] { systemPage.SelectedSystem.Id, systemPage.SelectedSystem.ApplicationKey, systemPage.ProxyPassword, systemPage.AttributeMappings[WellKnownSearchType.Name] });

            // Documents of the old format (version 0) hold passwords DES-encrypted by the old writer.
            var legacy = new SettingsDocument("BEF88610-B710-4A76-B63C-D398E48DE77D");
            legacy["User"].Value = "op@example.com";
            legacy["IncludeInSearch"].Value = "True";
            legacy["Password"].Value = (string)typeof(Crypto).GetMethod("DESEncrypt").Invoke(null, new object[] { "pw", "USRKEY01" });
            Assert.Equal(0, legacy["Password"].Version);
            // Start waits for a login here, so the legacy password must still decrypt to "pw".
            Start(legacy);
        }

        [Fact]
        public void RegistersTagsSearchType()
        {
            var plugin = new RainbowPlugin();
            _plugins.Add(plugin);
            plugin.Initialize(RunningMode.Operator, _owner, _engine.Proxy);
            plugin.OnApplicationCultureChanged(System.Globalization.CultureInfo.InvariantCulture);
            // Two registrations are expected across Initialize and the culture change. Each
            // registration is a single Tags item on Tag1.
            var registered = _engine.Args("RegisterSearchTypes").Select(a => ((KeyValueItem[])a[0]).Single()).ToList();
            Assert.Equal(2, registered.Count);
            Assert.All(registered, x => Assert.Equal("Tags", x.Text));
            Assert.All(registered, x => Assert.Equal(WellKnownSearchType.Tag1, x.SearchType));
        }
    }
}
