using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.DirectoryServices.ActiveDirectory;

using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;

namespace EldaNix.FeatureEngine
{
    public delegate void FeaturesLoaded(object sender, List<IOperatorFeature> loadedFeatures);
    public delegate void ThirdPartyLoaded(object sender, List<IEldaNixPluginBase> loadedPlugins);

    public class FeatureLodingEngine : IDisposable
    {
        private readonly ISynchronizeInvoke _invokeContext;

        private FeaturesLoaded _featureLoadCompleteDelegate;
        private Thread _featureLoader;
        private bool _featureLoaderRunning;

        private ThirdPartyLoaded _thirdPartyCompleteDelegate;
        private Thread _thirdPartyLoader;
        private bool _thirdPartyLoaderRunning;

        private FileSystemWatcher _watcher;

        public FeatureLodingEngine(ISynchronizeInvoke invokeContext, FeaturesLoaded loadCompleteDelegate, ThirdPartyLoaded thirdPartyLoadComplete) : this(invokeContext, loadCompleteDelegate, thirdPartyLoadComplete, true) { }

        public FeatureLodingEngine(ISynchronizeInvoke invokeContext, FeaturesLoaded loadCompleteDelegate, ThirdPartyLoaded thirdPartyLoadComplete,  bool cacheFeatures)
        {
            _invokeContext = invokeContext;

            _featureLoadCompleteDelegate = loadCompleteDelegate;
            _thirdPartyCompleteDelegate = thirdPartyLoadComplete;

            _featureLoaderRunning = false;
            _featureLoader = null;

            _thirdPartyLoader = null;
            _thirdPartyLoaderRunning = false;
        }

        public void DismissAll()
        {
            if (_featureLoader != null)
            {
                _featureLoader.Abort();
                _featureLoader = null;
                _featureLoaderRunning = false;
                _featureLoadCompleteDelegate = null;
            }

            if (_thirdPartyLoader != null)
            {
                _thirdPartyLoader.Abort();
                _thirdPartyLoader = null;
                _thirdPartyLoaderRunning = false;
                _thirdPartyCompleteDelegate = null;
            }
        }

        public void LoadFeatures(string searchPath)
        {
            if (_featureLoaderRunning || _featureLoadCompleteDelegate == null)
                return;

            _featureLoader = new Thread(OnLoadFeatures)
                {
                    Name = "FeatureEngine.BackgroundWorker.Features",
                    Priority = ThreadPriority.Normal,
                    CurrentCulture = Thread.CurrentThread.CurrentCulture,
                    CurrentUICulture = Thread.CurrentThread.CurrentUICulture
                };

            _featureLoaderRunning = true;
            _featureLoader.Start(searchPath);
        }

        public void LoadPlugins(string searchPath)
        {
            if (_thirdPartyLoaderRunning || _thirdPartyCompleteDelegate == null)
                throw new InvalidOperationException(
                    "FeatureEngine::LoadPlugins() : FeatureEngine is in a invalid state, can't call LoadPlugins in this state");

            _thirdPartyLoader = new Thread(OnLoadPlugins)
                {
                    Name = "FeatureEngine.BackgroundWorker.ThirdParty",
                    Priority = ThreadPriority.Normal,
                    CurrentCulture = Thread.CurrentThread.CurrentCulture,
                    CurrentUICulture = Thread.CurrentThread.CurrentUICulture
                };

            _thirdPartyLoaderRunning = true;
            _thirdPartyLoader.Start(searchPath);
        }

