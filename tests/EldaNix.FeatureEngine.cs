using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using EldaNix.FeatureEngine;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using Xunit;

namespace EldaNix.Tests
{
    // The tests write *.feature and *.plugin assemblies whose one type derives from these.
    public abstract class FeatureEngineTestFeature : IOperatorFeature
    {
        /// <summary>
        /// The name comes from the runtime type, so the generated type name becomes the feature
        /// name.
        /// </summary>
        public string Name => GetType().Name;
        public string Version => "1";
        public string Description => "";
        public string UniqueUUID => "";
        public LoadedFeatures Feature => LoadedFeatures.CallHandling;
        public Image ImageSmall => null;
        public Image ImageLarge => null;
        public Assembly[] SatelliteAssemblies { get; set; }
        public int DisplayOrder => 0;
    }

    public abstract class FeatureEngineTestPlugin : IEldaNixPluginBase
    {
        public string UniqueUUID => "";
        public bool RequireLicenseFromLicenseEngine => false;
        public string Name => GetType().Name;
        public string Description => "";
        public Image ImageSmall => null;
        public Image ImageLarge => null;
        public Uri ExternalURL => null;
        public string Version => "1";
        public LoadedFeatures Feature => LoadedFeatures.Plugin;
        public Dependency[] Dependencies => null;
        // The generated type names are "P" and the priority.
        public int LoadPriority => int.Parse(Name.Substring(1));
        public void Dispose() { }
    }

    public class FeatureEngineTests
    {
        /// <summary>
        /// Runs callbacks on the calling thread. BeginInvoke and EndInvoke throw, so asynchronous
        /// marshalling by the engine would surface as a failure.
        /// </summary>
        private class DirectInvoke : ISynchronizeInvoke
        {
            public bool InvokeRequired => false;
            public object Invoke(Delegate method, object[] args) => method.DynamicInvoke(args);
            public IAsyncResult BeginInvoke(Delegate method, object[] args) => throw new NotSupportedException();
            public object EndInvoke(IAsyncResult result) => throw new NotSupportedException();
        }

        private static readonly string EngineVersion = typeof(FeatureLodingEngine).Assembly.GetName().Version.ToString();

        // Writes an assembly with the given file version holding a public type derived from baseType.
        private static void WriteAssembly(string path, Type baseType, string typeName, string fileVersion)
        {
            var name = new AssemblyName("Generated" + Guid.NewGuid().ToString("N"));
            // Save-only: the assembly is written to disk and not loaded here, so the engine loads
            // it from the file.
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, Path.GetDirectoryName(path));
            assembly.SetCustomAttribute(new CustomAttributeBuilder(
                typeof(AssemblyFileVersionAttribute).GetConstructor(new[] { typeof(string) }), new object[] { fileVersion }));
            // Puts the file version into the Win32 version resource, where a file-version read
            // finds it.
            assembly.DefineVersionInfoResource();
            var module = assembly.DefineDynamicModule(name.Name, name.Name + ".dll");
            // A null base type produces a library with no types, like a satellite beside a
            // feature.
            if (baseType != null)
            {
                var type = module.DefineType(typeName, TypeAttributes.Public | TypeAttributes.Class, baseType);
                type.DefineDefaultConstructor(MethodAttributes.Public);
                type.CreateType();
            }
            // The module file name must match the name saved, and the file is then renamed to the
            // extension the engine looks for.
            assembly.Save(name.Name + ".dll");
            File.Move(Path.Combine(Path.GetDirectoryName(path), name.Name + ".dll"), path);
        }

