/*
 * Maps shortcut callback identifiers to operator actions and supplies the settings pages for this
 * partial class. OnShortcutActionTriggered compares the identifier against a fixed set of strings.
 * For call-control shortcuts it tries the operator engine, the contact-centre state helpers and
 * the abcaClient requests in a set order, and clears the entered number after each accepted
 * request. The contact-centre helpers read operatorEngine.ContactCenterAgentState and decide what
 * TransferThroughContactCenter and the release, switch and cancel shortcuts do.
 * GetSettingsControls refreshes the stored AbcaComPath before it builds the system and user
 * settings controls. The remaining members save or restore keyboard shortcuts, start or stop the
 * two servers and compare settings objects.
 */
using System;
using System.Collections.Generic;
using EldaNix.Extensions;
using DevComponents.DotNetBar;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Sockets;
using EldaNix.Windows.Forms.CallWindow;
using EldaNix.Windows.Forms.Lists;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Lormevan.OXE.Abca;
using Lormevan.OXE.Controls.CallQueue;
using Lormevan.OXE.Controls.Settings;
using static Lormevan.OXE.Abca.Abca;




namespace Lormevan.OXE
{
#region Lib - Clzz

    public partial class OXELib :
        EldaNix.Operator.Interfaces.ThirdParty.IPresenceProvider,
        EldaNix.Operator.Interfaces.IEldaNixBase,
        EldaNix.Operator.UnifiedDirectory.ISearchableDirectory,
        EldaNix.Operator.Interfaces.Features.ICallhandler,
        EldaNix.Operator.Interfaces.Features.IOperatorFeature,
        System.IDisposable
    {
        #region Core (Overriden) Methods


        /// <summary>
        /// Dispatches one shortcut by exact string match on callbackID; an identifier matching no
        /// branch does nothing and returns false. The result is true only on paths where a
        /// call-control request was accepted. View, list, keyboard, hard-key and soft-key branches
        /// fall through to the final false even after they have acted, so callers cannot read false
        /// as "nothing happened".
        /// </summary>
        public bool OnShortcutActionTriggered(object sender, string callbackID)
        {
            //---
            this.LogVerbose("OnShortcutActionTriggered()::" + this.ToCallbackName(callbackID));

            //---
            if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21000")
            {
                //---
                this.operatorEngine.GoToDefaultView();
                // Resetting the search input and the entered number happens unconditionally for
                // this shortcut, before the call-window check decides whether key states are reset
                // too.
                this.operatorEngine.ClearSearchInputToDefault(true);
                // Passing string.Empty leaves no stale number for a later dial shortcut to pick up
                // through GetCurrentEnteredPhoneNumber.
                this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);

                //---
                if ((this.callWindowContainer.CallWindowLeft.CallId <= 0) && (this.callWindowContainer.CallWindowRight.CallId <= 0))
                {
                    //---
                    if (this.bravotecKeyboard)
                    {
                        // The favourites reset runs only when bravotecKeyboard is set.
                        this.keyStates[3] = 0;
                        // keyStates[3] is zeroed before the keyboard mapping is switched off, so
                        // the local key state and the device mapping agree once this branch ends.
                        this.callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.FavoritesKey, PhoneKeyboard.KeyboardMode.Off);
                    }

                    //---
                    this.operatorEngine.SetKeyboardKeyState(26, 0);
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21abb")
            {
                //---
                this.operatorEngine.ActivateFeatureControl(this.callQueueList);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21abc")
            {
                //---
                this.operatorEngine.ActivateFeatureControl(this.phoneList);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21caa")
            {
                //---
                if (this.isCallBlocked)
                {
                    //---
                    var da = this.FindReturnNumber();

                    //---
                    if (!string.IsNullOrEmpty(da)) this.TryMakeCall(da);
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaa")
            {
                //---
                var a = this.operatorEngine.GetCurrentEnteredPhoneNumber();

                //---
                if (this.IsValidKeySequence(a))
                {
                    //---
                    this.LogVerbose("IsPhoneNumberValidForDialing() returned true...");

                    //---
                    if (this.MakeCall(a))
                    {
                        //---
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        // A direct call that succeeds ends the dial shortcut here. If MakeCall
                        // fails, or the entered number is not a valid key sequence, the
                        // reserved-call and function-key attempts below still run with the same
                        // entry.
                        return true;
                    }
                }

                //---
                #region Dial

                if (this.apiState == ApiState.Ready)
                {
                    // While OpenTouch is ready a reserved call is tried before any function-key action. When
                    // it succeeds with blind transfer enabled, isBlindTransferPending is set.
                    if (this.TryMakeReservedCall())
                    {
                        //---
                        if (this.userSettings.OptBlindTransfer) this.isBlindTransferPending = true;
                        // The return comes before the function-key checks, so a reserved call that
                        // succeeds never also sends a start or transfer request.
                        return true;
                    }
                }

                //---
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_CALL) ||
                    this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_TRANS_HOLD))
                {
                    //---
                    if (this.userSettings.OptBlindTransfer)
                    {
                        //---
                        if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_TRANS_HOLD))
                        {
                            //---
                            if (this.ccEnabled)
                            {
                                //---
                                if (this.TransferThroughContactCenter("")) return true;
                            }

                            //---
                            if (this.abcaClient.SendAbcaTransferCall())
                            {
                                // With blind transfer on and the transfer-hold key present, this
                                // transfer request is the last attempt in this block. If it fails,
                                // the start-call request is not tried and control moves on to the
                                // trunk check.
                                this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                                return true;
                            }
                        }
                        else
                        {
                            // Reached with blind transfer on and no transfer-hold key, which given
                            // the outer check means the call key is present. Example:
                            // OptBlindTransfer true, only E_FI_CALL offered, so a start-call
                            // request is sent.
                            if (this.abcaClient.SendAbcaStartCall())
                            {
                                this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                                return true;
                            }
                        }
                    }
                    else
                    {
                        //---
                        if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_CALL))
                        {
                            // With blind transfer off, the call key is preferred over
                            // transfer-hold even when both are offered.
                            if (this.abcaClient.SendAbcaStartCall())
                            {
                                this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                                return true;
                            }
                        }
                        else
                        {
                            //---
                            if (this.ccEnabled)
                            {
                                //---
                                if (this.TransferThroughContactCenter("")) return true;
                            }

                            //---
                            if (this.abcaClient.SendAbcaTransferCall())
                            {
                                // Reached with blind transfer off and only transfer-hold present.
                                // The contact-centre transfer is tried first while ccEnabled is
                                // set, and this request is the fallback.
                                this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                                return true;
                            }
                        }
                    }
                }

