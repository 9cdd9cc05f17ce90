using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Cryptography;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Objects;
using EldaNix.Operator.PersonalDirectory;
using EldaNix.Operator.PersonalDirectory.Dialogs;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectoryExtension;
using Xunit;

namespace EldaNix.Tests
{
    public class PersonalDirectoryTests : IDisposable
    {
        // The host (002 does not build yet): every IOperatorEngine member answers a default, or
        // a value from Answers by member name; menus and audits are recorded.
        private class Engine : RealProxy
        {
            public readonly List<ToolStripItem> Menus = new List<ToolStripItem>();
            public readonly List<AuditInfo> Audits = new List<AuditInfo>();
            public readonly Dictionary<string, object> Answers;

            /// <summary>
            /// Any interface-typed member answers with a new proxy that shares Answers, so chained
            /// members never return null.
            /// </summary>
            public Engine(Type type, Dictionary<string, object> answers = null) : base(type)
            {
                Answers = answers ?? new Dictionary<string, object>();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                // Menus and audits are recorded only on the engine that gets the call. Nested
                // proxies keep their own lists.
                if (method.Name == "RegisterMenu") Menus.Add((ToolStripItem)call.Args[1]);
                if (method.Name == "Audit") Audits.Add((AuditInfo)call.Args[0]);
                var type = method.ReturnType;
                if (!Answers.TryGetValue(method.Name, out var result))
                    result = type == typeof(void) ? null
                        : type.IsValueType ? Activator.CreateInstance(type)
                        : type.IsInterface ? new Engine(type, Answers).GetTransparentProxy() : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own store folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pd-" + Guid.NewGuid().ToString("N"));
        private readonly Engine _engine = new Engine(typeof(IOperatorEngine));
        private readonly Form _owner = new Form();

        private string Store => Path.Combine(_dir, "Personal Directory.xml");

        // As the host: Initialize, then the saved user settings (the store folder).
        private PersonalDirectoryPlugin Start()
        {
            Directory.CreateDirectory(_dir);
            var plugin = new PersonalDirectoryPlugin();
            Assert.True(plugin.Initialize(RunningMode.Operator, _owner, (IOperatorEngine)_engine.GetTransparentProxy()));
            // The store path reaches the plugin only through user settings, so loading starts here
            // rather than at Initialize.
            plugin.OnReceiveUserSettings(UserSettings.CreateSettingsDocument(plugin.SettingsDocumentName, new UserSettings { Path = _dir }));
            // The store loads at once; the hash file is read last.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.ChangeExtension(Store, ".hash")), 5000));
            // The hash file appears before loading is over, and this short wait covers the rest.
            Thread.Sleep(200);
            return plugin;
        }

        private PersonalDirectoryPlugin Seed(params string[] entries)
        {
            Directory.CreateDirectory(_dir);
            // Values go into attributes unescaped, so seed text must hold no quotes, ampersands or
            // angle brackets. Each entry is first|last|phone|notes, and all four parts are needed
            // or e[3] throws.
            File.WriteAllText(Store, "<PersonalDirectory>" + string.Concat(entries.Select(e => e.Split('|')).Select(e =>
                $"<Entry Firstname=\"{e[0]}\" Lastname=\"{e[1]}\" PhoneNumber=\"{e[2]}\" Notes=\"{e[3]}\" Version=\"1\" />")) + "</PersonalDirectory>");
            return Start();
        }

        // Acts on the next modal dialog of type T once it shows, and closes it should it stay open.
        internal static void WhenShown<T>(Action<T> act) where T : Form
        {
            // The dialog is modal, so the code that opened it is blocked. Application.Idle fires
            // from the dialog's own message loop.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // The handler is unhooked before act, so a later Idle cannot act on the same form
                // again.
                Application.Idle -= idle;
                act(form);
                // Closing a dialog that is still visible ends its modal loop, so a refused save
                // does not hang the test.
                if (form.Visible) form.Close();
            };
            Application.Idle += idle;
        }

        private static UnifiedDirectoryResult Find(PersonalDirectoryPlugin plugin, string text, UnifiedSearchType type = UnifiedSearchType.Default)
            => plugin.Search(new UnifiedDirectorySearchQuery(text, type));

