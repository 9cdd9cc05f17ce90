/*
 * Turns presence entries into busy-lamp (BLF) monitoring requests sent through the abca client,
 * and paces bulk starts with a timer. StartBlfMonitoring fills two shared queues, plain
 * identifiers in BlfQueue and one-device address batches in DeviceBatchQueue, then starts
 * blfTimer. Each tick, OnBlfTimerElapsed sends at most one item from each queue and restarts the
 * timer while anything is left, so a long device list goes out one request per tick.
 * StartBlfForStatus and StopBlfForStatus handle single entries directly. Both queues are locked
 * BlfQueue first, then DeviceBatchQueue, wherever they are taken together.
 */
#region Library usings
#region Usings
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Lormevan.OXE.Abca;
using Lormevan.OXE.CallHistory;
using Lormevan.OXE.Controls.CallQueue;
using Lormevan.OXE.Controls.Settings;
using Lormevan.OXE.Dialogs;
using DevComponents.DotNetBar;
using EldaNix.Integration.ICS.OT.Api;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Sockets;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.CallWindow;
using EldaNix.Windows.Forms.Lists;
#endregion
#endregion

namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        #region Fields
        /// <summary>
        /// Read-only list whose use is not shown in this part of the class.
        /// </summary>
        private readonly List<string> ExcludedIdentifiers;
        /// <summary>
        /// Line identifiers waiting for a start request; StartBlfMonitoring fills it and the timer
        /// handler drains it in first-in, first-out order under a lock on the list itself.
        /// </summary>
        private readonly List<string> BlfQueue;
        /// <summary>
        /// Batches of device addresses waiting for a start request; each inner list is sent as one
        /// request, and the list object is its own lock.
        /// </summary>
        private readonly List<List<Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE>> DeviceBatchQueue;
        /// <summary>
        /// Paces queued start requests; the handler stops it on entry and restarts it only while
        /// either queue is non-empty.
        /// </summary>
        private readonly System.Timers.Timer blfTimer;
        /// <summary>
        /// 65535 is the largest value a 16-bit TCP or UDP port number can hold.
        /// </summary>
        private const int MaxPortNumber = 65535;
        private const int ServerPort = 7777;
        private const string RegistryKeyName = "OxeLib";
        private static SoundPlayer soundPlayer;
        private readonly ComponentResourceManager generalResources;
        private readonly ComponentResourceManager defaultResources;
        private readonly ComponentResourceManager menuResources;
        private readonly ComponentResourceManager resources;
        private ComponentResourceManager resources2;
        private ComponentResourceManager callResources;
        private ComponentResourceManager schemaResources;
        private ComponentResourceManager statusResources;
        private Form mainForm;

        /// <summary>The program's main window, where the link's messages are handled.</summary>
        internal Form MainForm => mainForm;
        private Abca.Abca abcaClient;
        private PhoneKeyboard callMonitor;
        private bool finishedLoading;
        private bool isConnected;
        private bool isMonitoring;
        private bool isBlfEnabled;
        private bool bravotecKeyboard;
        private bool hasAhlPlugin;
        private bool traceEnabled;
        private bool hasCallNotifierPlugin;
        private bool ccEnabled;
        private bool isAuthenticated;
        private bool cancelPending;
        private bool isBusy;
        private bool dayMode;
        private bool isAlreadySignedOn;
        private frmMiniMessage miniMessageForm;
        private string lastMessage2;
        private Bitmap avatarImage;
        private string userName;
        private string serverAddress;
        private string deviceName;
        private readonly IpServer primaryServer;
        private readonly IpServer secondaryServer;
        private Abca.Abca.T_FS_FEATURE_STATE featureState;
        private readonly bool isIPv6Supported;
        /// <summary>
        /// Maps a key to a pair of a string and a DateTime, so each cached string carries a time
        /// value alongside it.
        /// </summary>
        private readonly Dictionary<string, Tuple<string, DateTime>> nameCache;
        private readonly List<string> activeNumbers;
        /// <summary>
        /// 2147483647 equals int.MaxValue.
        /// </summary>
        private const int InfiniteTimeout = 2147483647;
        private IIcsFactory icsFactory;
        private List<string> conversationUsers;
        private DevicePresence devicePresence;
        private const int MaxMonitors = 600;
        private OXELib.ApiState apiState;
        private frmDeviceSelectionDialog deviceDialog;
        private RunningMode runningMode;
        private IOperatorEngine operatorEngine;
        private bool isCallBlocked;
        private bool autoTransferOn;
        private bool autoAnswerOn;
        private bool handsFreeOn;
        private ToolStripEx softKeyStrip;
        private ToolStripEx fButtonToolBar;
        private CallQueueList callQueueList;
        private PhoneList phoneList;
        private PhoneListGroup phoneListGroup;
        private CallHistoryEntries callHistoryEntries;
        private CallWindowContainer<Abca.Abca.AbcaCallHandlingMessage> callWindowContainer;
        private UnifiedDirectoryResult directoryResult;
        private OXEUserSettings settingsControl;
        private readonly SuperTooltip superTooltip;
        private readonly ManualResetEvent directoryDone;
        private readonly IContactCenterAgentState agentState;
        /// <summary>
        /// Hides the next field from debugger variable windows; the field itself behaves normally.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isHandlingEvent;
        private const int StateUnknown = -1;
        private const int StateIdle = 0;
        private const int StateActive = 1;
        private const int ModeOff = 0;
        private const int ModeOn = 1;
        private frmOxeWindow oxeWindow;
        /// <summary>
        /// Hides the load flag below from debugger variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isLoaded;
        private const string ReferenceGuid01 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaa";
        private const string ReferenceGuid02 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aab";
        private const string ReferenceGuid03 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aac";
        private const string ReferenceGuid04 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aad";
        private const string ReferenceGuid05 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aae";
        private const string ReferenceGuid06 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaf";
        private const string ReferenceGuid07 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aag";
        private const string ReferenceGuid08 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aah";
        private const string ReferenceGuid09 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aai";
        private const string ReferenceGuid10 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaj";
        private const string ReferenceGuid11 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aak";
        private const string ReferenceGuid12 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aal";
        private const string ReferenceGuid13 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aam";
        private const string ReferenceGuid14 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21aan";
        private const string ReferenceGuid15 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21baa";
        private const string ReferenceGuid16 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21caa";
        private const string ReferenceGuid17 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21abb";
        private const string ReferenceGuid18 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21abc";
        private const string ReferenceGuid19 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21000";
        private const string ReferenceGuid20 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf1";
        private const string ReferenceGuid21 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf2";
        private const string ReferenceGuid22 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf3";
        private const string ReferenceGuid23 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf4";
        private const string ReferenceGuid24 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf5";
        private const string ReferenceGuid25 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf6";
        private const string ReferenceGuid26 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf7";
        private const string ReferenceGuid27 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf8";
        private const string ReferenceGuid28 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf9";
        private const string ReferenceGuid29 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfa";
        private const string ReferenceGuid30 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfb";
        private const string ReferenceGuid31 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfc";
        private const string ReferenceGuid32 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs1";
        private const string ReferenceGuid33 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs2";
        private const string ReferenceGuid34 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs3";
        private const string ReferenceGuid35 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs4";
        private const string ProviderUuid = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs5";
        private const string ReferenceGuid37 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs6";
        private const string ReferenceGuid38 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zsl";
        private const string ReferenceGuid39 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zsr";
        private const string ReferenceGuid40 = "a0d7dd18-1d82-4760-b81e-cc0a2fa21zha";
        private const string ReferenceGuid41 = "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaa";
        private const string ReferenceGuid42 = "a0d7dd18-1d82-4760-b81e-cc0a2fa22aab";
        private const string ReferenceGuid43 = "a0d7dd18-1d82-4760-b81e-cc0a2fa22aac";
        private const string ReferenceGuid44 = "a0d7dd18-1d82-4760-b81e-cc0a2fa22aad";
        private const string ReferenceGuid45 = "a0d7dd18-1d82-4760-b81e-cc0a2fa22aae";
        private const string ExtensionUuid = "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaf";
        private const string ReferenceGuid47 = "a0d7dd18-1d82-4760-b81e-cc0a2fa22aag";
        private const int SecurePort = 4617;
        private const int FunctionKeyCount = 6;
        private const string SoftKey1 = "S1";
        private const string SoftKey2 = "S2";
        private const string SoftKey3 = "S3";
        private const string SoftKey4 = "S4";
        private const string SoftKey5 = "S5";
        private const string SoftKey6 = "S6";
        private const string SoftKeyLeft = "SL";
        private const string SoftKeyRight = "SR";
        private const string FunctionKey1 = "F1";
        private const string FunctionKey2 = "F2";
        private const string FunctionKey3 = "F3";
        private const string FunctionKey4 = "F4";
        private const string FunctionKey5 = "F5";
        private const string FunctionKey6 = "F6";
        private const string FunctionKey7 = "F7";
        private const string FunctionKey8 = "F8";
        private const string DefaultShortcutKey = "F9";
        private const string FunctionKey10 = "F10";
        private const string FunctionKey11 = "F11";
        private const string FunctionKey12 = "F12";
        private const string PluginImageKey = "IMG_PLUGIN";
        private const string VolumeImageKey = "IMG_VOLUME";
        private const string VolumeUpImageKey = "IMG_VOLUP";
        private const string VolumeDownImageKey = "IMG_VOLDN";
        private const string LoudspeakerImageKey = "IMG_LSPK";
        private const string HandsetImageKey = "IMG_HF";
        private const string MuteImageKey = "IMG_MUTE";
        private const string AaImageKey = "IMG_AA";
        private const string AtImageKey = "IMG_AT";
        private const string DayImageKey = "IMG_DAY";
        private const string GdeImageKey = "IMG_GDE";
        private const string SrvImageKey = "IMG_SRV";
        private const string CnxImageKey = "IMG_CNX";
        private const string KeyboardImageKey = "IMG_KB";
        private const string SysMailImageKey = "IMG_SYSMAIL";
        private const string UserMailImageKey = "IMG_USRMAIL";
        private const string TrunkResImageKey = "IMG_TRKRES";
        /// <summary>
        /// Array of per-key state numbers, filled elsewhere in the class.
        /// </summary>
        private int[] keyStates;
        private readonly int[] defaultKeyPriorities;
        private ToolStripMenuItem signOnMenuItem;
        private ContextMenuStripEx contextMenu;
        private ToolStripMenuItem addRecentMenuItem;
        private ToolStripMenuItem removeMenuItem;
        private ToolStripMenuItem removeAllMenuItem;
        private ToolStripMenuItem exportMenuItem;
        internal const string ComponentGuid1 = "9CB8FDF6-7C42-4E27-A344-55C4DD2387BA";
        internal const string ComponentGuid2 = "9CB8FDF6-7C42-4E27-A344-55C4DD2387BB";
        internal const string ComponentGuid3 = "9CB8FDF6-7C42-4E27-A344-55C4DD2387BC";
        internal const string ComponentGuid4 = "9CB8FDF6-7C42-4E27-A344-55C4DD2387BD";
        internal const string ComponentGuid5 = "9CB8FDF6-7C42-4E27-A344-55C4DD2387BE";
        internal const string ComponentGuid6 = "2df29289-3c48-48c1-ad9d-6783497ebea7";
        internal const string ComponentGuid7 = "d02524f3-5b50-4b05-ae1d-5511c3b33ed1";
        internal const string ComponentGuid8 = "FE684ACA-FC88-4DEF-A3C7-AD32C1C074CC";
        internal const string ComponentGuid9 = "3496b331-271d-4917-9a3c-f92249b4bc4d";
        internal const string ComponentGuid10 = "23C86CC7-4DF9-4618-8239-55E76688AB62";
        internal const string ComponentGuid11 = "4D03EFF2-5C76-475B-9E45-DC610B09CF9E";
        internal const string XmlDeclaration = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
        internal const string ConfigGuid = "b8eb6804-3d03-405e-8fa7-bc4895b699c2";
        internal const string KeyboardShortcutsSetting = "KB_ShortCuts";
        internal const string FlashIdSetting = "AHL_FlashId";
        internal const string UseDownFlashSetting = "AHL_UseDownFlash";
        internal const string TrunkSeizureSetting = "TrunkSeizure";
        internal const string IntlCodeSetting = "IntlCode";
        internal const string AreaCodeSetting = "AreaCode";
        internal const string CountryCodeSetting = "CountryCode";
        internal const string ExtensionLengthSetting = "ExtensionLength";
        internal const string FontBaseSizeSetting = "FontBaseSize";
        internal const string PhoneListsSetting = "PhoneLists";
        internal const string ShowQueueOnCallOption = "Opt_ShowQueueOnCall";
        internal const string UseBlindTransferOption = "Opt_UseBlindTransfer";
        internal const string ShowCallAlertOption = "Opt_ShowCallAlert";
        internal const string ShowCallAlertTimeoutOption = "Opt_ShowCallAlertTimeout";
        internal const string UseBlfOption = "Opt_UseBLF";
        internal const string DialByCgiOption = "Opt_DialByCGI";
        internal const string SaveMissedCallsOption = "Opt_SavedMissedCalls";
        internal const string UseDefaultSoftKeyPriorityOption = "Opt_UseDefaultSKeyPrio";
        internal const string SoftKeysSetting = "SKeys";
        internal const string BlfSetting = "BLF";
        internal const string BlfTabAlignmentSetting = "BLF_TabAlignment";
        internal const string BlfAutoAlignItemsSetting = "BLF_AutoAlignItems";
        internal const string BlfGridSizeSetting = "BLF_GridSize";
        internal const string OtSetting = "OT";
        internal const int MaxSoftKeys = 20;
        internal const int MaxRows = 5;
        private OxeMachineSettings machineSettings;
        private OxeUserSettings userSettings;
        /// <summary>
        /// Two-level image lookup: an outer string key selects an inner dictionary of images keyed
        /// by name.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Image>> imageCache;
        internal static int InvalidIndexOne;
        internal static int InvalidIndexTwo;
        internal static int InvalidIndexThree;
        internal static int InvalidIndexFour;
        internal const string EmptyPlaceholder = "___";
        private List<string> callHistoryLines;
        private const int MaxHistoryEntries = 400;
        private const string CallHistoryFileName = "CallHistory.txt";
        private const string HistorySeparator = "<:-||-:>";
        private const int HistoryColumnCount = 2;
        private Abca.Abca.TABCA_DIRECTORY directory;
        internal const string OxeFilesFolder = "OXEFiles";
        internal const string GsvcPrefix = "GSVC";
        internal const string RdvPrefix = "RDV";
        internal const string GuidPrefix = "GUID";
        internal const string MessPrefix = "MESS";
        internal const string MsgPrefix = "MSG";
        internal const string ExtPrefix = "EXT";
        private Dictionary<string, string> contactNames;
        private readonly List<string> pendingDownloads;
        private string currentStatus;
        private bool hasPendingUpdate;
        private int failureCount;
        private Abca.Abca.T_DL_DOWNLOAD_TYPE downloadType;
        private Dictionary<int, string> deviceNames;
        #endregion

        #region Timers
        /// <summary>
        /// Timer callback that sends the next queued start requests: at most one identifier and one
        /// device batch per tick. It stops the timer first, so ticks do not overlap while requests
        /// are being sent.
        /// </summary>
        private void OnBlfTimerElapsed(object sender, System.Timers.ElapsedEventArgs args)
        {
            System.Timers.Timer tmrOxe = this.blfTimer;
            tmrOxe.Stop();
            // When monitoring is off, this returns before the try block, so the finally block
            // never restarts the timer; queued items stay in place until a later
            // StartBlfMonitoring call starts it again.
            if (this.isMonitoring == false)
            {
                return;
            }

            try
            {
                var stateArray = this.BlfQueue;
                // Monitor.Enter with Monitor.Exit in finally behaves like a lock statement on the
                // queue.
                Monitor.Enter(stateArray);
                try
                {
                    string stateText;
                    if (this.BlfQueue.Count > 0)
                    {
                        // Takes the head item so identifiers are sent in the order they were
                        // queued.
                        stateText = this.BlfQueue[0];
                        this.BlfQueue.RemoveAt(0);
                        this.LogVerbose("tmrStartBlfMonitoring_Elapsed()::Starting BLF monitoring on {0}", new object[] {stateText});
                        this.abcaClient.SendAbcaStartBLFMonitor(stateText);
                    }
                }
                finally
                {
                    Monitor.Exit(stateArray);
                }

                // The device queue is locked separately, so the two queues are never both held
                // during a send.
                var deviceArrayList = this.DeviceBatchQueue;
                Monitor.Enter(deviceArrayList);
                try
                {
                    List<Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE> deviceLineList;
                    if (this.DeviceBatchQueue.Count > 0)
                    {
                        deviceLineList = this.DeviceBatchQueue[0];
                        this.DeviceBatchQueue.RemoveAt(0);
                        // Logs only the first device of the batch; batches built by
                        // StartBlfMonitoring hold exactly one device.
                        this.LogVerbose("tmrStartBlfMonitoring_Elapsed()::Starting BLF monitoring on {0}", new object[] {deviceLineList[0]});
                        this.abcaClient.SendAbcaStartBLFMonitor(deviceLineList);
                    }
                }
                finally
                {
                    Monitor.Exit(deviceArrayList);
                }
            }
            catch (Exception ex)
            {
                // An exception from the first block skips the device queue for this tick, but the
                // finally block below still restarts the timer if work remains.
                this.LogException(ex);
            }
            finally
            {
                // Same lock order as in StartBlfMonitoring (identifier queue, then device queue),
                // so the two paths cannot deadlock each other.
                lock (this.BlfQueue)
                {
                    lock (this.DeviceBatchQueue)
                    {
                        if (this.BlfQueue.Any() || this.DeviceBatchQueue.Any())
                        {
                            this.blfTimer.Start();
                        }
                    }
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Parses a queue or phone-number presence identifier of the form "a_b_c" into a
        /// DeviceAddress with three integer parts, for example "1_2_345" gives Network 1, Node 2, LineId 345.
        /// Returns null for any other status type, a null or empty identifier, a wrong part count,
        /// or a part that is not an integer.
        /// </summary>
        private DeviceAddress ParseDeviceAddress(EldaNix.Presence.Base.Model.StatusData statusData)
        {
            // Separator between the three numeric parts of the identifier.
            string text = "_";

            // Only queue and phone-number presence entries use the numeric address form; for every
            // other type this returns null.
            if (statusData.Status.DeviceType != EldaNix.Presence.Base.Enums.StatusType.Queue && statusData.Status.DeviceType != EldaNix.Presence.Base.Enums.StatusType.PhoneNumberPresence)
                return null;
            // IndexOf of 0 or less means no underscore at all, or one in the first position, for
            // example "_1_2"; both are rejected.
            if (string.IsNullOrEmpty(statusData.Identifier) || statusData.Identifier.IndexOf(text, StringComparison.InvariantCulture) <= 0)
                return null;
            // Empty parts are dropped, so "1__2_3" still splits into "1", "2", "3", and a trailing
            // underscore adds no extra part.
            string[] array = statusData.Identifier.Split(text.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Exactly three parts are required; "1_2" or "1_2_3_4" fall through to the null return
            // at the end.
            if (array.Length == 3)
            {
                var data = new DeviceAddress();
                int num;
                // Each part must parse as an int; "1_x_3" returns null at the second part.
                if (!int.TryParse(array[0], out num))
                    return null;
                data.Network = num;
                if (!int.TryParse(array[1], out num))
                    return null;
                data.Node = num;
                if (!int.TryParse(array[2], out num))
                    return null;
                data.LineId = num;
                return data;
            }

            return null;
        }

        /// <summary>
        /// Sum of the sizes of the three monitored-device collections, counting a null collection
        /// as zero.
        /// </summary>
        private int TotalDeviceCount
        {
            get { return (BlfIdentifiers == null ? 0 : BlfIdentifiers.Count) + (GroupDevices == null ? 0 : GroupDevices.Count) + (LineDevices == null ? 0 : LineDevices.Count); }
        }

        /// <summary>
        /// Starts busy-lamp monitoring for one presence entry and returns whether the start request
        /// was sent. Line and panel terminal entries are sent by their identifier, while queue and phone-number
        /// entries are sent as a one-device address list, marked as group for a queue and as line
        /// otherwise. All other types return false.
        /// </summary>
        private bool StartBlfForStatus(EldaNix.Presence.Base.Model.StatusData statusData)
        {
            bool result;
            // The entry is recorded as monitored before any check below, so it is registered even
            // when no request is sent.
            if (!this.IsMonitored(statusData))
            {
                this.RegisterMonitor(statusData);
            }

            // With monitoring or BLF switched off, nothing is sent and the result is false; the
            // registration above is kept.
            if (this.isMonitoring == false || this.isBlfEnabled == false)
            {
                result = false;
            }
            else if (statusData.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.Line || IsPanelTerminal(statusData))
            {
                // A line or panel-terminal entry needs an identifier; a null or empty one gives
                // false without sending.
                if (string.IsNullOrEmpty(statusData.Identifier))
                    result = false;
                else
                    result = this.abcaClient.SendAbcaStartBLFMonitor(statusData.Identifier);
            }
            else if (!(statusData.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.Queue || statusData.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.PhoneNumberPresence))
            {
                result = false;
            }
            else
            {
                // A null address (malformed identifier) gives false and sends nothing.
                var address = this.ParseDeviceAddress(statusData);
                if (address == null)
                    result = false;
                else
                {
                    var list = new List<Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE>();
                    // Queue entries are sent as a group device, phone-number entries as a line
                    // device; the parsed Network, Node and LineId fill the rest.
                    var item = new Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE
                    {
                        Type = statusData.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.Queue ? Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType.Group : Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType.Line,
                        Network = address.Network,
                        Node = address.Node,
                        Value = address.LineId
                    };
                    list.Add(item);
                    // The result is whatever the client returns for the one-device list.
                    result = this.abcaClient.SendAbcaStartBLFMonitor(list);
                }
            }

            return result;
        }

        /// <summary>
        /// Sends a stop request for one presence entry and returns whether it was sent. It uses the
        /// same type dispatch and address parsing as StartBlfForStatus, but does not check the
        /// monitoring or BLF flags and does not touch the registration.
        /// </summary>
        private bool StopBlfForStatus(EldaNix.Presence.Base.Model.StatusData statusData)
        {
            bool result;
            if (statusData.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.Line || IsPanelTerminal(statusData))
            {
                // A null or empty identifier gives false; no request is sent.
                if (string.IsNullOrEmpty(statusData.Identifier))
                    result = false;
                else
                    result = this.abcaClient.SendAbcaStopBLFMonitor(statusData.Identifier);
            }
            else if (!(statusData.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.Queue || statusData.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.PhoneNumberPresence))
            {
                // Types other than line, panel terminal, queue and phone number cannot be stopped
                // and return false.
                result = false;
            }
            else
            {
                var address = this.ParseDeviceAddress(statusData);
                if (address == null)
                    result = false;
                else
                {
                    var list = new List<Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE>();
                    var item = new Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE
                    {
                        Type = statusData.Status.DeviceType == EldaNix.Presence.Base.Enums.StatusType.Queue ? Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType.Group : Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType.Line,
                        Network = address.Network,
                        Node = address.Node,
                        Value = address.LineId
                    };
                    list.Add(item);
                    result = this.abcaClient.SendAbcaStopBLFMonitor(list);
                }
            }

            return result;
        }

        /// <summary>
        /// Reports a communication error to the operator engine for the OXE provider; in any state
        /// other than Online the call does nothing.
        /// </summary>
        private void ReportCommError()
        {
            if (this.apiState == ApiState.Online)
            {
                this.operatorEngine.OnPresenceProviderCommError(EldaNix.Presence.Base.Enums.ProviderType.OXE, true);
            }
        }
        #endregion

        #region Action key event management
        /// <summary>
        /// Enables BLF and queues start requests for every known identifier and device, leaving the
        /// timer to send them one per tick.
        /// </summary>
        private void StartBlfMonitoring()
        {
            this.LogInfo("StartBLFMonitoring()", Array.Empty<object>());
            // Set before queuing so later StartBlfForStatus calls can send right away.
            this.isBlfEnabled = true;

            // The identifier queue is rebuilt only when there are identifiers; with none, anything
            // queued earlier stays.
            if (this.BlfIdentifiers?.Count > 0)
            {
                lock (this.BlfQueue)
                {
                    this.BlfQueue.Clear();
                    foreach (var identifier in this.BlfIdentifiers)
                    {
                        this.BlfQueue.Add(identifier);
                    }
                }
            }

            // Device batches are appended without clearing earlier entries, so each call adds
            // every group device again.
            if (this.GroupDevices?.Count > 0)
            {
                foreach (var groupDevice in this.GroupDevices)
                {
                    var device = new Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE()
                    {
                        Network = groupDevice.Network,
                        Node = groupDevice.Node,
                        Value = groupDevice.LineId,
                        Type = Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType.Group
                    };

                    // Each device gets its own one-element batch, so the timer sends one device
                    // per request.
                    var deviceList = new List<Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE> { device };
                    lock (this.DeviceBatchQueue)
                    {
                        this.DeviceBatchQueue.Add(deviceList);
                    }
                }
            }

            if (this.LineDevices?.Count > 0)
            {
                // Line devices follow the group devices in the queue and are marked as Line rather
                // than Group.
                foreach (var lineDevice in this.LineDevices)
                {
                    var device = new Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE()
                    {
                        Network = lineDevice.Network,
                        Node = lineDevice.Node,
                        Value = lineDevice.LineId,
                        Type = Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE.LineType.Line
                    };

                    var deviceList = new List<Abca.Abca.TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE> { device };
                    lock (this.DeviceBatchQueue)
                    {
                        this.DeviceBatchQueue.Add(deviceList);
                    }
                }
            }

            // The timer is started only if something was queued; both locks are taken in the same
            // order as in the timer handler.
            lock (this.BlfQueue)
            {
                lock (this.DeviceBatchQueue)
                {
                    if (this.BlfQueue.Any() || this.DeviceBatchQueue.Any())
                    {
                        this.blfTimer.Start();
                    }
                }

            }
        }
        #endregion
    }
}
