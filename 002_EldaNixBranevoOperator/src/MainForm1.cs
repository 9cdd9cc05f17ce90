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

        private event EventHandler FirstInternalEvent;

        private event EventHandler SecondInternalEvent;

        private event EventHandler ThirdInternalEvent;

        private event EventHandler<FormClosingEventArgs> InternalFormClosing;

        public event EventHandler OnMachineSettingsChanged;

        public event EventHandler OnUserSettingsChanged;

        public event EventHandler OnCurrentThemeChanged;

        private StatusBLFData[] blfStates;

        private TraceLogWriter auxiliaryLogWriter;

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

        private readonly System.Timers.Timer backgroundTimer;

        private readonly List<Tuple<string, WellKnownSearchType>> searchTypes;

        private PrivateFontCollection privateFonts;

        private bool fontsLoaded;

        private string currentThemeName;

        private bool themeApplied;

        private int themeIndex;

        private bool searchVisible;

        private PAMContainer pamContainer;

        private Panel searchPanel;

        private DevComponents.DotNetBar.ExpandableSplitter searchSplitter;

        private MultiTextboxStrip<KeyValueItem> searchTextboxStrip;

        private SearchTypePopup searchTypePopup;

        private Button searchButton;

        private Button clearButton;

        private Exporter exporter;
        private Importer importer;

        private ToolStripEx searchToolStrip;

        private ToolStripLabel searchLabel;

        private ToolStripMenuItem toolStripMenuItem1;

        private ToolStripMenuItem toolStripMenuItem2;

        private ToolStripMenuItem toolStripMenuItem3;

        private ToolStripMenuItem toolStripMenuItem4;

        private ToolStripMenuItem toolStripMenuItem5;

        private ToolStripMenuItem toolStripMenuItem6;

        private ToolStripMenuItem toolStripMenuItem7;

        private ToolStripMenuItem toolStripMenuItem8;

        private License license;

        private StatusStripEx statusStrip;
        private MenuStripEx menuStrip;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripEx mainToolStrip;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem13;
        private TreeView navigationTree;
        private Panel leftPanel;
        private DevComponents.DotNetBar.ExpandableSplitter leftSplitter;
        private Panel rightPanel;
        private DevComponents.DotNetBar.ExpandableSplitter rightSplitter;
        private ImageList imageList;
        private ToolStripStatusLabel statusLabel;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripMenuItem toolStripMenuItem15;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItem16;
        private ToolStripMenuItem toolStripMenuItem17;
        private ToolStripMenuItem toolStripMenuItem18;
        private QueueBar queueBar;

        private ToolStripMenuItem toolStripMenuItem19;
        private AuditViewer auditViewer;
        private const string ConfigurationGuid = "ab8788d4-2620-4eea-aaf8-5e9e1cb5d3ec";
        private SettingsDocument machineSettingsDocument;
        private SettingsDocument userSettingsDocument;

        private bool firstFlag;

        private bool secondFlag;

        private bool thirdFlag;

        private readonly Dictionary<string, ColorProfile> colorProfiles;
        private readonly Dictionary<string, Dictionary<string, Image>> themeImages;

        public void UpdateQueueBar(IQueueBarInfo state)
        {
            queueBar.UpdateCounter(state);
        }

        public void UpdateQueueBar(IQueueBarCallInfo call)
        {
            queueBar.UpdateCallInfo(call);
        }

        public Font GetImageFont(string family, float emSize)
        {
            return ft(family, emSize);
        }

        public void SetKeyboardKeyState(int key, int state)
        {
            // Every loaded keyboard plugin receives the same key and state. With no keyboard
            // plugin loaded, the call does nothing.
            foreach (
                    var  item in
                    plugins.Where(candidate => (candidate.Plugin is IEldaNixKeyboardPlugin)))
            {
                var plugin = (IEldaNixKeyboardPlugin) item.Plugin;
                plugin.SetKeyboardLedState(key, state);
            }
        }

        private event EventHandler<KeyboardPreviewKeyEventArgs> InternalPreviewKey;
        #region logging
        public void WriteToLog(string message)
        {
            // With logging switched off, this returns before any message formatting is done.
            if (LogLevel == LogLevels.NoLogging) return;
            // The message is logged at the current level, so it always passes the level filter in
            // the overload it calls.
            WriteToLog(LogLevel, message);
        }

        public void WriteToLog(string message, params object[] formattedStringParamters)
        {
            if (LogLevel == LogLevels.NoLogging) return;
            WriteToLog(LogLevel, message, formattedStringParamters);
        }

        public void WriteToLog(LogLevels forLogLevel, string message, params object[] formattedStringParameters)
        {
            if (LogLevel == LogLevels.NoLogging) return;
            // Levels are compared by their enum order. A message is written only when its level is
            // at or below the configured level, so higher values mean more detail.
            if (forLogLevel > LogLevel) return;
            string msg = "";
            // string.Format runs only when arguments are supplied. A message with literal braces
            // and no arguments is written unchanged instead of throwing FormatException.
            if (formattedStringParameters != null && formattedStringParameters.Length > 0)
                msg = string.Format(message, formattedStringParameters);
            else
                msg = message;
            // The level name is passed as the trace category, so every listener sees it next to
            // the message.
            System.Diagnostics.Trace.WriteLine(msg, forLogLevel.ToString());
        }

        public LogLevels LogLevel
        {
            get { return logLevel; }
        }
        #endregion

        public bool NeedsRuntimeLicense(string requestOwnerIdentifier)
        {
            // Without a license no feature or plugin is treated as needing a runtime license, so
            // callers get false rather than an error.
            if (license == null) return false;
            // Features are searched before plugins, and the first entry whose Identifier matches
            // decides. If an identifier appears in both lists, the feature's Rtl value wins.
            List<SetInfo> toLookThrough = new List<SetInfo>(license.Features);
            toLookThrough.AddRange(license.Plugins);
            foreach (SetInfo info in toLookThrough)
            {
                if (info.Identifier == requestOwnerIdentifier)
                    return info.Rtl;
            }
            // An identifier that is in neither list also yields false.
            return false;
        }

        public bool IsDemoMode()
        {
            // A license with no customer counts as demo, whatever its IsDemo flag says.
            if (license == null || license.Customer == null) return true;
            return license.IsDemo;
        }

        public License ActiveLicense
        {
            get { return license; }
        }

        public bool UpdateLicense(License license)
        {
            // The license is only accepted when its state for this product code is Ok. A null
            // license is rejected here too, so State is never called on null.
            bool s = license != null && license.State("", ProductCode) == License.LicenseState.Ok;
            if (!s)
            {
                // State is evaluated a second time only to put its value in the log message.
                WriteToLog("UpdateLicense failed, state is {0}", (license != null ? license.State("", ProductCode).ToString() : "Null"));
                return false;
            }
            // The in-memory license is replaced before it is generated and saved. If either step
            // fails, the method returns false but the new license stays active for this session.
            this.license = license;
            string licenseData;
            // SaveLicense is reached only when GenerateLicense reports success, so partial license
            // data is never written.
            if (LicenseManager.GenerateLicense(this.license, out licenseData))
                return SettingsHelper.SaveLicense(licenseData);
            return false;
        }

        public bool IsLicenseValid()
        {
            if (license == null) return false;
            return license.State("", ProductCode) == License.LicenseState.Ok;
        }

        public string CustomerName()
        {
            // This text is returned instead of null, so callers can always display the result.
            if (license == null || license.Customer == null) return "Unknown Customer - License not valid...";
            return license.Customer.Name;
        }

        public static bool IsAdmin()
        {
            try
            {
                // The principal policy is set on the whole application domain. After this,
                // Thread.CurrentPrincipal is a WindowsPrincipal, which makes the cast below valid.
                AppDomain myDomain = Thread.GetDomain();
                myDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
                var myIdentity = (WindowsPrincipal)Thread.CurrentPrincipal;
                return myIdentity.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception)
            { }
            return false;
        }

        public bool IsRunningAsElevatedUser()
        {
            return IsAdmin();
        }

        public bool AttachUACShield(Button targetButton)
        {
            // Disposed buttons are rejected before Handle is read, because reading Handle on a
            // disposed control throws ObjectDisposedException.
            if (targetButton == null || targetButton.Disposing || targetButton.IsDisposed) return false;
            if (targetButton.Handle == IntPtr.Zero) return false;
            Win32.EnableShieldIcon(targetButton);
            return true;
        }
    }
}
