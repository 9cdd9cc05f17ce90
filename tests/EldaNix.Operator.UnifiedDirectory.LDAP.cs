using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Cryptography;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.LDAP;
using EldaNix.Operator.UnifiedDirectory.LDAP.Controls;
using EldaNix.Operator.UnifiedDirectory.LDAP.Dialogs;
using EldaNix.Operator.UnifiedDirectory.LDAP.Interfaces;
using EldaNix.Operator.UnifiedDirectory.Search;
using Xunit;

namespace EldaNix.Tests
{
    // Needs the private slapd of stubs/Ldap/start-slapd.sh on 127.0.0.1:3890 (.ci/run starts it), seeded with
    // stubs/Ldap/people.ldif.
    public class LdapPluginTests
    {
        private const string Slapd = "127.0.0.1:3890";
        private const string JohnDn = "uid=jsmith,ou=People,dc=example,dc=com";

        // The operator engine as 002's main window is to the plugin: it records the search types and the log lines,
        // answers the access codes, and gives defaults for the rest.
        private class Engine : RealProxy
        {
            public readonly List<KeyValueItem> Registered = new List<KeyValueItem>();
            public readonly List<KeyValueItem> Removed = new List<KeyValueItem>();
            public readonly List<string> Logged = new List<string>();
            public IAccessCodes AccessCodes;

            public Engine() : base(typeof(IOperatorEngine)) { }

            public IOperatorEngine Proxy => (IOperatorEngine)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object ret = null;
                if (call.MethodName == "RegisterSearchTypes") Registered.AddRange((KeyValueItem[])call.Args[0]);
                if (call.MethodName == "RemoveSearchTypes") Removed.AddRange((KeyValueItem[])call.Args[0]);
                if (call.MethodName == "WriteToLog") lock (Logged) Logged.Add(call.Args.OfType<string>().First());
                if (call.MethodName == "get_AccessCodes") ret = AccessCodes;
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                if (ret == null && type.IsValueType && type != typeof(void)) ret = Activator.CreateInstance(type);
                return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
        }

        private class AccessCodes : IAccessCodes
        {
            public string International { get; set; } = "00";
            public string Country { get; set; } = "49";
            public string Area { get; set; } = "0";
            public string Trunk { get; set; } = "0";
        }

        private static void RequireSlapd()
        {
            using (var client = new TcpClient())
            {
                try { client.Connect("127.0.0.1", 3890); }
                catch (SocketException) { Assert.Fail("slapd is not running on " + Slapd + ": start it with stubs/Ldap/start-slapd.sh"); }
            }
        }

        // Joins the plugin as 002 does: Initialize with the main window and the engine, then the machine and the
        // user settings documents.
        private static LdapPlugin Start(Engine engine, LdapSettings settings)
        {
            var plugin = new LdapPlugin();
            Assert.True(plugin.Initialize(RunningMode.Operator, new Form(), engine.Proxy));
            plugin.OnReceiveMachineSettings(LdapSettings.CreateSettingsDocument(plugin.SettingsDocumentName, settings));
            plugin.OnReceiveUserSettings(LdapUserSettings.CreateSettingsDocument(plugin.SettingsDocumentName, LdapUserSettings.CreateDefaultSettings()));
            return plugin;
        }

        private static LdapPlugin StartConnected(Engine engine, string servers = Slapd)
        {
            RequireSlapd();
            var plugin = Start(engine, new LdapSettings { LdapServer = servers, LdapBaseDn = "dc=example,dc=com" });
            // The bind runs in the background; a search sent before it is dropped (and rebinds).
            for (var i = 0; i < 20 && Search(plugin, "Smith", timeout: 500).Count == 0; i++) { }
            return plugin;
        }

        private static List<UnifiedDirectoryDetails> Search(LdapPlugin plugin, string text, UnifiedSearchType type = UnifiedSearchType.Default,
            WellKnownSearchType field = WellKnownSearchType.SearchAll, int timeout = 5000)
        {
            var result = plugin.Search(new UnifiedDirectorySearchQuery(text, type, field) { Timeout = timeout });
            lock (result)
                return result.Cast<UnifiedDirectoryDetails>().ToList();
        }

