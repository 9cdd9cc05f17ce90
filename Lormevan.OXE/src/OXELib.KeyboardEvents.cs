/*
 * Turns keyboard input into telephony actions: it fills the user's shortcut list with defaults and
 * reacts to keys from a phone keyboard device. Device keys arrive through OnKeyboardEvent and
 * reach HandleKeyboardEvent, which first moves onto the main form's thread. From there it sends
 * requests on abcaClient, runs call actions through operatorEngine, or clicks items on the
 * soft-key strip. Most branches first check HasFunctionKey or the fixedKeyNumbers map, so a key
 * whose function is absent does nothing. ToggleFunctionKey and SetKeyTooltip return an F-key
 * toolbar button to a plain, unassigned look.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Windows.Forms.Interfaces;
using EldaNix.Windows.Forms.Lists;
using EldaNix.Windows.Forms.Rendering;

namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        #region setup shortcuts
        /// <summary>
        /// Adds the default ShortcutAction entries to userSettings.KeyboardShortCuts in two groups.
        /// The first group is always added. The second is skipped when bravotecKeyboard is set.
        /// Each entry pairs a Keys value, possibly with modifiers, with a fixed identifier string.
        /// </summary>
        private void RegisterDefaultShortcuts()
        {
            LogVerbose("SetupDefaultShortcuts()");
            // Runs before any Add below, so the entries that follow are added to whatever list
            // ResetShortcuts leaves in place.
            ResetShortcuts();

            // Escape through F12 are the only entries here that pass a sixth argument, true. The
            // three Keys.None entries after them use the five-argument form.
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Escape, "a0d7dd18-1d82-4760-b81e-cc0a2fa21000", false, string.Empty, string.Empty, true));
            // The flags combine as RButton(2) | MButton(4) | Space(32) = 38, which is Keys.Up, so
            // this entry is Shift+Up.
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift, "a0d7dd18-1d82-4760-b81e-cc0a2fa21caa", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Home, "a0d7dd18-1d82-4760-b81e-cc0a2fa21abb", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Scroll, "a0d7dd18-1d82-4760-b81e-cc0a2fa21abc", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F1, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf1", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F2, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf2", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F3, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf3", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F4, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf4", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F5, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf5", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F6, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf6", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F7, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf7", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F8, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf8", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F9, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf9", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F10, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfa", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F11, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfb", false, string.Empty, string.Empty, true));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F12, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfc", false, string.Empty, string.Empty, true));
            // These entries carry Keys.None, so they are added with no key bound.
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.None, "a0d7dd18-1d82-4760-b81e-cc0a2fa22aad", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.None, "a0d7dd18-1d82-4760-b81e-cc0a2fa22aae", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.None, "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaf", false, string.Empty, string.Empty));

            // With bravotecKeyboard set, registration stops here, and none of the entries below,
            // such as Enter, the arrow keys or Shift+F1 to F8, are added.
            if (bravotecKeyboard)
                return;

            // This entry and the next are the only ones in the method that pass true as the third
            // argument.
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Enter, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaa", true, string.Empty, string.Empty));
            // LButton(1) | MButton(4) | Back(8) = 13, which is Keys.Enter, so this entry is
            // Ctrl+Enter.
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.LButton | Keys.MButton | Keys.Back | Keys.Control, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aam", true, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Add, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aak", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Subtract, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aab", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Left, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aac", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Right, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aan", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Divide, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aad", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.None, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aae", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.None, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aal", false, string.Empty, string.Empty));
            // Back(8) | Space(32) = 40, which is Keys.Down, so this entry is Ctrl+Down.
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Back | Keys.Space | Keys.Control, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaf", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.R | Keys.Shift, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aag", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.Insert, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aah", false, string.Empty, string.Empty));
            // LButton(1) | RButton(2) | MButton(4) | Space(32) = 39, which is Keys.Right, so this
            // entry is Ctrl+Right.
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aai", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.End, "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaj", false, string.Empty, string.Empty));
            // Shift+F1 through Shift+F8 get their own identifiers, separate from the plain F-key
            // entries in the first group.
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F1 | Keys.Shift, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs1", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F2 | Keys.Shift, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs2", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F3 | Keys.Shift, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs3", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F4 | Keys.Shift, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs4", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F5 | Keys.Shift, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs5", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F6 | Keys.Shift, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs6", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F7 | Keys.Shift, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zsl", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.F8 | Keys.Shift, "a0d7dd18-1d82-4760-b81e-cc0a2fa21zsr", false, string.Empty, string.Empty));
            // These four entries have no key bound and belong to the group that bravotecKeyboard
            // skips.
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.None, "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaa", false, string.Empty, string.Empty));
            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.None, "a0d7dd18-1d82-4760-b81e-cc0a2fa22aac", false, string.Empty, string.Empty));

            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.None, "a0d7dd18-1d82-4760-b81e-cc0a2fa22aab", false, string.Empty, string.Empty));

            userSettings.KeyboardShortCuts.Add(new ShortcutAction(Keys.None, "a0d7dd18-1d82-4760-b81e-cc0a2fa22aag", false, string.Empty, string.Empty));
        }
        #endregion

        #region Register Shortcuts
        /// <summary>
        /// Has an empty body, so calling it has no effect.
        /// </summary>
        private void DoNothing(){}
        #endregion

        #region private methods

        /// <summary>
        /// Handler for device key events. It can be raised on any thread, because
        /// HandleKeyboardEvent moves the work onto the main form's thread itself.
        /// </summary>
        private void OnKeyboardEvent(object sender, PhoneKeyboard.HidKey key)
        {
            HandleKeyboardEvent(key);
        }

        /// <summary>
        /// The log text says a reinitialization is being tried, but the only action taken here is
        /// resetting and starting the call monitor's timer.
        /// </summary>
        private void OnKeyboardLost(object sender, string message)
        {
            DebugOutput(LogLevels.Warning, "keyboard_OnKeyboardLost()::{0}, trying to reinitialize it...", message);
            callMonitor.ResetAndStartTimer();
        }

        private void ShowFatalKeyboardError(object sender, string message)
        {
            // Adds a restart hint on a new line after the given text. For example, "Device
            // removed" becomes "Device removed", a line break, then the hint sentence.
            message = string.Format("{0}{1}You might try to restart the application in order to reinitialize your keyboard.", message, Environment.NewLine);
            MsgBox.Show(message, "!!Fatal Keyboard Error!!");
        }

        /// <summary>
        /// Gives a readable name for a device key, used by HandleKeyboardEvent in its verbose log.
        /// Any value not listed here returns "Unknown".
        /// </summary>
        private string GetKeyEventName(PhoneKeyboard.HidKey key)
        {
            switch (key)
            {
                case PhoneKeyboard.HidKey.AudioDown: return "AudioDown";
                case PhoneKeyboard.HidKey.AudioUp: return "AudioUp";
                case PhoneKeyboard.HidKey.CampOn: return "CampOn";
                case PhoneKeyboard.HidKey.Cancel: return "Cancel";
                case PhoneKeyboard.HidKey.HandsFree: return "HandsFree";
                case PhoneKeyboard.HidKey.InternalCall: return "InternalCall";
                case PhoneKeyboard.HidKey.LoudSpeaker: return "LoudSpeaker";
                case PhoneKeyboard.HidKey.Mute: return "Mute";
                case PhoneKeyboard.HidKey.NextCall: return "NextCall";
                case PhoneKeyboard.HidKey.Redial: return "Redial";
                case PhoneKeyboard.HidKey.Release: return "Release";
                case PhoneKeyboard.HidKey.RingSet: return "RingSet";
                case PhoneKeyboard.HidKey.S1: return "S1";
                case PhoneKeyboard.HidKey.S2: return "S2";
                case PhoneKeyboard.HidKey.S3: return "S3";
                case PhoneKeyboard.HidKey.S4: return "S4";
                case PhoneKeyboard.HidKey.S5: return "S5";
                case PhoneKeyboard.HidKey.S6: return "S6";
                case PhoneKeyboard.HidKey.SLeft: return "SLeft";
                case PhoneKeyboard.HidKey.SRight: return "SRight";
                case PhoneKeyboard.HidKey.StoreRedial: return "StoreRedial";
                case PhoneKeyboard.HidKey.Hash: return "Hash";
                case PhoneKeyboard.HidKey.Star: return "Star";
                case PhoneKeyboard.HidKey.TelSwitch: return "TelSwitch";
                case PhoneKeyboard.HidKey.TransferHold: return "TransferHold";
                case PhoneKeyboard.HidKey.Broker: return "Broker";
                default: return "Unknown";
            }
        }

        /// <summary>
        /// Dispatches one device key to its action. Every branch runs on the main form's thread,
        /// and nothing happens until the client exists and is connected.
        /// </summary>
        private void HandleKeyboardEvent(PhoneKeyboard.HidKey key)
        {
            // When called from another thread, Invoke runs this same method on the UI thread and
            // waits for it. The return then stops the body from running a second time on the
            // caller's thread.
            if (mainForm.InvokeRequired)
            {
                mainForm.Invoke(new Action<PhoneKeyboard.HidKey>(HandleKeyboardEvent), key);
                return;
            }

            LogVerbose("HandleLormevanKeyboardEvents:{0}", GetKeyEventName(key));

            // Both flags are cleared on every key, before the connection check. So any branch that
            // does not set them again, or a key pressed while disconnected, leaves them false.
            isBlindTransferPending = fastCallPending = false; // The blind transfer is default disabled

            // Bails out before any key is handled if there is no client or no connection, so no
            // key has any effect while disconnected.
            if (abcaClient == null || !isConnected) return;

            // True whenever GetReservationWindow returns a window. Cancel and RingSet use this to
            // choose between the PBX function key and the reserved call.
            var callInProgress = GetReservationWindow() != null;


            switch (key)
            {
                case PhoneKeyboard.HidKey.AudioDown:
                {
                    // The volume, hands-free, loudspeaker and mute keys all follow the same
                    // pattern. The mapped hard-key number is sent only if fixedKeyNumbers has an
                    // entry for that function; otherwise the key is ignored.
                    if (fixedKeyNumbers.ContainsKey(Abca.Abca.T_KF_KEY_FUNCT.E_KF_LOUDSP_MINUS))
                        abcaClient.SendAbcaHardKeyInput(fixedKeyNumbers[Abca.Abca.T_KF_KEY_FUNCT.E_KF_LOUDSP_MINUS]);
                    break;
                }
                case PhoneKeyboard.HidKey.AudioUp:
                {
                    if (fixedKeyNumbers.ContainsKey(Abca.Abca.T_KF_KEY_FUNCT.E_KF_LOUDSP_PLUS))
                        abcaClient.SendAbcaHardKeyInput(fixedKeyNumbers[Abca.Abca.T_KF_KEY_FUNCT.E_KF_LOUDSP_PLUS]);
                    break;
                }
                case PhoneKeyboard.HidKey.Broker: // broker
                {
                    // With the contact center enabled and agent calls switchable, a Hold action is
                    // tried first. The PBX alternate-call request is sent only when the engine
                    // reports the action was not handled, and only if the alternate function key
                    // exists.
                    if (ccEnabled && CanSwitchAgentCalls())
                    {
                        if (!operatorEngine.InvokeCallAction(new ContactCenterCallAction { Action = CallAction.Hold }))
                        {
                            if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_ALTERNATE))
                                abcaClient.SendAbcaAlternateCall();
                        }
                    }
                    else
                    {
                        if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_ALTERNATE))
                            abcaClient.SendAbcaAlternateCall();
                    }
                    break;
                }
                case PhoneKeyboard.HidKey.CampOn: // Camp on
                {
                    // Answers the camped call, then brings the main window forward if it is not
                    // already in front. Without the extended-trunk function key, nothing happens.
                    if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_EXTD_TRUNK))
                    {
                        abcaClient.SendAbcaAnswerCampedCall();
                        if (!operatorEngine.IsWindowInFront)
                            operatorEngine.BringToFront(true);
                    }

                    break;
                }
                case PhoneKeyboard.HidKey.Cancel: // Cancel
                {
                    if (ccEnabled && IsConsultationAlerting())
                    {
                        // The inner if has no braces, so the following else binds to it. If the
                        // contact-center dismiss is handled (returns true), nothing else happens.
                        // Otherwise the code falls back to a PBX cancel, or ends the reserved
                        // call while OpenTouch is ready.
                        if (!operatorEngine.InvokeCallAction(new ContactCenterCallAction { Action = CallAction.Dismiss }))
                            if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL) && !callInProgress)
                            {
                                // cancelPending is raised before the cancel request is sent.
                                cancelPending = true;
                                abcaClient.SendAbcaCancelOperation();
                            }
                            else if (apiState == ApiState.Ready) EndCurrentCall();
                    }
                    else if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL) && !callInProgress)
                    {
                        cancelPending = true;
                        abcaClient.SendAbcaCancelOperation();
                    }
                    else if (apiState == ApiState.Ready) EndCurrentCall();
                    break;
                }
                case PhoneKeyboard.HidKey.HandsFree: // Hands free
                {
                    if (fixedKeyNumbers.ContainsKey(Abca.Abca.T_KF_KEY_FUNCT.E_KF_HANDS_FREE))
                        abcaClient.SendAbcaHardKeyInput(fixedKeyNumbers[Abca.Abca.T_KF_KEY_FUNCT.E_KF_HANDS_FREE]);
                    break;
                }
                case PhoneKeyboard.HidKey.InternalCall: // Internal call
                {
                    // Mirrors CampOn: answers the internal call, then brings the window forward,
                    // but only if the extension function key exists.
                    if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_EXTENSION))
                    {
                        abcaClient.SendAbcaAnswerInternalCall();
                        if (!operatorEngine.IsWindowInFront)
                            operatorEngine.BringToFront(true);
                    }
                    break;
                }
                case PhoneKeyboard.HidKey.LoudSpeaker: // Loudspeaker
                {
                    if (fixedKeyNumbers.ContainsKey(Abca.Abca.T_KF_KEY_FUNCT.E_KF_LOUDSP_MODE))
                        abcaClient.SendAbcaHardKeyInput(fixedKeyNumbers[Abca.Abca.T_KF_KEY_FUNCT.E_KF_LOUDSP_MODE]);
                    break;
                }
                case PhoneKeyboard.HidKey.Mute: // Mute
                {
                    if (fixedKeyNumbers.ContainsKey(Abca.Abca.T_KF_KEY_FUNCT.E_KF_MUTE))
                        abcaClient.SendAbcaHardKeyInput(fixedKeyNumbers[Abca.Abca.T_KF_KEY_FUNCT.E_KF_MUTE]);
                    break;
                }
                case PhoneKeyboard.HidKey.NextCall: // Next call
                {
                    if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_TRUNK))
                    {
                        abcaClient.SendAbcaAnswerNextCall();
                        if (!operatorEngine.IsWindowInFront)
                            operatorEngine.BringToFront(true);
                    }

                    break;
                }
                case PhoneKeyboard.HidKey.Redial: // Redial
                {
                    // Acts only while isCallBlocked is set. A null or empty return number places
                    // no call.
                    if (isCallBlocked)
                    {
                        var number = FindReturnNumber();
                        if (!string.IsNullOrEmpty(number))
                            TryMakeCall(number);
                    }
                    break;
                }
                case PhoneKeyboard.HidKey.Release: // Release call
                {
                    // With an active agent call, a Close action is tried first. If it is not
                    // handled and no release function key exists, the key does nothing.
                    if (ccEnabled && IsAgentCallActive())
                    {
                        if (!operatorEngine.InvokeCallAction(new ContactCenterCallAction { Action = CallAction.Close }))
                            if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_RELEASE))
                            {
                                // EndCurrentCall runs before the PBX clear request, and only while
                                // apiState is Ready. The clear request is sent either way.
                                if (apiState == ApiState.Ready) EndCurrentCall();
                                abcaClient.SendAbcaClearCall();
                            }
                    }
                    else if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_RELEASE))
                    {
                        if (apiState == ApiState.Ready) EndCurrentCall();
                        abcaClient.SendAbcaClearCall();
                    }
                    break;
                }
                case PhoneKeyboard.HidKey.RingSet: // Ringset
                {
                    // Starting a new call has priority, but only when nothing is reserved.
                    // Otherwise, while OpenTouch is not ready, or when the reserved call can't be made,
                    // a normal call is placed.
                    if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_CALL) && !callInProgress)
                        abcaClient.SendAbcaStartCall();
                    else if (apiState != ApiState.Ready || !TryMakeReservedCall())
                    {
                        if (TryPlaceCall())
                        {
                            if (userSettings.OptBlindTransfer)
                                LogInfo("Blind transfer is enabled.");

                            // The Ctrl state inverts the setting for this one call. For example,
                            // OptBlindTransfer true with Ctrl toggled gives isBlindTransferPending
                            // false. If TryPlaceCall fails, the flag keeps the false value set at
                            // the start of the method.
                            if (PhoneKeyboard.IsKeyToggled(Keys.ControlKey))
                            {
                                LogInfo("Blind transfer::Ctrl key pressed, inverting blind transfer option to " + (!userSettings.OptBlindTransfer));
                                isBlindTransferPending = !userSettings.OptBlindTransfer;
                            }
                            else
                                isBlindTransferPending = userSettings.OptBlindTransfer;
                        }
                    }
                    break;
                }
                case PhoneKeyboard.HidKey.S1:
                {
                    // S1 to S6 click strip items 0 to 5. The count check skips keys whose item
                    // does not exist. Invoke on the owning thread runs HandleSoftKeyClick right
                    // away, because this method already runs there.
                    if (softKeyStrip.Items.Count > 0)
                        mainForm.Invoke(new Action<ToolStripItem, EventArgs>(HandleSoftKeyClick), softKeyStrip.Items[0], new EventArgs());
                    break;
                }
                case PhoneKeyboard.HidKey.S2:
                {
                    if (softKeyStrip.Items.Count > 1)
                        mainForm.Invoke(new Action<ToolStripItem, EventArgs>(HandleSoftKeyClick), softKeyStrip.Items[1], new EventArgs());
                    break;
                }
                case PhoneKeyboard.HidKey.S3:
                {
                    if (softKeyStrip.Items.Count > 2)
                        mainForm.Invoke(new Action<ToolStripItem, EventArgs>(HandleSoftKeyClick), softKeyStrip.Items[2], new EventArgs());
                    break;
                }
                case PhoneKeyboard.HidKey.S4:
                {
                    if (softKeyStrip.Items.Count > 3)
                        mainForm.Invoke(new Action<ToolStripItem, EventArgs>(HandleSoftKeyClick), softKeyStrip.Items[3], new EventArgs());
                    break;
                }
                case PhoneKeyboard.HidKey.S5:
                {
                    if (softKeyStrip.Items.Count > 4)
                        mainForm.Invoke(new Action<ToolStripItem, EventArgs>(HandleSoftKeyClick), softKeyStrip.Items[4], new EventArgs());
                    break;
                }
                case PhoneKeyboard.HidKey.S6:
                {
                    if (softKeyStrip.Items.Count > 5)
                        mainForm.Invoke(new Action<ToolStripItem, EventArgs>(HandleSoftKeyClick), softKeyStrip.Items[5], new EventArgs());
                    break;
                }
                case PhoneKeyboard.HidKey.SLeft:
                {
                    // Unlike S1 to S6, SLeft and SRight also require item 6 or 7 to be Enabled
                    // before clicking it.
                    if (softKeyStrip.Items.Count > 6 && softKeyStrip.Items[6].Enabled)
                        mainForm.Invoke(new Action<ToolStripItem, EventArgs>(HandleSoftKeyClick), softKeyStrip.Items[6], new EventArgs());
                    break;
                }
                case PhoneKeyboard.HidKey.SRight:
                {
                    if (softKeyStrip.Items.Count > 7 && softKeyStrip.Items[7].Enabled)
                        mainForm.Invoke(new Action<ToolStripItem, EventArgs>(HandleSoftKeyClick), softKeyStrip.Items[7], new EventArgs());
                    break;
                }
                case PhoneKeyboard.HidKey.StoreRedial: // redial
                {
                    // Shows the phone list feature and selects phoneListGroup in it. Does nothing
                    // if either is null.
                    if (phoneList != null && phoneListGroup != null)
                    {
                        operatorEngine.ActivateFeatureControl(phoneList);
                        phoneList.ActiveGroup = phoneListGroup;
                    }

                    break;
                }
                case PhoneKeyboard.HidKey.Hash: // "#"
                {
                    // The entered number in the engine gets the symbol only when the client
                    // reports the send succeeded, so the shown entry changes only for accepted
                    // input.
                    if (abcaClient.SendAbcaSendKeyPadDigit(11))
                        operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(operatorEngine.GetCurrentEnteredPhoneNumber() + "#");
                    break;
                }
                case PhoneKeyboard.HidKey.Star: // "*"
                {
                    if (abcaClient.SendAbcaSendKeyPadDigit(10))
                        operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(operatorEngine.GetCurrentEnteredPhoneNumber() + "*");
                    break;
                }
                case PhoneKeyboard.HidKey.TelSwitch:
                {
                    // Toggles focus: if the main window is already in front, the previous window
                    // is brought back; otherwise the main window is brought forward.
                    if (operatorEngine.IsWindowInFront)
                        operatorEngine.BringPreviousWindowToFront();
                    else
                        operatorEngine.BringToFront(true);
                    break;
                }
                case PhoneKeyboard.HidKey.TransferHold: // TransferHold
                {
                    // A reserved call while OpenTouch is ready takes precedence over the PBX
                    // transfer/hold key. A successful call then arms a blind transfer.
                    if (apiState == ApiState.Ready && GetReservationWindow() != null)
                    {
                        // If apiState is Ready and a reservation window exists but
                        // TryMakeReservedCall fails, the else-if means no PBX transfer is tried,
                        // and the blind-transfer flag stays false.
                        if (TryMakeReservedCall())
                            isBlindTransferPending = true;
                    }
                    else if (HasFunctionKey(Abca.Abca.T_SBC_FI_FUNCTION.E_FI_TRANS_HOLD))
                    {
                        if (ccEnabled)
                        {
                            // With the contact center enabled, TransferThroughContactCenter is tried
                            // first. The PBX transfer is sent only if it returns false.
                            if (!TransferThroughContactCenter(string.Empty))
                                abcaClient.SendAbcaTransferCall();
                        }
                        else
                            abcaClient.SendAbcaTransferCall();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Returns an F-key toolbar button to its plain, unassigned state, but only for a key still
        /// in pendingKeys. The key is removed from the set, so a second call for the same key
        /// returns early. key must be at least 1 and within fButtonToolBar's item count, and that
        /// item must be a ToolStripButtonEx, or the indexing or the cast throws.
        /// </summary>
        private void ToggleFunctionKey(int key)
        {
            if (pendingKeys == null) return;
            if (!pendingKeys.Contains(key)) return;
            LogVerbose("Unregistering key F{0}", key);
            pendingKeys.Remove(key);

            string s = string.Empty;
            // Maps 1 to 12 to "F1" through "F12". Any other number leaves the label empty.
            switch (key)
            {
                case 1: s = "F1"; break;
                case 2: s = "F2"; break;
                case 3: s = "F3"; break;
                case 4: s = "F4"; break;
                case 5: s = "F5"; break;
                case 6: s = "F6"; break;
                case 7: s = "F7"; break;
                case 8: s = "F8"; break;
                case 9: s = "F9"; break;
                case 10: s = "F10"; break;
                case 11: s = "F11"; break;
                case 12: s = "F12"; break;
            }

            // The button's tag becomes a programmable telephone-resource key with empty text and
            // this key's index.
            var info = new FKeyInfo
            {
                KeyText = string.Empty,
                KeyFunction = Abca.Abca.T_KF_KEY_FUNCT.E_KF_TEL_RESOURCE,
                KeyType = Abca.Abca.T_KT_KEY_TYPE.E_KT_PROGRAMABLE,
                KeyIndex = key,
            };

            // Buttons are zero-based, so key 3 updates Items[2] and gets the label "F3".
            var scriptButton = (ToolStripButtonEx)fButtonToolBar.Items[key - 1];
            scriptButton.Text = s;
            scriptButton.Tag = info;
            scriptButton.ForeColor = ColorProfile.ActiveProfile.ToolStripForeColor;
            scriptButton.BackColor = ColorProfile.ActiveProfile.ToolStripBgColor;
            // Builds a new regular-style font from the current one, so any bold or italic style on
            // the button is dropped.
            scriptButton.Font = new Font(scriptButton.Font, FontStyle.Regular);
            SetKeyTooltip(scriptButton, s);
        }

        /// <summary>
        /// Sets the tooltip body to s. An existing tooltip is edited in place; otherwise a new one
        /// is created and attached. With no superTooltip component, this does nothing.
        /// </summary>
        private void SetKeyTooltip(ToolStripButtonEx scriptButton, string s)
        {
            if (superTooltip != null)
            {
                var stAux = superTooltip.GetSuperTooltip(scriptButton);
                if (stAux != null)
                    stAux.BodyText = s;
                else
                {
                    stAux = new SuperTooltipInfo { BodyText = s };
                    superTooltip.SetSuperTooltip(scriptButton, stAux);
                }
            }
        }
        #endregion
    }
}
