using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Windows.Forms;
using EldaNix.Branevo.Operator;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Extensions;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.SystemLicense;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.PAM;
using Xunit;

namespace EldaNix.Tests
{
    public class BranevoOperatorTests
    {
        /// <summary>
        /// Stands in for a feature set, plugin or handler: records the members called on it and
        /// answers from the given function (null: the type's default).
        /// </summary>
        private class Fake : RealProxy, IRemotingTypeInfo
        {
            private readonly Type[] types;
            private readonly Func<string, object[], object> answer;
            public readonly List<string> Calls = new List<string>();

            public Fake(Func<string, object[], object> answer, params Type[] types) : base(types[0])
            {
                this.types = types;
                this.answer = answer;
            }

            public T As<T>() => (T)GetTransparentProxy();
            public string TypeName { get; set; }
            public bool CanCastTo(Type fromType, object o) => types.Any(fromType.IsAssignableFrom);

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Calls.Add(call.MethodName);
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                var result = answer?.Invoke(call.MethodName, call.Args)
                    ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                var args = call.Args.Select((a, i) => a ?? (call.MethodBase.GetParameters()[i].ParameterType.IsByRef ? (object)false : null)).ToArray();
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        // The window's state without the window: the fields a started program holds, set one by one.
        private static MainForm Form(params (string field, object value)[] fields)
        {
            var form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            // No window was made, so there is nothing for the finalizer to release.
            GC.SuppressFinalize(form);
            foreach (var (field, value) in fields)
                typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(form, value);
            return form;
        }

        private static object Call(object target, string method, params object[] args)
        {
            var type = target as Type ?? target.GetType();
            return type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic)
                .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target is Type ? null : target, args);
        }

        private static PluginBase Plugin(LoadedFeatures feature, string uuid = "uuid", bool loaded = true)
        {
            var plugin = new Fake((m, a) => m == "get_Feature" ? (object)feature : m == "get_UniqueUUID" ? uuid : null, typeof(IEldaNixPluginBase));
            return new PluginBase(null, plugin.As<IEldaNixPluginBase>()) { IsLoaded = loaded };
        }

        [Fact]
        public void ProgramTakesTheFirstCallToTelAndPamToArguments()
        {
            var args = new object[] { new[] { "/mi", "tel:1234;phone-context=+44", "callto:5678", "PAMTO://j%2Edoe", "pamto:other" }, null, null };
            Call(typeof(Program), "getArguments", args);
            Assert.Equal("+441234", args[1]);
            Assert.Equal("j.doe", args[2]);

            // A domain as phone-context is not put in front; callto:// slashes are dropped.
            args = new object[] { new[] { "tel:1234;phone-context=example.com" }, null, null };
            Call(typeof(Program), "getArguments", args);
            Assert.Equal("1234", args[1]);
            args = new object[] { new[] { "callto://2001" }, null, null };
            Call(typeof(Program), "getArguments", args);
            Assert.Equal("2001", args[1]);
            Assert.Equal("", args[2]);
        }

        [Fact]
        public void ProgramReadsLogLevelAndInstanceArguments()
        {
            Assert.Equal(LogLevels.High, Call(typeof(Program), "getLogLevelFrom", (object)new[] { "/LogLevel:high" }));
            Assert.Equal(LogLevels.Error, Call(typeof(Program), "getLogLevelFrom", (object)new[] { "/loglevel:loud" }));

            var info = new object[] { new[] { "/mui" }, null, null };
            Call(typeof(Program), "getProgramInfo", info);
            Assert.Equal(new object[] { true, true }, info.Skip(1));
            info = new object[] { new[] { "/mi" }, null, null };
            Call(typeof(Program), "getProgramInfo", info);
            Assert.Equal(new object[] { true, false }, info.Skip(1));
            info = new object[] { new string[0], null, null };
            Call(typeof(Program), "getProgramInfo", info);
            Assert.Equal(new object[] { false, false }, info.Skip(1));
        }

        [Fact]
        public void FeaturesAndPluginsAreFoundOnlyWhileTheirPluginIsLoadedAndEnabled()
        {
            var statistics = Plugin(LoadedFeatures.CallStatistics, "FE684ACA-FC88-4DEF-A3C7-AD32C1C074CC", loaded: false);
            var form = Form(("plugins", new List<PluginBase> { statistics }));
            Assert.False(form.HasFeature(LoadedFeatures.CallStatistics));
            Assert.False(form.HasFeature(LoadedFeatures.ThirdPartyExtensionsInstalled));

            statistics.IsLoaded = true;
            Assert.True(form.HasFeature(LoadedFeatures.CallStatistics));
            Assert.True(form.HasFeature(LoadedFeatures.ThirdPartyExtensionsInstalled));
            Assert.False(form.HasFeature(LoadedFeatures.IloMessageManager));
            Assert.True(form.HasSpecificPluginByUUID("fe684aca-fc88-4def-a3c7-ad32c1c074cc"));

            statistics.Disabled = true;
            Assert.False(form.HasFeature(LoadedFeatures.CallStatistics));
            Assert.False(form.HasFeature(LoadedFeatures.ThirdPartyExtensionsInstalled));
            Assert.False(form.HasSpecificPluginByUUID("FE684ACA-FC88-4DEF-A3C7-AD32C1C074CC"));
        }