        private static List<ILdapSearchable> Mapped(params (WellKnownSearchType type, string attribute, SearchFilter filter)[] fields)
        {
            return fields.Select(f => (ILdapSearchable)new LdapSearchable { SearchType = f.type, LdapAttributeName = f.attribute, Filter = f.filter, IsSearchable = true }).ToList();
        }

        [Fact]
        public void MachineSettingsAreSavedMigratedAndReadBack()
        {
            var settings = new LdapSettings
            {
                LdapServer = "127.0.0.1:3899;127.0.0.1:3898", LdapBaseDn = "ou=People,dc=example,dc=com", AuthenticationType = AuthType.Basic,
                Credentials = new NetworkCredential("cn=reader,dc=example,dc=com", "secret"), EncryptionType = LdapSettings.LdapEncryption.Tls,
                SizeLimit = 50, TimeLimit = TimeSpan.FromSeconds(20)
            };
            settings.Searchables.First(s => s.SearchType == WellKnownSearchType.Surname).Filter = SearchFilter.BeginsWith;
            var saved = Start(new Engine(), settings).OnRequestMachineSettings(true);
            Assert.NotEqual("secret", saved["Password"].Value);
            Assert.Equal(1, saved["Password"].Version);

            var back = LdapSettings.FromSettingsDocument(Start(new Engine(), LdapSettings.FromSettingsDocument(saved)).OnRequestMachineSettings(true));
            Assert.Equal((settings.LdapServer, settings.LdapBaseDn, AuthType.Basic, "cn=reader,dc=example,dc=com", "secret", LdapSettings.LdapEncryption.Tls, 50, 20.0),
                (back.LdapServer, back.LdapBaseDn, back.AuthenticationType, back.Credentials.UserName, back.Credentials.Password, back.EncryptionType, back.SizeLimit, back.TimeLimit.TotalSeconds));
            Assert.Equal(settings.Searchables.Select(s => s.ToString()), back.Searchables.Select(s => s.ToString()));

            // A password that is not AES (the legacy DES form) is read as empty instead of failing the load.
            saved["Password"].Value = "bm90IGFlcw==";
            Assert.Equal("", LdapSettings.FromSettingsDocument(saved).Credentials.Password);

            // The legacy document among the user documents becomes the machine settings and leaves the list.
            var plugin = Start(new Engine(), new LdapSettings());
            var legacy = new SettingsDocument("B9D83F37-B6BE-44E2-A0FA-10241EA7CA29");
            legacy["LdapHost"].Value = "127.0.0.1:3897";
            legacy["LdapbaseDn"].Value = "dc=example,dc=com";
            legacy["LdapObjectClass"].Value = "person";
            legacy["LdapMappings"].Value = "<Mappings><x key=\"Surname\" value=\"sn\"/><x key=\"Phone\" value=\"telephoneNumber\"/></Mappings>";
            legacy["LdapAuthType"].Value = "Basic";
            legacy["LdapUser"].Value = "reader";
            legacy["LdapPwd"].Value = Crypto.AesEncrypt("pw");
            legacy["LdapSizeLimit"].Value = "10";
            var other = new SettingsDocument("other");
            Assert.Equal(new[] { other }, plugin.OnReceiveSettingsForMigration(new List<SettingsDocument>(), new List<SettingsDocument> { legacy, other }));
            var migrated = LdapSettings.FromSettingsDocument(plugin.OnRequestMachineSettings(true));
            Assert.Equal(("127.0.0.1:3897", "dc=example,dc=com", "person", AuthType.Basic, "reader", "pw", 10),
                (migrated.LdapServer, migrated.LdapBaseDn, migrated.LdapObjectClassFilter, migrated.AuthenticationType, migrated.Credentials.UserName, migrated.Credentials.Password, migrated.SizeLimit));
            Assert.Equal(new[] { (WellKnownSearchType.Surname, "sn"), (WellKnownSearchType.Phone, "telephoneNumber") },
                migrated.Searchables.Select(s => (s.SearchType, s.LdapAttributeName)));
        }

