/*
 * Sets up the phone adapter's starting state and connects it to its event sources. The constructor
 * resets the flags and creates the collections, the timer, the resource managers and one or two
 * loopback command servers. InitializeAbca subscribes handlers to the ABCA client's events. Local
 * clients send "makecall=number" or "takecall" text, which HandleServerData acknowledges, parses,
 * and turns into a dial or an answer. ABCA session acks, ready notices and errors set isConnected,
 * isMonitoring and heldQueueEnabled. HandleAbcaError then calls UpdateConnectionState, which reads
 * isConnected, connectionSuspended and isCallBlocked to switch the call windows, the status bar
 * and the sign-on menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Lormevan.OXE.Culture;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using static EldaNix.Operator.Interfaces.Objects.OXEMaintenanceStatistics;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Sockets;
using EldaNix.Windows.Forms.Rendering;
using Lormevan.OXE.Abca;
using Lormevan.OXE.CallHistory;
using EldaNix.Integration.ICS.OT.Translations;
using static Lormevan.OXE.Abca.Abca;

namespace Lormevan.OXE
{
    /// <summary>
    /// This object implement the Lormevan OmniPCX Enterprise Telephone Adapter for supporting a 4059 phone set
    /// </summary>
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        #region Private Fields ...
        /// <summary>
        /// Counts keyed by SKeyInfo; the field is readonly, so only the contents of this one
        /// dictionary change, never the instance.
        /// </summary>
        private readonly Dictionary<SKeyInfo, int> keyCounts = new Dictionary<SKeyInfo, int>();
        private readonly Dictionary<SKeyInfo, int> keyInfoOffsets = new Dictionary<SKeyInfo, int>();

        /// <summary>
        /// Starts as the camp-on list, so any code reading it before a change uses E_LIST_CAMP_ON.
        /// </summary>
        private T_LIST_NUMBER heldListNumber = T_LIST_NUMBER.E_LIST_CAMP_ON;
        private bool isBlindTransferPending = false;
        private bool fastCallPending = false;
        /// <summary>
        /// Set by HandleStartSessionAck from the minor ABCA version of the extended session; stays
        /// false if that ack never arrives.
        /// </summary>
        private bool heldQueueEnabled = false;
        private string lastMessage = string.Empty;

        /// <summary>
        /// List of keys currently occupied (in use)
        /// </summary>
        private List<int> pendingKeys = null;

        /// <summary>
        /// Key Information
        /// Dictionary<Key Index, Key Information Object>
        /// </summary>
        private Dictionary<int, TKEY_INFO> keyInfoById = null;

        /// <summary>
        /// ABCA Key Function Code
        /// Dictionary<Key Function Code, Key Index>
        /// </summary>
        private Dictionary<T_KF_KEY_FUNCT, int> fixedKeyNumbers = null;

        /// <summary>
        /// Messages in status bar dictionary
        /// </summary>
        private readonly Dictionary<string, ToolStripItem> statusBarItems = null;

        /// <summary>
        /// Page counting starts at 1, not 0.
        /// </summary>
        private int currentPage = 1;

        private int messageFlags = 32769;

        /// <summary>
        /// Stays null until a download bar is created; on disconnect UpdateConnectionState removes
        /// it from the status bar when it is non-null, but does not reset the field.
        /// </summary>
        private ToolStripProgressBar downloadProgressBar = null;

        private string currentFileName = string.Empty;

        /// <summary>
        /// While true and connected, UpdateConnectionState disables every status bar button and the
        /// sign-on menu. The disconnected path of that method resets it to false.
        /// </summary>
        private bool connectionSuspended = false;

        private bool includeSystemFiles = false;

        private int retryCount = 0;
        #endregion

        /// <summary>
        /// Puts every connection and feature flag into its off state and creates all collections
        /// before any event can arrive. It then builds the loopback command servers, the resource
        /// managers and the tooltip, and loads skins last.
        /// </summary>
        public OXELib()
        {
            finishedLoading                              = false;
            isConnected                                  = false;
            isMonitoring                                 = false;
            isBlfEnabled                                 = false;
            isCallBlocked                                = false;
            autoAnswerOn                                 = false;
            autoTransferOn                               = false;
            handsFreeOn                                  = false;
            hasPendingUpdate                             = false;
            bravotecKeyboard                                  = false;
            hasAhlPlugin                                 = false;
            traceEnabled                                 = false;
            hasCallNotifierPlugin                        = false;
            failureCount                                 = 0;

            // Initialize elements
            blfTimer                                     = new System.Timers.Timer(100);
            // The timer fires every 100 ms once started, but the constructor only attaches
            // OnBlfTimerElapsed and does not start it.
            blfTimer.Elapsed                            += new System.Timers.ElapsedEventHandler(OnBlfTimerElapsed);
            // keyStates gets eight slots. defaultKeyPriorities gets twelve, the same count as the
            // function keys numbered 1 to 12 elsewhere in this file.
            keyStates                                    = new int[8];
            defaultKeyPriorities                         = new int[12];
            contactNames                                 = new Dictionary<string, string>();
            callHistoryLines                             = new List<String>();
            // statusBarItems is readonly with a null initializer, and this constructor assignment
            // replaces that null. As a result, the null checks in UpdateConnectionState pass after
            // construction.
            statusBarItems                               = new Dictionary<string, ToolStripItem>();
            pendingDownloads                             = new List<string>();

            lastMessage2                                 = string.Empty;
            avatarImage                                  = new Bitmap(1, 1);
            userName                                     = string.Empty;
            serverAddress                                = string.Empty;
            deviceName                                   = string.Empty;
            featureState                                 = T_FS_FEATURE_STATE.E_FS_OFF;
            directory                                    = new TABCA_DIRECTORY();
            conversationUsers                            = new List<String>();
            // The 1000 is only an initial capacity that avoids early regrowth; the lists can still
            // grow past it.
            BlfIdentifiers                               = new List<string>(1000);
            ExcludedIdentifiers                          = new List<string>(1000);
            GroupDevices                                 = new List<DeviceAddress>();
            LineDevices                                  = new List<DeviceAddress>();
            BlfQueue                                     = new List<string>(1000);
            DeviceBatchQueue                             = new List<List<TABCA_DEVICE_STATUS.TABCA_NEW_LINE_DEVICE>>();
            // Waiters on directoryDone block until it is set, because the event starts unsignaled;
            // directoryResult holds an empty result until then.
            directoryResult                              = CreateEmptyResult();
            directoryDone                                = new System.Threading.ManualResetEvent(false);

            machineSettings = new OxeMachineSettings();
            userSettings = new OxeUserSettings();

            callHistoryEntries = new CallHistoryEntries();

            // Default shortcuts are registered before the servers and resources exist, so this
            // step must not depend on them.
            RegisterDefaultShortcuts();

            // Initialize TCP server to allow make call function
            primaryServer = new IpServer(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, ServerPort), false);
            // Each server accepts one client connection at a time.
            primaryServer.MaxConnections = 1;
            // Both servers share the same handlers, so HandleServerData uses the sender's address
            // family to pick the server that sends the reply.
            primaryServer.OnConnected += HandleServerConnected;
            primaryServer.OnDisconnected += HandleServerDisconnected;
            primaryServer.OnDataReceived += HandleServerData;
            primaryServer.OnException += HandleServerException;
            primaryServer.OnMessage += HandleServerMessage;

            // Initialize the IPv6 make call server when supported
            isIPv6Supported = System.Net.Sockets.Socket.OSSupportsIPv6;
            // The IPv6 server is only created when the OS supports IPv6. HandleServerData also
            // checks isIPv6Supported before replying through it.
            if (isIPv6Supported) 
            {
                secondaryServer = new IpServer(new System.Net.IPEndPoint(System.Net.IPAddress.IPv6Loopback, ServerPort), false);
                secondaryServer.MaxConnections = 1;
                secondaryServer.OnConnected += HandleServerConnected;
                secondaryServer.OnDisconnected += HandleServerDisconnected;
                secondaryServer.OnDataReceived += HandleServerData;
                secondaryServer.OnException += HandleServerException;
                secondaryServer.OnMessage += HandleServerMessage;
            }

            #region Resources ...
            // Field names do not match the resource types they load. For example, resources2 reads
            // the General resources, which HandleVersionConflict uses for the OXE.VersionConflict
            // text.
            resources2        = new ComponentResourceManager(typeof(Lormevan.OXE.Culture.General));
            generalResources  = new ComponentResourceManager(typeof(Lormevan.OXE.Culture.CallHandling));
            callResources     = new ComponentResourceManager(typeof(Lormevan.OXE.Culture.CallFunctions));
            defaultResources  = new ComponentResourceManager(typeof(Lormevan.OXE.Culture.OperatorKeys));
            menuResources     = new ComponentResourceManager(typeof(Lormevan.OXE.Culture.StatusImages));
            schemaResources   = new ComponentResourceManager(typeof(Lormevan.OXE.Culture.Settings));
            resources         = new ComponentResourceManager(typeof(Lormevan.OXE.Culture.Presence));
            statusResources   = new ComponentResourceManager(typeof(EldaNix.Integration.ICS.OT.Translations.SettingsView));
            #endregion

            superTooltip = new DevComponents.DotNetBar.SuperTooltip();
            superTooltip.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // A false value here places the tooltip away from below the control; the duration and
            // minimum size follow below.
            superTooltip.PositionBelowControl = false;
            superTooltip.TooltipDuration = 0;
            superTooltip.MinimumTooltipSize = default(Size);

            // Maps a key to a name paired with a DateTime, so each cached name carries its own
            // timestamp.
            nameCache = new Dictionary<string, Tuple<string, DateTime>>();
            apiState = default(ApiState);
            agentState = new AgentState();
            imageCache = new Dictionary<string, Dictionary<string, Image>>();
            activeNumbers = new List<string>();

            // Skins load after the resource managers and image cache exist, so LoadSkins can rely
            // on them.
            LoadSkins();
        }

        #region TCP processing ...
        // Callback method called once the make call request server has received data
        private void HandleServerData(object sender, IpServerDataEventArgs e)
        {
            // Logs only the payload length, not its contents.
            LogVerbose("cgiMakeCallServer_OnDataReceived({0})", e.Data.Length);
            try
            {
                // Command received structure is :
                // 1/ makecall=number
                // 2/ takecall=1
                // An ACK is returned when data is received
                string command = Encoding.Default.GetString(e.Data).Trim();
                // A payload that is empty or all whitespace is dropped before any ACK is sent.
                if (string.IsNullOrEmpty(command)) return;

                // get a command
                string[] cmd = command.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // RemoveEmptyEntries means "=" alone gives an empty array, which is dropped here,
                // and "makecall==123" still gives ["makecall","123"]. In "makecall=12=34", only
                // "12" is used and the rest is ignored.
                if (cmd.Length == 0) return;
                bool ipv6 = e.IpEndPoint.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6;
                // The command name is lowercased, so "MakeCall" and "TAKECALL" also match.
                string cmd_type = cmd[0].ToLower().Trim();
                byte[] ack = Encoding.Default.GetBytes("4059 ACK");
                // The ACK goes to every non-empty command, including unknown ones, before the
                // switch runs. It returns on the connection index of the server the request came
                // in on. An IPv6 request while isIPv6Supported is false gets no ACK.
                if (ipv6 && isIPv6Supported) secondaryServer.Send(e.Index, ack); else if (!ipv6) primaryServer.Send(e.Index, ack);
                switch (cmd_type)
                {
                    case "makecall":
                        // "makecall" without a value leaves the switch, so no call is placed.
                        if (cmd.Length <= 1)
                        {
                            break;
                        }

                        // extract the number
                        string makecall_value = cmd[1].Replace(";", string.Empty).ToLower().Trim();
                        // Trace of "makecall=+33 12;": cmd[1] is "+33 12;", the semicolon is
                        // removed to give "+33 12", and the plus is stripped below to give "33
                        // 12". That value is dialed only if IsValidKeySequence accepts it.
                        if (string.IsNullOrEmpty(makecall_value)) return;

                        // remove '+'
                        makecall_value = makecall_value.Replace("+", string.Empty).Trim();

                        // only dial valid key sequences
                        if (IsValidKeySequence(makecall_value))
                        {
                            // A sequence that fails validation is silently dropped; the client has
                            // already received its ACK.
                            MakeCall(makecall_value);
                        }
                        break;

                    case "takecall":
                        // Anything after "takecall=" is ignored, and a bare "takecall" also
                        // answers.
                        AnswerCall();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a bad request does not escape the
                // server's data callback.
                LogException(ex);
            }
        }

        // Callback method called once the make call request server has disconnected
        private void HandleServerDisconnected(object sender, IpServerErrorEventArgs e)
        {
            LogVerbose("cgiMakeCallServer_OnDisconnected()");
        }

        // Callback method called once the make call request server is now connected
        private void HandleServerConnected(object sender, IpServerErrorEventArgs e)
        {
            LogVerbose("cgiMakeCallServer_OnConnected()");
        }

        /// <summary>
        /// Forwards the number to ExternalMakeCall and discards the out result.
        /// </summary>
        private void RequestExternalCall(object sender, string e)
        {
            bool r;
            ExternalMakeCall(e, true, out r, false);  
        }
        #endregion

        /// <summary>
        /// Applies the active color profile to a form
        /// </summary>
        private void ApplyColorProfile(Form form)
        {
            ColorProfile profile = ColorProfile.ActiveProfile;
            // ApplyProfile takes its argument by ref, and a property cannot be passed by ref, so
            // the active profile is copied into a local first.
            ColorProfile.ApplyProfile(form, ref profile);
        }

        #region Error handling ...
        /// <summary>
        /// Returns a <see cref="string"/> with message information
        /// using an <see cref="L3STATUS"/> value as a parameter.
        /// </summary>
        /// <param name="L3Status"><see cref="L3STATUS"/> value.</param>
        /// <returns>The requested <see cref="string"/>.</returns>
        private string DescribeL3Status(L3STATUS L3Status)
        {
            // Each known status maps to text that starts with the layer-3 phase it belongs to
            // (L3OPEN, L3RECV, L3SEND, L3CLS or L3OK).
            switch (L3Status)
            {
                case L3STATUS.L3CLSBYUSER:
                    return "L3CLS, abcacom closed by user";

                case L3STATUS.L3NOACCDEFINED:
                    return "L3OPEN, no access defined for this session";

                case L3STATUS.L3OK:
                    return "L3OK, ok";

                case L3STATUS.L3OPL2NOTSTART:
                    return "L3OPEN, l2 module isn't started";

                case L3STATUS.L3OPNERROR:
                    return "L3OPEN, general open error";

                case L3STATUS.L3OPNFULL:
                    return "L3OPEN, abcacom session is full";

                case L3STATUS.L3OPNINITFAIL:
                    return "L3OPEN, l2 protocol init failed";

                case L3STATUS.L3OPNINITL2:
                    return "L3OPEN, l2 protocol is initialising";

                case L3STATUS.L3OPNINVALIDST:
                    return "L3OPEN, invalid l2 protocol state";

                case L3STATUS.L3OPNLOGINFAIL:
                    return "L3OPEN, V24+ login failed";

                case L3STATUS.L3OPNNOTSUPP:
                    return "L3OPEN, l2 protocol is not supported";

                case L3STATUS.L3OPNSESSAOPN:
                    return "L3OPEN, session already opened";

                case L3STATUS.L3OPNTIMEOUT:
                    return "L3OPEN, end of open timeout";

                case L3STATUS.L3OPNUNDEFL2:
                    return "L3OPEN, l2 protocol was not defined";

                case L3STATUS.L3OPNUNKNOWNL2:
                    return "L3OPEN, l2 protocol is unknown";

                case L3STATUS.L3RXLINKDOWN:
                    return "L3RECV, link down";

                case L3STATUS.L3RXLINKUP:
                    return "L3RECV, link up";

                case L3STATUS.L3RXPROTO_ERR:
                    return "L3RECV, protocol err. for ack message";

                case L3STATUS.L3RXTIMEOUT:
                    return "L3RECV, timeout for ack message";

                case L3STATUS.L3TXL2DOWN:
                    return "L3SEND, layer 2 protocol down";

                case L3STATUS.L3TXL2FAIL:
                    return "L3SEND, layer 2 failed to send";

                case L3STATUS.L3TXNOTCONFIG:
                    return "L3SEND, port not configured";
            }
            // Any value not listed falls through to here and is shown through the enum's ToString,
            // which gives the name or, for an undefined value, the number.
            return "Unknown status: " + L3Status;
        }

        /// <summary>
        /// Handle errors from the underlying ABCA-library
        /// </summary>
        /// <param name="abcaApiMessageHeader">Message header</param>        
        private void HandleAbcaError(AbcaMessage.T_MSG_API_HEADER abcaApiMessageHeader)
        {
            // Every header is logged, including successful ones, before any filtering.
            LogVerbose("HandleAbcaError:Name:{0}, MsgId:{1}, State:{2}, Status:{3}, TranId:{4}",
                        abcaApiMessageHeader.app_name,
                        abcaApiMessageHeader.message_id,
                        abcaApiMessageHeader.sess_state,
                        abcaApiMessageHeader.sess_status,
                        abcaApiMessageHeader.trans_id);

            // L3OK only hides an existing notification and returns, leaving the connection flags
            // as they are.
            if (abcaApiMessageHeader.sess_status == L3STATUS.L3OK)
            {
                operatorEngine.HideMessageNotification(this);
                if (traceEnabled) AddMaintenanceStatistics(OXEMaintenanceType.TechnicalNetwork, "L3OK");
                return;
            }

            try
            {
                // Failing directory query and directory info acks are not treated as a lost
                // connection; nothing beyond the verbose log happens for them.
                if (abcaApiMessageHeader.message_id != TABCA_MESSAGES.M_DIR_QUERY_ACK
                        && abcaApiMessageHeader.message_id != TABCA_MESSAGES.M_DIR_GET_INFO_ACK)
                {
                    string abcaStatus = DescribeL3Status(abcaApiMessageHeader.sess_status);

                    StringBuilder sb = new StringBuilder(Environment.NewLine + "*************** ABCA Communication Error ***************" + Environment.NewLine);
                    sb.AppendFormat("app_name:{0}{1}", abcaApiMessageHeader.app_name, Environment.NewLine);
                    sb.AppendFormat("message_id:{0}{1}", abcaApiMessageHeader.message_id, Environment.NewLine);
                    sb.AppendFormat("sess_state:{0}{1}", abcaApiMessageHeader.sess_state, Environment.NewLine);
                    sb.AppendFormat("sess_status:{0} ({1}){2}", abcaApiMessageHeader.sess_status, abcaStatus, Environment.NewLine);
                    sb.AppendFormat("trans_id:{0}{1}", abcaApiMessageHeader.trans_id, Environment.NewLine);
                    sb.AppendLine("****************************************************");

                    DebugOutput(LogLevels.Debug, sb.ToString());

                    // The statistic is recorded before the timeout check, so timeouts that are
                    // then ignored are still counted.
                    if (traceEnabled) 
                        AddMaintenanceStatistics(OXEMaintenanceType.NetworkTimeOut, abcaStatus);
                    // A timeout while connected is ignored
                    if (isConnected && (abcaApiMessageHeader.sess_status == L3STATUS.L3OPNTIMEOUT))
                    {
                        // Only L3OPNTIMEOUT while connected is skipped. The same status while
                        // disconnected goes on to the failure path.
                        LogVerbose("Timout fired from lormevan api, ignoring...");
                        return;
                    }
                    // Show connection error message
                    operatorEngine.ShowMessageNotification(this, string.Format("OmniPCX Communication Failure::{0}:{1}", abcaApiMessageHeader.app_name
                                                                                                            , DescribeL3Status(abcaApiMessageHeader.sess_status)));

                    // The flags are cleared before UpdateConnectionState because that method
                    // branches on isConnected. With it false, the method takes the disconnected
                    // path and clears the windows.
                    isConnected = false;
                    isMonitoring = false;
                    isBlfEnabled = false;
                    operatorEngine.SignedOnState(false);
                    UpdateConnectionState(false);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Enable/disable components on the EldaNix suite related to their interaction with OXE
        /// </summary>
        /// <param name="connected">Enable/Disable</param>
        private void UpdateConnectionState(bool connected = false)
        {
            // The branch follows the isConnected field, not the parameter. The parameter only
            // decides, inside the connected branch, whether both call windows show the timeout
            // image.
            if (isConnected)
            {
                if (connected)
                {
                    callWindowContainer.CallWindowLeft.InformationImage = FindImage("CallWindow.Timeout", "");
                    callWindowContainer.CallWindowRight.InformationImage = FindImage("CallWindow.Timeout", "");
                    callWindowContainer.CallWindowLeft.InformationMode = true;
                    callWindowContainer.CallWindowRight.InformationMode = true;
                }
                else
                {
                    callWindowContainer.CallWindowLeft.InformationMode = false;
                    callWindowContainer.CallWindowRight.InformationMode = false;
                }
                operatorEngine.HideMessageNotification(this);

                // The IMG_CNX item's Tag must be a StatusBarItemInfo, or the cast throws.
                if (statusBarItems != null && statusBarItems.Keys.Contains("IMG_CNX"))
                {
                    ((StatusBarItemInfo)this.statusBarItems["IMG_CNX"].Tag).Active = true;
                    statusBarItems["IMG_CNX"].Image = FindImage("StatusBar.AbcaConnected", "");
                }

                // A suspended connection disables everything and returns early; the flag is only
                // cleared on the disconnected path below.
                if (connectionSuspended)
                {
                    SetStatusBarButtonsEnabled(FeatureFlag.All, false);
                    if (signOnMenuItem != null) signOnMenuItem.Enabled = false;
                    return;
                }

                if (signOnMenuItem != null)
                {
                    signOnMenuItem.Enabled = true;
                    // The sign-on menu check mirrors isCallBlocked.
                    signOnMenuItem.CheckState = isCallBlocked ? CheckState.Checked : CheckState.Unchecked;
                }

                // When isCallBlocked is true, all buttons are enabled, except Update unless an
                // update is pending. Otherwise only SignOn stays enabled and the status bar is
                // disabled.
                if (isCallBlocked)
                {
                    SetStatusBarButtonsEnabled(FeatureFlag.All, true);
                    if (!hasPendingUpdate) SetStatusBarButtonsEnabled(FeatureFlag.Update, false);
                    SetStatusBarEnabled(true);
                }
                else
                {
                    SetStatusBarButtonsEnabled(FeatureFlag.All, false);
                    SetStatusBarButtonsEnabled(FeatureFlag.SignOn, true);
                    SetStatusBarEnabled(false);
                }
                return;
            }

            // Disconnected path: both call windows are cleared and switched to the no-connection
            // image.
            callWindowContainer.CallWindowLeft.ClearAll();
            callWindowContainer.CallWindowRight.ClearAll();
            callWindowContainer.CallWindowLeft.InformationImage = FindImage("CallWindow.NoCnx", "");
            callWindowContainer.CallWindowRight.InformationImage = FindImage("CallWindow.NoCnx", "");
            callWindowContainer.CallWindowLeft.InformationMode = true;
            callWindowContainer.CallWindowRight.InformationMode = true;
            // Turns the keyboard mode off only when bravotecKeyboard is set, because only then is
            // callMonitor expected.
            if (bravotecKeyboard) callMonitor.SetKeyboardMode(PhoneKeyboard.KeyboardMode.Off);

            if (statusBarItems != null && statusBarItems.Keys.Contains("IMG_CNX"))
            {
                ((StatusBarItemInfo)this.statusBarItems["IMG_CNX"].Tag).Active = false;
                statusBarItems["IMG_CNX"].Image = FindImage("StatusBar.AbcaDisconnected", "");
            }

            if (signOnMenuItem != null) signOnMenuItem.Enabled = false;
            SetStatusBarButtonsEnabled(FeatureFlag.All, false);
            // Runs ToggleFunctionKey on each function key from 1 to 12 inclusive.
            for (int key = 1; key <= 12; key++)
            {
                ToggleFunctionKey(key);
            }
            ReportCommError();

            if (downloadProgressBar != null)
            {
                operatorEngine.RemoveStatusbarItem(downloadProgressBar);
            }
            // Clearing the suspension here means the next connected update starts unsuspended.
            connectionSuspended = false;
        }
        #endregion

        /// <summary>
        /// Initializes the USB keyboard attached to the main window
        /// </summary>
        /// <param name="errorMessage">Error message when initialization failed</param>
        /// <returns>Result if operation was a success or not</returns>
        private bool InitializeKeyboard(out string errorMessage)
        {
            errorMessage = string.Empty;

            // The main form's window handle is passed to InitKeyboard below, so without a form the
            // method fails with a message instead of throwing.
            if (mainForm == null || mainForm.Handle == IntPtr.Zero)
            {
                errorMessage = "Invalid parent, can't initialize keyboard";
                return false;
            }
            callMonitor = new PhoneKeyboard(this, CultureInfo.CurrentCulture);
            // On failure, the error text from InitKeyboard is returned as is, and no event
            // handlers are attached.
            if (!callMonitor.InitKeyboard(mainForm.Handle, out errorMessage)) return false;
            callMonitor.KeyReleased += new PhoneKeyboard.KeyEventHandler(this.OnKeyboardEvent);
            callMonitor.ReadFailed += new PhoneKeyboard.KeyboardErrorHandler(this.OnKeyboardLost);
            callMonitor.KeyboardLost += new PhoneKeyboard.KeyboardErrorHandler(this.ShowFatalKeyboardError);
            // Blocks the calling thread for one second between switching the keyboard mode on and
            // off.
            callMonitor.SetKeyboardMode(PhoneKeyboard.KeyboardMode.On);
            System.Threading.Thread.Sleep(1000);
            callMonitor.SetKeyboardMode(PhoneKeyboard.KeyboardMode.Off);
            LogVerbose("Successfully initialized Lormevan-Lucent USB Keyboard.");
            return true;
        }

        /// <summary>
        /// The empty body means any timer bound to this handler does nothing on each tick.
        /// </summary>
        private void HandleTimerTick(object sender, System.Timers.ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// Initialize the ABCA connection and subscribe to its events
        /// </summary>
        private void InitializeAbca()
        {
            // The client is created and subscribed only once, so repeated calls do not attach the
            // handlers twice. The version log below still runs on every call.
            if (abcaClient == null)
            {
                LogVerbose("Initializing abca");
                abcaClient = new Abca.Abca(this);
                abcaClient.OnAbcaStartSessionAck += new Abca.Abca.ABCAStartSessionAckDelegate(HandleStartSessionAck);
                abcaClient.OnAbcaAlarm += new Abca.Abca.ABCAAlarmDelegate(OnAbcaAlarm);
                abcaClient.OnAbcaCallByName += new Abca.Abca.ABCADirectoryDelegate(HandleDirectoryResults);
                abcaClient.OnAbcaCallHandling += new Abca.Abca.ABCACallHandingDelegate(HandleCall);
                abcaClient.OnAbcaCallWaiting += new Abca.Abca.ABCAWaitingCallDelegate(OnWaitingCall);
                abcaClient.OnAbcaBLFMonitor += new Abca.Abca.ABCADeviceStatusDelegate(OnDeviceStatus);
                abcaClient.OnAbcaDeviceFeature += new Abca.Abca.ABCADeviceFeatureDelegate(OnDeviceFeature);
                abcaClient.OnAbcaDigit += new Abca.Abca.ABCADigitDelegate(OnDigit);
                // Session errors reach HandleAbcaError through the HandleApiHeader adapter.
                abcaClient.OnAbcaError += new Abca.Abca.ABCASessionStateDelegate(HandleApiHeader);
                abcaClient.OnAbcaKeyInfo += new Abca.Abca.ABCAKeyInfoDelegate(HandleKeyInfo);
                abcaClient.OnAbcaMsgKey += new Abca.Abca.ABCAMsgKeyDelegate(HandleMsgKey);
                abcaClient.OnAbcaPCXDateTime += new Abca.Abca.ABCADateTimeDelegate(HandleDateTime);
                abcaClient.OnAbcaReady += new Abca.Abca.ABCAReadyDelegate(HandleSessionReady);
                abcaClient.OnAbcaMenuDisplay += new Abca.Abca.ABCAMenuDisplayDelegate(OnMenuDisplay);
                abcaClient.OnAbcaWinExtension += new Abca.Abca.ABCAWinExtensionDelegate(OnAbcaWinExtension);
                abcaClient.OnAbcaWinWindow += new Abca.Abca.ABCAWinWindowDelegate(OnAbcaWinWindow);
                abcaClient.OnAbcaDownload += new Abca.Abca.ABCADownloadDelegate(OnAbcaDownload);
                abcaClient.OnAbcaAlternateCall += new Abca.Abca.ABCAAlternateCallDelegate(HandleAlternateCall);
                abcaClient.OnAbcaTextOutput += new Abca.Abca.ABCATextOutputDelegate(HandleTextOutput);
                abcaClient.OnAbcaMessageNotification += new Abca.Abca.ABCAMessageNotificationDelegate(ShowMiniMessage);
                abcaClient.OnAbcaTerminateSession += new Abca.Abca.ABCATerminateSessionDelegate(HandleSessionTerminated);
                abcaClient.OnAbcaBLFMonitorStartAck += new Abca.Abca.ABCAStartMonitorAckDelegate(OnMonitorAck);
                abcaClient.OnAbcaDeviceStatusAck += new Abca.Abca.ABCADeviceStatusAckDelegate(OnDeviceStatusAck);
                abcaClient.OnAbcaAssociatedDevice += new Abca.Abca.ABCAAssociatedDeviceDelegate(SetWindowTitle);
                abcaClient.OnAbcaInvalidPcxVersion += new Abca.Abca.ABCAInvalidPCXVersionDelegate(HandleVersionConflict);
                abcaClient.OnAbcaProgKeyUpdateAck += new Abca.Abca.ABCAGeneralCauseDelegate(HandleProgKeyUpdateAck);
                abcaClient.OnAbcaBadDevice += new EventHandler(HandleDeviceError);
            }
            // Queries the client library's version on every call, including when the client
            // already existed.
            LogVerbose("Initiating abca, version of eldanixAbca.Abca.dll is {0}", abcaClient.SendAbcaGetDllVersion());            
        }

        #region ABCA callback methods ...
        /// <summary>
        /// Handles response for request to start the Programming Key update session.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="cause"> The cause. </param>
        private void HandleProgKeyUpdateAck(object sender, T_C_CAUSE cause)
        {
            LogVerbose("abca_OnAbcaProgKeyUpdateAck()::{0}", cause);
        }

        /// <summary>
        /// Handle version conflicts over the ABCA-library
        /// </summary>
        /// <param name="sender"> Object invoking this callback</param>                
        private void HandleVersionConflict(object sender, T_SW_SOFTWARE lastInstalled, T_SW_SOFTWARE currentInstalled)
        {
            // Show Version conflict notification
            string message = string.Empty;

            // If the resource is missing or formatting fails, the fixed fallback text is shown
            // instead.
            try { message = string.Format(resources2.GetString("OXE.VersionConflict"), lastInstalled, currentInstalled); }
            catch { message = "OmniPCX version conflict"; }
            operatorEngine.ShowMessageNotification(this, message);
        }

        /// <summary>
        /// Handles the acknowledge of a started ABCA session
        /// </summary>
        private void HandleStartSessionAck(object sender, TABCA_STARTSESSION_ACK_INFO startSessionInfo)
        {
            // SessionId is logged as hex with at least two digits.
            LogVerbose("abca_OnAbcaStartSessionAck()::Session:{0}, Id:{1}, Cause:{2}, Lic:{3}, Ver:{4}, Node:{5}, Hw:{6}, Sw:{7}",
                        startSessionInfo.Session, startSessionInfo.SessionId.ToString("X2"), startSessionInfo.Cause, startSessionInfo.License,
                        startSessionInfo.AbcaVersion, startSessionInfo.NodeName, startSessionInfo.PbxHwType, startSessionInfo.PbxSwType);

            if (startSessionInfo.Session == TSESSION_NAME.SS_SBC_EXTENDED)
            {
                // The low byte of AbcaVersion is taken as the minor version. For example, 0x0302
                // gives 2, which is above 1, so heldQueueEnabled becomes true; 0x0301 gives 1 and
                // leaves it false.
                int abcaMinor = startSessionInfo.AbcaVersion & 0xFF;
                LogVerbose("abca_OnAbcaStartSessionAck()::OXE abca minor version is {0}", abcaMinor);
                heldQueueEnabled = abcaMinor > 0x01;
                if (heldQueueEnabled) LogInfo("abca_OnAbcaStartSessionAck()::Transfer enhancement is enabled.");
            }
            // A non-normal cause only shows a notification; the connection flags are not changed
            // here.
            if (startSessionInfo.Cause != T_C_CAUSE.E_C_NORMAL)
                operatorEngine.ShowMessageNotification(this, string.Format("OmniPCX Session Failure::{0}:{1}", startSessionInfo.Session, startSessionInfo.Cause));
        }

        /// <summary>
        /// The abca session reports that it is ready
        /// </summary>
        private void HandleSessionReady(object sender, TSESSION_NAME sessionId)
        {
            LogInfo("abca_OnAbcaReady:{0}", sessionId);
            if (traceEnabled) AddMaintenanceStatistics(OXEMaintenanceType.TechnicalNetwork, "Abca ready");
            // Only the extended session marks the adapter connected. The download state is reset
            // before the queue is processed, so processing starts from the reset values.
            if (sessionId == TSESSION_NAME.SS_SBC_EXTENDED)
            {
                isConnected = true;
                ResetDownloadState();
                ProcessDownloadQueue();
            }
            if (sessionId == TSESSION_NAME.SS_SBC_BLF)
            {
                // The BLF session only sets isMonitoring; neither branch calls
                // UpdateConnectionState.
                isMonitoring = true;
            }
        }

        /// <summary>
        /// The PBX time is only logged, not applied anywhere.
        /// </summary>
        private void HandleDateTime(object sender, DateTime dateTime)
        {
            LogInfo("abca_OnAbcaPCXDateTime:{0}", dateTime);
        }

        /// <summary>
        /// Key message received from the telephone
        /// </summary>
        /// <param name="buttonId">Key id identifier</param>
        /// <param name="mode">On/down or off/up</param>
        private void HandleMsgKey(object sender, int buttonId, int mode)
        {
            LogInfo("abca_OnAbcaMsgKey:{0}/{1}", buttonId, mode);
            // Passes the button id and on/off mode unchanged to UpdateKeyLed.
            UpdateKeyLed(buttonId, mode);
        }

        /// <summary>
        /// Retrieves information about operator keys on the physical telephone
        /// </summary>
        /// <param name="keyInfo">Key information</param>
        private void HandleKeyInfo(object sender, TKEY_INFO keyInfo)
        {
            LogInfo("abca_OnAbcaKeyInfo:KeyFunc:{0},KeyNum:{1},KeyType:{2}", keyInfo.KeyFunc, keyInfo.KeyNum, keyInfo.KeyType);

            // Function keys
            if (keyInfo.KeyNum > 0 && keyInfo.KeyNum <= 12)
            {
                // The key number is checked before the type, so any key numbered 1 to 12 registers
                // as a function key whatever its KeyType. Number 0 or above 12 falls through to
                // the type checks, and other types are ignored.
                RegisterFunctionKey(ref keyInfo);
                return;
            }
            // Keyboard soft keys
            if (keyInfo.KeyType == T_KT_KEY_TYPE.E_KT_FIXED)
            {
                RegisterFixedKey(ref keyInfo);
                return;
            }
            // Keyboard LED's
            if (keyInfo.KeyType == T_KT_KEY_TYPE.E_KT_LED)
            {
                RegisterLedKey(ref keyInfo);
            }
        }

        /// <summary>
        /// Adapts the error event's signature to HandleAbcaError and drops the sender.
        /// </summary>
        private void HandleApiHeader(object sender, AbcaMessage.T_MSG_API_HEADER header)
        {
            HandleAbcaError(header);
        }
        #endregion
    }
}