        [Fact]
        public void PresenceHandlerIsLicensedBeforeItsBlfIsEnabled()
        {
            var handler = new Fake(null, typeof(IPresenceHandler), typeof(IEldaNixPluginBase));
            var feature = new Fake(null, typeof(IOperatorFeature), typeof(IPresenceProvider));
            var form = Form(("plugins", new List<PluginBase> { new PluginBase(null, handler.As<IEldaNixPluginBase>()) }),
                ("featureSets", new List<FeatureSetBase> { new CallhandlingSet(null, null, feature.As<IOperatorFeature>()) }),
                ("userSettings", new UserSettings { BlfEnabled = true }),
                ("license", new License { IsBRAVOTEC = true }));

            Call(form, "InjectPresenceProviderToAllPresenceHandlers");

            Assert.Equal(new[] { "set_PresenceServerLicensed", "set_BLFEnabled" }, handler.Calls.Where(c => c.Contains("Licensed") || c.Contains("BLF")));
        }

        [Fact]
        public void SavedSettingsAreHandedBackAtTheNextStart()
        {
            // A feature set, a plugin and a plugin disabled before the close, each with saved documents.
            Fake Handler(string name) => new Fake((m, a) => m == "get_SettingsDocumentName" ? name : m == "Initialize" ? (object)true : null, typeof(IEldaNixBase));
            var feature = Handler("feature");
            var plugin = Handler("9E1B5675-8BDC-4A53-B82C-14CAB1E909E7");
            var disabled = Handler("4D03EFF2-5C76-475B-9E45-DC610B09CF9E");
            var state = new SettingsDocument("ab8788d4-2620-4eea-aaf8-5e9e1cb5d3ec", null, true);
            state["4D03EFF2-5C76-475B-9E45-DC610B09CF9E"].Value = "False,True";
            var plugins = new[] { plugin, disabled }.Select(h => new PluginBase(h.As<IEldaNixBase>(),
                Plugin(LoadedFeatures.Plugin, h.As<IEldaNixBase>().SettingsDocumentName, false).Plugin)).ToList();
            var documents = new[] { "feature", "9E1B5675-8BDC-4A53-B82C-14CAB1E909E7", "4D03EFF2-5C76-475B-9E45-DC610B09CF9E" }
                .Select(n => new SettingsDocument(n, null, false)).ToList();
            var form = Form(("featureSets", new List<FeatureSetBase> { new CallhandlingSet(null, feature.As<IEldaNixBase>(), null) }),
                ("plugins", plugins), ("machineSettingsDocuments", documents),
                ("userSettingsDocuments", documents.Concat(new[] { UserSettings.CreateSettingsDocument(new UserSettings { BlfEnabled = true }), state }).ToList()));

            // As OnFeaturesLoaded and OnPluginsLoaded do.
            Call(form, "ApplyUserSettings");
            Call(form, "ApplyUserSettings", "", form.ReadAllUserSettings());
            Call(form, "InternalState", OperatorInternalState.HandlersLoaded);

            Assert.True(((UserSettings)form.ReadUserSettings()).BlfEnabled);
            var received = new[] { "OnReceiveMachineSettings", "OnReceiveUserSettings" };
            Assert.Equal(received, feature.Calls.Where(c => c.StartsWith("OnReceive")));
            Assert.Equal(new[] { "Initialize" }.Concat(received), plugin.Calls.Where(c => c == "Initialize" || c.StartsWith("OnReceive")));
            Assert.True(plugins[1].Disabled);
            Assert.Empty(disabled.Calls.Where(c => c == "Initialize" || c.StartsWith("OnReceive")));
        }

