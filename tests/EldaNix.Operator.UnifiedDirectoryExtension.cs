using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.ContactCard.Views;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectoryExtension;
using EldaNix.Operator.UnifiedDirectoryExtension.Controls;
using EldaNix.Operator.UnifiedDirectoryExtension.Views;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Controls;
using PersonalDirectoryPlugin = EldaNix.Operator.PersonalDirectory.PersonalDirectoryPlugin;
using Xunit;
using ConsoleUser = EldaNix.Branevo.Operator.Settings.UserSettings;
using ConsoleMachine = EldaNix.Branevo.Operator.Settings.MachineSettingsEx;
using UdPlugin = EldaNix.Operator.UnifiedDirectoryExtension.UnifiedDirectory;

namespace EldaNix.Tests
{
    /// <summary>The host (002's MainForm): answers from Answers by member name, else a default; calls are recorded.</summary>
    internal class UdEngine : RealProxy
    {
        /// <summary>
        /// Each record is the member name followed by the call's arguments. It is locked because
        /// calls arrive on the UI thread while tests read from their own thread.
        /// </summary>
        private readonly List<object[]> _calls = new List<object[]>();
        public readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();

        /// <summary>
        /// The transparent proxy implements only IOperatorEngine, so every engine call the plugins
        /// make lands in Invoke.
        /// </summary>
        public UdEngine() : base(typeof(IOperatorEngine)) { }

        public IOperatorEngine Proxy => (IOperatorEngine)GetTransparentProxy();

        public List<object[]> Args(string name)
        {
            // Gives the argument arrays without the name, oldest call first.
            lock (_calls) return _calls.Where(c => (string)c[0] == name).Select(c => c.Skip(1).ToArray()).ToList();
        }

