/*
 * Builds the operator main window and implements its IOperatorEngine surface, which other
 * components call into. The constructor sets up, in order: rendering styles, designer controls,
 * log level, timers, app-data folder, trace logging, resource managers, settings containers,
 * colors, private fonts and the audit writer. The public members do little work themselves.
 * Searches go to the UnifiedDirectoryFactory singleton. Presence, BLF and device calls go to the
 * plugins and feature sets in the shared plugins and featureSets lists. Contact-center calls go to
 * the first plugin implementing the requested interface, and most plugin calls ignore any
 * exception so one plugin cannot stop the form.
 */
namespace EldaNix.Branevo.Operator
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Timers;
    using System.Windows.Forms;
    using EldaNix.Extensions;
    using EldaNix.Operator.ImportExport;
    using EldaNix.Operator.Interfaces;
    using EldaNix.Operator.Interfaces.Enums;
    using EldaNix.Operator.Interfaces.EventSink;
    using EldaNix.Operator.Interfaces.EventSink.Callhandling;
    using EldaNix.Operator.Interfaces.EventSink.PAM;
    using EldaNix.Operator.Interfaces.Features;
    using EldaNix.Operator.Interfaces.Keyboard;
    using EldaNix.Operator.Interfaces.Storage;
    using EldaNix.Operator.Interfaces.ThirdParty;
    using EldaNix.Operator.UnifiedDirectory;
    using EldaNix.Operator.UnifiedDirectoryExtension;
    using EldaNix.Presence.Base.Enums;
    using EldaNix.Presence.Base.Model;
    using EldaNix.SharedStructures.DataObjects;
    using EldaNix.Branevo.Operator.Settings;
    using EldaNix.Windows.Forms.PAM;
    using EldaNix.Windows.Forms.Rendering;
    using Timer = System.Timers.Timer;

    /// <summary>
    /// this fellow, lives here in all his glory...
    /// </summary>
    public partial class MainForm : Form, IOperatorEngine
    {
        #region private fields

        /// <summary>
        /// Per-component lookup tables keyed by the component interface; entries are filled by
        /// members outside this part of the class.
        /// </summary>
        private readonly Dictionary<IEldaNixBase, string> _licensedFeatures = new Dictionary<IEldaNixBase, string>();
        private readonly Dictionary<IEldaNixPluginBase, CallArrived> _callArrivedHandlers = new Dictionary<IEldaNixPluginBase, CallArrived>();
        private readonly Dictionary<IEldaNixBase, PAMSearchResultListChanged> _pamSearchResultList = new Dictionary<IEldaNixBase, PAMSearchResultListChanged>();
        private readonly Dictionary<IEldaNixBase, PAMSearchResultDetailsChanged> _pamSearchResultDetails = new Dictionary<IEldaNixBase, PAMSearchResultDetailsChanged>();
        private readonly Dictionary<IEldaNixBase, BasicPamPage> _basicControls = new Dictionary<IEldaNixBase, BasicPamPage>();
        private readonly List<SearchAutoCompleteSource> _autoCompleteSearchSources = new List<SearchAutoCompleteSource>();
        /// <summary>
        /// Index into _autoCompleteSearchSources, starting at the first source.
        /// </summary>
        private int _currentSearchSourceIndex = 0;
        public bool AllowMultipleInstances = false;
        private readonly List<Assembly> _externalAssemblies = new List<Assembly>(10);
        /// <summary>
        /// Set only in the constructor from its callTo argument, unlike _pamTo, which stays
        /// writable.
        /// </summary>
        private readonly string _callTo = string.Empty;
        private string _pamTo = string.Empty;
        private string _instanceId = string.Empty;
        private readonly string _appLogPath = string.Empty;
        private readonly List<KeyValueItem> _assemblyPublicKeys = new List<KeyValueItem>();
        private IContainer components = null;

        #endregion

        #region constructor

        #region MainForm(string callTo, string pamTo, bool debugMode)
        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm" /> class.
        /// </summary>
        public MainForm(string callTo, string pamTo, LogLevels logLevel, List<SettingsDocument> allUserSettings, bool multiInstance = false)
        {
            // Double buffering with user painting lets the form draw itself off-screen before
            // showing, reducing flicker when themed controls repaint.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.Font = SystemFonts.MessageBoxFont;

            // Runs before the fields below are assigned, so designer-created controls such as
            // _plugionDepLoader and searchTextboxStrip exist when later steps touch them.
            InitializeComponent();

            this.logLevel = logLevel;
            // Any level other than Normal counts as verbose, so both verbose levels (for example
            // TraceCaller) turn on the extra Trace lines.
            _verboseDebugging = (logLevel != LogLevels.Normal);
            _callTo = callTo;
            _pamTo = pamTo;
            AllowMultipleInstances = multiInstance;
            currentCulture = CultureInfo.CurrentUICulture;

            // With AutoReset false the timer raises Elapsed only once per Start, one second (1000
            // ms) after being started, and then calls OnApplicationClosed.
            _callLogoutTimer = new Timer(1000) { AutoReset = false };
            _callLogoutTimer.Elapsed += OnApplicationClosed;
            _searchTimer.Elapsed += OnSearchTimerElapsed;

            _queryInfoQueue = new List<Tuple<string, WellKnownSearchType>>();
            colorProfiles = new Dictionary<string, ColorProfile>();
            themeImages = new Dictionary<string, Dictionary<string, System.Drawing.Image>>();

            // Both paths are resolved before the folder check and the trace writer below, which
            // depend on them.
            _appLogPath = GetLogPath();
            _appDataPath = GetApplicationDataPath();

            // The folder is created and seeded with user-scope files from the startup folder only
            // on a start where it does not yet exist. Any failure here is ignored, so startup
            // continues even without a usable app-data folder.
            if (!Directory.Exists(_appDataPath))
            {
                try
                {
                    Directory.CreateDirectory(_appDataPath);
                    Utilities.CopyUserScopeFiles(Application.StartupPath, _appDataPath);
                }
                catch { }
            }

            // The writer is configured by a key=value string; adding it to Trace.Listeners below
            // routes every Trace.WriteLine in the process to the log file at _appLogPath.
            traceLogWriter = new Diagnostics.TraceLogWriter($"FilePath={_appLogPath}")
            {
                ShowThread = true,
                ShowTime = true
            };

            // Caller information is added only for the TraceCaller level; thread and time are
            // always shown.
            if (this.logLevel == LogLevels.TraceCaller)
                traceLogWriter.ShowCaller = true;

            Trace.Listeners.Add(traceLogWriter);
            
            // Menu and dialog text are read through these two resource managers, resolved against
            // currentCulture set above.
            resources = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.MainForm.MainMenu));
            extraResources = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.Dialogs.AuditDlg));
            

            // A null settings list from the caller becomes an empty list, so later code can
            // enumerate userSettingsDocuments without a null check.
            userSettingsDocuments = allUserSettings ?? new List<SettingsDocument>(10);
            _userOnlySettings = new List<SettingsDocument>(10);
            userSettings = new UserSettings();
            machineSettings = new MachineSettingsEx();
            hotKeys = new List<HotKey>(5);

            featureSets = new List<FeatureSetBase>(4);
            plugins = new List<PluginBase>(5);

            toolStrips = new List<ToolStrip>();

            privateFonts = new PrivateFontCollection();

            //Init
            WelcomeMessageEx.Visible = WelcomeMessage.Visible = false;
            _plugionDepLoader.Visible = false;
            // The dependency-loader strip is colored from the active color profile directly,
            // before ApplyColorProfile runs for the rest of the form.
            _plugionDepLoader.BackColor = ColorProfile.ActiveProfile.ToolStripBgColor;
            _plugionDepLoader.ForeColor = ColorProfile.ActiveProfile.ToolStripForeColor;
            _plugionDepLoader.Renderer = new CustomToolStripRenderer(ColorProfile.ActiveProfile);

            // Written after the trace listener is registered, so this line lands in the log file.
            if (_verboseDebugging)
                Trace.WriteLine("Starting application with log level " + this.logLevel);

            // Colors are applied first, then fonts and the audit writer. Any font-loading error
            // goes through WriteToLog, so logging must already be set up.
            this.ApplyColorProfile();
            this.LoadPrivateFonts();
            this.LoadAuditLogWriter();
        }
        #endregion

        /// <summary>
        /// Loads available theme fonts
        /// </summary>
        private void LoadPrivateFonts()
        {
            // Every .ttf file in the application's startup folder is added to privateFonts;
            // GetThemeFont later picks from these by family name.
            try
            {
                var files = Directory.GetFiles(Application.StartupPath, "*.ttf");

                // No font files leaves privateFonts empty, and GetThemeFont then returns null for
                // every name.
                if (files.Length == 0) return;

                // An exception on one file leaves the loop, so files after it are not loaded; the
                // error is written to the log instead of being thrown.
                foreach (var file in files)
                    privateFonts.AddFontFile(file);
            }
            catch (Exception ex)
            {
                WriteToLog(ex.ToString());
            }
        }

        /// <summary>
        /// Looks up a family loaded by LoadPrivateFonts by exact, case-sensitive name. Returns null
        /// when none matches; otherwise returns a new regular Font sized in pixels, not points,
        /// owned by the caller.
        /// </summary>
        private Font GetThemeFont(string fontName, float size)
        {
            var fontInfo = privateFonts.Families.FirstOrDefault(f => f.Name == fontName);

            if (fontInfo == null) return null;

            return new Font(fontInfo, size, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Loads audit log writer
        /// </summary>
        private void LoadAuditLogWriter()
        {
            // The writer gets base name Audit and extension log inside an Audit subfolder of the
            // log path, with its exceptions sent to AuditEx.log in the log path itself;
            // HistoryFiles is interpolated as 1.
            var file = "Audit";
            var ext = "log";
            var filePath = Path.Combine(GetLogPath(), "Audit");
            var exceptionLogFilePath = Path.Combine(GetLogPath(), "AuditEx.log");

            var loggerParams = $"FileName={file},FileExtension={ext},FilePath={filePath},ExceptionFileName={exceptionLogFilePath},HistoryFiles={1}";
            _auditWriter = new Diagnostics.TraceLogWriter(loggerParams);
        }

        /// <summary>
        /// Gets the application data path.
        /// </summary>
        /// <returns></returns>
        private string GetApplicationDataPath()
        {
            // Resolves to a fixed two-level subfolder under the current user's roaming
            // ApplicationData folder, so each Windows user gets separate data.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NorthwindTelecom", "4059EE");
        }
        #endregion

        /// <summary>
        /// Convenience overload that searches without a completion callback.
        /// </summary>
        public void Search(WellKnownSearchType searchType, string searchFor, bool exactNumberSearch)
        {
            Search(searchType, searchFor, exactNumberSearch, null);
        }

        public void Search(WellKnownSearchType searchType, string searchFor, bool exactNumberMatch, SearchCompleted callback)
        {
            // Calls from a worker thread are re-dispatched synchronously onto the UI thread
            // through Invoke with the same four arguments, then this call returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<WellKnownSearchType, string, bool, SearchCompleted>(Search), new object[] { searchType, searchFor, exactNumberMatch, callback });
                return;
            }

            WriteToLog(LogLevels.Normal, "Performing search in Unified directory::>>{0}<< as {1}", new object[] { searchFor, searchType });

            // exactNumberMatch selects the ExactNumber search mode, otherwise Default; searchType
            // is passed through unchanged. The search is handed to the shared SearchManager, not
            // run here.
            var query = new UnifiedDirectorySearchQuery(searchFor, exactNumberMatch ? UnifiedSearchType.ExactNumber : UnifiedSearchType.Default, searchType);
            UnifiedDirectoryFactory.Instance.SearchManager.Search(query);
        }

        public bool SetAbsence(long[] userIDs, ActiveEntry absenceInformation)
        {
            return false;
        }

        public void ClearSearchResults()
        {
            WriteToLog("ClearSearchResults() : Calling UnifiedDirectoryFactory.ClearSearchResultHandler.Clear()");

            // Any running search is aborted before results are cleared, so a search still in
            // progress cannot repopulate the list afterward.
            UnifiedDirectoryFactory.Instance.SearchManager.Abort();
            UnifiedDirectoryFactory.Instance.ClearSearchResultHandler.Clear();

            // After the data is cleared, the UI returns to the default view with an empty number
            // or criteria field and a reset search box.
            GoToDefaultView();
            SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
            ClearSearchInputToDefault(true);
        }

        public string GetDirectoryInvocationAddress()
        {
            // The first plugin whose object implements IEldaNixDirectoryPlugin is used. A null
            // plugins list or no such plugin gives an empty string.
            var directoryPlugin = plugins?.FirstOrDefault(p => p.Plugin is IEldaNixDirectoryPlugin);

            if (directoryPlugin == null) return string.Empty;

            return ((IEldaNixDirectoryPlugin)directoryPlugin.Plugin).GetDirectoryInvocationAddress();
        }

        /// <summary>
        /// Subscriptions are stored in the private _onApplicationClosing delegate and raised
        /// elsewhere in the form.
        /// </summary>
        public event EventHandler<FormClosingEventArgs> OnApplicationClosing
        {
            add { _onApplicationClosing += value; }
            remove { _onApplicationClosing -= value; }
        }

        public event EventHandler<EldaNix.Operator.Interfaces.Keyboard.PreviewKeyEventArgs> OnPreviewCallNSearchInput
        {
            add { _onPreviewCallNSearchInput += value; }
            remove { _onPreviewCallNSearchInput -= value; }
        }

        /// <summary>
        /// These two events forward straight to searchTextboxStrip, so subscribers attach to the
        /// text box strip's own events rather than to a field of this form.
        /// </summary>
        public event KeyPressEventHandler OnCallNSearchInputKeyPress
        {
            add { searchTextboxStrip.OnTextboxKeyPress += value; }
            remove { searchTextboxStrip.OnTextboxKeyPress -= value; }
        }

        public event EventHandler OnCallNSearchInputTextChanged
        {
            add { searchTextboxStrip.OnTextboxTextChanged += value; }
            remove { searchTextboxStrip.OnTextboxTextChanged -= value; }
        }

        public event EventHandler OnApplicationRecivesFocus
        {
            add { _onApplicationRecivesFocus += value; }
            remove { _onApplicationRecivesFocus -= value; }
        }

        public event EventHandler OnApplicationLostFocus
        {
            add { _onApplicationLostFocus += value; }
            remove { _onApplicationLostFocus -= value; }
        }

        public event EventHandler OnPluginsLoadComplete
        {
            add { _onPluginsLoadComplete += value; }
            remove { _onPluginsLoadComplete -= value; }
        }

        public TellusSearchUserInfo[] ActiveSearchResult
        {
            get { return null; }
            set { }
        }

        public UserDetails ActiveUserDetails
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Returns null when call handling is not a loaded feature or when the call-handling set
        /// has no call handler.
        /// </summary>
        public ICallInfo[] ActiveCalls
        {
            get
            {
                if (!HasFeature(LoadedFeatures.Callhandling))
                    return null;

                var callHandler = this.CallhandlingSet.CallHandler;
                return callHandler?.ActiveCalls;
            }
        }

        public IOperatorData LoggedInOperator
        {
            get { return null; }
        }

        public string OxeDevice
        {
            get { return _oxeDevice; }
            set { _oxeDevice = value; }
        }

        public override string ToString()
        {
            return "MainForm.FeatureSetEngine:::";
        }

        /// <summary>
        /// Every enabled, installed plugin implementing IPresenceHandler whose dependencies pass
        /// IsDependenciesOK is notified, not only the first. An exception from one handler is
        /// ignored and the loop moves on to the next plugin.
        /// </summary>
        public void OnPresenceProviderCommError(ProviderType providerType, bool errorActive)
        {
            WriteToLog("Operator::OnPresenceProviderCommError()::{0}", new object[] { providerType });

            if (!HasFeature(LoadedFeatures.Presence)) return;

            foreach (var plugin in plugins)
            {
                if (!(plugin.Plugin is IPresenceHandler)) continue;
                if (plugin.Disabled || plugin.UnInstalled) continue;

                var presenceHandler = (IPresenceHandler)plugin.Plugin;

                try
                {
                    if (IsDependenciesOK(((IEldaNixPluginBase)presenceHandler).Dependencies))
                    {
                        WriteToLog("Operator::OnPresenceProviderCommError()::Found PresenceHandler, fiering OnProviderCommError()");
                        presenceHandler.OnProviderCommError(providerType, errorActive);
                    }
                }
                catch { }
            }
        }

        public void ExportBLFControlData(BLFControlData blfData)
        {
            // blfData is read for this log line before any other check, so a null argument throws
            // here.
            WriteToLog("Operator::ExportBLFControlData()::AutoAlign:{0}, TabAlignMent:{1}, GridSize:{2}", new object[] { blfData.AutoAlignItems, blfData.TabAlignment, blfData.GridSize });

            // Plugins receive the data only when the Presence feature is loaded, using the same
            // filtering as OnPresenceProviderCommError.
            if (!HasFeature(LoadedFeatures.Presence)) return;

            foreach (var plugin in plugins)
            {
                if (!(plugin.Plugin is IPresenceHandler)) continue;
                if (plugin.Disabled || plugin.UnInstalled) continue;

                try
                {
                    var presenceHandler = (IPresenceHandler)plugin.Plugin;
                    if (presenceHandler != null && IsDependenciesOK(((IEldaNixPluginBase)presenceHandler).Dependencies))
                        presenceHandler.OnPCXExportBLFControlData(blfData);
                }
                catch { }
            }
        }

        public void ExportBLFDevices(StatusBLFData[] devices)
        {
            // A null array is ignored and leaves the previous BLF state in place. An empty array
            // is stored and turns BLF off: for example, 3 devices set BlfEnabled true, 0 set it
            // false.
            if (devices == null) return;

            WriteToLog("Operator::ExportBLFDevice()::{0} items...", new object[] { devices.Length });

            blfStates = devices;
            userSettings.BlfEnabled = devices.Length != 0;
        }

        /// <summary>
        /// Only the first feature set whose OperatorFeatureSet implements IPresenceProvider is told
        /// to start monitoring; the break stops after it. The method is gated on the Callhandling
        /// feature, not Presence.
        /// </summary>
        public void StartBLFMonitor(StatusData[] deviceInfo)
        {
            if (!HasFeature(LoadedFeatures.Callhandling)) return;

            try
            {
                foreach (var featureSet in featureSets)
                {
                    var presenceProvider = featureSet.OperatorFeatureSet as IPresenceProvider;
                    if (presenceProvider == null) continue;

                    presenceProvider.OnStartMonitor(deviceInfo);
                    break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Mirrors StartBLFMonitor: the stop request goes only to the first presence provider
        /// found, and errors are ignored.
        /// </summary>
        public void StopBLFMonitor(StatusData[] deviceInfo)
        {
            if (!HasFeature(LoadedFeatures.Callhandling)) return;

            try
            {
                foreach (var featureSet in featureSets)
                {
                    var presenceProvider = featureSet.OperatorFeatureSet as IPresenceProvider;
                    if (presenceProvider == null) continue;

                    presenceProvider.OnStopMonitor(deviceInfo);
                    break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true once the first presence provider accepts the call without throwing. Returns
        /// false when call handling is not loaded, no feature set provides presence, or the
        /// provider throws.
        /// </summary>
        public bool SetDeviceState(StatusData device, DeviceActions action, bool resetState, string extraInfo)
        {
            if (!HasFeature(LoadedFeatures.Callhandling)) return false;

            try
            {
                foreach (var featureSet in featureSets)
                {
                    var presenceProvider = featureSet.OperatorFeatureSet as IPresenceProvider;
                    if (presenceProvider == null) continue;

                    presenceProvider.OnSetDeviceState(device, action, resetState, extraInfo);
                    return true;
                }
            }
            catch { }

            return false;
        }

        public IUnifiedDirectoryAccess UnifiedDirectory
        {
            get
            {
                // Created lazily on first access and then reused. It wraps the first
                // IPersonalDirectoryProposalHandler plugin, which may be null if none is loaded at
                // that moment.
                if (unifiedDirectoryAccess == null)
                    unifiedDirectoryAccess = new ProposeNewContactHandler(GetPlugin<IPersonalDirectoryProposalHandler>());

                return unifiedDirectoryAccess;
            }
        }

        public IContactCenterAgentState ContactCenterAgentState
        {
            get
            {
                // With the plugin list not yet created, null is returned instead of letting
                // GetPlugin throw; an exception from the plugin also yields null.
                if (plugins == null) return null;

                try
                {
                    var contactCenter = GetPlugin<IContactCenter>();
                    if (contactCenter != null)
                        return contactCenter.AgentState;
                }
                catch { }

                return null;
            }
        }

        public string ContactCenterQueue
        {
            get
            {
                // Same lookup as ContactCenterAgentState, but an empty string stands for no
                // contact center or a failed call.
                if (plugins == null) return string.Empty;

                try
                {
                    var contactCenter = GetPlugin<IContactCenter>();
                    if (contactCenter != null)
                        return contactCenter.ContactCenterQueue;
                }
                catch { }

                return string.Empty;
            }
        }

        /// <summary>
        /// False when there are no plugins, no IContactCenter plugin, the plugin declines the
        /// action, or it throws.
        /// </summary>
        public bool InvokeCallAction(ICallAction action)
        {
            if (plugins == null) return false;

            try
            {
                var contactCenter = GetPlugin<IContactCenter>();
                return contactCenter != null && contactCenter.InvokeCallAction(action);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// true signs the agent on and false signs off. With no IContactCenter plugin nothing
        /// happens, and errors, including a null plugin list, are ignored.
        /// </summary>
        public void SignedOnState(bool state)
        {
            try
            {
                var contactCenter = GetPlugin<IContactCenter>();
                if (contactCenter != null)
                {
                    if (state)
                        contactCenter.SignOn();
                    else
                        contactCenter.SignOff();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Both out values start empty. With no contact-center plugin, or when it throws, sign-off
        /// is reported as safe (true); otherwise the plugin fills caption and message and decides.
        /// </summary>
        public bool IsSafeToSignOff(out string caption, out string message)
        {
            caption = string.Empty;
            message = string.Empty;

            try
            {
                var contactCenter = GetPlugin<IContactCenter>();
                if (contactCenter != null)
                    return contactCenter.IsSafeToSignOff(out caption, out message);

                return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Write-only. The value is pushed to the call handler only when call handling is loaded; a
        /// missing handler or an exception is ignored.
        /// </summary>
        public IContactCenterAgentState AgentState
        {
            set
            {
                if (!HasFeature(LoadedFeatures.Callhandling)) return;

                try
                {
                    this.CallhandlingSet.CallHandler.AgentState = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns the first plugin object that implements T, in plugin list order, without looking
        /// at its Disabled or UnInstalled flags. Throws if plugins is null, which is why callers
        /// either check it first or wrap the call.
        /// </summary>
        private T GetPlugin<T>() where T : class
        {
            var plugin = plugins.FirstOrDefault(p => p.Plugin is T);

            return plugin?.Plugin as T;
        }

        public void Audit(AuditInfo audit)
        {
            // An audit record without a device takes the form's current OxeDevice; the caller's
            // AuditInfo object is changed in place.
            if (string.IsNullOrEmpty(audit.OxeDevice))
                audit.OxeDevice = OxeDevice;

            // Each audit becomes one line in the audit log: the record serialized to JSON and
            // passed through AuditInfo.Encrypt. LoadAuditLogWriter must already have run, which
            // the constructor ensures.
            _auditWriter.WriteLine(AuditInfo.Encrypt(audit.ToJson()));
        }
    }
}