        protected void OnLoadPlugins(object theSearchPath)
        {
            if (!(theSearchPath is string) || _thirdPartyCompleteDelegate == null)
                return;

            string searchPath = (string)theSearchPath;
            var sourcePath = new DirectoryInfo(searchPath);
            if (!sourcePath.Exists)
            {
                Trace.WriteLine("FeatureEngine::OnLoadPlugins() : Invalid search path, leaving background work. Path supplied: " + searchPath);
                _invokeContext.Invoke(_thirdPartyCompleteDelegate, new object[] { this, new List<IEldaNixPluginBase>() });
                _thirdPartyLoaderRunning = false;
                return;
            }

            FileInfo[] featureDefinitionFileList = sourcePath.GetFiles("*.plugin", SearchOption.AllDirectories);
            if (featureDefinitionFileList.Length == 0)
            {
                Trace.WriteLine("FeatureEngine::OnLoadPlugins() : No plugins found at: " + searchPath);
                _invokeContext.Invoke(_thirdPartyCompleteDelegate, new object[] { this, new List<IEldaNixPluginBase>() });
                _thirdPartyLoaderRunning = false;
                return;
            }

            Trace.WriteLine(string.Format("Found {0} plugins in path, start loading...", featureDefinitionFileList.Length));
            var loadedFeatureAssemblies = new List<IEldaNixPluginBase>();

            // #2.4.4.2 : incompatible version workaround
            string expectedPluginVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            expectedPluginVersion = expectedPluginVersion.Substring(0, expectedPluginVersion.LastIndexOf(".", StringComparison.InvariantCultureIgnoreCase));

            for (int index = 0; index < featureDefinitionFileList.Length; ++index)
            {
                try
                {
                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(featureDefinitionFileList[index].FullName);
                    if (!fileVersionInfo.FileVersion.StartsWith(expectedPluginVersion))
                    {
                        Trace.WriteLine("FeatureEngine::OnLoadPlugins() : Ignoring plugin ( incompatible  version ) " + featureDefinitionFileList[index].FullName);
                        continue;
                    }

                    Assembly loadedAssemblyTemp;
                    var loadedPlugin = LoadSpecificOperatorFeature<IEldaNixPluginBase>(featureDefinitionFileList[index].FullName, out loadedAssemblyTemp);
                    if (loadedPlugin == null)
                    {
                        Trace.WriteLine("FeatureEngine::OnLoadPlugins() : Unable to load plugin from: " + featureDefinitionFileList[index].FullName);
                        continue;
                    }

                    Trace.WriteLine(string.Format("Loaded plugin {0}", loadedPlugin.Name));
                    loadedFeatureAssemblies.Add(loadedPlugin);
                }
                catch (FileNotFoundException f)
                {
                    Trace.WriteLine("FeatureEngine::OnLoadPlugins() : Unable to load plugin from: " + featureDefinitionFileList[index].FullName);
                    Trace.WriteLine(f);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("FeatureEngine::OnLoadPlugins() : Unable to load plugin from: " + featureDefinitionFileList[index].FullName);
                    Trace.WriteLine(e);
                }
            }

            try
            {
                loadedFeatureAssemblies.Sort(OrderByLoadPriority);
                loadedFeatureAssemblies.ForEach(x => Trace.WriteLine(string.Format("Plugin: {0}", x.Name)));
                _invokeContext.Invoke(_thirdPartyCompleteDelegate, new object[] { this, loadedFeatureAssemblies });
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
            }
            finally
            {
                _thirdPartyLoaderRunning = false;
            }
        }

        static private int OrderByLoadPriority(IEldaNixPluginBase a, IEldaNixPluginBase b)
        {
            return a.LoadPriority.CompareTo(b.LoadPriority);
        }

        protected void OnLoadFeatures(object theSearchPath)
        {
            if (!(theSearchPath is string) || _featureLoadCompleteDelegate == null)
                return;

            string searchPath = (string)theSearchPath;
            var sourcePath = new DirectoryInfo(searchPath);
            if (!sourcePath.Exists)
            {
                Trace.WriteLine("FeatureEngine::OnLoadFeatures() : Invalid search path, leaving background work. Path supplied: " + searchPath);
                try
                {
                    _invokeContext.Invoke(_featureLoadCompleteDelegate, new object[] { this, new List<IOperatorFeature>() });
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e);
                }

                _featureLoaderRunning = false;
                return;
            }

            var featureDefinitionFileList = sourcePath.GetFiles("*.feature", SearchOption.AllDirectories);
            if (featureDefinitionFileList.Length == 0)
            {
                _invokeContext.Invoke(_featureLoadCompleteDelegate, new object[] {this, new List<IOperatorFeature>()});
                _featureLoaderRunning = false;
                return;
            }

            var loadedFeatureAssemblies = new List<IOperatorFeature>();
            for (int index = 0; index < featureDefinitionFileList.Length; ++index)
            {
                try
                {
                    Assembly loadedAssemblyTemp;
                    IOperatorFeature loadedOperatorFeature = LoadSpecificOperatorFeature<IOperatorFeature>(featureDefinitionFileList[index].FullName, out loadedAssemblyTemp);
                    if (loadedOperatorFeature == null || featureDefinitionFileList[index].Directory == null)
                        continue;

                    // search for additional libs
                    Trace.WriteLine("Looking for additional libraries at: " + featureDefinitionFileList[index].Directory.FullName);
                    List<Assembly> satelliteAssemblies = new List<Assembly>(5);
                    var libraries = featureDefinitionFileList[index].Directory.GetFiles("*.dll", SearchOption.TopDirectoryOnly);
                    if (libraries.Length > 0)
                    {
                        foreach (var library in libraries)
                        {
                            Assembly loadedAssembly = null;
                            try { loadedAssembly = Assembly.LoadFrom(library.FullName); }
                            catch { }
                            if (loadedAssembly != null)
                                satelliteAssemblies.Add(loadedAssembly);
                        }
                        if (loadedAssemblyTemp != null)
                            satelliteAssemblies.Add(loadedAssemblyTemp);

                        loadedOperatorFeature.SatelliteAssemblies = satelliteAssemblies.ToArray();
                    }

                    loadedFeatureAssemblies.Add(loadedOperatorFeature);
                }
                catch (FileNotFoundException f)
                {
                    Trace.WriteLine("FeatureEngine::OnLoadFeatures() : Failed to load (FileNotFound) feature-set from: " + featureDefinitionFileList[index].FullName);
                    Trace.WriteLine(f);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("FeatureEngine::OnLoadFeatures() : Failed to load feature-set from: " + featureDefinitionFileList[index].FullName);
                    Trace.WriteLine(e);
                }
            }