        public void Forget() { lock (_calls) _calls.Clear(); }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            // This is a copy of the arguments, so setting an out value below changes only what
            // goes back in the ReturnMessage.
            var args = call.Args.ToArray();
            lock (_calls) _calls.Add(new object[] { method.Name }.Concat(args).ToArray());
            var type = method.ReturnType;
            // A member without an answer returns its type's default (false, 0) when the type is a
            // value type, and null otherwise. Unanswered bool queries therefore read as false.
            var result = Answers.TryGetValue(method.Name, out var answer) ? answer(args)
                : type != typeof(void) && type.IsValueType ? Activator.CreateInstance(type) : null;
            // An out bool (ExternalMakeCall's "successful") reports success.
            var parameters = method.GetParameters();
            for (var i = 0; i < parameters.Length; i++)
                if (parameters[i].IsOut && parameters[i].ParameterType == typeof(bool).MakeByRefType()) args[i] = true;
            // The out arguments reach the caller from args, so the success flag set above comes
            // back to it.
            return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
        }
    }

    /// <summary>
    /// The console as 002 joins the directory: one engine, the factory given the directories, the
    /// directory plugin's tab in a window on its own UI thread. Factory and card are process-wide
    /// singletons, so this is too. User actions run on the UI thread (Ui), as in the program.
    /// </summary>
    internal static class UdConsole
    {
        public static readonly UdEngine Engine = new UdEngine();
        public static readonly ConsoleUser User = new ConsoleUser();
        public static readonly ConsoleMachine Machine = new ConsoleMachine { PresenceServiceHost = "127.0.0.1" };
        public static Form Window;
        public static UdPlugin Plugin;
        /// <summary>
        /// Starts signalled, so a UI thread never blocks before the first Pause.
        /// </summary>
        private static readonly ManualResetEvent Running = new ManualResetEvent(true);
        private static bool _paused;

        static UdConsole()
        {
            // The plugins read these same two objects, so a test that changes User (its templates,
            // say) changes what the plugins see.
            Engine.Answers["ReadUserSettings"] = a => User;
            Engine.Answers["ReadMachineSettings"] = a => Machine;
            Engine.Answers["IsRunningAsElevatedUser"] = a => true;
        }

        /// <summary>Makes the window on its UI thread once, and lets a held UI thread run again.</summary>
        private static void Awake()
        {
            // The held UI thread must be released before the window check. Otherwise the Invoke in
            // Ui would queue behind the WaitOne that Pause posted and never run.
            _paused = false;
            Running.Set();
            if (Window != null) return;
            Form window = null;
            var shown = new ManualResetEvent(false);
            // The message loop needs an STA thread. As a background thread it does not keep the
            // test process alive.
            var ui = new Thread(() =>
            {
                window = new Form { Width = 1200, Height = 700 };
                window.Shown += (s, e) => shown.Set();
                Application.Run(window);
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Window is set only once the form has shown, so Invoke always has a handle to post
            // to.
            Assert.True(shown.WaitOne(30000), "no window");
            Window = window;
        }

        /// <summary>
        /// Holds the UI thread between tests: under Mono one thread at a time may read the X
        /// display, a second message loop takes events that another thread's window waits for.
        /// </summary>
        public static void Pause()
        {
            // This does nothing before the first window exists, and nothing when the thread is
            // already held; a second posted wait would stack behind the first.
            if (Window == null || _paused) return;
            _paused = true;
            Running.Reset();
            // BeginInvoke returns at once, and the UI thread then blocks until the next Awake sets
            // Running.
            Window.BeginInvoke(new Action(() => Running.WaitOne()));
        }

        public static T Ui<T>(Func<T> func)
        {
            Awake();
            // Invoke blocks the test thread until func has run on the UI thread. An exception
            // thrown in func surfaces here.
            return (T)Window.Invoke(new Func<T>(() =>
            {
                // Mono posts every WinForms context's work to the thread of the first one made,
                // maybe another test's: work posted here (search results) goes to this window.
                SynchronizationContext.SetSynchronizationContext(new WindowContext());
                return func();
            }));
        }

        /// <summary>
        /// Post sets this context again inside each callback, so work posted from a continuation
        /// also lands on this window. CreateCopy hands out the same instance for the same reason.
        /// </summary>
        private class WindowContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Window.BeginInvoke(new Action(() =>
            {
                SetSynchronizationContext(this);
                d(state);
            }));
            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>
        /// The dummy 0 lets actions share the Func path.
        /// </summary>
        public static void Ui(Action action) => Ui(() => { action(); return 0; });

        public static UnifiedDirectoryFactory Start(params ISearchableDirectory[] directories)
        {
            // Init runs on every Start with that test's directories. The plugin and its tab are
            // built only once per process and reused by every later Start.
            var factory = Ui(() =>
            {
                var udFactory = UnifiedDirectoryFactory.Instance;
                udFactory.Init(directories, Engine.Proxy);
                if (Plugin == null)
                {
                    // The card's presenters take the engine once, when first built; another part's
                    // test may have built them before (008's template text), without one.
                    typeof(ContactCardFactory).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                    udFactory.RegisterEvents();
                    Plugin = udFactory.UnifiedDirectory;
                    Assert.True(Plugin.Initialize(RunningMode.Operator, Window, Engine.Proxy));
                    var tab = (Control)Plugin.DefaultPage;
                    tab.Dock = DockStyle.Fill;
                    Window.Controls.Add(tab);
                }
                // Aborting and clearing keep a search left over from an earlier test from filling
                // this test's grid.
                udFactory.SearchManager.Abort();
                udFactory.ClearSearchResultHandler.Clear();
                return udFactory;
            });
            // The cleared results reach the grid through posted work, so the test waits for them.
            // The call record is emptied only afterwards, leaving just this test's own calls.
            Thread.Sleep(200);
            Until(() => Rows.Count == 0, "card not cleared");
            Engine.Forget();
            return factory;
        }

        /// <summary>The personal directory plugin (030) on a store in a new temp folder: "First|Last|Phone" entries.</summary>
        public static PersonalDirectoryPlugin Personal(params string[] entries)
        {
            // A new folder per call keeps one test's store from showing in another's.
            var dir = Path.Combine(Path.GetTempPath(), "ud-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var store = Path.Combine(dir, "Personal Directory.xml");
            // Each entry must have at least three '|'-separated parts.
            File.WriteAllText(store, "<PersonalDirectory>" + string.Concat(entries.Select(e => e.Split('|')).Select(e =>
                $"<Entry Firstname=\"{e[0]}\" Lastname=\"{e[1]}\" PhoneNumber=\"{e[2]}\" Version=\"1\" />")) + "</PersonalDirectory>");
            var plugin = Ui(() =>
            {
                var personal = new PersonalDirectoryPlugin();
                Assert.True(personal.Initialize(RunningMode.Operator, Window, Engine.Proxy));
                personal.OnReceiveUserSettings(EldaNix.Operator.PersonalDirectory.UserSettings.CreateSettingsDocument(personal.SettingsDocumentName,
                    new EldaNix.Operator.PersonalDirectory.UserSettings { Path = dir }));
                return personal;
            });
            // The .hash file beside the store is the sign that the plugin has read it. Only then
            // can searches find its entries.
            Until(() => File.Exists(Path.ChangeExtension(store, ".hash")), "store not loaded");
            Thread.Sleep(200);
            return plugin;
        }

        /// <summary>
        /// The Rainbow plugin (005) signed in to the stand-in cloud (stubs/Rainbow) as op@example.com:
        /// Ann Lee (no e-mail or phone, busy on the phone), Bob Lee (e-mail, a mobile) in op's roster, Eve not.
        /// </summary>
        public static BRAVOTEC.Rainbow.RainbowPlugin Rainbow()
        {
            var cloud = Path.GetTempFileName();
            File.WriteAllText(cloud, @"{ ""users"": [
  { ""id"": ""u1"", ""loginEmail"": ""op@example.com"", ""password"": ""pw"", ""companyId"": ""c1"", ""roster"": [ ""bob@example.com"" ] },
  { ""id"": ""u-ann"", ""loginEmail"": ""ann@example.com"", ""firstName"": ""Ann"", ""lastName"": ""Lee"", ""companyId"": ""c1"",
    ""presence"": { ""presenceLevel"": ""busy"", ""presenceDetails"": ""busyPhone"" } },
  { ""id"": ""u-bob"", ""loginEmail"": ""bob@example.com"", ""firstName"": ""Bob"", ""lastName"": ""Lee"", ""companyId"": ""c1"", ""jobTitle"": ""Sales"",
    ""emails"": [ { ""email"": ""bob@example.com"", ""type"": ""professional"" } ],
    ""phoneNumbers"": [ { ""number"": ""4712"", ""deviceType"": ""desk"" }, { ""number"": ""0170"", ""deviceType"": ""mobile"" } ], ""presence"": { ""presenceLevel"": ""online"" } },
  { ""id"": ""u-eve"", ""loginEmail"": ""eve@example.com"", ""firstName"": ""Eve"", ""lastName"": ""Roe"", ""companyId"": ""c1"",
    ""emails"": [ { ""email"": ""eve@example.com"", ""type"": ""professional"" } ] } ] }");
            // The machine and user settings documents must carry the same id.
            const string uuid = "BEF88610-B710-4A76-B63C-D398E48DE77D";
            var system = new BRAVOTEC.Rainbow.SystemSettings();
            system.Systems.Single(x => x.Id == 99).Host = cloud;
            system.LoadSystem(99);
            var plugin = Ui(() =>
            {
                var rainbow = new BRAVOTEC.Rainbow.RainbowPlugin();
                Assert.True(rainbow.Initialize(RunningMode.Operator, Window, Engine.Proxy));
                rainbow.OnApplicationFinishedLoading();
                rainbow.OnReceiveMachineSettings(BRAVOTEC.Rainbow.SystemSettings.CreateSettingsDocument(uuid, system));
                rainbow.OnReceiveUserSettings(BRAVOTEC.Rainbow.UserSettings.CreateSettingsDocument(uuid,
                    new BRAVOTEC.Rainbow.UserSettings { User = "op@example.com", Password = "pw", IncludeInSearch = true }));
                return rainbow;
            });
            // Signed in, with the roster's presence in: the directory answers from then on.
            Until(() => plugin.Online && Engine.Args("PostPresenceData").Any(), "not signed in to Rainbow");
            return plugin;
        }

        /// <summary>What the main window's search bar sends (MainForm.InvokeAutoSearch).</summary>
        public static UnifiedDirectorySearchQuery Query(string text) => new UnifiedDirectorySearchQuery(UnifiedSearchType.Synchronous,
            new List<UnifiedDirectoryQueryInfo> { new UnifiedDirectoryQueryInfo { Query = text, FieldType = WellKnownSearchType.UnifiedDirectorySearch } }) { Timeout = 3000 };

        public static void Type(string text) => Ui(() => UnifiedDirectoryFactory.Instance.SearchManager.Search(Query(text)));

        public static bool Shortcut(string id) => Ui(() => Plugin.OnShortcutActionTriggered(Window, id));

        /// <summary>
        /// Polls every 20 ms for up to 10 s. On timeout it fails with the grid's current rows, so
        /// the message shows what was there instead.
        /// </summary>
        public static void Until(Func<bool> condition, string what)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                // Assert.True(false) throws, which is what ends the loop on timeout.
                if (DateTime.Now >= end) Assert.True(false, what + "; rows: " + string.Join(" | ", Rows));
                Thread.Sleep(20);
            }
        }

        public static ContactCardView View => (ContactCardView)ContactCardFactory.Instance.ContactCardPresenter.View;

        public static DataGridView Grid => (DataGridView)((Control)View.ResultViewContainer).Controls["resultGrid"];

        /// <summary>Each row as "first last phone", from its columns, hidden ones too.</summary>
        public static List<string> Rows => Ui(() => Grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ",
            new[] { WellKnownSearchType.FirstName, WellKnownSearchType.LastName, WellKnownSearchType.Phone }.Select(t => r.Cells.Cast<DataGridViewCell>()
                .FirstOrDefault(c => (c.OwningColumn.Tag as IResultColumn)?.SearchType == t)?.Value as string).Where(v => !string.IsNullOrEmpty(v)))).ToList());

        /// <summary>The open form of type T, once it shows.</summary>
        public static T Dialog<T>() where T : Form
        {
            T form = null;
            // OpenForms is read on the UI thread on every poll. Only a visible form counts, so one
            // that is created but not yet shown is not returned.
            Until(() => (form = Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) != null, typeof(T).Name + " not shown");
            return form;
        }

        /// <summary>
        /// Depth first, the root itself before its children. Gives null when no control matches.
        /// </summary>
        public static T Find<T>(Control root) where T : Control => root as T ?? root.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(x => x != null);

        /// <summary>Calls a control's protected On... method on the UI thread, as the user's click or key does.</summary>
        public static void Raise(Control control, string method, EventArgs args) => Ui(() =>
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args }));
    }

    public class UnifiedDirectoryExtensionTests : IDisposable
    {
        /// <summary>
        /// Holds the UI thread after each test, so no other message loop takes its display events
        /// in between.
        /// </summary>
        public void Dispose() => UdConsole.Pause();

        /// <summary>
        /// These are the callback ids of the plugin's seven shortcut actions; the tests find
        /// actions by them.
        /// </summary>
        private const string SearchId = "02F70AFF-2A14-421A-9212-43C5BE70835C";
        private const string ClearId = "02F70AFF-2A14-421A-9212-43C5BE70835D";
        private const string DialId = "02F70AFF-2A14-421A-9212-43C5BE70835E";
        private const string MailId = "02F70AFF-2A14-421A-9212-43C5BE70835H";
        private const string MailTemplateId = "02F70AFF-2A14-421A-9212-43C5BE70835J";
        private const string RepeatId = "02F70AFF-2A14-421A-9212-43C5BE70835K";
        private const string SelectId = "02F70AFF-2A14-421A-9212-43C5BE70835L";

        [Fact]
        public void FactorySearchManagerLooksUpCallerNamesInTheSharedDirectoryList()
        {
            var factory = UnifiedDirectoryFactory.Instance;
            // This is the singleton's own list, shared with every later test until the next Start
            // refills it.
            factory.Directories.Clear();
            factory.Directories.Add(new UnifiedDirectoryImplTests.TestDirectory(UnifiedDirectoryType.Ldap,
                UnifiedDirectoryImplTests.Entry(UnifiedDirectoryType.Ldap, "cn=ann", (WellKnownSearchType.FullName, "Ann Lee"), (WellKnownSearchType.Business, "2001"))));

            Assert.Equal("Ann Lee", factory.SearchManager.GetNameFromNumber("2001"));
            // The program refills the same list in place; the search manager sees it.
            factory.Directories.Clear();
            Assert.Equal("", factory.SearchManager.GetNameFromNumber("2001"));
        }

        [Fact]
        public void SearchBarAndShortcutsSearchThePersonalDirectory()
        {
            UdConsole.Start(UdConsole.Personal("Ann|Lee|2001", "Bob|Leeds|2002", "Carl|Moe|3001"));
            var plugin = UdConsole.Plugin;
            var engine = UdConsole.Engine;

            // Shift+Enter brings the directory tab to front and has the host run the search bar's query.
            Assert.True(UdConsole.Shortcut(SearchId));
            // The first argument is the page to bring to front.
            Assert.Same(plugin.DefaultPage, engine.Args("ActivateFeatureControl").Single()[0]);
            Assert.Single(engine.Args("InvokeUDSearch"));
            // Typed fast: a query made while one runs replaces the one waiting, the last one shows.
            UdConsole.Type("moe");
            UdConsole.Type("l");
            UdConsole.Type("lee, a");
            UdConsole.Until(() => UdConsole.Rows.SequenceEqual(new[] { "Ann Lee 2001" }), "\"Last, First\" not found");
            UdConsole.Type("lee");
            UdConsole.Until(() => UdConsole.Rows.Count == 2, "two rows");
            Assert.Equal(new[] { "Ann Lee 2001", "Bob Leeds 2002" }, UdConsole.Rows);

            // Down moves to the list while the search box has the focus.
            Assert.False(UdConsole.Shortcut(SelectId));
            // The answer stays on the shared engine for all later tests.
            UdConsole.Engine.Answers["get_SearchControlHasFocus"] = a => true;
            Assert.True(UdConsole.Shortcut(SelectId));
            Assert.Equal(0, UdConsole.Ui(() => UdConsole.Grid.CurrentRow.Index));

            // Esc clears, F5 brings the last search back.
            Assert.True(UdConsole.Shortcut(ClearId));
            Assert.Empty(UdConsole.Rows);
            Assert.True(UdConsole.Shortcut(RepeatId));
            UdConsole.Until(() => UdConsole.Rows.Count == 2, "not repeated");
            // Esc while a search runs aborts it: nothing arrives later.
            Assert.True(UdConsole.Ui(() =>
            {
                UnifiedDirectoryFactory.Instance.SearchManager.Search(UdConsole.Query("moe"));
                return plugin.OnShortcutActionTriggered(UdConsole.Window, ClearId);
            }));
            Thread.Sleep(300);
            Assert.Empty(UdConsole.Rows);
        }

        [Fact]
        public void MailToTheCardsContactWithTheDefaultOrAPickedTemplate()
        {
            // ReadUserSettings returns User, so these templates are the ones the card offers.
            UdConsole.User.MessageTemplates = new List<IMessageTemplate>
            {
                new EldaNix.Branevo.Operator.Settings.MessageTemplate { Name = "Callback", Subject = "Call from {NUMBER}", Body = "Hi {RCPTFN} {RCPTLN}", IsDefault = true },
                new EldaNix.Branevo.Operator.Settings.MessageTemplate { Name = "Visitor", Subject = "{NAME} is here", Body = "{USER}" }
            };
            UdConsole.Start(UdConsole.Rainbow());
            var engine = UdConsole.Engine;

            // Nothing selected: no mail.
            Assert.False(UdConsole.Shortcut(MailId));
            // GetCurrentCallState is asked only when a mail is made, so its calls count the mails.
            Assert.Empty(engine.Args("GetCurrentCallState"));
            // The card's contact with an e-mail: F11 fills the default template in and hands the
            // mailto link to the mail client (which Mono here cannot start, so the result is false).
            UdConsole.Type("bob");
            UdConsole.Until(() => UdConsole.View.DetailsView, "no card");
            // The shortcut is retried until the card is ready, since DetailsView can show before
            // the card can mail.
            UdConsole.Until(() => { UdConsole.Shortcut(MailId); return engine.Args("GetCurrentCallState").Any(); }, "no mail");
            // Shift+F11 first offers the templates.
            UdConsole.Window.BeginInvoke(new Action(() => UdConsole.Plugin.OnShortcutActionTriggered(UdConsole.Window, MailTemplateId)));
            var picker = UdConsole.Dialog<EldaNix.Operator.ContactCard.Dialogs.MessageTemplateSelector>();
            var list = UdConsole.Ui(() => (ListBox)picker.Controls.Find("listTemplates", true).Single());
            Assert.Equal(new[] { "Callback", "Visitor" }, UdConsole.Ui(() => list.Items.Cast<IMessageTemplate>().Select(x => x.Name).ToArray()));
            UdConsole.Ui(() => { list.SelectedIndex = 1; picker.AcceptButton.PerformClick(); });
            // Two calls: one for F11's default template, one for the picked template.
            UdConsole.Until(() => engine.Args("GetCurrentCallState").Count == 2, "picked template not used");
        }

        [Fact]
        public void ShortcutSettingsPageAssignsClearsExportsImportsAndRestoresDefaults()
        {
            UdConsole.Start();
            var plugin = UdConsole.Plugin;
            var file = Path.GetTempFileName();
            Keys KeyOf(string id) => plugin.GetTranslatedShortcuts().Single(x => x.CallbackID == id).Keys;
            IEnumerable<SettingsControlInfo> pages = null;
            KeyboardMappingControl mapping = null;
            var form = UdConsole.Ui(() =>
            {
                Assert.True(plugin.GetSettingsControls(out pages));
                var page = new Form { Width = 700, Height = 500 };
                page.Controls.Add(pages.Single().Control);
                page.Show();
                mapping = UdConsole.Find<KeyboardMappingControl>(pages.Single().Control);
                return page;
            });
            // The page's buttons act when they have the focus, as after a click.
            void Press(Button button) => UdConsole.Ui(() => { button.Focus(); button.PerformClick(); });
            void Pick(string id) => UdConsole.Ui(() => mapping.ListActions.SelectedItem = mapping.ListActions.Items.Cast<DropDownItem>().Single(x => ((ShortcutAction)x.Value).CallbackID == id));
            try
            {
                Pick(DialId);
                UdConsole.Ui(() => mapping.TextBoxShortcut.Text = "F9");
                Press(mapping.ButtonAssign);
                Pick(ClearId);
                Press(mapping.ButtonDeassign);
                // The edits reach the plugin only when the page reports a change; KeyOf reads the
                // plugin, not the page.
                UdConsole.Ui(() => plugin.OnSettingsControlsChanged(pages));
                Assert.Equal((Keys.F9, Keys.None), (KeyOf(DialId), KeyOf(ClearId)));

                // Saved before the defaults come back, so the load below can prove that F9 and the
                // cleared key return.
                Assert.True(plugin.SaveKeyboardSchemaToFile(file));
                Press(mapping.ButtonSetDefault);
                UdConsole.Ui(() => plugin.OnSettingsControlsChanged(pages));
                Assert.Equal((Keys.F12, Keys.Escape), (KeyOf(DialId), KeyOf(ClearId)));
                Assert.True(plugin.LoadKeyboardSchemaFromFile(file));
                Assert.Equal((Keys.F9, Keys.None), (KeyOf(DialId), KeyOf(ClearId)));
                // A missing file gives false rather than throwing.
                Assert.False(plugin.LoadKeyboardSchemaFromFile(file + ".missing"));
                Assert.True(plugin.ValidateSettings());
            }
            finally
            {
                // The plugin is shared with every later test, so its shortcuts go back to the
                // defaults even when an assert fails.
                UdConsole.Ui(() => { form.Close(); plugin.RestoreDefaultKeyboardSchema(); });
                File.Delete(file);
            }
        }

        [Fact]
        public void CultureChangeRetranslatesAndTheApplicationFontApplies()
        {
            UdConsole.Start();
            var plugin = UdConsole.Plugin;
            var tab = (UnifiedDirectoryFeatureView)plugin.DefaultPage;
            UdConsole.Ui(() =>
            {
                // Blanked first, so equal values afterwards prove the culture change wrote them
                // again.
                tab.Title = tab.Text = "";
                plugin.KeyboardActions.ForEach(x => x.Description = "");
                plugin.OnApplicationCultureChanged(new System.Globalization.CultureInfo("de-DE"));
                UnifiedDirectoryFactory.Instance.ContactCard.TranslateUi();
            });
            Assert.Equal((plugin.Name, plugin.Name), (tab.Title, tab.Text));
            Assert.Equal("Dial", plugin.GetTranslatedShortcuts().Single(x => x.CallbackID == DialId).Description);

            // The program's font reaches the result list; the user settings keep its whole size.
            UdConsole.Ui(() => ContactCardFactory.Instance.ApplyApplicationFont(new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 13.5f)));
            // The grid takes 13.5 as given, while the settings keep 13: the fraction is dropped.
            Assert.Equal((13.5f, 13f), (UdConsole.Ui(() => UdConsole.Grid.Font.Size), UdConsole.User.FontSize));
        }

        [Fact]
        public void SavedShortcutsAreValidatedAndTranslated()
        {
            // Built off the UI thread without Initialize; settings round trips need neither.
            var plugin = new UdPlugin(new UnifiedDirectoryFeatureView());
            // A new plugin saves all seven actions with their defaults.
            Assert.Equal(7, UserSettings.FromSettingsDocument(plugin.OnRequestUserSettings(false)).KeyboardShortCuts.Count);

            var saved = new UserSettings();
            saved.KeyboardShortCuts.Add(new ShortcutAction(Keys.F3, SearchId, false, "UnifiedDirectory.Search", ""));
            saved.KeyboardShortCuts.Add(new ShortcutAction(Keys.F4, "stale", false, "Old", ""));
            plugin.OnReceiveUserSettings(UserSettings.CreateSettingsDocument(plugin.SettingsDocumentName, saved));

            // The stale action is dropped, the missing ones come back with their defaults.
            var shortcuts = plugin.GetTranslatedShortcuts();
            // Seven: Search keeps its saved F3, the stale one is gone, and the other six have
            // their defaults.
            Assert.Equal(7, shortcuts.Length);
            Assert.Equal(Keys.F3, shortcuts.Single(x => x.CallbackID == SearchId).Keys);
            Assert.Equal(Keys.F12, shortcuts.Single(x => x.Description == "Dial").Keys);
            Assert.DoesNotContain(shortcuts, x => x.CallbackID == "stale");

            // The settings page edits a copy.
            var copy = saved.Clone();
            // Clone copies the actions too, so a change to the copy leaves the saved key alone.
            copy.KeyboardShortCuts[0].Keys = Keys.F9;
            Assert.Equal(Keys.F3, saved.KeyboardShortCuts[0].Keys);
        }

        [Fact]
        public void ResultColumnWidthsRoundTripAsXml()
        {
            var factory = UnifiedDirectoryFactory.Instance;
            // Keys are column indexes, values are widths.
            var widths = new Dictionary<int, int> { { 0, 120 }, { 3, 80 } };

            Assert.Equal(widths, factory.GetUdResultColumnSettingsFromXml(factory.GetUdResultColumsSettingsToXml(widths)));
            Assert.Equal("<udcols></udcols>", factory.GetUdResultColumsSettingsToXml(null));
            // A column with no width attribute is left out of the result.
            Assert.Empty(factory.GetUdResultColumnSettingsFromXml("<udcols><udcol index=\"1\" /></udcols>"));
        }

        /// <summary>
        /// Keeps the entry handed to AddEntry so the test can read it.
        /// </summary>
        private class Proposals : IPersonalDirectoryProposalHandler
        {
            public UnifiedDirectoryDetails Added;
            public IUnifiedDirectoryResultItem AddEntry(IUnifiedDirectoryResultItem entry) => Added = (UnifiedDirectoryDetails)entry;
            public IUnifiedDirectoryResultItem EditEntry(IUnifiedDirectoryResultItem entry) => entry;
        }

        [Fact]
        public void ProposedContactGoesToThePersonalDirectory()
        {
            var proposals = new Proposals();
            new ProposeNewContactHandler(proposals).AddEntry(new PersonalDirectoryEntrySuggestion("Ann", null, "2001"));

            var added = proposals.Added;
            // The null last name comes back as "", not null.
            Assert.Equal(("Ann", "", "2001"), (added.GetValue(WellKnownSearchType.PrimaryFirstName), added.GetValue(WellKnownSearchType.PrimaryLastName), added.GetValue(WellKnownSearchType.BusinessPhone)));
            Assert.Equal((PhoneType.Internal, "2001"), (added.PhoneNumber.Type, added.PhoneNumber.Number));
        }
    }
}