        private static string Row(IUnifiedDirectoryResultItem x)
            => $"{x.GetValue(WellKnownSearchType.FirstName)} {x.GetValue(WellKnownSearchType.LastName)} {x.GetValue(WellKnownSearchType.PhoneNumber)} {x.Notes}";

        public void Dispose()
        {
            // Dialogs a failed test left open would otherwise stay in Application.OpenForms for
            // the next test.
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => (f is AddDialog || f is SearchDialog) && f.Visible).ToList()) form.Close();
            _owner.Dispose();
            // A file still held open must not fail the test, and the folder is then left behind.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void AddEditAndRemoveAnEntryThroughTheDirectoryMenuDialogs()
        {
            var plugin = Start();
            // The plugin registers exactly one menu. Its first drop-down item opens the add
            // dialog.
            var menu = (ToolStripMenuItem)_engine.Menus.Single();

            // A phone number with a space is refused and the dialog stays open: nothing is saved.
            WhenShown<AddDialog>(d => { d.LastnameValue = "Lee"; d.PhoneNumberValue = "20 01"; d.ButtonSave.PerformClick(); });
            menu.DropDownItems[0].PerformClick();
            Assert.Empty(Find(plugin, "Lee"));

            WhenShown<AddDialog>(d => { d.FirstnameValue = "Ann"; d.LastnameValue = "Lee"; d.PhoneNumberValue = "2001"; d.NotesValue = "VIP"; d.ButtonSave.PerformClick(); });
            menu.DropDownItems[0].PerformClick();
            var found = Find(plugin, "Lee").Single();
            Assert.Equal("Ann Lee 2001 VIP", Row(found));

            string shown = null;
            WhenShown<AddDialog>(d => { shown = d.Caption + ": " + d.FirstnameValue + " " + d.PhoneNumberValue; d.PhoneNumberValue = "2002"; d.ButtonSave.PerformClick(); });
            // EditEntry reuses AddDialog, filled in from the entry.
            Assert.NotNull(plugin.EditEntry(found));
            Assert.Equal("Edit: Ann 2001", shown);
            Assert.Equal("Ann Lee 2002 VIP", Row(Find(plugin, "Lee").Single()));
            // The refused save left no audit, so only the add and the edit appear.
            Assert.Equal(new[] { AuditType.Add, AuditType.Edit }, _engine.Audits.Select(x => x.Type).ToArray());

            // The "Edit..." menu's manage dialog: search, check the row, remove it.
            var presenter = PersonalDirectoryFactory.Instance.SearchDialogPresenter;
            var view = (SearchDialog)presenter.View;
            presenter.Show();
            view.SearchBoxText = "Lee";
            // The search runs on Return in the search box, as when the user presses it.
            presenter.HandleSearchboxKeyPress(new KeyEventArgs(Keys.Return));
            // The first cell is the unchecked remove box, and the rest are the entry's fields.
            Assert.Equal(new object[] { false, "Ann", "Lee", "2002", "VIP" }, view.DataRows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            view.DataRows[0].Cells[0].Value = true;
            view.RemoveButton.PerformClick();
            view.CloseButton.PerformClick();
            Assert.Empty(Find(plugin, "Lee"));
        }

        [Fact]
        public void UnifiedSearchMatchesNamesAndNumbers()
        {
            _engine.Answers["get_Country"] = "49";
            _engine.Answers["get_Area"] = "30";
            var plugin = Seed("Ann|Lee|2001|", "Bob|Leeds|2002|", "Carl|Moe|+49301234|");

            Assert.Equal(new[] { "Lee", "Leeds" }, Find(plugin, "le").Select(x => x.GetValue(WellKnownSearchType.LastName)));
            Assert.Equal("Ann", Find(plugin, "Lee", UnifiedSearchType.Exact).Single().GetValue(WellKnownSearchType.FirstName));
            Assert.Equal("Bob", Find(plugin, "Leeds Bo").Single().GetValue(WellKnownSearchType.FirstName));
            Assert.Equal("Carl", Find(plugin, "*rl").Single().GetValue(WellKnownSearchType.FirstName));
            // "200" matches the start of 2001 and 2002, but not +49301234.
            Assert.Equal(2, Find(plugin, "200").Count);
            // A stored international number is compared without its country and area codes.
            Assert.Equal("Carl", Find(plugin, "1234", UnifiedSearchType.Exact).Single().GetValue(WellKnownSearchType.FirstName));

            // Left out of the search, the directory answers nothing but still carries the query.
            plugin.SearchEnabled = false;
            var query = new UnifiedDirectorySearchQuery("Lee");
            var none = plugin.Search(query);
            Assert.Empty(none);
            Assert.Same(query, none.SearchQuery);
        }

        [Fact]
        public void AStoredInternationalNumberIsFoundByTheStartOfItsLocalPart()
        {
            _engine.Answers["get_Country"] = "49";
            _engine.Answers["get_Area"] = "30";
            var plugin = Seed("Carl|Moe|+49301234|");

            // "12" matches the start of 1234 once +49 and 30 are cut from the stored number.
            Assert.Equal("Carl", Find(plugin, "12").Single().GetValue(WellKnownSearchType.FirstName));
            // A whole number that ends with the local part, as a caller's number arrives, still finds it.
            Assert.Single(Find(plugin, "0301234"));
        }

        [Fact]
        public void RowsRemovedOneAfterTheOtherRemoveTheirOwnEntries()
        {
            var plugin = Seed("Ann|Lee|2001|", "Bob|Roe|2002|");
            var presenter = PersonalDirectoryFactory.Instance.SearchDialogPresenter;
            var view = (SearchDialog)presenter.View;
            presenter.Show();
            view.SearchBoxText = "";
            presenter.HandleSearchboxKeyPress(new KeyEventArgs(Keys.Return));

            // Row 0 is checked twice, so each remove must drop its own entry and the refreshed
            // list must move the next one up.
            view.DataRows[0].Cells[0].Value = true;
            view.RemoveButton.PerformClick();
            view.DataRows[0].Cells[0].Value = true;
            view.RemoveButton.PerformClick();
            view.CloseButton.PerformClick();

            // An empty search lists every entry.
            Assert.Empty(Find(plugin, ""));
        }

        [Fact]
        public void CallerNumberLookupAppendsTheNotesOfASingleMatch()
        {
            var plugin = Seed("Ann|Lee|2001|Prefers German", "Bob|Roe|2002|", "Cid|Poe|2003|Other");
            var replies = new List<NumberLookup>();
            NumberLookupCallback callback = replies.Add;

            plugin.PerformNumberLookup(new NumberLookup("2001", callback, 7));
            var reply = replies.Single();
            // The notes come back as the result's name, with Append set.
            Assert.Equal((7, "Prefers German", true), (reply.CallId, reply.Result.Name, reply.Result.Append));

            // No notes, or several matches: no reply.
            plugin.PerformNumberLookup(new NumberLookup("2002", callback, 8));
            // "200" matches two entries, so no single one answers.
            plugin.PerformNumberLookup(new NumberLookup("200", callback, 9));
            Assert.Single(replies);
        }

        [Fact]
        public void ContactProposedFromACallOpensTheAddDialogFilledIn()
        {
            var plugin = Start();
            string shown = null;
            WhenShown<AddDialog>(d => { shown = $"{d.FirstnameValue} {d.LastnameValue} {d.PhoneNumberValue}"; d.NotesValue = "Called"; d.ButtonSave.PerformClick(); });

            // As the host joins it: the call's proposal handler over the plugin.
            new ProposeNewContactHandler(plugin).AddEntry(new PersonalDirectoryEntrySuggestion("Ann", "Lee", "2001"));

            Assert.Equal("Ann Lee 2001", shown);
            Assert.Equal("Ann Lee 2001 Called", Row(Find(plugin, "2001").Single()));
            Assert.Equal(AuditType.Add, _engine.Audits.Single().Type);
        }

        [Fact]
        public void ExportAndImportReplaceTheStoreAndReadTheOlderFormat()
        {
            var plugin = Seed("Ann|Lee|2001|VIP", "Bob|Roe|2002|");
            var directory = PersonalDirectoryFactory.Instance.DirectoryHandler;

            // Export, as the manage dialog does with nothing checked: all entries, plain XML.
            var pdx = Path.Combine(_dir, "export.pdx");
            // The export goes to a second path through its own handler, and false is passed when
            // saving there.
            var exporter = new PersonalDirectoryHandler(pdx);
            exporter.Init();
            exporter.SaveEntries(directory.GetAllEntries().ToList(), false);
            Assert.StartsWith("<PersonalDirectory>", File.ReadAllText(pdx));

            // The older store: "phone~name~name" lines; other lines are skipped.
            var dat = Path.Combine(_dir, "old.dat");
            // The second line has no tildes and is skipped. The third has an empty name field.
            File.WriteAllText(dat, "3001~Moe~Carl\r\nno entry\r\n3002~~Dan\r\n");
            var importer = new PersonalDirectoryHandler(dat);
            importer.Init();
            // Saving with true replaces the store's entries, so Ann and Bob are gone after this.
            directory.SaveEntries(importer.GetAllEntries().ToList(), true);
            Assert.Empty(Find(plugin, "Lee"));
            // The old format has no notes, so the row ends with a space.
            Assert.Equal("Carl Moe 3001 ", Row(Find(plugin, "3001").Single()));

            importer = new PersonalDirectoryHandler(pdx);
            importer.Init();
            directory.SaveEntries(importer.GetAllEntries().ToList(), true);
            Assert.Equal(new[] { "Ann Lee 2001 VIP", "Bob Roe 2002 " }, Find(plugin, "").Select(Row));
        }

        [Fact]
        public void TheFirstSaveCreatesTheStoreFolder()
        {
            var store = Path.Combine(_dir, "new", "Personal Directory.xml");
            // The "new" folder does not exist yet, so this first save has to create it.
            new PersonalDirectoryHandler(store).AddEntry(new PersonalDirectoryEntry
            {
                Searchables = new List<ISearchable> { new Searchable { SearchType = WellKnownSearchType.ContactLastName, Result = new SearchableResult { Data = "Roe" } } }
            });
            // The store is written AES-encrypted even here, and AesDecrypt gives the XML back.
            Assert.Contains("Lastname=\"Roe\"", File.ReadAllText(store).AesDecrypt());
        }

        [Fact]
        public void EntriesAreStoredEncryptedAndReadBackAfterARestart()
        {
            Seed("Ann|Lee|2001|VIP");
            PersonalDirectoryFactory.Instance.DirectoryHandler.AddEntry(new PersonalDirectoryEntry
            {
                Searchables = new List<ISearchable>
                {
                    new Searchable { SearchType = WellKnownSearchType.ContactFirstName, Result = new SearchableResult { Data = "Bob" } },
                    new Searchable { SearchType = WellKnownSearchType.ContactLastName, Result = new SearchableResult { Data = "Roe" } },
                    new Searchable { SearchType = WellKnownSearchType.PhoneNumber, Result = new SearchableResult { Data = "2002" } }
                },
                Notes = "New"
            });

            var stored = File.ReadAllText(Store);
            // An encrypted store does not start with the XML's "<".
            Assert.False(stored.StartsWith("<"));
            Assert.Contains("Firstname=\"Bob\"", stored.AesDecrypt());

            // A second Start reads the store from disk, as after a restart.
            var plugin = Start();
            // Loading runs in the background, so the test waits until both entries are listed.
            Assert.True(SpinWait.SpinUntil(() => Find(plugin, "").Count == 2, 5000));
            Assert.Equal(new[] { "Ann Lee 2001 VIP", "Bob Roe 2002 New" }, Find(plugin, "").Select(Row));

            // A store that AES cannot read is tried with DES under the provider's key.
            using (var des = new DESCryptoServiceProvider())
            {
                var xml = Encoding.UTF8.GetBytes("<PersonalDirectory><Entry Firstname=\"Dan\" Lastname=\"Doe\" PhoneNumber=\"2004\" /></PersonalDirectory>");
                var encryptor = des.CreateEncryptor(Encoding.ASCII.GetBytes("YOUR_KEY"), new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF });
                // The store is kept as Base64 text, like the AES one.
                File.WriteAllText(Store, Convert.ToBase64String(encryptor.TransformFinalBlock(xml, 0, xml.Length)));
            }
            plugin = Start();
            // Dan is found only if the DES reading of the store worked.
            Assert.True(SpinWait.SpinUntil(() => Find(plugin, "Doe").Count == 1, 5000));
        }
    }
}