        private static string NewFolder(string name)
        {
            // The GUID folder keeps runs apart. The engine gets the parent of "Set", so it finds
            // files one folder down.
            string folder = Path.Combine(Path.GetTempPath(), "FeatureEngineTests" + Guid.NewGuid().ToString("N"), name, "Set");
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void LoadsTheFeatureSetWithItsSatellites()
        {
            string folder = NewFolder("Features");
            WriteAssembly(Path.Combine(folder, "Oxe.feature"), typeof(FeatureEngineTestFeature), "GeneratedFeature", EngineVersion);
            WriteAssembly(Path.Combine(folder, "Helper.dll"), null, null, EngineVersion);

            List<IOperatorFeature> features = null;
            var done = new ManualResetEventSlim();
            var engine = new FeatureLodingEngine(new DirectInvoke(), (s, list) => { features = list; done.Set(); }, (s, list) => { });
            engine.LoadFeatures(Path.GetDirectoryName(folder));
            Assert.True(done.Wait(20000));

            var feature = Assert.Single(features);
            Assert.Equal("GeneratedFeature", feature.Name);
            // The library beside the file and the feature's own assembly.
            Assert.Equal(2, feature.SatelliteAssemblies.Length);
            Assert.Contains(feature.GetType().Assembly, feature.SatelliteAssemblies);

            // A missing folder gives an empty list, which makes the console close.
            done.Reset();
            engine = new FeatureLodingEngine(new DirectInvoke(), (s, list) => { features = list; done.Set(); }, (s, list) => { });
            engine.LoadFeatures(Path.Combine(folder, "missing"));
            Assert.True(done.Wait(20000));
            Assert.Empty(features);
        }

        [Fact]
        public void LoadsPluginsOfItsVersionByLoadPriority()
        {
            string folder = NewFolder("Plugins");
            WriteAssembly(Path.Combine(folder, "a.plugin"), typeof(FeatureEngineTestPlugin), "P20", EngineVersion);
            WriteAssembly(Path.Combine(folder, "b.plugin"), typeof(FeatureEngineTestPlugin), "P10", EngineVersion);
            WriteAssembly(Path.Combine(folder, "c.plugin"), typeof(FeatureEngineTestPlugin), "P5", "9.9.9.9");

            List<IEldaNixPluginBase> plugins = null;
            var done = new ManualResetEventSlim();
            var engine = new FeatureLodingEngine(new DirectInvoke(), (s, list) => { }, (s, list) => { plugins = list; done.Set(); });
            engine.LoadPlugins(Path.GetDirectoryName(folder));
            Assert.True(done.Wait(20000));

            // Ordered by LoadPriority, although file names would put P20 first. P5 is absent
            // because its version differs.
            Assert.Equal(new[] { "P10", "P20" }, plugins.Select(p => p.Name));
        }

        // Runs each invoked delegate on the thread that takes it from the queue, as a window does.
        private class QueuedInvoke : ISynchronizeInvoke
        {
            /// <summary>
            /// Invoke blocks the engine's thread until the test thread takes the action and runs
            /// it.
            /// </summary>
            public readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
            public bool InvokeRequired => true;
            public object Invoke(Delegate method, object[] args)
            {
                object result = null;
                var done = new ManualResetEventSlim();
                Queue.Add(() => { result = method.DynamicInvoke(args); done.Set(); });
                done.Wait();
                return result;
            }
            public IAsyncResult BeginInvoke(Delegate method, object[] args) => throw new NotSupportedException();
            public object EndInvoke(IAsyncResult result) => throw new NotSupportedException();
        }

        [Fact]
        public void CallsBackThroughTheGivenSynchronizeInvoke()
        {
            var invoke = new QueuedInvoke();
            int callbackThread = 0;
            List<IEldaNixPluginBase> plugins = null;
            var engine = new FeatureLodingEngine(invoke, (s, list) => { }, (s, list) => { plugins = list; callbackThread = Thread.CurrentThread.ManagedThreadId; });
            // A folder without plugins.
            engine.LoadPlugins(Path.GetDirectoryName(NewFolder("Plugins")));

            // Nothing runs until the test takes the queued callback, so the result is pending
            // here.
            Assert.True(invoke.Queue.TryTake(out var callback, 20000));
            // Until the host has taken the result, the loader counts as running.
            Assert.Throws<InvalidOperationException>(() => engine.LoadPlugins(Path.GetTempPath()));
            callback();
            // The callback ran on the test thread, the one that drained the queue.
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, callbackThread);
            Assert.Empty(plugins);
        }
    }
}
