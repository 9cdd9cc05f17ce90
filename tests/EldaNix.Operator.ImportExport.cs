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
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Operator.ImportExport.Common;
using EldaNix.Operator.ImportExport.Common.Enums;
using EldaNix.Operator.ImportExport.Controls;
using EldaNix.Operator.ImportExport.Dialogs;
using EldaNix.Operator.ImportExport.Export;
using EldaNix.Operator.ImportExport.Import;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Storage;
using Xunit;

namespace EldaNix.Tests
{
    // One Exporter for the class: it holds UDP and TCP port 55566, as in the program.
    public class ImportExportPeer : IDisposable
    {
        public readonly ImportExportTests.Engine Engine = new ImportExportTests.Engine(new Dictionary<string, object>
        {
            ["ReadAllUserSettings"] = new List<SettingsDocument>
            {
                ImportExportTests.Doc(Package.UserSettingsGeneralId, "Theme", "Light"),
                ImportExportTests.Doc(Package.OxeLibId, "Device", "2001"),
                ImportExportTests.Doc("not-a-package", "X", "1")
            },
            ["ReadAllMachineSettings"] = new List<SettingsDocument> { ImportExportTests.Doc(Package.MachineSettingsGeneralId, "Server", "pbx") }
        });

        public readonly Exporter Exporter;

        public ImportExportPeer()
        {
            Exporter = new Exporter(Engine.Proxy);
        }

        public void Dispose() => Exporter.Dispose();
    }

    public class ImportExportTests : IClassFixture<ImportExportPeer>
    {
        // The host (002's MainForm): every IOperatorEngine member answers a default, or a value
        // from Answers by member name; each call is recorded.
        public class Engine : RealProxy
        {
            public readonly List<IMethodCallMessage> Calls = new List<IMethodCallMessage>();
            public Action<IMethodCallMessage> OnCall;
            private readonly Dictionary<string, object> _answers;

            public Engine(Dictionary<string, object> answers) : base(typeof(IOperatorEngine))
            {
                _answers = answers;
            }

            public IOperatorEngine Proxy => (IOperatorEngine)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                lock (Calls) Calls.Add(call);
                OnCall?.Invoke(call);
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                if (!_answers.TryGetValue(call.MethodName, out var result))
                    result = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        public static SettingsDocument Doc(string name, string element, string value) =>
            new SettingsDocument { Name = name, Elements = new[] { new SettingsElement(element, value, 1) } };

        private static readonly IPEndPoint ExporterEndPoint = new IPEndPoint(IPAddress.Loopback, Helpers.RequestPort);

        // A Discover as another console sends it; only the peer's name and version are set here.
        private static byte[] Discover(string machine, string version) => Helpers.Serialize(new Discover
        {
            Peer = new PeerInformation { Machinename = machine, Username = "ann", ApplicationVersion = version, HostAddress = "127.0.0.1", HostPort = 55566 }
        });

        private static UdpClient Udp(int timeout)
        {
            var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            udp.Client.ReceiveTimeout = timeout;
            return udp;
        }

        private static void Send(UdpClient udp, byte[] data, IPEndPoint to) => udp.Send(data, data.Length, to);

        [Fact]
        public void DiscoverFromAnotherMachineGetsTheOfferOfSettingsPackages()
        {
            using (var udp = Udp(5000))
            {
                Send(udp, Discover("PEER-PC", Application.ProductVersion), ExporterEndPoint);
                IPEndPoint from = null;
                var offer = Assert.IsType<Offer>(Helpers.Deserialize(udp.Receive(ref from)));

                Assert.Equal(Environment.MachineName, offer.Peer.Machinename);
                Assert.Equal(55566, offer.Peer.HostPort);
                // User "General" and call handling (007's document id) are offered; unknown ids are not.
                Assert.Equal(new[] { Package.UserSettingsGeneralId + "_User", "b8eb6804-3d03-405e-8fa7-bc4895b699c2_User", Package.MachineSettingsGeneralId + "_System" },
                    offer.Packages.Select(p => p.Id + "_" + p.Context));
            }
        }

        [Fact]
        public void DiscoverFromThisMachineOrAnotherVersionIsIgnored()
        {
            using (var udp = Udp(1500))
            {
                Send(udp, Discover(Environment.MachineName, Application.ProductVersion), ExporterEndPoint);
                Send(udp, Discover("PEER-PC", "1.0.0.0"), ExporterEndPoint);
                IPEndPoint from = null;
                var e = Assert.Throws<SocketException>(() => udp.Receive(ref from));
                Assert.Equal(SocketError.TimedOut, e.SocketErrorCode);
            }
        }

        [Fact]
        public void PackageRequestOverTcpGetsItsSettingsDocument()
        {
            using (var tcp = new TcpClient())
            {
                tcp.Connect(ExporterEndPoint);
                tcp.ReceiveTimeout = 5000;
                var stream = tcp.GetStream();
                var request = Helpers.Serialize(Request.CreateRequest(new Package { Id = Package.UserSettingsGeneralId, Context = Context.User }));
                stream.Write(request, 0, request.Length);
                var received = new MemoryStream();
                stream.CopyTo(received); // the exporter disconnects after its Response

                var response = Assert.IsType<Response>(Helpers.Deserialize(received.ToArray()));
                var doc = Assert.Single(SettingsHelper.DocumentsFromXML(response.Package.Payload));
                Assert.Equal(Package.UserSettingsGeneralId, doc.Name);
                Assert.Equal("Light", Assert.Single(doc.Elements).Value);
            }
        }

