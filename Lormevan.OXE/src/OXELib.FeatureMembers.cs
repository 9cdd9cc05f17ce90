/*
 * Connects an operator console to a telephony call-handling client and exposes that link through
 * the host's plugin interfaces: call-state queries, contact-centre agent state, plugin identity
 * and settings, and keyboard and search-box input. Initialize stores the host engine and form,
 * subscribes handlers to host events, then builds the keyboard, call windows, phone lists, status
 * bar and toolbars, and brings the call-handling client up last. Later host events drive the
 * handlers: focus changes toggle key lamps, search-box edits either send keypad digits or update
 * key states, and closing may prompt before shutting the integration down. Call queries read the
 * left and right call windows of one shared container, checking the left pane first. Two helpers
 * rewrite dialled numbers by removing a '0' after the leading digits and prepending a prefix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lormevan.OXE.Abca;
using Lormevan.OXE.Objects;
using Lormevan.OXE.Properties;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Model;
using EldaNix.Sockets;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.CallWindow;
using EldaNix.Windows.Forms.Dialogs;
using static Lormevan.OXE.Abca.Abca;

namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        #region Handle RGM call transfer 
        /// <summary>
        /// Removes at most one '0' from the number and then always prepends the prefix, unless the
        /// number is null, empty or shorter than five characters, in which case it is returned
        /// unchanged with no prefix. The first digit, and for some digits the first two or three,
        /// decide where the '0' is looked for: index 1, 2 or 3. The character there is removed only
        /// if it is '0'. Example: "4930123" starts with '4' but with none of 420, 421, 441 or 473,
        /// so index 2 is checked. It holds '0', which gives "493123", and the prefix "00" then
        /// gives "00493123".
        /// </summary>
        private void NormalizePhoneNumber(ref string phoneNumber, string prefix)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return;
            }
            // The five-character minimum keeps the index 1 to 3 lookups below within the string.
            if (phoneNumber.Length < 5)
            {
                return;
            }
            // The digit compared against at each chosen position; only this character is ever
            // removed.
            char at = '0';
            // A first digit outside '1' to '9', such as '0' or '+', matches no case, so the number
            // is only prefixed.
            switch (phoneNumber[0])
            {
                // For '1' and '7' the position is fixed at index 1: "1055512" becomes "155512".
                case '1':
                case '7':
                     if (phoneNumber[1] == at)
                            phoneNumber = phoneNumber.Remove(1, 1);
                    break;
                // Only "20" and "27" use index 2 here; every other '2' number uses index 3.
                case '2':
                    if (phoneNumber.StartsWith("20") || phoneNumber.StartsWith("27"))
                    {
                        if (phoneNumber[2] == at)
                            phoneNumber= phoneNumber.Remove(2, 1);    
                    }
                    else
                    {
                        if (phoneNumber[3] == at)
                            phoneNumber = phoneNumber.Remove(3, 1);
                    }
                    break;
                // These two-digit starts use index 2, and every other '3' number uses index 3.
                case '3':
                  if (phoneNumber.StartsWith("30") || phoneNumber.StartsWith("31") || phoneNumber.StartsWith("32") ||
                        phoneNumber.StartsWith("33") || phoneNumber.StartsWith("34") || phoneNumber.StartsWith("36"))
                    {
                        if (phoneNumber[2] == at)
                            phoneNumber = phoneNumber.Remove(2, 1);
                    }
                    else
                    {
                        if (phoneNumber[3] == at)
                            phoneNumber = phoneNumber.Remove(3, 1);
                    }
                    break;
                // For '4' the listed three-digit starts use index 3, and the remaining '4' numbers
                // use index 2.
                case '4':
                    if (phoneNumber.StartsWith("420") || phoneNumber.StartsWith("421") ||
                        phoneNumber.StartsWith("441") || phoneNumber.StartsWith("473"))
                    {
                        if (phoneNumber[3] == at)
                            phoneNumber = phoneNumber.Remove(3, 1);
                    }
                    else
                    {
                        if (phoneNumber[2] == at)
                            phoneNumber = phoneNumber.Remove(2, 1);
                    }
                    break;
                // From '5' to '9' the rule is reversed: the listed starts use index 3 and all
                // others use index 2.
                case '5':
                    if (phoneNumber.StartsWith("50") || phoneNumber.StartsWith("59"))
                    {
                        if (phoneNumber[3] == at)
                            phoneNumber = phoneNumber.Remove(3, 1);
                    }
                    else
                    {
                        if (phoneNumber[2] == at)
                            phoneNumber = phoneNumber.Remove(2, 1);
                    }
                    break;
                case '6':
                    if (phoneNumber.StartsWith("67") || phoneNumber.StartsWith("68") ||
                        phoneNumber.StartsWith("69"))
                    {
                        if (phoneNumber[3] == at)
                            phoneNumber = phoneNumber.Remove(3, 1);
                    }
                    else
                    {
                        if (phoneNumber[2] == at)
                            phoneNumber = phoneNumber.Remove(2, 1);
                    }
                    break;
                case '8':
                    if (phoneNumber.StartsWith("80") || phoneNumber.StartsWith("85") ||
                        phoneNumber.StartsWith("87") ||
                        phoneNumber.StartsWith("88"))
                    {
                        if (phoneNumber[3] == at)
                            phoneNumber = phoneNumber.Remove(3, 1);
                    }
                    else
                    {
                        if (phoneNumber[2] == at)
                            phoneNumber = phoneNumber.Remove(2, 1);
                    }
                    break;
                case '9':
                    if (phoneNumber.StartsWith("96") || phoneNumber.StartsWith("97") ||
                        phoneNumber.StartsWith("99"))
                    {
                        if (phoneNumber[3] == at)
                            phoneNumber = phoneNumber.Remove(3, 1);
                    }
                    else
                    {
                        if (phoneNumber[2] == at)
                            phoneNumber = phoneNumber.Remove(2, 1);
                    }
                    break;
            }
            // Runs for every number of five or more characters, whether or not a '0' was removed.
            phoneNumber = prefix + phoneNumber;
        }

        /// <summary>
        /// Prepends only the first character of the prefix, and only when it parses as an integer
        /// and the number does not already start with the full prefix. Example: prefix "00" and
        /// number "4930" give "04930". An empty or null prefix leaves the number as it is.
        /// </summary>
        private void PrefixWithLeadingDigit(ref string phoneNumber, string prefix)
        {
            if (string.IsNullOrEmpty(prefix))
            {
                return;
            }
            try
            {
                // A null number makes StartsWith throw, so the catch below turns it into an empty
                // string.
                if (phoneNumber.StartsWith(prefix))
                {
                    return;
                }
                string prefix_num = prefix.Substring(0, 1).Trim();
                int output;
                // A non-digit first character, such as '+', fails to parse and the number is left
                // unchanged.
                if (int.TryParse(prefix_num, out output))
                {
                    phoneNumber = output + phoneNumber;
                }
            }
            catch
            {
                phoneNumber = string.Empty;
            }
        }
        #endregion

        #region IPresenceProvider Members
        /// <summary>
        /// Reports the first established call, checking the left pane before the right. It returns
        /// null when neither pane holds a call whose last message is the established event, and
        /// also when any lookup throws.
        /// </summary>
        public ICallInfo GetActiveCall()
        {
            try
            {
                // on left side
                if (callWindowContainer.CallWindowLeft.CallObject != null && callWindowContainer.CallWindowLeft.CallObject.MessageId ==
                     TABCA_MESSAGES.M_CALL_ESTAB_EVT)
                {
                    return BuildCallInfo(callWindowContainer.CallWindowLeft);

                }
                return
                   callWindowContainer.CallWindowRight.CallObject != null && callWindowContainer.CallWindowRight.CallObject.MessageId ==
                                            TABCA_MESSAGES.M_CALL_ESTAB_EVT ? BuildCallInfo(callWindowContainer.CallWindowRight) : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Always returns two entries, left pane then right, whatever state the panes are in. Each
        /// entry is whatever BuildCallInfo produces for that pane.
        /// </summary>
        public ICallInfo[] ActiveCalls
        {
            get
            {
                return new[]
                {
                    BuildCallInfo(callWindowContainer.CallWindowLeft),
                    BuildCallInfo(callWindowContainer.CallWindowRight)
                };
            }
        }

        /// <summary>
        /// Builds a new object from the current machine settings on each read, so later settings
        /// changes show up in the next read.
        /// </summary>
        public IAccessCodes AccessCodes
        {
            get
            {
                return new AccessCodes
                {
                    Area = machineSettings.AreaCode,
                    International = machineSettings.InternationalCode,
                    Country = machineSettings.CountryCode,
                    Trunk = machineSettings.TrunkCode
                };
            }
        }

        /// <summary>
        /// Returns null only when both panes have a negative call id. If either pane has an id of
        /// zero or more, both panes are included in the snapshot.
        /// </summary>
        public CallStateSnapshot GetCurrentCallState()
        {
            try
            {
                return callWindowContainer.CallWindowLeft.CallId < 0 && callWindowContainer.CallWindowRight.CallId < 0 ? null : new CallStateSnapshot(BuildCallInfo(callWindowContainer.CallWindowLeft), BuildCallInfo(callWindowContainer.CallWindowRight));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Runs on the call-window container's UI thread. When called from another thread it
        /// re-invokes itself there through Invoke and returns, so the pane images are updated only
        /// by the UI thread.
        /// </summary>
        private void ApplyAgentState(IContactCenterAgentState state)
        {
            if (callWindowContainer.InvokeRequired)
            {
                callWindowContainer.Invoke(new Action<IContactCenterAgentState>(ApplyAgentState), state);
                return;
            }
            try
            {
                // Logged before the finally block so the stored values are the old state and the
                // values in state are the new state.
                LogInfo("ApplyAgentState()::InboundCallId:{0}, Inbound:{1}=>{2}, Outbound:{3}=>{4}",
                    state.InboundCallId, agentState.Inbound,
                    state.Inbound,
                    agentState.Outbound,
                    state.Outbound);
                // The external-call image is applied only when inbound becomes Ready. Other states
                // only update the stored agent state.
                if (state.Inbound == ContactCenterAgentState.Ready)
                {
                    Image ccImage = FindImage("CallWindow.ExternalOtcs", "");
                    AbcaCallHandlingMessage lDesc = callWindowContainer.CallWindowLeft != null
                        ? callWindowContainer.CallWindowLeft.CallObject
                        : null;
                    AbcaCallHandlingMessage rDesc = callWindowContainer.CallWindowRight != null
                        ? callWindowContainer.CallWindowRight.CallObject
                        : null;
                    // The left pane wins. The right pane is examined only when the left pane has
                    // no call object, and then only a call whose device type maps to Public gets
                    // the image.
                    if (lDesc != null)
                    {
                        bool isExternal = (HandleCall(lDesc.DeviceType) == DeviceType.Public);
                        if (isExternal)
                        {
                            LogInfo("ApplyAgentState()::Applying CC image to left pane...");
                            callWindowContainer.CallWindowLeft.StatusImage = ccImage;
                        }
                    }
                    else if (rDesc != null)
                    {
                        bool isExternal = (HandleCall(rDesc.DeviceType) == DeviceType.Public);
                        if (isExternal)
                        {
                            LogInfo("ApplyAgentState()::Applying CC image to right pane...");
                            callWindowContainer.CallWindowRight.StatusImage = ccImage;
                        }
                    }
                    else
                    {
                        LogInfo("ApplyAgentState()::(NoCallId) Won't apply CC image to any pane...");
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs even when the body throws, whose exception is swallowed by the empty catch
                // above, so the stored agent state always takes the new values.
                agentState.Inbound = state.Inbound;
                agentState.Outbound = state.Outbound;
                agentState.InboundCallId = state.InboundCallId;
                agentState.OutboundCallId = state.OutboundCallId;
            }
        }

        /// <summary>
        /// Write-only: assigning passes the value through ApplyAgentState, so the stored state is
        /// updated by copying fields rather than by keeping the given object.
        /// </summary>
        public IContactCenterAgentState AgentState
        {
            set => ApplyAgentState(value);
        }

        /// <summary>
        /// This method is called when a signal from hardware-keyboard peripheral is recognized.
        /// If the plugin has other hardware devices attached and the plugin wants to use the keygin this is the right place to start.
        /// 'SetKeyboardState()' is one suitable method to address hardware devices.
        /// </summary>
        /// <param name="key">The key code reported from hardware peripheral.</param>
        public void HandlePhoneKeyboardKey(int key)
        {
            // The host's integer key code is cast directly to the keyboard's HID key enum and
            // handed to the shared keyboard handler.
            HandleKeyboardEvent((PhoneKeyboard.HidKey)key);
        }

        /// <summary>
        /// This method is called on incoming presence data before it appears in the presence GUI.
        /// The plugin may change presenceData if necessary otherwise act like a filter.
        /// </summary>
        /// <param name="presenceData">The to be updated presence-records.</param>
        public void OnPresenceData(StatusData[] presenceData)
        {
        }
        #endregion

        #region Implementation of IOperatorFeature

        /// <summary>
        /// the description of the plugin
        /// </summary>
        public string Description => resources2.GetString("Application.Description");

        /// <summary>
        /// Registers this plugin with the host under the call-handling feature.
        /// </summary>
        public LoadedFeatures Feature => LoadedFeatures.CallHandling;

        /// <summary>
        /// The name of the plugin.
        /// </summary>
        public string Name => "Lormevan-Lucent OXE";

        /// <summary>
        /// The version of the plugin.
        /// </summary>
        public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Always reads as null, and assigned values are discarded.
        /// </summary>
        public Assembly[] SatelliteAssemblies
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// The Large Image.
        /// </summary>
        public Image ImageLarge => Resources.OTC_32;

        /// <summary>
        /// The Small Image.
        /// </summary>
        public Image ImageSmall => Resources.OTC_22;

        /// <summary>
        /// Reads the shortcut list from the current user settings each time; assignments are
        /// ignored.
        /// </summary>
        public List<ShortcutAction> KeyboardActions { get => userSettings.KeyboardShortCuts; set { } }

        /// <summary>
        /// Own DocumentMessageCenter Document UUID.
        /// </summary>
        public string SettingsDocumentName => "b8eb6804-3d03-405e-8fa7-bc4895b699c2";

        /// <summary>
        /// In explorer mode it returns right after storing the engine and form, so no handlers are
        /// subscribed and nothing else is built. Otherwise the handlers are attached before the
        /// windows and toolbars exist, and the call-handling client is started last, after the END
        /// log line. Every shown path returns true.
        /// </summary>
        public bool Initialize(RunningMode runningMode, Form owningForm, IOperatorEngine operatorEngine)
        {
            this.runningMode = runningMode;
            this.operatorEngine = operatorEngine;
            mainForm = owningForm;
            LogInfo("Initialize() - BEGIN - , Runningmode is {0}, culture is {1}",
                runningMode,
                System.Globalization.CultureInfo.CurrentCulture.DisplayName);
            if (runningMode == RunningMode.ExplorerViaOperator)
            {
                return true;
            }
            this.operatorEngine.OnPreviewCallNSearchInput += HandleShortcutKey;
            this.operatorEngine.OnCallNSearchInputTextChanged += HandleCallSearchInputChanged;
            this.operatorEngine.OnApplicationLostFocus += HandleApplicationLostFocus;
            this.operatorEngine.OnApplicationRecivesFocus += HandleApplicationReceivesFocus;
            this.operatorEngine.OnPluginsLoadComplete += HandlePluginsLoadComplete;
            this.operatorEngine.OnApplicationClosing += OnApplicationClosing;
            this.operatorEngine.OnMachineSettingsChanged += HandleMachineSettingsChanged;
            this.operatorEngine.OnUserSettingsChanged += HandleUserSettingsChanged;
            this.operatorEngine.OnCurrentThemeChanged += HandleThemeChanged;
            string message;
            // The keyboard is optional. When it is missing, bravotecKeyboard stays false and every
            // hardware key-state call below is skipped.
            bravotecKeyboard = InitializeKeyboard(out message);
            if (!bravotecKeyboard) LogVerbose(message);

            InitializeCallQueueAndWindows();
            InitializePhoneLists();
            BuildStatusBar();
            BuildSButtonToolBar();
            BuildFButtonToolBar();
            LogInfo("Initialize() - END - , Runningmode is {0}", runningMode);
            InitializeAbca();
            return true;
        }

        /// <summary>
        /// Only the status bar is rebuilt on a theme change.
        /// </summary>
        private void HandleThemeChanged(object sender, EventArgs e)
        {
            RefreshStatusBar();
        }
        private void HandleMachineSettingsChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Reloads the search setting so a user-settings change takes effect without a restart.
        /// </summary>
        private void HandleUserSettingsChanged(object sender, EventArgs e)
        {
            LoadSearchSetting();
        }
        private void OnApplicationClosing(object sender, FormClosingEventArgs e)
        {
            LogInfo("operatorEngine_OnApplicationClosing()::Reason:{0}", e.CloseReason);
            // OpenTouch integration is shut down when the close goes ahead, but not when it is
            // cancelled below.
            try
            {
                if (abcaClient == null) return;
                // Closes caused by anything other than the user or an application exit call skip
                // the prompt, but the finally block still shuts the integration down.
                if (e.CloseReason != CloseReason.UserClosing && e.CloseReason != CloseReason.ApplicationExitCall)
                {
                    return;
                }
                if (HasPendingCalls())
                {
                    string caption = resources2.GetString("AppClosing.MsgBox.Caption");
                    string msg = resources2.GetString("AppClosing.MsgBox.Message");
                    // Button2, the default, is No. Any answer other than No returns, and the close
                    // goes ahead.
                    if (MsgBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.No) return;
                    LogInfo("operatorEngine_OnApplicationClosing()::Cancelled by user...", e.CloseReason);
                    e.Cancel = true;
                }
            }
            finally
            {
                // Also runs after every early return above, including when the client is null,
                // because a return inside try still runs finally.
                if (!e.Cancel) ShutdownOpenTouchIntegration();
            }
        }
        /// <summary>
        /// Every flag except isAuthenticated is reset first, so each completed load recomputes them
        /// from the plugins now present. isAuthenticated is only ever set to true here. Several
        /// different plugins or features set hasCallNotifierPlugin, but only the message-manager
        /// feature also enables ccEnabled.
        /// </summary>
        private void HandlePluginsLoadComplete(object sender, EventArgs e)
        {
            LogVerbose("operatorEngine_OnPluginsLoadComplete");
            hasAhlPlugin = traceEnabled = false;
            hasCallNotifierPlugin = ccEnabled = false;

            if (operatorEngine.HasSpecificPluginByUUID("2df29289-3c48-48c1-ad9d-6783497ebea7"))
            {
                LogVerbose("operatorEngine_OnPluginsLoadComplete:: found ahl plug");
                hasAhlPlugin = true;
            }
            if (operatorEngine.HasFeature(LoadedFeatures.CallStatistics))
            {
                LogVerbose("operatorEngine_OnPluginsLoadComplete:: found statistics plug");
                traceEnabled = true;
            }
            if (operatorEngine.HasSpecificPluginByUUID("FE684ACA-FC88-4DEF-A3C7-AD32C1C074CC"))
            {
                LogVerbose("operatorEngine_OnPluginsLoadComplete:: found call notifier plug");
                hasCallNotifierPlugin = true;
            }
            if (operatorEngine.HasSpecificPluginByUUID("3496b331-271d-4917-9a3c-f92249b4bc4d"))
            {
                LogVerbose("operatorEngine_OnPluginsLoadComplete:: found intelecom connect plug");
                hasCallNotifierPlugin = true;
            }
            if (operatorEngine.HasFeature(LoadedFeatures.IloMessageManager))
            {
                LogVerbose("operatorEngine_OnPluginsLoadComplete:: found contact center plug");
                hasCallNotifierPlugin = true;
                ccEnabled = true;
            }
            if (operatorEngine.HasSpecificPluginByUUID("4D03EFF2-5C76-475B-9E45-DC610B09CF9E"))
            {
                LogVerbose("operatorEngine_OnPluginsLoadComplete:: found personal directory plug");
                isAuthenticated = true;
            }
        }

        private void HandleApplicationReceivesFocus(object sender, EventArgs e)
        {
            LogVerbose("operatorEngine_OnApplicationReceivesFocus");
            // Gaining focus turns the hardware key off and sets host key 31 to 0; losing focus
            // does the opposite, setting the key to blink and key 31 to 1.
            if (bravotecKeyboard)
            {
                callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.WHICH_MESSAGE_CALLER, PhoneKeyboard.KeyboardMode.Off);
            }
            operatorEngine.SetKeyboardKeyState(31, 0);
        }

        private void HandleApplicationLostFocus(object sender, EventArgs e)
        {
            LogVerbose("operatorEngine_OnApplicationLostFocus");
            if (bravotecKeyboard)
            {
                callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.WHICH_MESSAGE_CALLER, PhoneKeyboard.KeyboardMode.Blink);
            }
            operatorEngine.SetKeyboardKeyState(31, 1);
        }

        /// <summary>
        /// Called when input of caller or search text occurs.
        /// </summary>
        /// <param name="sender">The control which sends the event</param>
        /// <param name="e">arguments</param>
        private void HandleCallSearchInputChanged(object sender, EventArgs e)
        {
            // criteria is the whole current text, and lastMessage2 is the text seen on the
            // previous call; comparing their lengths tells a single typed character from a larger
            // jump.
            string criteria = operatorEngine.GetCurrentEnteredPhoneNumber();
            try
            {
                // is fixed directory ??
                var searchbox = (SearchBox<KeyValueItem>)sender;
                if (!searchbox.Value.IsFixed)
                {
                    LogInfo("operatorEngine_OnCallNSearchInputTextChanged:Ignored:[Fixed:{0}]>>{1}<<",
                        searchbox.Value.IsFixed, searchbox.Text);
                    return;
                }

                LogInfo("operatorEngine_OnCallNSearchInputTextChanged:>>{0}<<", criteria);
                // A growth of more than three characters at once, for example from "" to
                // "0612345", is formatted. If the result differs from the input and is a valid key
                // sequence, it is written back to the box and the method returns early with
                // lastMessage2 set to the formatted text.
                if ((criteria.Length - lastMessage2.Length) > 3)
                {
                    string newNumFormatted = FormatPhoneNumber(criteria);
                    if (!string.IsNullOrEmpty(newNumFormatted) && newNumFormatted != criteria)
                    {
                        if (IsValidKeySequence(newNumFormatted))
                        {
                            lastMessage2 = newNumFormatted;
                            // reset
                            operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(newNumFormatted);
                            return;
                        }
                    }
                }

                // in DTMF mode
                if (HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_ANN_DTMF) || HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_ANN_DECIMA))
                {
                    // Only growth sends a digit, and only the last character is sent: "12"
                    // becoming "123" sends 3. Deleting characters sends nothing.
                    if (criteria.Length > lastMessage2.Length)
                    {
                        string added = criteria.Substring(criteria.Length - 1, 1);
                        int output = -1;
                        if (TryParseKey(added, out output))
                        {
                            LogInfo("operatorEngine_CallNSearchInputTextChanged:Sending DTMF/PULSE: >>{0}<<", added);
                            abcaClient.SendAbcaSendKeyPadDigit(output);
                        }
                    }
                }
                else
                {
                    // Host key 26, and on the hardware keyboard the favourites key with
                    // keyStates[3] beside it, show whether the current text is a valid key
                    // sequence: blinking or 1 when valid, off or 0 when not.
                    if (IsValidKeySequence(criteria))
                    {
                        if (bravotecKeyboard)
                        {
                            keyStates[3] = 1;
                            callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.FavoritesKey, PhoneKeyboard.KeyboardMode.Blink);
                        }
                        operatorEngine.SetKeyboardKeyState(26, 1);
                    }
                    else
                    {
                        if (bravotecKeyboard)
                        {
                            keyStates[3] = 0;
                            callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.FavoritesKey, PhoneKeyboard.KeyboardMode.Off);
                        }
                        operatorEngine.SetKeyboardKeyState(26, 0);
                    }
                }

                // finally assign
                lastMessage2 = criteria;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Suppresses a key in the host's input box when it matches any configured shortcut. The
        /// matching action is not run here, and the loop stops at the first match.
        /// </summary>
        private void HandleShortcutKey(object sender, EldaNix.Operator.Interfaces.Keyboard.PreviewKeyEventArgs e)
        {
            for (int i = 0; i < userSettings.KeyboardShortCuts.Count; i++)
            {
                ShortcutAction action = userSettings.KeyboardShortCuts[i];
                if (action.Keys != e.KeyCode)
                {
                    continue;
                }
                e.Cancel = true;
                break;
            }
        }
        #endregion
    }

}