        [Fact]
        public void PastedNumberIsFormattedByTheCallHandler()
        {
            var handler = new Fake((m, a) => m == "FormatPhoneNumber" ? "0301234567" : null, typeof(ICallhandler));
            var feature = new Fake((m, a) => m == "get_Feature" ? (object)LoadedFeatures.CallHandling : null, typeof(IOperatorFeature));
            var form = Form(("CallhandlingSet", new CallhandlingSet(handler.As<ICallhandler>(), null, feature.As<IOperatorFeature>())));

            Clipboard.SetText("+49 (30) 1234-567");
            Call(form, "OnPrePasteEvent", null, EventArgs.Empty);
            Assert.Equal("0301234567", Clipboard.GetText());

            Clipboard.SetText("not a number");
            Call(form, "OnPrePasteEvent", null, EventArgs.Empty);
            Assert.Equal("not a number", Clipboard.GetText());
        }

        [Fact]
        public void DroppedNumberIsDialled()
        {
            var dialled = new List<string>();
            var handler = new Fake((m, a) => { if (m == "ExternalMakeCall") dialled.Add((string)a[0]); return null; }, typeof(ICallhandler));
            var form = Form(("CallhandlingSet", new CallhandlingSet(handler.As<ICallhandler>(), null, null)));

            foreach (var text in new[] { " +4930123 ", "2001", "Ann", new string('1', 26) })
                Call(form, "OnDragDropItem", null, new DragEventArgs(new DataObject(DataFormats.Text, text), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

            Assert.Equal(new[] { "+4930123", "2001" }, dialled);
        }

        [Fact]
        public void AuditEntriesAreReadBackForTheViewer()
        {
            // The audit writer as the window sets it up; its settings, the path too, come out lower-cased.
            var folder = Path.Combine(Path.GetTempPath(), "t002audit" + Guid.NewGuid().ToString("n"));
            var writer = new Diagnostics.TraceLogWriter($"FileName=Audit,FileExtension=log,FilePath={folder},HistoryFiles=1");
            var entry = new AuditInfo { Context = "4059EE", Info = "Application starting", OxeDevice = "1000" };
            File.WriteAllText(Path.Combine(folder, "audit.log"), "Log file for 4059EE\r\n" + AuditInfo.Encrypt(entry.ToJson()) + "\r\n");
            try
            {
                var messages = (List<string>)Call(Form(("_auditWriter", writer)), "GetAllAuditLogMessages");
                Assert.Equal(new[] { entry.ToString() }, messages);
            }
            finally
            {
                writer.Close();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FeatureDefaultPageIsShownUntilAPageIsPinned()
        {
            var pam = new PAMContainer();
            var other = new BasicPamPage { Name = "Other" };
            var queue = new BasicPamPage { Name = "Queue" };
            pam.AddControl(other);
            pam.AddControl(queue);
            var feature = new Fake((m, a) => m == "get_DefaultPage" ? queue : null, typeof(IEldaNixBase));
            var form = Form(("pamContainer", pam), ("CallhandlingSet", new CallhandlingSet(null, feature.As<IEldaNixBase>(), null)));

            Assert.True(form.GoToDefaultView());
            Assert.Same(queue, pam.ActivePage);

            pam.DefaultControlName = "Other";
            form.GoToDefaultView();
            Assert.Same(other, pam.ActivePage);
        }

        [Fact]
        public void PluginPageIsForgottenWhenItsPluginIsUnloaded()
        {
            // Its page is registered again when the plugin is enabled after an unload.
            var handler = new Fake((m, a) => m == "get_SettingsDocumentName" ? "doc" : null, typeof(IEldaNixBase));
            var plugin = new PluginBase(handler.As<IEldaNixBase>(), Plugin(LoadedFeatures.ToolbarButton).Plugin);
            object New(string field) => Activator.CreateInstance(typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).FieldType);
            var form = Form(("pamContainer", new PAMContainer()), ("_basicControls", New("_basicControls")), ("_callArrivedHandlers", New("_callArrivedHandlers")));

            form.RegisterFeatureControl(plugin.BaseHandler, LoadedFeatures.ToolbarButton, new BasicPamPage());
            Call(form, "UnloadPlugin", plugin);
            Assert.Contains("Unload", handler.Calls);
            form.RegisterFeatureControl(plugin.BaseHandler, LoadedFeatures.ToolbarButton, new BasicPamPage());
        }

        [Fact]
        public void ActionNodeIsRemovedPastATopLevelNodeOfAnotherOwner()
        {
            var plugin = new Fake((m, a) => m == "get_SettingsDocumentName" ? "plugin" : null, typeof(IEldaNixBase)).As<IEldaNixBase>();
            var feature = new Fake((m, a) => m == "get_SettingsDocumentName" ? "doc" : null, typeof(IEldaNixBase)).As<IEldaNixBase>();
            var tree = new TreeView();
            var form = Form(("navigationTree", tree), ("leftSplitter", new DevComponents.DotNetBar.ExpandableSplitter()));

            // With no feature node yet, the plugin's node is placed at the top level.
            Assert.False(form.RegisterActionNode(plugin, new TreeNode { Tag = "plugin action" }));
            var featureNode = new TreeNode { Tag = new CallhandlingSet(null, feature, null) };
            tree.Nodes.Add(featureNode);
            var action = new TreeNode();
            Assert.True(form.RegisterActionNode(feature, action));

            Assert.True(form.RemoveActionNode(feature, action));
            Assert.Empty(featureNode.Nodes);
        }

        [Fact]
        public void ToolbarButtonControlIsShownOnItsOwnersPageUntilRemoved()
        {
            // The owner is a key of the form's page list, so it equals itself.
            IEldaNixBase owner = null;
            owner = new Fake((m, a) => m == "get_SettingsDocumentName" ? "doc" : m == "Equals" ? (object)ReferenceEquals(a[0], owner) : null, typeof(IEldaNixBase)).As<IEldaNixBase>();
            object New(string field) => Activator.CreateInstance(typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).FieldType);
            var pam = new PAMContainer();
            var form = Form(("pamContainer", pam), ("_basicControls", New("_basicControls")), ("_callArrivedHandlers", New("_callArrivedHandlers")));

            var button = new Label();
            Assert.True(form.RegisterFeatureControl(owner, LoadedFeatures.ToolbarButton, button));
            Assert.True(pam.GoToPage("doc"));
            Assert.Same(button.Parent, pam.ActivePage);

            // Removed by its owner, it can be registered again; unloading the plugin takes the page away too.
            Assert.True(form.RemoveFeatureControl(owner, LoadedFeatures.ToolbarButton, button));
            Assert.Equal(0, pam.PageCount);
            Assert.True(form.RegisterFeatureControl(owner, LoadedFeatures.ToolbarButton, new Label()));
            Call(form, "UnloadPlugin", new PluginBase(owner, Plugin(LoadedFeatures.ToolbarButton).Plugin));
            Assert.Equal(0, pam.PageCount);
        }

        [Fact]
        public void PamPageLeavesThePanelWhenRemoved()
        {
            var owner = new Fake((m, a) => m == "get_SettingsDocumentName" ? "doc" : null, typeof(IEldaNixBase)).As<IEldaNixBase>();
            var pam = new PAMContainer();
            var form = Form(("pamContainer", pam));
            var page = new BasicPamPage();

            Assert.True(form.RegisterFeatureControl(owner, LoadedFeatures.PAM, page));
            Assert.True(form.RemoveFeatureControl(owner, LoadedFeatures.PAM, page));
            Assert.Equal(0, pam.PageCount);
            Assert.False(pam.GoToPage("doc"));
        }

        [Fact]
        public void SearchTypeGoesToTheTextboxOfThatType()
        {
            var strip = new MultiTextboxStrip<KeyValueItem>();
            strip.AddTextbox(null, "Any");
            strip.AddTextbox(new KeyValueItem("Name", WellKnownSearchType.FullName), "Name");
            strip.AddTextbox(new KeyValueItem("Phone", WellKnownSearchType.Phone), "Phone");
            var form = Form(("searchTextboxStrip", strip));

            var phone = new KeyValueItem("Mobile or desk", WellKnownSearchType.Phone);
            Assert.True(form.SelectSearchType(phone));
            Assert.Equal(new[] { null, "Name", "Mobile or desk" }, strip.Textboxes.Select(t => t.Value?.Text));
        }

        [Fact]
        public void SearchInputLocationIsOnTheScreen()
        {
            var strip = new MultiTextboxStrip<KeyValueItem> { Location = new Point(30, 40), Size = new Size(500, 30) };
            strip.AddTextbox(new KeyValueItem("Name", WellKnownSearchType.FullName), "Name");
            using (var window = new Form { ClientSize = new Size(600, 200) })
            {
                window.Controls.Add(strip);
                window.Show();
                Application.DoEvents();
                var box = strip.Textboxes[0];
                Assert.Equal(window.PointToScreen(new Point(30 + box.Left, 40 + box.Top)), Form(("searchTextboxStrip", strip)).CallAndSearchInputLocation);
            }
        }

        [Fact]
        public void FeatureSetLibraryIsFoundByItsFullName()
        {
            var library = typeof(PAMContainer).Assembly;
            var form = Form(("_externalAssemblies", new List<Assembly> { typeof(FactAttribute).Assembly, library }));
            Assert.Same(library, Call(form, "OnSatelliteAssemblyRequired", null, new ResolveEventArgs(library.FullName)));
            Assert.Null(Call(form, "OnSatelliteAssemblyRequired", null, new ResolveEventArgs("Other, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")));
        }
    }
}