        [Fact]
        public void UserSettingsAreReadBackAndSwitchSearchOff()
        {
            var plugin = StartConnected(new Engine());
            Assert.Single(Search(plugin, "Smith"));

            var user = new LdapUserSettings { ActiveHost = Slapd, SearchEnabled = false, NormalizeAccentedChars = true };
            plugin.OnReceiveUserSettings(LdapUserSettings.CreateSettingsDocument(plugin.SettingsDocumentName, user));
            var back = LdapUserSettings.FromSettingsDocument(plugin.OnRequestUserSettings(true));
            Assert.Equal((Slapd, false, true), (back.ActiveHost, back.SearchEnabled, back.NormalizeAccentedChars));
            Assert.Empty(Search(plugin, "Smith"));
        }

        [Fact]
        public void SearchTypesAreRegisteredAndRemoved()
        {
            var engine = new Engine();
            var plugin = Start(engine, new LdapSettings { LdapServer = "127.0.0.1:3899" });

            // "Search all" first and fixed, then the selectable fields; the photo and unique id are taken away.
            Assert.True(engine.Registered[0].SearchType == WellKnownSearchType.SearchAll && engine.Registered[0].IsFixed && engine.Registered[0].GlobalItem);
            var types = engine.Registered.Skip(1).Select(i => i.SearchType).ToList();
            Assert.Contains(WellKnownSearchType.Surname, types);
            Assert.Contains(WellKnownSearchType.Phone, types);
            Assert.DoesNotContain(WellKnownSearchType.UniqueId, types);
            Assert.DoesNotContain(WellKnownSearchType.UserImage, types);
            Assert.Equal(new[] { WellKnownSearchType.UserImage, WellKnownSearchType.UniqueId }, engine.Removed.Select(i => i.SearchType).ToArray());

            // Without a server they are all removed again.
            plugin.OnReceiveMachineSettings(LdapSettings.CreateSettingsDocument(plugin.SettingsDocumentName, new LdapSettings()));
            Assert.Equal(engine.Registered, engine.Removed.Skip(2));
        }

        [Fact]
        public void SearchByNameOrNumberGivesUnifiedResults()
        {
            var engine = new Engine { AccessCodes = new AccessCodes() };
            var plugin = StartConnected(engine);

            var john = Assert.Single(Search(plugin, "Smith"));
            Assert.Equal(UnifiedDirectoryType.Ldap, john.Type);
            Assert.Equal(("John", "Smith", "john.smith@example.com", "+49 30 1234567", "Sales Manager"), (john.GetValue(WellKnownSearchType.FirstName),
                john.GetValue(WellKnownSearchType.Surname), john.GetValue(WellKnownSearchType.Email), john.GetValue(WellKnownSearchType.Phone), john.GetValue(WellKnownSearchType.Title)));
            var photo = john.Searchables.First(s => s.SearchType == WellKnownSearchType.Photo).BinaryResult;
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, photo.Take(2));

            // "Last, First", a wildcard, a name with RFC 4515 special characters, an extension and a dialled number
            // (international prefix cut to a suffix match).
            Assert.Equal("John Smith", Assert.Single(Search(plugin, "Smith, John")).GetValue(WellKnownSearchType.Cn));
            Assert.Equal(new[] { "Jane Smithers", "John Smith" }, Search(plugin, "Smi*").Select(d => d.GetValue(WellKnownSearchType.Cn)).OrderBy(n => n));
            Assert.Equal("4712", Assert.Single(Search(plugin, "Anna Brown (Jr)", field: WellKnownSearchType.Cn)).GetValue(WellKnownSearchType.Phone));
            Assert.Equal("Jane Smithers", Assert.Single(Search(plugin, "4711")).GetValue(WellKnownSearchType.Cn));
            Assert.Equal("John Smith", Assert.Single(Search(plugin, "0049301234567")).GetValue(WellKnownSearchType.Cn));
            Assert.Empty(Search(plugin, "Nobody"));

            // Each caller keeps the list it was handed: the next search leaves it as it was.
            var found = plugin.Search(new UnifiedDirectorySearchQuery("Smith", UnifiedSearchType.Default, WellKnownSearchType.SearchAll) { Timeout = 5000 });
            Assert.Empty(Search(plugin, "Nobody"));
            Assert.Single(found);
        }

