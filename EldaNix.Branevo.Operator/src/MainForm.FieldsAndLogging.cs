/*
 * Holds the main form's state (settings documents, plugins, themes, license, UI controls and
 * timers) and implements the logging, license and elevation members of IOperatorEngine. Every
 * WriteToLog overload funnels into the level-filtered one, which formats only when arguments are
 * given and sends the text to System.Diagnostics.Trace with the level name as category. The
 * license members read one shared license field, which UpdateLicense replaces only with a license
 * the product accepts as valid before persisting it. Queue bar and keyboard LED calls are
 * forwarded unchanged to the queue bar control and to each loaded keyboard plugin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using EldaNix.Diagnostics;
using EldaNix.FeatureEngine;
using EldaNix.Operator.ImportExport.Export;
using EldaNix.Operator.ImportExport.Import;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Presence.Base.Model;
using EldaNix.SystemLicense;
using EldaNix.Branevo.Operator.Controls;
using EldaNix.Branevo.Operator.Dialogs;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.PAM;
using EldaNix.Windows.Forms.Rendering;

using KeyboardPreviewKeyEventArgs = EldaNix.Operator.Interfaces.Keyboard.PreviewKeyEventArgs;

namespace EldaNix.Branevo.Operator
{
    public partial class MainForm : Form, IOperatorEngine
    {
        private VersionTags versionTags;

        private readonly List<ToolStrip> toolStrips;

        private event EventHandler _onApplicationRecivesFocus;

        private event EventHandler _onApplicationLostFocus;

        private event EventHandler _onPluginsLoadComplete;

        private event EventHandler<FormClosingEventArgs> _onApplicationClosing;

        public event EventHandler OnMachineSettingsChanged;

        public event EventHandler OnUserSettingsChanged;

        public event EventHandler OnCurrentThemeChanged;

        private StatusBLFData[] blfStates;

        private TraceLogWriter _auditWriter;

        private static readonly object syncRoot;

        private IUnifiedDirectoryAccess unifiedDirectoryAccess;

        public const string AppLicense = "ApplicationLicense";

        public const string AppLicenseOld = "ApplicationLicenseOLD";
        public static readonly string FeaturePackBasePath;
        public static readonly string FeatureSetPath;
        public static readonly string ThirdPartyPluginSearchPath;

        private const int DefaultCount = 2;
        private const int DefaultInterval = 1000;
        private const int DefaultStep = 1;

        private const string ApplicationGuid = "36faa8e3-c37c-4cf0-9b99-c78e63650ba2";

        private const string ProductTitle = "Lormevan-Lucent 4059 Extended Edition";

        private const string UacTraceName = "uac_trac";

        /// <summary>
        /// Passed with an empty first argument to License.State by UpdateLicense and
        /// IsLicenseValid, so validity is always judged against this product code.
        /// </summary>
        private const string ProductCode = "4059EE";

        private readonly System.ComponentModel.ComponentResourceManager resources;

        private System.ComponentModel.ComponentResourceManager extraResources;

        private System.ComponentModel.ComponentResourceManager cultureResources;

        public FeatureLodingEngine FeatureEngine;

        public CallhandlingSet CallhandlingSet;

        private List<FeatureSetBase> featureSets;
        private bool settingsLoaded;
        private List<SettingsDocument> machineSettingsDocuments;
        private List<SettingsDocument> userSettingsDocuments;

        private UserSettings userSettings;

        private MachineSettingsEx machineSettings;

        private List<PluginBase> plugins;
        private readonly List<HotKey> hotKeys;
        private bool isShuttingDown;
        private bool isStartingUp;
        private bool isRestarting;

        private CultureInfo currentCulture;

        private LogLevels logLevel;

        private readonly TraceLogWriter traceLogWriter;

        private readonly bool startedElevated;
        private readonly bool startedMinimized;

        private readonly System.Timers.Timer _callLogoutTimer;

        /// <summary>
        /// Each entry pairs a query string with the search type it is meant for.
        /// </summary>
        private readonly List<Tuple<string, WellKnownSearchType>> _queryInfoQueue;

        private PrivateFontCollection privateFonts;

        private bool fontsLoaded;

        private string currentThemeName;

        private bool themeApplied;

        private int themeIndex;

        private bool searchVisible;

        private PAMContainer pamContainer;

        private Panel callhandlingPanel;

        private DevComponents.DotNetBar.ExpandableSplitter callhandlingSplitter;

        private MultiTextboxStrip<KeyValueItem> searchTextboxStrip;

        private SearchTypePopup searchTypePopup;

        private Button txtSearch_Add;

        private Button btnPinSearchbarSettings;

        private Exporter exporter;
        private Importer importer;

        private ToolStripEx _plugionDepLoader = new ToolStripEx();

        private ToolStripLabel searchLabel;

        private ToolStripMenuItem mnuLogLevelSettings;

        private ToolStripMenuItem miImportSettings;

        private ToolStripMenuItem miSettingsThemes;

        private ToolStripMenuItem miSettingsThemeDark;

        private ToolStripMenuItem miSettingsThemeLight;

        private ToolStripMenuItem miSettingsThemeRainbow;

        private ToolStripMenuItem miSettingsThemeRainbowDark;

        private ToolStripMenuItem miSettingsThemeHighContrast;

        private License license;

        private StatusStripEx statusStrip;
        private MenuStripEx menuStrip;
        private ToolStripMenuItem _fileMenu;
        private ToolStripMenuItem _fileExitItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripEx mainToolStrip;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _mnuHelpAbout;
        private TreeView navigationTree;
        private Panel contentContainer;
        private DevComponents.DotNetBar.ExpandableSplitter leftSplitter;
        private Panel rightPanel;
        private DevComponents.DotNetBar.ExpandableSplitter rightSplitter;
        private ImageList imageList;
        private ToolStripStatusLabel statusLabel;
        private ToolStripMenuItem extensionsToolStripMenuItem;
        private ToolStripMenuItem _mnuLicenseInfo;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem openLogfileLocationToolStripMenuItem;
        private ToolStripMenuItem showSettingsToolStripMenuItem;
        private ToolStripMenuItem _mnuLanguages;
        private QueueBar queueBar;

        private ToolStripMenuItem viewAuditToolStripMenuItem;
        private AuditViewer auditViewer;
        private const string ConfigurationGuid = "ab8788d4-2620-4eea-aaf8-5e9e1cb5d3ec";
        private SettingsDocument machineSettingsDocument;
        private SettingsDocument userSettingsDocument;

        private bool firstFlag;

        private bool secondFlag;

        private bool thirdFlag;

        private readonly string _appDataPath;
        private string _oxeDevice;
        private int _focusHandle;
        private bool _verboseDebugging;
        private bool _readOnly;
        private bool _stressTest;
        private bool _disablePinned;
        private bool editMode;
        private Font applicationFont;
        private bool keyHandled;
        private bool streamDeckPluginLoaded;
        private int keyboardCallbackPort;
        private bool abortAtStartup;
        // Cleared only when the start is aborted, so closing then saves nothing.
        private bool isClosing = true;
        private bool ignoreSettings;
        private bool ignoreMachineSettings;
        private bool pluginsLoaded;
        private bool isMigrating;
        private string pastedText;
        private SettingsDocument pluginStateDocument;
        private List<SettingsDocument> _userOnlySettings;
        private readonly List<KeyValueItem> _availableSearchTypes = new List<KeyValueItem>();
        /// <summary>
        /// Keyed by the plugin or feature object itself, so each instance maps to at most one
        /// string.
        /// </summary>
        private readonly Dictionary<IEldaNixBase, string> _titleId = new Dictionary<IEldaNixBase, string>();
        /// <summary>
        /// Uses DefaultInterval, so each Start fires Elapsed once after 1000 ms; with AutoReset off
        /// it must be restarted for another run. System.Timers.Timer raises Elapsed on a
        /// thread-pool thread unless a SynchronizingObject is set, so handlers that touch controls
        /// have to marshal to the UI thread.
        /// </summary>
        private readonly System.Timers.Timer _searchTimer = new System.Timers.Timer(DefaultInterval) { AutoReset = false };
        private ToolStripEx messageNotificationStrip;
        private ToolStripLabel messageNotificationMessage;
        private ToolStripLabel WelcomeMessage = new ToolStripLabel();
        private ToolStripLabel WelcomeMessageEx = new ToolStripLabel();
        private ToolStripMenuItem _mnuCheckNetwork;
        private ToolStripMenuItem _mnuLoadDefaultLayout;

        public event EventHandler PluginsChanged;

        /// <summary>
        /// The setter only stores the culture; it does not change thread cultures or reload
        /// resources.
        /// </summary>
        public CultureInfo CurrentApplicationCulture
        {
            get { return currentCulture; }
            set { currentCulture = value; }
        }

        private readonly Dictionary<string, ColorProfile> colorProfiles;
        private readonly Dictionary<string, Dictionary<string, Image>> themeImages;

        /// <summary>
        /// Overloads are chosen by argument type: counter state goes to UpdateCounter, a single
        /// call to UpdateCallInfo.
        /// </summary>
        public void UpdateQueueBar(IQueueBarInfo state)
        {
            queueBar.UpdateCounter(state);
        }

        public void UpdateQueueBar(IQueueBarCallInfo call)
        {
            queueBar.UpdateCallInfo(call);
        }

        /// <summary>
        /// Returns whatever GetThemeFont builds for the same family and size.
        /// </summary>
        public Font GetImageFont(string family, float emSize)
        {
            return GetThemeFont(family, emSize);
        }

        /// <summary>
        /// Only plugins whose Plugin object implements IEldaNixKeyboardPlugin are called, each with
        /// the same key and state; with no such plugin the call does nothing.
        /// </summary>
        public void SetKeyboardKeyState(int key, int state)
        {
            foreach (
                    var  item in
                    plugins.Where(candidate => (candidate.Plugin is IEldaNixKeyboardPlugin)))
            {
                var plugin = (IEldaNixKeyboardPlugin) item.Plugin;
                plugin.SetKeyboardLedState(key, state);
            }
        }

        private event EventHandler<KeyboardPreviewKeyEventArgs> _onPreviewCallNSearchInput;
        #region logging
        /// <summary>
        /// Logs at the current level, so once logging is on the level check in the main overload
        /// always passes. The call binds to the params overload with an empty array, so the message
        /// is written verbatim and braces in it are not treated as placeholders.
        /// </summary>
        public void WriteToLog(string message)
        {
            if (LogLevel == LogLevels.NoLogging) return;
            WriteToLog(LogLevel, message);
        }

        /// <summary>
        /// Like the overload above, this always logs at the current level, but here the arguments
        /// are formatted into the message.
        /// </summary>
        public void WriteToLog(string message, params object[] formattedStringParamters)
        {
            if (LogLevel == LogLevels.NoLogging) return;
            WriteToLog(LogLevel, message, formattedStringParamters);
        }

        /// <summary>
        /// A message is written only when its level's enum value is not greater than the current
        /// LogLevel, so higher values mean more verbose output; NoLogging suppresses everything
        /// regardless of forLogLevel.
        /// </summary>
        public void WriteToLog(LogLevels forLogLevel, string message, params object[] formattedStringParameters)
        {
            if (LogLevel == LogLevels.NoLogging) return;
            if (forLogLevel > LogLevel) return;
            string msg = "";
            // A null or empty argument array leaves the message unformatted. Otherwise
            // string.Format throws FormatException if the placeholders do not match the arguments,
            // and nothing here catches it.
            if (formattedStringParameters != null && formattedStringParameters.Length > 0)
                msg = string.Format(message, formattedStringParameters);
            else
                msg = message;
            // The level name is passed as the Trace category, so each listener receives it
            // alongside the text.
            System.Diagnostics.Trace.WriteLine(msg, forLogLevel.ToString());
        }

        /// <summary>
        /// Read-only here; the value comes from the logLevel field.
        /// </summary>
        public LogLevels LogLevel
        {
            get { return logLevel; }
        }
        #endregion

        /// <summary>
        /// Features are searched before plugins and the first identifier match decides, using a
        /// case-sensitive string comparison. With no license or no match the result is false.
        /// </summary>
        public bool NeedsRuntimeLicense(string requestOwnerIdentifier)
        {
            if (license == null) return false;
            List<SetInfo> toLookThrough = new List<SetInfo>(license.Features);
            toLookThrough.AddRange(license.Plugins);
            foreach (SetInfo info in toLookThrough)
            {
                if (info.Identifier == requestOwnerIdentifier)
                    return info.Rtl;
            }
            return false;
        }

        public bool IsDemoMode()
        {
            // A missing license or a license with no customer counts as demo mode whatever its
            // IsDemo flag says.
            if (license == null || license.Customer == null) return true;
            return license.IsDemo;
        }

        public License ActiveLicense
        {
            get { return license; }
        }

        /// <summary>
        /// The parameter shadows the field, hence this.license below. A null license or any state
        /// other than Valid is logged and rejected, and the stored license is left untouched.
        /// </summary>
        public bool UpdateLicense(License license)
        {
            bool s = license != null && license.State("", ProductCode) == License.LicenseState.Valid;
            if (!s)
            {
                // State is evaluated again only to put its value in the log line; a null license
                // is logged as "Null".
                WriteToLog("UpdateLicense failed, state is {0}", (license != null ? license.State("", ProductCode).ToString() : "Null"));
                return false;
            }
            // The field is replaced before generation and saving, so if either step fails the new
            // license stays active in memory while false is returned.
            this.license = license;
            string licenseData;
            // The result is true only when the license data is generated and
            // SettingsHelper.SaveLicense reports success.
            if (LicenseManager.GenerateLicense(this.license, out licenseData))
                return SettingsHelper.SaveLicense(licenseData);
            return false;
        }

        public bool IsLicenseValid()
        {
            if (license == null) return false;
            return license.State("", ProductCode) == License.LicenseState.Valid;
        }

        public string CustomerName()
        {
            // Returns a fixed placeholder text instead of null when there is no license or no
            // customer.
            if (license == null || license.Customer == null) return "Unknown Customer - License not valid...";
            return license.Customer.Name;
        }

        /// <summary>
        /// Static, so it can be called without a form instance.
        /// </summary>
        public static bool IsAdmin()
        {
            try
            {
                AppDomain myDomain = Thread.GetDomain();
                // Switching the domain's principal policy makes Thread.CurrentPrincipal a
                // WindowsPrincipal built from the process token, which the cast below depends on.
                myDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
                var myIdentity = (WindowsPrincipal)Thread.CurrentPrincipal;
                return myIdentity.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception)
            { }
            // Reached when the role check throws, for example if the cast fails; any such error is
            // reported as not elevated.
            return false;
        }

        public bool IsRunningAsElevatedUser()
        {
            // Gives the same answer as the static IsAdmin check, exposed through the engine
            // interface.
            return IsAdmin();
        }

        public bool AttachUACShield(Button targetButton)
        {
            // A null or disposed button is rejected before its Handle is touched.
            if (targetButton == null || targetButton.Disposing || targetButton.IsDisposed) return false;
            // Reading Handle creates the native window if it does not exist yet, so this check
            // fails only when no handle can be obtained.
            if (targetButton.Handle == IntPtr.Zero) return false;
            // Win32.EnableShieldIcon is given the button itself; once it returns, the method
            // reports true.
            Win32.EnableShieldIcon(targetButton);
            return true;
        }
    }
}