                //---
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_TRUNK))
                {
                    // The trunk key is checked last, so it only answers the next call when every
                    // earlier dial attempt failed or was not offered.
                    if (this.abcaClient.SendAbcaAnswerNextCall())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }


                #endregion

                //---
                return false;
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aam")
            {
                // This shortcut has a single path: answering a camped call needs the
                // extended-trunk key and has no contact-centre or reserved-call alternative.
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_EXTD_TRUNK))
                {
                    if (this.abcaClient.SendAbcaAnswerCampedCall())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aak")
            {

                //---
                if (this.apiState == ApiState.Ready)
                {
                    // Same order as the dial shortcut: a reserved call while OpenTouch is ready first, then
                    // the call key. No entered number and no transfer are involved.
                    if (this.TryMakeReservedCall())
                        return true;
                }

                //---
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_CALL))
                {
                    // Unlike the dial shortcut, this path never reads the entered number, yet it
                    // still clears it when the start-call request is accepted.
                    if (this.abcaClient.SendAbcaStartCall())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aab")
            {

                //---
                if (this.apiState == ApiState.Ready)
                {
                    // While OpenTouch is ready, ending the current call comes before any contact-centre or
                    // ABC-A release.
                    if (this.EndCurrentCall())
                        return true;
                }

                //---
               
                if (this.ccEnabled)
                {
                    // The contact-centre release applies only while the inbound leg is reserved or
                    // connected. Otherwise, or when the engine refuses the action, the release key
                    // request below is tried.
                    if (this.IsAgentCallActive())
                    {
                        // The release action is passed through the operator engine and the entered
                        // number is not cleared on this path.
                        if (this.operatorEngine.InvokeCallAction(new ContactCenterCallAction(){ Action = CallAction.Release}))
                        {
                            return true;
                        }
                    }
                }

                // The ABC-A-style clear is the fallback after ending the current call and the
                // contact-centre release have both failed or were not applicable.
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_RELEASE))
                {
                    if (this.abcaClient.SendAbcaClearCall())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aac" || callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aan")
            {
                // Both identifiers in the condition above share this one handler, so either
                // shortcut swaps between held and active calls.
                if (this.ccEnabled)
                {
                    if (this.CanSwitchAgentCalls())
                    {
                        // HoldAndSwitch is requested only in the two mirrored states accepted by
                        // CanSwitchAgentCalls, one leg connected and the other reserved.
                        if (this.operatorEngine.InvokeCallAction(new ContactCenterCallAction(){ Action = CallAction.HoldAndSwitch}))
                        {
                            return true;
                        }
                    }
                }

                // Reached when the contact-centre switch was not applicable or was refused; the
                // alternate key request is then the fallback.
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_ALTERNATE))
                {
                    if (this.abcaClient.SendAbcaAlternateCall())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
                
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aad")
            {
                //---
                if (this.apiState == ApiState.Ready)
                {
                    // The cancel shortcut follows the same first step as the release shortcut:
                    // ending the current call takes precedence over cancelling.
                    if (this.EndCurrentCall())
                        return true;
                }

                //---
                if (this.ccEnabled)
                {
                    // EndTransfer is requested only while a consultation is still alerting,
                    // inbound connected and outbound initiated.
                    if (this.IsConsultationAlerting())
                    {
                        if (this.operatorEngine.InvokeCallAction(new ContactCenterCallAction() { Action = CallAction.EndTransfer }))
                        {
                            return true;
                        }
                    }
                }

                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_CANCEL))
                {
                    // The entered number is cleared and cancelPending set only after this request
                    // is accepted; a refusal leaves both as they were and the method returns
                    // false.
                    if (this.abcaClient.SendAbcaCancelOperation())
                    {
                        // cancelPending is set only when the exchange accepted the cancel, the same as in
                        // TransferThroughContactCenter.
                        this.cancelPending = true; 
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaf")
            {
                // The call-back, record, associate, voicemail and override shortcuts below all
                // share one pattern: the matching function key must be offered, then the request
                // is sent and the entry cleared on success.
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_CALLBACK))
                {
                    if (this.abcaClient.SendAbcaCallBack())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aag")
            {
                // Start is checked before stop, so if both keys were offered the shortcut starts
                // recording. The bool passed to SendAbcaRecordStartStop selects start (true) or
                // stop (false).
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_RECORD_START))
                {
                    if (this.abcaClient.SendAbcaRecordStartStop(true))
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
                else if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_RECORD_STOP))
                {
                    if (this.abcaClient.SendAbcaRecordStartStop(false))
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aae")
            {
                // Associating a call needs the associate key; no other path exists for this
                // shortcut.
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_ASSOCIATE))
                {
                    if (this.abcaClient.SendAbcaAssociateCall())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aal")
            {
                // The voicemail request is sent only when the voicemail function key is offered.
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_VOICE_MAIL))
                {
                    if (this.abcaClient.SendAbcaVoicemailCall())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aah")
            {
                // Backward and forward override are separate shortcuts, each gated by its own
                // function key.
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_BWD_OVERRIDE))
                {
                    if (this.abcaClient.SendAbcaBackwardOverride())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aai")
            {
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_FWD_OVERRIDE))
                {
                    if (this.abcaClient.SendAbcaForwardOverride())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaj")
            {
                // Intrude-on is tried first. Only if that key is missing or the request is refused
                // does the second check try to cancel an intrusion, so one shortcut serves both
                // directions.
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_INTRUDE_ON))
                {
                    if (this.abcaClient.SendAbcaIntrude())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
                if (this.HasFunctionKey(T_SBC_FI_FUNCTION.E_FI_INTRUDE_OFF))
                {
                    if (this.abcaClient.SendAbcaCancelIntrusion())
                    {
                        this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(string.Empty);
                        return true;
                    }
                }
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaa")
            {
                // The volume, auto-answer and mode shortcuts act only when isConnected is set. The soft-key
                // and scroll shortcuts below have no such condition.
                if (this.isConnected) this.HandleKeyboardEvent(PhoneKeyboard.HidKey.AudioUp);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa22aac")
            {
                // Volume down goes through the same keyboard handler as the hardware key, so its
                // effect matches a physical key press.
                if (this.isConnected) this.HandleKeyboardEvent(PhoneKeyboard.HidKey.AudioDown);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa22aab")
            {
                // Mute is gated on isConnected like the other audio shortcuts and always leads to
                // the final false.
                if (this.isConnected) this.HandleKeyboardEvent(PhoneKeyboard.HidKey.Mute);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa22aag")
            {
                // Auto-answer toggling is routed as a keyboard event, not as a direct request to
                // the exchange.
                if (this.isConnected) this.HandleKeyboardEvent(PhoneKeyboard.HidKey.AutoAnswer);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa22aad")
            {
                // The result of the mode request is ignored and the entered number is left as it
                // is.
                if (this.isConnected) this.abcaClient.SendAbcaSetGuideMode();
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa22aae")
            {
                // Service mode mirrors guide mode: gated on isConnected, result ignored.
                if (this.isConnected) this.abcaClient.SendAbcaSetServiceMode();
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaf")
            {
                // The directory lookup has no isConnected or function-key condition.
                this.InvokeDirectoryLookup();
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zha")
            {
                //---
                this.operatorEngine.SetCurrentPhoneNumberOrSearchCriteria(this.operatorEngine.GetCurrentEnteredPhoneNumber() + "#");
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf1")
            {
                // Hard-key shortcuts pass the key number only when IsSelectedKey accepts it.
                // Identifiers ending zf1 to zf9 send 1 to 9, and zfa, zfb, zfc send 10, 11 and 12.
                if (this.IsSelectedKey(1)) this.abcaClient.SendAbcaHardKeyInput(1);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf2")
            {
                if (this.IsSelectedKey(2)) this.abcaClient.SendAbcaHardKeyInput(2);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf3")
            {
                if (this.IsSelectedKey(3)) this.abcaClient.SendAbcaHardKeyInput(3);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf4")
            {
                if (this.IsSelectedKey(4)) this.abcaClient.SendAbcaHardKeyInput(4);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf5")
            {
                if (this.IsSelectedKey(5)) this.abcaClient.SendAbcaHardKeyInput(5);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf6")
            {
                if (this.IsSelectedKey(6)) this.abcaClient.SendAbcaHardKeyInput(6);
            } 
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf7")
            {
                if (this.IsSelectedKey(7)) this.abcaClient.SendAbcaHardKeyInput(7);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf8")
            {
                if (this.IsSelectedKey(8)) this.abcaClient.SendAbcaHardKeyInput(8);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf9")
            {
                if (this.IsSelectedKey(9)) this.abcaClient.SendAbcaHardKeyInput(9);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfa")
            {
                if (this.IsSelectedKey(10)) this.abcaClient.SendAbcaHardKeyInput(10);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfb")
            {
                if (this.IsSelectedKey(11)) this.abcaClient.SendAbcaHardKeyInput(11);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfc")
            {
                if (this.IsSelectedKey(12)) this.abcaClient.SendAbcaHardKeyInput(12);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs1")
            {
                // Soft keys S1 to S6 and the two scroll keys are forwarded to HandleKeyboardEvent
                // with no state check and always end in the final false.
                this.HandleKeyboardEvent(PhoneKeyboard.HidKey.S1);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs2")
            {
                this.HandleKeyboardEvent(PhoneKeyboard.HidKey.S2);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs3")
            {
                this.HandleKeyboardEvent(PhoneKeyboard.HidKey.S3);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs4")
            {
                this.HandleKeyboardEvent(PhoneKeyboard.HidKey.S4);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs5")
            {
                this.HandleKeyboardEvent(PhoneKeyboard.HidKey.S5);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs6")
            {
                this.HandleKeyboardEvent(PhoneKeyboard.HidKey.S6);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zsl")
            {
                this.HandleKeyboardEvent(PhoneKeyboard.HidKey.SLeft);
            }
            else if (callbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zsr")
            {
                this.HandleKeyboardEvent(PhoneKeyboard.HidKey.SRight);
            }

            // Shared exit for every branch that did not return earlier, including accepted actions
            // whose result is not reported.
            return false;
        }

        

        /// <summary>
        /// Requires ccEnabled. True while the inbound leg is reserved or connected, whatever the outbound
        /// leg's state.
        /// </summary>
        private bool IsAgentCallActive()
        {
            // A null ContactCenterAgentState gives false, as does a cleared ccEnabled, so callers
            // need no null check of their own.
            if (this.ccEnabled)
            {
                if (this.operatorEngine.ContactCenterAgentState != null &&
                    (this.operatorEngine.ContactCenterAgentState.Inbound == ContactCenterAgentState.Reserved ||
                     this.operatorEngine.ContactCenterAgentState.Inbound == ContactCenterAgentState.Connected))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the inbound leg is connected and the outbound leg is still initiated,
        /// meaning a consultation that is ringing. Any null state or cleared ccEnabled gives false.
        /// </summary>
        private bool IsConsultationAlerting()
        {
            if (this.ccEnabled)
            {
                if (this.operatorEngine.ContactCenterAgentState != null &&
                     this.operatorEngine.ContactCenterAgentState.Inbound == ContactCenterAgentState.Connected &&
                     this.operatorEngine.ContactCenterAgentState.Outbound == ContactCenterAgentState.Initiated)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts two mirrored states: inbound connected with outbound reserved, or outbound
        /// connected with inbound reserved. Example: inbound Reserved and outbound Connected
        /// returns true through the second check.
        /// </summary>
        private bool CanSwitchAgentCalls()
        {
            if (this.ccEnabled)
            {
                if (this.operatorEngine.ContactCenterAgentState != null &&
                     this.operatorEngine.ContactCenterAgentState.Inbound == ContactCenterAgentState.Connected &&
                     this.operatorEngine.ContactCenterAgentState.Outbound == ContactCenterAgentState.Reserved)
                {
                    return true;
                }
                else if (this.operatorEngine.ContactCenterAgentState != null &&
                         this.operatorEngine.ContactCenterAgentState.Outbound == ContactCenterAgentState.Connected &&
                         this.operatorEngine.ContactCenterAgentState.Inbound == ContactCenterAgentState.Reserved)
                {
                    return true;
                }
            }
            return false;
        }

         /// <summary>
         /// Tests the same condition as the first case of CanSwitchAgentCalls, inbound connected
         /// with outbound reserved; TransferThroughContactCenter reads it as an established
         /// consultation.
         /// </summary>
         private bool IsConsultationEstablished()
         {
            if (this.ccEnabled == true)
            {
                if (this.operatorEngine.ContactCenterAgentState != null && 
                    this.operatorEngine.ContactCenterAgentState.Inbound == ContactCenterAgentState.Connected &&
                    this.operatorEngine.ContactCenterAgentState.Outbound == ContactCenterAgentState.Reserved)
                {
                        return true;
                }
           
            }
             return false;
         }

        /// <summary>
        /// Order matters here. An established consultation is completed first, then an alerting
        /// one. Only after that is a new transfer started. The destination is lastMessage2 when lastMessage2 is
        /// non-empty, and destination is then ignored. Both callers in this file pass an empty destination, so in
        /// practice only lastMessage2 can supply a destination.
        /// </summary>
        private bool TransferThroughContactCenter(string destination = "")
        {
            //---
            this.LogVerbose("TransferThroughContactCenter()");

            //---
            if (this.IsConsultationEstablished() == true)
            {
                // An established consultation is completed by clearing the call through
                // abcaClient, not through a contact-centre action.
                this.LogVerbose("TransferThroughContactCenter::Completing supervised transfer (established)...");
                return this.abcaClient.SendAbcaClearCall();
            }

            if (this.IsConsultationAlerting() == true)
            {
                this.LogVerbose("TransferThroughContactCenter::Completing supervised transfer (alerting)...");
                // Completing an alerting consultation needs no destination, so TransferDestination
                // is left empty and CallIsReserved false.
                return this.operatorEngine.InvokeCallAction(new ContactCenterCallAction
                {
                    Action = CallAction.CompleteTransfer,
                    CallIsReserved = false,
                    TransferDestination = string.Empty
                });
            }

            //---
            bool h = !string.IsNullOrEmpty(this.lastMessage2);

            //---
            var f = (h == true) ? this.lastMessage2 : destination;

            //---
            if (this.IsAgentCallActive() == true)
            {
                //---
                if (string.IsNullOrEmpty(f) == false)
                {
                    //---
                    if (h == true)
                    {
                        // The reserved ABC-A call is cancelled before the contact-centre transfer
                        // is requested. The clear is sent only if that transfer is accepted. If
                        // the cancel succeeds but the transfer is refused, cancelPending stays set and the
                        // method falls through to return false.
                        this.LogVerbose("TransferThroughContactCenter:Cancelling reserved abc-a call and transferring through OTCS to {0}", f);
                        if (this.abcaClient.SendAbcaCancelOperation())
                        {
                            this.cancelPending = true;
                            // CallIsReserved is true here because the destination came from
                            // lastMessage2, the reserved number, not from an entered address.
                            if (this.operatorEngine.InvokeCallAction(new ContactCenterCallAction
                            {
                                Action = CallAction.Transfer,
                                CallIsReserved = true,
                                TransferDestination = f
                            }))
                            return this.abcaClient.SendAbcaClearCall();
                        }
                    }
                    else
                    {
                        // Only a destination taken from e is checked with IsValidKeySequence. A
                        // destination taken from lastMessage2 is used as it stands.
                        if (this.IsValidKeySequence(f))
                        {
                            // Worked case: lastMessage2 empty, destination valid, inbound
                            // connected and outbound neither reserved nor initiated. h is false, f
                            // equals destination, and TransferToAddress is requested.
                            this.LogVerbose("TransferThroughContactCenter: Attempting to transfer call through OTCS to {0}", f);
                            if (this.operatorEngine.InvokeCallAction(new ContactCenterCallAction
                                                                        {
                                                                            Action = CallAction.TransferToAddress,
                                                                            CallIsReserved = false,
                                                                            TransferDestination = f
                                                                        }))
                            {
                                return true;
                            }
                        }
                        // An invalid destination and a refused transfer both end here with false,
                        // before the log line for a missing destination.
                        return false;
                    }
                } else
                {
                    //---
                    this.LogVerbose("TransferThroughContactCenter:OTCS Plug loaded, agent is in conversation, no valid transfer destination, request ignored.");
                }
            }
            
            //---
            return false;
        }
        /// <summary>
        /// Always returns true with two controls. The settings are logged before AbcaComPath is
        /// refreshed, so the dumped path is the value held before this call. Each call creates a
        /// new user settings control and attaches the three handlers to it.
        /// </summary>
        public bool GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControls)
        {
            //---
            var a = this.machineSettings.AbcaSettings;

            //---
            this.DumpAbcaComSettings(a);

            //---
            string ms;
            // The executing assembly's directory is passed to ReadAbcaComPath. If locating it
            // throws, an empty string is passed instead and the exception is swallowed.
            try
            {
                //---
                ms = Assembly.GetExecutingAssembly().Location;
                ms = Directory.GetParent(ms).FullName;
            }
            catch
            {
                ms = string.Empty;
            }

            //---
            this.machineSettings.AbcaSettings.AbcaComPath = AbcaComRegistry.ReadAbcaComPath(ms);

            //---
            var g = new OXESystemSettings(this.machineSettings, ref this.schemaResources, ref this.statusResources)
            {
                Dock = DockStyle.Fill,
                Name = this.schemaResources.GetString("Settings.SystemSettings.PCXConnection")
            };

            //---
            this.UpdateShortcutDescriptions();

            //---
            this.settingsControl = new OXEUserSettings(this.userSettings, ref this.schemaResources, ref this.callResources)
            {
                AhlPluginLoaded = this.hasAhlPlugin,
                Name = this.schemaResources.GetString("Settings.UserSettings.CallHandling")
            };

            //---
            this.settingsControl.SetDefault += this.OnRestoreDefaultsClick;
            // Import and Export are wired to the keyboard-schema load and save handlers, so the
            // user settings page is where schemas move in and out of files.
            this.settingsControl.Import += this.OnLoadKeyboardSchemaClick;
            this.settingsControl.Export += this.OnSaveKeyboardSchemaClick;

            //---
            settingsControls = new[]
            {
                new SettingsControlInfo()
                {
                    // The system page is pre-selected, and both pages carry the same UniqueUUID as
                    // their Uid.
                    Control = g,
                    Scope = SettingsScope.System,
                    Uid = this.UniqueUUID,
                    Title = g.Name,
                    PreSelectNode = true
                },
                new SettingsControlInfo()
                {
                    Control = this.settingsControl,
                    Scope = SettingsScope.User,
                    Uid = this.UniqueUUID,
                    Title = this.settingsControl.Name
                },
            };

            //---
            return true;
        }

        /// <summary>
        /// Always returns false, with an empty title and a null control, so no separate settings
        /// container is offered from here.
        /// </summary>
        public bool RegisterSettingsContainer(out string title,
                                              out Control settingsContainerControl)
        {
            //---
            var b = String.Empty;
            title = b;
            settingsContainerControl = null;

            //---
            return false;
        }

        #endregion

        #region Data

        private void DumpAbcaComSettings(AbcaComSettings settings)
        {
            // Writes one verbose entry with a header and seven labelled lines. The DirectoryNumber
            // label shows LegacyDeviceNumber and the Transport label shows L2Protocol.
            var ef = new StringBuilder("DumpAbcaComSettings" + Environment.NewLine);
            ef.AppendFormat("AbcaComPath:{0}{1}", settings.AbcaComPath,
                                                  Environment.NewLine);
            ef.AppendFormat("AbcaComTraceLevel:{0}{1}", settings.TraceLevels,
                                                        Environment.NewLine);
            ef.AppendFormat("DirectoryNumber:{0}{1}", settings.LegacyDeviceNumber,
                                                      Environment.NewLine);
            ef.AppendFormat("LegacyHostName:{0}{1}", settings.LegacyHostName,
                                                     Environment.NewLine);
            ef.AppendFormat("LegacyHostnameOptional1:{0}{1}", settings.LegacyHostnameOptional1,
                                                              Environment.NewLine);
            ef.AppendFormat("LegacyHostnameOptional2:{0}{1}", settings.LegacyHostnameOptional2,
                                                              Environment.NewLine);
            ef.AppendFormat("Transport:{0}{1}", settings.L2Protocol,
                                                Environment.NewLine);

            //---
            this.LogVerbose(ef.ToString());
        }

        /// <summary>
        /// The result is always true; whether the defaults were actually registered depends only on
        /// RegisterDefaultShortcuts.
        /// </summary>
        public bool RestoreDefaultKeyboardSchema()
        {
            //---
            this.RegisterDefaultShortcuts();

            //---
            return true;
        }

        /// <summary>
        /// Exports the shortcuts currently held in userSettings, under SettingsDocumentName. The result is
        /// whatever the export returns.
        /// </summary>
        public bool SaveKeyboardSchemaToFile(string targetPath)
        {
            //---
            this.LogVerbose("SaveKeyboardSchemaToFile():: saving shortcuts to {0}", targetPath);

            //---
            return ShortcutAction.ExportShortcutsToFile(targetPath,
                                                        this.SettingsDocumentName,
                                                        this.userSettings.KeyboardShortCuts.ToArray());
        }

        /// <summary>
        /// Starting always restarts: a running server is stopped first. secondaryServer is handled only when isIPv6Supported
        /// is set. Exceptions are logged and not rethrown, so if primaryServer fails to start, secondaryServer is left
        /// untouched.
        /// </summary>
        public void SetCGIMakeCallServerState(bool startServer)
        {

            //---
            try
            {
                //---
                if (startServer)
                {
                    //---
                    this.LogVerbose("SetCGIMakeCallServerState()::(Re)starting server");

                    //---
                    if (this.primaryServer.IsStarted) this.primaryServer.Stop();
                    // Start runs after any Stop, so a server that was already running is restarted
                    // rather than left as it was.
                    this.primaryServer.Start();
                    //---
                    if (this.isIPv6Supported)
                    {
                        //---
                        if (this.secondaryServer.IsStarted) this.secondaryServer.Stop();
                        // The secondary server is touched only after the primary has started
                        // without throwing.
                        this.secondaryServer.Start();
                    }
                    //---
                }
                else
                {
                    //---
                    this.LogVerbose("SetCGIMakeCallServerState()::Stopping server");
                    // Stopping checks IsStarted first, so stopping a server that is not running
                    // sends no Stop call.
                    if (this.primaryServer.IsStarted) this.primaryServer.Stop();
                    //---
                    if (this.isIPv6Supported)
                    {
                        //---
                        if (this.secondaryServer.IsStarted) this.secondaryServer.Stop();
                    }
                    //---
                }
            }
            catch (Exception e)
            {
                // Any failure in starting or stopping is only logged; callers are not told that
                // the server state change failed.
                this.LogException(e);
            }
        }


        /// <summary>
        /// Logs and returns false; no settings are checked or saved here.
        /// </summary>
        public bool SettingsContainerClosing(Control settingsContainerControl)
        {
            //---
            var a = "SettingsContainerClosing()...";


            //---
            this.LogVerbose(a);


            //---
            return false;
        }

        /// <summary>
        /// If either argument is null the result is -1, even when both are null. So 0 means both
        /// are non-null and match. Fields are compared in a fixed order and the first difference
        /// wins. AbcaComPath on settings must be non-null, or CompareTo throws.
        /// </summary>
        private int CompareAbcaComSettings(AbcaComSettings settings, AbcaComSettings other)
        {
            //---
            if (settings == null) return -1;
            // The null checks come before any field access, so a null argument cannot throw here.
            if (other == null) return -1;

            //---
            int g;
            // Int32-style CompareTo gives a negative, zero or positive value. Example:
            // ComportIndex 2 against 3 gives a negative result and the remaining fields are not
            // compared.
            g = settings.ComportIndex.CompareTo(other.ComportIndex);
            if (g != 0) return g;

            //---
            g = settings.Devices.Count.CompareTo(other.Devices.Count);
            // Device counts must match before the device contents are checked.
            if (g != 0) return g;

            //---
            if (settings.Devices.Except(other.Devices).Any()) return -1;

            //---
            g = settings.L2Protocol.CompareTo(other.L2Protocol);
            // The device check above gives -1 when settings holds any device absent from other.
            // Only after that is the transport compared.
            if (g != 0) return g;

            //---
            g = settings.AbcaComPath.CompareTo(other.AbcaComPath);
            // AbcaComPath is compared with string CompareTo, which orders by culture-sensitive
            // rules and not by ordinal value.
            if (g != 0) return g;

            //---
            return settings.TraceLevels.CompareTo(other.TraceLevels);
        }
        #endregion
    }
    #endregion
}