        [Fact]
        public void AnswerToATimedOutSearchStaysOutOfTheNextSearch()
        {
            RequireSlapd();
            var plugin = Start(new Engine(), new LdapSettings { LdapServer = "127.0.0.1:" + SlowSlapd(1000), LdapBaseDn = "dc=example,dc=com" });
            for (var i = 0; i < 10 && Search(plugin, "Smith", timeout: 3000).Count == 0; i++) { }

            Assert.Empty(Search(plugin, "Smith", timeout: 300));
            Assert.Empty(Search(plugin, "Nobody", timeout: 3000));
            Assert.Single(Search(plugin, "Smith", timeout: 3000));
        }

        // slapd behind a proxy that holds each of its answers back, as a slow directory server does; gives the port.
        private static int SlowSlapd(int delay)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    var server = new TcpClient("127.0.0.1", 3890);
                    Forward(client.GetStream(), server.GetStream(), 0);
                    Forward(server.GetStream(), client.GetStream(), delay);
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private static void Forward(System.IO.Stream from, System.IO.Stream to, int delay)
        {
            new Thread(() =>
            {
                var buffer = new byte[65536];
                int read;
                try { while ((read = from.Read(buffer, 0, buffer.Length)) > 0) { Thread.Sleep(delay); to.Write(buffer, 0, read); } }
                catch (System.IO.IOException) { }
            }) { IsBackground = true }.Start();
        }

        [Fact]
        public void DetailsByIdentifierOrDistinguishedName()
        {
            var plugin = StartConnected(new Engine());
            // A single hit carries its uid as the LDAP identifier (opens the card); 020 asks for the details with it
            // as a unique-id query.
            var id = Assert.Single(Search(plugin, "Smith")).Identifiers[UnifiedDirectoryType.Ldap];
            Assert.Equal("jsmith", id);
            Assert.Equal("John Smith", Assert.Single(Search(plugin, id, UnifiedSearchType.Unique, WellKnownSearchType.UniqueId)).GetValue(WellKnownSearchType.Cn));
            var john = Assert.Single(Search(plugin, JohnDn, UnifiedSearchType.SingleContactUnique));
            Assert.Equal(("jsmith", "Berlin", "0170 5550101"), (john.GetValue(WellKnownSearchType.UniqueId), john.GetValue(WellKnownSearchType.City), john.GetValue(WellKnownSearchType.Mobile)));
        }

        [Fact]
        public void FailsOverToTheSecondServer()
        {
            RequireSlapd();
            var engine = new Engine();
            var plugin = Start(engine, new LdapSettings { LdapServer = "127.0.0.1:3899;" + Slapd, LdapBaseDn = "dc=example,dc=com" });
            // The plugin's own bind to the dead server fails in the background; a search sent before then counts that
            // failure as its own, one too many: the plugin gives up after the swap and suspends its searches.
            WaitFor(() => { lock (engine.Logged) return engine.Logged.Any(l => l.Contains("[0x34]")); });

            // The first search fails on the dead server, is retried there, then the servers are swapped.
            Assert.Empty(Search(plugin, "Smith", timeout: 3000));
            // The nested retries end with their own timeouts, later on a loaded machine; the end of each releases the
            // search then waiting at once, and that search's answer lands in the next one.
            var found = Search(plugin, "Smith", timeout: 1000);
            for (var i = 0; i < 10 && found.Count != 1; i++) found = Search(plugin, "Smith", timeout: 1000);
            Assert.Single(found);
            Assert.Equal(Slapd, plugin.DirectoryServer);
            Assert.Equal(Slapd, LdapUserSettings.FromSettingsDocument(plugin.OnRequestUserSettings(true)).ActiveHost);
        }

        private static void WaitFor(Func<bool> done) { for (var i = 0; i < 400 && !done(); i++) { Application.DoEvents(); Thread.Sleep(50); } }

        // The machine settings page as the settings dialog shows it, once it has fetched the schema.
        private static LdapSettingsControl ShowSettingsPage(LdapPlugin plugin, Form form) => ShowSettingsPage(plugin, form, out _);