        // The import dialog as the user works it: a peer's Offer comes in (unicast to the port the
        // importer's Discover goes out from, read from its socket), is listed and shown; download
        // (from the exporter above), then OK.
        [Fact]
        public async Task ImportListsThePeersOfferDownloadsAPackageAppliesItAndAsksForRestart()
        {
            var local = new Engine(new Dictionary<string, object>
            {
                ["ReadAllUserSettings"] = new List<SettingsDocument> { Doc(Package.UserSettingsGeneralId, "Theme", "Dark"), Doc(Package.RainbowId, "User", "ann") },
                ["ReadAllMachineSettings"] = new List<SettingsDocument>(),
                ["WriteAllUserSettings"] = true
            });
            var importer = new Importer(local.Proxy);
            var client = typeof(Importer).GetField("_discoverClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(importer);
            var udpClient = (UdpClient)client.GetType().GetField("_udpClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
            var importerPort = ((IPEndPoint)udpClient.Client.LocalEndPoint).Port;
            string listed = null;
            // The restart must come after the dialog's modal loop: an exit from inside it ends only that loop.
            bool? dialogOpenAtRestart = null;
            local.OnCall = call => { if (call.MethodName == "RestartApplication") dialogOpenAtRestart = Application.OpenForms.OfType<ImportSettingsDialog>().Any(f => f.Visible); };

            var driver = Task.Run(() =>
            {
                ImportSettingsDialog dialog = null;
                T Wait<T>(Func<T> get) where T : class
                {
                    T value = null;
                    Assert.True(SpinWait.SpinUntil(() => (value = get()) != null, 10000));
                    return value;
                }
                T Ui<T>(Func<T> f) => (T)dialog.Invoke(f);
                try
                {
                    // Invoke needs the window handle, which the dialog can lack for a moment after it turns visible.
                    dialog = Wait(() => Application.OpenForms.OfType<ImportSettingsDialog>().FirstOrDefault(f => f.Visible && f.IsHandleCreated));
                    using (var udp = Udp(1000))
                        Send(udp, Helpers.Serialize(new Offer
                        {
                            Peer = new PeerInformation { Machinename = "PEER-PC", Username = "bob", ApplicationVersion = Application.ProductVersion, HostAddress = "127.0.0.1", HostPort = 55566 },
                            Packages = new List<Package> { new Package { Id = Package.UserSettingsGeneralId, Context = Context.User } }
                        }), new IPEndPoint(IPAddress.Loopback, importerPort));

                    var package = Wait(() => Ui(() => dialog.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<PackageInformationControl>()).FirstOrDefault()));
                    listed = Ui(() => dialog.Controls.OfType<ListView>().Single().Items[0].Text);
                    Ui(() => { var b = package.Controls.OfType<Button>().Single(); b.Focus(); b.PerformClick(); return 0; });
                    var ok = (Button)Ui(() => dialog.Controls["buttonOk"]);
                    Wait(() => Ui(() => ok.Enabled ? ok : null));
                    Ui(() => { ok.Focus(); ok.PerformClick(); return 0; });
                }
                finally
                {
                    dialog = dialog ?? Application.OpenForms.OfType<ImportSettingsDialog>().FirstOrDefault();
                    dialog?.BeginInvoke((Action)dialog.Close);
                }
            });
            importer.ShowImportDialog(new Point(10, 10));
            await driver.ConfigureAwait(false); // the test thread has a WinForms context that nothing pumps once ShowDialog is back
            importer.Dispose();

            Assert.Equal(@"PEER-PC\bob", listed);
            var write = local.Calls.Single(c => c.MethodName == "WriteAllUserSettings");
            var settings = (List<SettingsDocument>)write.Args[0];
            Assert.Equal("Light", settings.Single(d => d.Name == Package.UserSettingsGeneralId).Elements.Single(e => e.Name == "Theme").Value);
            Assert.Contains(settings, d => d.Name == Package.RainbowId);
            var restart = local.Calls.Single(c => c.MethodName == "RestartApplication");
            Assert.Equal(new object[] { false, true }, restart.Args);
            Assert.False(dialogOpenAtRestart);
        }

        // The user closes the import dialog while the importer's timer is sending a Discover: no
        // more Discovers go out afterwards (the importer lives on with the program).
        [Fact]
        public void NoDiscoverIsSentAfterTheImportDialogIsClosed()
        {
            var local = new Engine(new Dictionary<string, object>());
            var importer = new Importer(local.Proxy);
            var dialogField = typeof(Importer).GetField("_importSettingsDialog", BindingFlags.NonPublic | BindingFlags.Instance);
            var sent = 0;
            var closed = false;
            local.OnCall = call =>
            {
                if (call.MethodName != "WriteToLog" || !Equals(call.Args[1], "Importer: Sending discover...")) return;
                Interlocked.Increment(ref sent);
                var dialog = (Form)dialogField.GetValue(importer);
                if (!closed && dialog.InvokeRequired && dialog.Visible)
                {
                    closed = true;
                    dialog.Invoke((Action)dialog.Close);
                }
            };
            importer.ShowImportDialog(new Point(10, 10));
            var atClose = sent;
            Thread.Sleep(2500);
            importer.Dispose();

            Assert.True(closed);
            Assert.Equal(atClose, sent);
        }
    }
}
