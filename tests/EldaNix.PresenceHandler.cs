using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.PresenceHandler.Dialogs;
using EldaNix.Windows.Forms.BLF;
using Xunit;
using Handler = EldaNix.PresenceHandler.PresenceHandler;
using Tile = EldaNix.Windows.Forms.BLF.BLFItem<System.Collections.Generic.List<EldaNix.Presence.Base.Model.StatusData>>;

namespace EldaNix.Tests
{
    public class PresenceHandlerTests : IDisposable
    {
        // The host: every IOperatorEngine member answers a default; controls, monitor requests and
        // audits are recorded, and posted presence goes to the plugin as the console forwards it.
        private class Engine : RealProxy
        {
            public readonly List<object[]> Calls = new List<object[]>();
            public Handler Plugin;

            public Engine() : base(typeof(IOperatorEngine)) { }

            public IEnumerable<object[]> Args(string name) => Calls.Where(c => (string)c[0] == name).Select(c => c.Skip(1).ToArray());

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                lock (Calls) Calls.Add(new object[] { method.Name }.Concat(call.Args).ToArray());
                if (method.Name == "PostPresenceData") Plugin.OnPresenceData(new[] { (StatusData)call.Args[0] });
                var type = method.ReturnType;
                var result = type == typeof(void) || !type.IsValueType ? null : Activator.CreateInstance(type);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private readonly Engine _engine = new Engine();
        private readonly Form _owner = new Form();
        private readonly List<Handler> _plugins = new List<Handler>();
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "blf-" + Guid.NewGuid().ToString("N"));

        public PresenceHandlerTests() => Directory.CreateDirectory(_dir);

        public void Dispose()
        {
            _plugins.ForEach(p => p.Unload());
            Directory.Delete(_dir, true);
        }

        // As the console: the user settings come first, then Initialize, then the presence
        // provider is injected with BLF enabled.
        private Handler Start(SettingsDocument settings = null, bool enable = true)
        {
            var plugin = new Handler();
            _plugins.Add(plugin);
            _engine.Plugin = plugin;
            if (settings != null) plugin.OnReceiveUserSettings(settings);
            Assert.True(plugin.Initialize(RunningMode.Operator, _owner, (IOperatorEngine)_engine.GetTransparentProxy()));
            plugin.OnApplicationFinishedLoading();
            plugin.BLFEnabled = enable;
            ((IPresenceHandler)plugin).SupportedDeviceTypes = StatusType.Terminal | StatusType.PCX;
            plugin.PresenceServerLicensed = true;
            return plugin;
        }

        private BLFControl<List<StatusData>> Panel => (BLFControl<List<StatusData>>)_engine.Args("RegisterFeatureControl").Last()[2];

        private Tile TileOf(string identifier) => Panel.BlfItems.Single(x => x.Devices.Any(d => d.Identifier == identifier));

        private SettingsDocument Settings(Handler plugin, params string[] pairs)
        {
            var doc = new SettingsDocument(plugin.SettingsDocumentName);
            for (var i = 0; i < pairs.Length; i += 2) doc[pairs[i]].Value = pairs[i + 1];
            return doc;
        }

        private static StatusBLFData Device(string id, string first, string tab = "", string tabTitle = "", int x = 10, int y = 10, StatusType type = StatusType.PCX) =>
            new StatusBLFData(id, new StatusInfo { DeviceType = type })
            {
                Firstname = first, Lastname = "Doe", TabIdentifier = tab, TabTitle = tabTitle, Location = new Point(x, y)
            };

        private void Post(string id, TelStatus tel, DataStatus data, StatusType type = StatusType.Terminal, CalendarStatus calendar = null) =>
            ((IOperatorEngine)_engine.GetTransparentProxy()).PostPresenceData(new StatusData(id, new StatusInfo(type, tel, data, string.Empty, string.Empty) { CalendarStatus = calendar }));