        private static LdapSettingsControl ShowSettingsPage(LdapPlugin plugin, Form form, out IEnumerable<SettingsControlInfo> controls)
        {
            Assert.True(plugin.GetSettingsControls(out controls));
            var page = (LdapSettingsControl)controls.Single(c => c.Scope == SettingsScope.Machine).Control;
            form.Controls.Add(page);
            form.Show();
            var schema = typeof(LdapSettingsControl).GetField("ldapObjectClasses", BindingFlags.NonPublic | BindingFlags.Instance);
            WaitFor(() => ((Dictionary<string, LdapObjectClass>)schema.GetValue(page)).Count > 0);
            return page;
        }

        // Clicks a button of the page and acts on the modal dialog it opens, which is then closed should it stay open.
        private static void ClickAndAct<T>(LdapSettingsControl page, string button, Action<T> act) where T : Form
        {
            PersonalDirectoryTests.WhenShown(act);
            ((Button)page.Controls[button]).PerformClick();
        }

        [Fact]
        public void BaseDnDialogBrowsesTheOrganisationTree()
        {
            RequireSlapd();
            using (var form = new Form())
            {
                var page = ShowSettingsPage(Start(new Engine(), new LdapSettings { LdapServer = Slapd }), form);
                var seen = new List<string>();
                ClickAndAct<LdapSettingsDnSetupDialog>(page, "buttonBaseDn", dialog =>
                {
                    var tree = dialog.Controls.OfType<TreeView>().Single();
                    // The server's naming context, and below it the organisational units (no people).
                    WaitFor(() => tree.Nodes.Count == 1 && tree.Nodes[0].Nodes.Count == 1);
                    var context = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).FirstOrDefault();
                    // The tree's window must belong to the dialog's thread: on the LDAP helper's thread it never paints.
                    if (context == null || tree.InvokeRequired) return;
                    seen.Add(context.Text);
                    context.Expand();
                    WaitFor(() => context.Nodes.Count == 1 && context.Nodes[0].Tag != null);
                    seen.AddRange(context.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    tree.SelectedNode = context.Nodes[0];
                    dialog.Controls.OfType<Button>().Single(b => b.Name == "buttonOk").PerformClick();
                });
                Assert.Equal(new[] { "dc=example,dc=com", "People" }, seen);
                Assert.Equal("ou=People,dc=example,dc=com", page.Settings.LdapBaseDn);
            }
        }