            try
            {
                _invokeContext.Invoke(_featureLoadCompleteDelegate, new object[] { this, loadedFeatureAssemblies });
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
            }

            _featureLoaderRunning = false;
        }

        static T LoadSpecificOperatorFeature<T>(string fullPathAndFilename, out Assembly loadedAssembly)
        {
            loadedAssembly = null;

            if (File.Exists(fullPathAndFilename))
            {
                Assembly thePassedAssembly = Assembly.LoadFrom(fullPathAndFilename);
                if (thePassedAssembly != null)
                {
                    Type[] assemblyTypes = thePassedAssembly.GetTypes();
                    Type targetType = typeof(T);
                    foreach (Type testType in assemblyTypes)
                    {
                        // ReSharper disable once PossibleNullReferenceException
                        if (String.IsNullOrEmpty(targetType.FullName))
                            continue;

                        if (!(testType.IsPublic) || (testType.IsAbstract))
                            continue;

                        Type baseType = testType.GetInterface(targetType.FullName, true);
                        if (baseType != null)
                            if (baseType == targetType)
                            {
                                object theObject = Activator.CreateInstance(testType);
                                loadedAssembly = thePassedAssembly;
                                return (T) (theObject);
                            }
                    }
                }

                return default(T);
            }
            throw new FileNotFoundException(string.Format("The file '{0}' was not found", fullPathAndFilename));
        }

        public void SetupAbcacomMonitoring(string path)
        {
            try
            {
                string abcacomFile = Path.Combine(path, "abcacom.dat");
                string abcacomName = Path.GetFileName(abcacomFile);
                _watcher = new FileSystemWatcher { Path = path, Filter = abcacomName };
                _watcher.Created += (sender, args) =>
                {
                    if (!string.Equals(args.Name, abcacomName, StringComparison.OrdinalIgnoreCase))
                        return;

                    Trace.WriteLine(string.Format("{0} created, applying guest acl's...", args.Name));
                    ApplyGuestAcl(args.FullPath, FileSystemRights.FullControl, AccessControlType.Allow);
                    _watcher.EnableRaisingEvents = false;
                };

                if (File.Exists(abcacomFile))
                {
                    Trace.WriteLine(string.Format("{0} exists, applying guest acl's...", Path.GetFileName(abcacomFile)));
                    ApplyGuestAcl(abcacomFile, FileSystemRights.FullControl, AccessControlType.Allow);
                }
                else
                {
                    _watcher.EnableRaisingEvents = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private void ApplyGuestAcl(string path, FileSystemRights rights, AccessControlType type)
        {
            try
            {
                if (!File.Exists(path)) return;

                var info = new FileInfo(path);
                var fs = info.GetAccessControl();
                bool applyAcl = false;

                var builtinGuestsSid = new SecurityIdentifier(WellKnownSidType.BuiltinGuestsSid, null);
                var builtinGuest = builtinGuestsSid.Translate(typeof(NTAccount)) as NTAccount;
                if (builtinGuest != null)
                {
                    fs.AddAccessRule(new FileSystemAccessRule(builtinGuest, rights, type));
                    fs.RemoveAccessRule(new FileSystemAccessRule(builtinGuest, rights, type == AccessControlType.Allow ? AccessControlType.Deny : AccessControlType.Allow));
                    applyAcl = true;
                }

                var domainSid = GetDomainSid();
                if (domainSid != null)
                {
                    var domainGuestsSid = new SecurityIdentifier(WellKnownSidType.AccountDomainGuestsSid,
                        domainSid);
                    var domainGuest = domainGuestsSid.Translate(typeof(NTAccount)) as NTAccount;
                    if (domainGuest != null)
                    {
                        fs.AddAccessRule(new FileSystemAccessRule(domainGuest, rights, type));
                        fs.RemoveAccessRule(new FileSystemAccessRule(domainGuest, rights, type == AccessControlType.Allow ? AccessControlType.Deny : AccessControlType.Allow));
                        applyAcl = true;
                    }
                }

                if (applyAcl)
                {
                    info.SetAccessControl(fs);
                }
            }
            catch
            {
                // ignore
            }
        }

        private SecurityIdentifier GetDomainSid()
        {
            try
            {
                var root = Domain.GetCurrentDomain().GetDirectoryEntry();
                var sid = (byte[])root.InvokeGet("objectSID");
                var retval = new SecurityIdentifier(sid, 0);
                return retval.AccountDomainSid;
            }
            catch
            {
                return null;
            }
        }

        public void Dispose()
        {
            DismissAll();
        }

        public bool ThirdPartyLoaderRunning
        {
            get { return _thirdPartyLoaderRunning; }
            set { _thirdPartyLoaderRunning = value; }
        }

        public bool FeatureLoaderRunning
        {
            get { return _featureLoaderRunning; }
            set { _featureLoaderRunning = value; }
        }
    }
}