        // Clicks an entry of the panel menu (or of a tile's menu) as the menu does.
        private void Click(string text, ContextMenuStrip menu = null)
        {
            menu = menu ?? Panel.ContextMenuStrip;
            var item = menu.Items.Cast<ToolStripItem>().Single(x => x.Text == text);
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(item) });
        }

        // Acts on the next modal dialog matching the test once it shows, and closes it should it stay open.
        private static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null) return;
                Application.Idle -= idle;
                act(form);
                if (form.Visible) form.Close();
            };
            Application.Idle += idle;
        }

        private static IEnumerable<Control> All(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));

        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        // Picks the path in the file dialog the plugin opens.
        private static void ChooseFile(string path, string button) => WhenShown(f => f.GetType().Name == "DialogForm", f =>
        {
            All(f).OfType<ComboBox>().First(c => c.Text == "BLFItems.blf").Text = path;
            All(f).OfType<Button>().First(b => b.Text == button).PerformClick();
        });

        [Fact]
        public void PanelShowsOnlyWhileBlfIsEnabled()
        {
            var plugin = Start(enable: false);
            Assert.Empty(_engine.Args("RegisterFeatureControl"));

            plugin.BLFEnabled = true;
            var registered = _engine.Args("RegisterFeatureControl").Single();
            Assert.Same(plugin, registered[0]);
            Assert.Equal(LoadedFeatures.Tertiary, registered[1]);
            plugin.OnPCXExportDevices(new[] { Device("2001", "Ann") });

            // Disabling empties the panel, stops monitoring its switch devices and takes it away.
            plugin.BLFEnabled = false;
            Assert.Equal("2001", ((StatusData[])_engine.Args("StopBLFMonitor").Single()[0]).Single().Identifier);
            Assert.Same(registered[2], _engine.Args("RemoveFeatureControl").Single()[2]);
        }

        [Fact]
        public void PresenceLightsTheTileAndMergesPartialUpdates()
        {
            Start().OnPCXExportDevices(new[] { Device("2001", "Ann"), Device("2002", "Bob") });
            var tile = TileOf("2001");
            Assert.Null(tile.DeviceStatusLower);

            Post("2001", TelStatus.Busy, DataStatus.None);
            Assert.NotNull(tile.DeviceStatusLower);
            Assert.Null(TileOf("2002").DeviceStatusLower);

            // A missing telephone state is taken from the cache: still busy, although offline.
            Post("2001", TelStatus.None, DataStatus.Offline);
            Assert.NotNull(tile.DeviceStatusLower);
            Assert.Equal(TelStatus.Busy, tile.Devices[0].Status.TelStatus);

            Post("2001", TelStatus.Idle, DataStatus.Offline);
            Assert.Null(tile.DeviceStatusLower);
            Post("2001", TelStatus.Idle, DataStatus.Away);
            Assert.NotNull(tile.DeviceStatusLower);
            Post("2001", TelStatus.Idle, DataStatus.Online);
            Assert.NotNull(tile.DeviceStatusLower);
            Post("2001", TelStatus.Unknown, DataStatus.Unknown);
            Assert.Null(tile.DeviceStatusLower);

            Assert.False(tile.HasAppointment);
            Post("2001", TelStatus.Idle, DataStatus.Online, calendar: new CalendarStatus { Subject = "Review", Ends = DateTime.Now.AddHours(1) });
            Assert.True(tile.HasAppointment);
        }

        [Fact]
        public void PresenceIsQueriedByIdentifier()
        {
            var plugin = Start();
            plugin.OnPCXExportDevices(new[] { Device("2001", "Ann"), Device("alice@example.com", "Alice") });

            var found = plugin.GetPresenceData(new List<string> { "ALICE@example.com", "2001", "2001", "9999" });

            Assert.Equal(new[] { "alice@example.com", "2001" }, found.Select(x => x.Identifier));
        }

        [Fact]
        public void ProviderErrorClearsIconsOfSupportedDevices()
        {
            var plugin = Start();
            plugin.OnPCXExportDevices(new[] { Device("2001", "Ann"), Device("2002", "Bob", type: StatusType.Softphone) });
            Post("2001", TelStatus.Busy, DataStatus.None);
            Post("2002", TelStatus.Busy, DataStatus.None);

            plugin.OnProviderCommError(ProviderType.OXE, false);
            Assert.NotNull(TileOf("2001").DeviceStatusLower);

            plugin.OnProviderCommError(ProviderType.OXE, true);
            Assert.Null(TileOf("2001").DeviceStatusLower);
            Assert.NotNull(TileOf("2002").DeviceStatusLower);
        }

        [Fact]
        public void PbxDevicesAndLayoutBecomeTiles()
        {
            var plugin = Start();
            plugin.OnPCXExportDevices(new[] { Device("2001", "Ann", x: 40, y: 80), Device("2002", "Bob") });

            Assert.Equal(new[] { "Ann Doe", "Bob Doe" }, Panel.BlfItems.Select(x => x.Description));
            Assert.Equal(new Point(40, 80), TileOf("2001").Location);
            // A tile paints although the host has no image font (no .ttf beside the program).
            using (var bitmap = new Bitmap(200, 60)) TileOf("2001").DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 60));
            var monitored = (StatusData[])_engine.Args("StartBLFMonitor").Single()[0];
            Assert.Equal(new[] { "2001", "2002" }, monitored.Select(x => x.Identifier));
            Assert.All(monitored, x => Assert.Equal(DeviceActions.StartMonitor, x.Action));

            // A second export does not replace the tiles already there.
            plugin.OnPCXExportDevices(new[] { Device("3001", "Cid") });
            Assert.Equal(2, Panel.BlfItems.Count);

            plugin.OnPCXExportBLFControlData(new BLFControlData { GridSize = 30, AutoAlignItems = false, TabAlignment = BLFControlData.TabAlignments.Bottom });
            Assert.Equal(30, Panel.GridSize);
            Assert.False(Panel.AutoAlign);
            Assert.Equal(BLFTabAlignment.Bottom, Panel.TabAlignment);
        }

        [Fact]
        public void ItemMenuLocksAndRemovesTile()
        {
            Start().OnPCXExportDevices(new[] { Device("2001", "Ann"), Device("2002", "Bob") });
            var tile = TileOf("2001");

            Click("Lock", tile.ContextMenuStrip);
            Assert.True(tile.IsLockedToPosition);

            WhenShown(f => f.Text == "Remove item", f => All(f).OfType<Button>().First(b => b.Text == "OK").PerformClick());
            Click("Remove", tile.ContextMenuStrip);
            Assert.Equal("Bob Doe", Panel.BlfItems.Single().Description);
            Assert.Equal("2001", ((StatusData[])_engine.Args("StopBLFMonitor").Single()[0]).Single().Identifier);
        }

        [Fact]
        public void UdpPresenceListenerLightsTile()
        {
            int port;
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            var plugin = Start();
            plugin.OnPCXExportDevices(new[] { Device("2001", "Ann", type: StatusType.User) });
            plugin.OnReceiveUserSettings(Settings(plugin, "MultiCast.Enabled", "True", "MultiCast.Port", port.ToString()));

            var tile = TileOf("2001");
            var xml = StatusData.GenerateXML(new[] { new StatusData("2001", new StatusInfo(StatusType.User, TelStatus.Tel_Busy, DataStatus.Data_Away, string.Empty, string.Empty)) }, null, true);
            using (var sender = new UdpClient())
            {
                var bytes = Encoding.UTF8.GetBytes(xml);
                Assert.True(SpinWait.SpinUntil(() =>
                {
                    sender.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, port));
                    Application.DoEvents();
                    return tile.DeviceStatusUpper != null;
                }, 5000));
            }

            Assert.Equal("Busy / Away", tile.StatusDescription);
        }

        [Fact]
        public void BlfFilesExportAndImportInBothFormats()
        {
            var source = Start();
            source.OnPCXExportDevices(new[] { Device("2001", "Ann", "T-1", "Sales", 40, 80), Device("2002", "Bob") });
            var file = Path.Combine(_dir, "items.blf");
            ChooseFile(file, "Save");
            Click("Export items");
            Assert.Contains("<BLFItems>", File.ReadAllText(file));

            Start();
            ChooseFile(file, "Open");
            Click("Import items");
            Assert.Equal(new[] { "Ann Doe", "Bob Doe" }, Panel.BlfItems.Select(x => x.Description));
            Assert.Equal("Sales", Panel.GetTabText("T-1"));
            Assert.Equal("T-1", TileOf("2001").TabIdentifier);
            Assert.Equal(new Point(40, 80), TileOf("2001").Location);

            var legacy = Path.Combine(_dir, "legacy.blf");
            File.WriteAllText(legacy, StatusBLFData.GenerateXML(new[] { Device("3001", "Cid", "T-2", "Support") }, null, true));
            ChooseFile(legacy, "Open");
            Click("Import items");
            Assert.Equal("Support", Panel.GetTabText("T-2"));
            Assert.Equal("Cid Doe", TileOf("3001").Description);
        }

        [Fact]
        public void AddItemDialogAddsAMonitoredUserTile()
        {
            Start();
            bool okBeforeDevice = true;
            WhenShown(f => f is ItemDialog, f =>
            {
                Field<TextBox>(f, "textBoxDescription").Text = "Reception";
                okBeforeDevice = Field<Button>(f, "buttonOk").Enabled;
                foreach (var id in new[] { "2001", "desk@example.com" })
                {
                    Field<TextBox>(f, "textBoxIdentifier").Text = id;
                    Field<Button>(f, "buttonAdd").PerformClick();
                }
                Field<Button>(f, "buttonOk").PerformClick();
            });
            Click("Add item");

            Assert.False(okBeforeDevice);
            var tile = Panel.BlfItems.Single();
            Assert.Equal("Reception", tile.Description);
            Assert.Equal(Tile.BlfItemType.User, tile.ItemType);
            Assert.Equal(new[] { "2001", "desk@example.com" }, tile.Devices.Select(x => x.Identifier));
            Assert.Equal(new[] { StatusType.DiDevice, StatusType.DiUser }, tile.Devices.Select(x => x.Status.DeviceType).ToArray());
            Assert.True(tile.Devices[0].IsDefault);
            Assert.Equal("Item added", _engine.Args("Audit").Select(x => ((AuditInfo)x[0]).Info).Single());

            Post("2001", TelStatus.Busy, DataStatus.None);
            Assert.NotNull(tile.DeviceStatusLower);
        }

        [Fact]
        public void EditItemDialogCancelLeavesTheTileAsItWas()
        {
            Start();
            WhenShown(f => f is ItemDialog, f =>
            {
                Field<TextBox>(f, "textBoxDescription").Text = "Reception";
                foreach (var id in new[] { "2001", "2002" })
                {
                    Field<TextBox>(f, "textBoxIdentifier").Text = id;
                    Field<Button>(f, "buttonAdd").PerformClick();
                }
                Field<Button>(f, "buttonOk").PerformClick();
            });
            Click("Add item");
            var tile = Panel.BlfItems.Single();

            // The user makes 2002 the default, then cancels.
            WhenShown(f => f is ItemDialog, f =>
            {
                Field<ComboBox>(f, "comboBoxDevices").SelectedIndex = 1;
                var isDefault = Field<CheckBox>(f, "checkBoxIsDefaultDevice");
                isDefault.Focus();
                isDefault.Checked = true;
                Field<Button>(f, "buttonCancel").PerformClick();
            });
            Click("Edit", tile.ContextMenuStrip);

            Assert.Same(tile, Panel.BlfItems.Single());
            Assert.Equal(new[] { true, false }, tile.Devices.Select(x => x.IsDefault));
        }

        [Fact]
        public void AddItemDialogExtensionIsMonitored()
        {
            Start();
            WhenShown(f => f is ItemDialog, f =>
            {
                Field<RadioButton>(f, "radioItemTypeDevice").Checked = true;
                Field<TextBox>(f, "textBoxDescription").Text = "Desk";
                Field<TextBox>(f, "textBoxIdentifier").Text = "2001";
                Field<Button>(f, "buttonOk").PerformClick();
            });
            Click("Add item");

            Assert.Equal(Tile.BlfItemType.Device, Panel.BlfItems.Single().ItemType);
            Assert.Equal("2001", ((StatusData[])_engine.Args("StartBLFMonitor").Single()[0]).Single().Identifier);
        }

        [Fact]
        public void DetachedPanelOpensInItsOwnWindowAgainAtTheNextStart()
        {
            var first = Start();
            var panel = Panel;
            Click("Detach window");
            Assert.Same(panel, _engine.Args("RemoveFeatureControl").Single()[2]);
            Assert.True(Field<DetachedDialog>(first, "_detachedDialog").Visible);

            var second = Start(first.OnRequestUserSettings(false));
            var dialog = Field<DetachedDialog>(second, "_detachedDialog");
            Assert.True(dialog.Visible);

            Click("Attach window", dialog.BlfControl.ContextMenuStrip);
            Assert.Same(dialog.BlfControl, Panel);
            Assert.False(dialog.Visible);
        }

        [Fact]
        public void SavedSwitchTileIsMonitoredAgainAtTheNextStartAndStoppedWhenRemoved()
        {
            var first = Start();
            first.OnPCXExportDevices(new[] { Device("3101", "Lena"), Device("3102", "Tom") });
            // The providers' states carry their own types: the exchange's Terminal (007), the
            // telephony server's _1_SEMANTIC (013).
            Post("3101", TelStatus.Idle, DataStatus.None);
            Post("3102", TelStatus.Busy, DataStatus.None, StatusType._1_SEMANTIC);

            Start(first.OnRequestUserSettings(false));
            var monitored = (StatusData[])_engine.Args("StartBLFMonitor").Last()[0];
            Assert.Equal(new[] { "3101", "3102" }, monitored.Select(x => x.Identifier));
            Assert.All(monitored, x => Assert.Equal(DeviceActions.StartMonitor, x.Action));

            Post("3101", TelStatus.Busy, DataStatus.None);
            WhenShown(f => f.Text == "Remove item", f => All(f).OfType<Button>().First(b => b.Text == "OK").PerformClick());
            Click("Remove", TileOf("3101").ContextMenuStrip);
            Assert.Equal("3101", ((StatusData[])_engine.Args("StopBLFMonitor").Single()[0]).Single().Identifier);
        }

        [Fact]
        public void SettingsPageEditsAreSaved()
        {
            var plugin = Start();
            Assert.True(plugin.GetSettingsControls(out var pages));
            var page = (EldaNix.PresenceHandler.Controls.SettingsControl)pages.Single().Control;
            page.UpDownGridSize.Value = 30;
            page.MultiCastEnabled.Checked = true;

            var saved = plugin.OnRequestUserSettings(false);
            Assert.Equal("30", saved["BLF.GridSize"].Value);
            Assert.Equal("True", saved["MultiCast.Enabled"].Value);
        }

        [Fact]
        public void UserSettingsAreSavedAndReadBack()
        {
            var first = Start();
            first.OnPCXExportDevices(new[] { Device("2001", "Ann", "T-1", "Sales", 40, 80), Device("2002", "Bob") });
            first.OnPCXExportBLFControlData(new BLFControlData { GridSize = 30, TabAlignment = BLFControlData.TabAlignments.Left });
            Click("Align tab top");
            Click("Single line tabs");
            var saved = first.OnRequestUserSettings(false);
            Assert.Equal(first.SettingsDocumentName, saved.Name);

            Start(saved);
            Assert.Equal(new[] { "Ann Doe", "Bob Doe" }, Panel.BlfItems.Select(x => x.Description));
            Assert.Equal("Sales", Panel.GetTabText("T-1"));
            Assert.Equal(new Point(40, 80), TileOf("2001").Location);
            Assert.Equal(30, Panel.GridSize);
            Assert.Equal(BLFTabAlignment.Top, Panel.TabAlignment);
            Assert.True(((ToolStripMenuItem)Panel.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(x => x.Text == "Single line tabs")).Checked);
        }
    }
}