        [Fact]
        public void MappingsAreAssignedAndKeptForTheSearch()
        {
            RequireSlapd();
            // The surname is mapped to an attribute no name is in.
            var plugin = Start(new Engine(), new LdapSettings { LdapServer = Slapd, LdapBaseDn = "dc=example,dc=com",
                Searchables = Mapped((WellKnownSearchType.Surname, "description", SearchFilter.Equals)) });
            using (var form = new Form())
            {
                var page = ShowSettingsPage(plugin, form);
                var classes = new List<string>();
                var fields = new List<string>();
                ClickAndAct<LdapSettingsMappingsDialog>(page, "buttonAttributeMappings", dialog =>
                {
                    IEnumerable<Control> All(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));
                    classes.AddRange(All(dialog).OfType<ListView>().First().Items.Cast<ListViewItem>().Select(i => i.Text));
                    fields.AddRange(All(dialog).OfType<ListView>().Single(l => l.Name == "lvMappedAttributes").Items.Cast<ListViewItem>().Select(i => i.Text));
                    All(dialog).OfType<Button>().Single(b => b.Name == "buttonSetDefault").PerformClick();
                    All(dialog).OfType<Button>().Single(b => b.Name == "buttonOk").PerformClick();
                });
                Assert.Contains("inetOrgPerson", classes);
                // Each field once, by its name.
                Assert.DoesNotContain(fields, string.IsNullOrEmpty);
                Assert.Single(fields, "Surname");
                // The page's Ok hands the page to the plugin, whose searches then use the default mappings.
                plugin.OnSettingsControlsChanged(new[] { new SettingsControlInfo { Control = page, Scope = SettingsScope.Machine } });
                for (var i = 0; i < 20 && Search(plugin, "Smith", timeout: 500).Count == 0; i++) { }
                Assert.Equal("sn", page.Settings.Searchables.Single(s => s.SearchType == WellKnownSearchType.Surname).LdapAttributeName);
                Assert.Equal("John Smith", Assert.Single(Search(plugin, "Smith")).GetValue(WellKnownSearchType.Cn));
            }
        }

        [Fact]
        public void MachinePageIsAppliedWithTheUserPage()
        {
            RequireSlapd();
            var plugin = Start(new Engine(), new LdapSettings { LdapServer = Slapd, LdapBaseDn = "dc=example,dc=com" });
            using (var form = new Form())
            {
                // Both pages handed back as the plugin gives them, the user page first.
                var page = ShowSettingsPage(plugin, form, out var pages);
                page.Settings.SizeLimit = 7;
                plugin.OnSettingsControlsChanged(pages);
                Assert.Equal(7, LdapSettings.FromSettingsDocument(plugin.OnRequestMachineSettings(false)).SizeLimit);
            }
        }

        [Fact]
        public void SearchFilterIsBuiltFromTheSearchables()
        {
            var parser = new UnifiedDirectorySearchParser();
            var searchables = Mapped((WellKnownSearchType.Cn, "cn", SearchFilter.BeginsWith), (WellKnownSearchType.Surname, "sn", SearchFilter.Equals),
                (WellKnownSearchType.Email, "mail", SearchFilter.Contains), (WellKnownSearchType.Title, "title", SearchFilter.EndsWith),
                (WellKnownSearchType.Company, "o", SearchFilter.Ignore), (WellKnownSearchType.Phone, "telephoneNumber", SearchFilter.None),
                (WellKnownSearchType.Department, "ou", SearchFilter.Equals), (WellKnownSearchType.UserImage, "jpegPhoto", SearchFilter.None));
            searchables[0].IsApproximate = true;
            searchables[6].IsSearchable = false;
            searchables[7].IsSearchable = false;
            string Filter(params SearchParserResult[] queries) => LdapSearchable.FormatSearchFilter(searchables, queries.ToList());

            Assert.Equal("(|(cn=Smith*)(cn~=Smith)(sn=Smith)(mail=*Smith*)(title=*Smith))", Filter(parser.Parse("Smith", WellKnownSearchType.SearchAll)));
            Assert.Equal("(&(|(cn=Jo*)(cn~=Jo)(sn=Jo)(mail=*Jo*)(title=*Jo))(|(cn=Sm*)(cn~=Sm)(sn=Sm)(mail=*Sm*)(title=*Sm)))", Filter(parser.Parse("Jo Sm")));
            Assert.Equal(@"(sn=O\5c\28Brien\29 *)", Filter(parser.Parse(@"O\(Brien) *", WellKnownSearchType.Surname)));
            Assert.Equal("(telephoneNumber~=4711)", Filter(parser.Parse("4711", WellKnownSearchType.SearchAll)));
            Assert.Equal("(telephoneNumber=*49301234)", Filter(parser.Parse("*49301234", WellKnownSearchType.SearchAll)));
            Assert.Equal("(&(sn=Smith)(telephoneNumber~=4711))", Filter(parser.Parse("Smith", WellKnownSearchType.Surname), parser.Parse("4711", WellKnownSearchType.Phone)));

            // Nothing to search: an ignored or unsearchable field, or a unique query whose text became the base DN.
            Assert.Equal("", Filter(parser.Parse("Example", WellKnownSearchType.Company)));
            Assert.Equal("", Filter(parser.Parse("Sales", WellKnownSearchType.Department)));
            Assert.Equal("", Filter(new SearchParserResult("") { IsUnique = true }));

            Assert.Equal(new[] { "cn", "sn", "mail", "title", "o", "telephoneNumber", "ou", "jpegPhoto" },
                LdapSearchable.GetAttributesForDisplay(searchables.Concat(Mapped((WellKnownSearchType.Cn, "CN", SearchFilter.None))).ToList()));
        }
    }
}
