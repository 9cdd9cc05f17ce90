/*
 * Handles events from the Abca client and turns them into operator UI updates. Device errors can
 * lead to a device prompt, a client restart, the settings dialog or exit. Digits can beep, and
 * device features, status and acks are passed on to other handlers. Waiting-call messages drive
 * both the queue bar and the three call queue targets: Left for the next-call list, Right for
 * camp-on and routing, and Held for the hold list. A shared static SoundPlayer plays call-waiting
 * media, and helpers map Abca list enums to call-queue enums and pick the number shown for a
 * call-handling message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lormevan.OXE.Abca;
using Lormevan.OXE.Controls.CallQueue;
using Lormevan.OXE.Properties;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.CallWindow;
using EldaNix.Windows.Forms.Interfaces;
using EldaNix.Windows.Forms.Lists;
using EldaNix.Windows.Forms.Rendering;

namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        #region Methods and Implementation Event Handlers

        /// <summary>
        /// The client is stopped before anything else. With any device count other than exactly one
        /// (zero included), the user is asked for a device: a usable choice is saved as default and
        /// restarts the client with its device and hosts, otherwise the engine exits. With exactly
        /// one configured device there is nothing else to pick, so the settings dialog is opened
        /// instead.
        /// </summary>
        private void HandleDeviceError(object sender, EventArgs e)
        {
            this.LogInfo("Bad device!");
            this.abcaClient.Stop(false);
            var param = operatorEngine;
            var owner2 = this;
            const string text = "Configuration error! Bad device!!";
            // The local function only captures the engine and text and is run at once, so the
            // notification is shown before the device count is checked.
            void callback()
            {
                param.ShowMessageNotification(owner2, text);
            }

            callback();
            if (this.machineSettings.AbcaSettings.Devices.Count != 1)
            {
                var item = this.SelectDevice(true);
                // The notification is hidden once the selection returns, whatever was chosen; on
                // the single-device path below it is not hidden here.
                this.operatorEngine.HideMessageNotification(this);
                // A null selection and a selection with an empty Device both take the exit branch.
                if (!string.IsNullOrEmpty(item?.Device))
                {
                    this.SaveDefaultDevice(item.Device);
                    this.abcaClient.Start(item.Device, item.Hosts);
                }
                else
                {
                    this.operatorEngine.Exit(this, "No device given");
                }
            }
            else
            {
                this.operatorEngine.StartSettingsDialog();
            }
        }

        /// <summary>
        /// Every digit is logged; only E_DG_BEEP makes a sound, through Beep with the values 1500
        /// and 150.
        /// </summary>
        private void OnDigit(object sender, Abca.Abca.T_DG_DIGIT digit)
        {
            var param = "abca_OnAbcaDigit:{0}";
            var array = new object[] { digit };
            void callback()
            {
                if (digit == Abca.Abca.T_DG_DIGIT.E_DG_BEEP)
                {
                    Beep(1500u, 150u);
                }
            }

            this.LogInfo(param, array);
            callback();
        }

        /// <summary>
        /// Logs device, feature and state, then hands the feature to ApplyDeviceFeature by ref. The
        /// ref points at this handler's captured local, so anything ApplyDeviceFeature assigns to
        /// the variable stays inside this handler and never reaches the event source.
        /// </summary>
        private void OnDeviceFeature(object sender, Abca.Abca.TDEVICE_FEATURE feature)
        {
            var text = "abca_OnAbcaDeviceFeature: Device:{0}, Feature:{1}, State:{2} ";
            var array = new object[]
            {
                feature.Device,
                feature.DeviceFeature,
                feature.FeatureState
            };
            void callback()
            {
                this.ApplyDeviceFeature(ref feature);
            }

            this.LogInfo(text, array);
            callback();
        }

        /// <summary>
        /// Passes the status straight to PostDeviceStatus, with no logging or filtering here.
        /// </summary>
        private void OnDeviceStatus(object sender, Abca.Abca.TABCA_DEVICE_STATUS status)
        {
            this.PostDeviceStatus(status);
        }

        /// <summary>
        /// Passes the monitor ack straight to PostMonitorAck.
        /// </summary>
        private void OnMonitorAck(object sender, Abca.Abca.TABCA_DEV_MONITOR_ACK_INFO info)
        {
            this.PostMonitorAck(info);
        }

        /// <summary>
        /// Passes the status ack straight to HandleDeviceStatusAck.
        /// </summary>
        private void OnDeviceStatusAck(object sender, Abca.Abca.TABCA_DEVICE_STATUS_ACK_INFO info)
        {
            this.HandleDeviceStatusAck(info);
        }

        /// <summary>
        /// Stores the associated device in serverAddress, even when it is empty, so later readers
        /// see the cleared value. A null or empty device removes this component's window title
        /// suffix; otherwise " - device" is appended, e.g. "PBX1" gives "- PBX1".
        /// </summary>
        private void SetWindowTitle(object sender, string device)
        {
            var text = "abca_OnAbcaAssociatedDevice()::>{0}<";
            var array = new object[] { device };
            void callback()
            {
                serverAddress = device;
                if (string.IsNullOrEmpty(serverAddress))
                {
                    operatorEngine.RemoveWindowTitle(this);
                    return;
                }

                operatorEngine.AppendToWindowTitle(this, $"- {serverAddress}");
            }

            this.LogVerbose(text, array);
            callback();
        }

        /// <summary>
        /// Decides whether one wait-list change is reported to the queue bar and with which entry.
        /// A reset always reports the incoming entry. An insert is reported only at position 0
        /// (WParam1). A delete at position 0 reports the entry at position 1. A move reports only
        /// when its WParam2 is 0, using the entry found at position WParam1. COMPTEUR, SELECT and
        /// any other action leave item null, so nothing is sent.
        /// </summary>
        private void UpdateWaitList(Abca.Abca.AbcaWaitingCallMessage.TWAIT_LIST waitList)
        {
            Abca.Abca.AbcaWaitingCallMessage.TWAIT_LIST item = null;
            // The nested local functions are each run once, straight away, so the body behaves as
            // plain sequential code.
            void callback()
            {
                var tabcaDataValue = waitList.WParam1;
                void callback2()
                {
                    var listAction = waitList.ListAction;
                    void callback3()
                    {
                        switch (listAction)
                        {
                            case Abca.Abca.T_LIST_ACTION.E_A_LIST_RESET:
                                item = waitList;
                                break;
                            case Abca.Abca.T_LIST_ACTION.E_A_LIST_INSERT:
                                {
                                    if (tabcaDataValue == 0)
                                    {
                                        item = waitList;
                                    }

                                    break;
                                }
                            case Abca.Abca.T_LIST_ACTION.E_A_LIST_DELETE:
                                {
                                    if (tabcaDataValue == 0)
                                    {
                                        // This runs before OnWaitingCall removes the entry from
                                        // callQueueList, so position 1 still holds the entry that
                                        // moves up to the head once position 0 is deleted.
                                        item = this.callQueueList.GetItemAtPosition(waitList, 1)?.WaitListItem;
                                    }

                                    break;
                                }
                            case Abca.Abca.T_LIST_ACTION.E_A_LIST_MOVE:
                                {
                                    var num = waitList.WParam2;
                                    if (num == 0)
                                    {
                                        // Also runs before the move is applied, so position
                                        // WParam1 still holds the entry being moved to the head.
                                        item = this.callQueueList.GetItemAtPosition(waitList, tabcaDataValue)?.WaitListItem;
                                    }

                                    break;
                                }
                        }

                        if (item == null)
                        {
                            return;
                        }

                        // Queue, action and type are derived from the chosen item's own list
                        // number, list action and flags, not from the incoming message.
                        operatorEngine.UpdateQueueBar(new QueueBarCallInfo
                        {
                            Queue = this.ToCallQueue(item.ListNumber),
                            Action = this.ToCallQueueAction(item.ListAction),
                            Type = this.GetCallQueueItemType(item),
                            Text = item.WaitText
                        });
                    }

                    callback3();
                }

                callback2();
            }

            callback();
        }

        /// <summary>
        /// Logs the message, sends the call totals to the queue bar, then applies each wait-list
        /// entry in order to the queue bar, the call queue targets, history and alerts.
        /// </summary>
        private void OnWaitingCall(object sender, Abca.Abca.AbcaWaitingCallMessage message)
        {
            this.LogWaitingCall(message);

            // Sends one totals update per CallList entry; the trunk-queue count is sent as the
            // Medium value.
            foreach (var item2 in message.CallList)
            {
                void callback3()
                {
                    operatorEngine.UpdateQueueBar(new QueueBarInfo
                    {
                        Normal = item2.TotalNormalWaitingCalls,
                        Medium = item2.TotalCallsInTrunkQueue,
                        Urgent = item2.TotalUrgentWaitingCalls
                    });
                }

                callback3();
            }

            foreach (var waitList in message.WaitList)
            {
                // Position and raw text are taken before the name is resolved below. The raw text
                // is kept as OriginalWaitText and compared afterwards to choose the history entry.
                var tabcaDataValue = waitList.WParam1;
                var waitText = waitList.WaitText;
                // Only inserts and moves have their display text replaced by a resolved name;
                // deletes and resets keep the text as received.
                if (waitList.ListAction == Abca.Abca.T_LIST_ACTION.E_A_LIST_INSERT || waitList.ListAction == Abca.Abca.T_LIST_ACTION.E_A_LIST_MOVE)
                {
                    waitList.WaitText = this.ResolveName(waitList.WaitText, false, true);
                }

                // A reset of the next-call list empties activeNumbers before the queue is cleared
                // below.
                if (waitList.ListAction == Abca.Abca.T_LIST_ACTION.E_A_LIST_RESET && waitList.ListNumber == Abca.Abca.T_LIST_NUMBER.E_LIST_NEXT_CALL)
                {
                    this.LogVerbose("Clearing ignored list...");
                    activeNumbers.Clear();
                }

                // Must run before the switch changes callQueueList, because UpdateWaitList looks
                // up positions as they were before this delete or move.
                this.UpdateWaitList(waitList);
                // NEXT_CALL feeds the Left target, CAMP_ON and ROUTING feed Right, and HOLD feeds
                // Held; any other list number changes no target.
                switch (waitList.ListNumber)
                {
                    case Abca.Abca.T_LIST_NUMBER.E_LIST_NEXT_CALL:
                        {
                            switch (waitList.ListAction)
                            {
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_INSERT:
                                    {
                                        CallQueueItem item;
                                        // Only a call inserted at position 0 can raise the popup
                                        // or open the queue. The popup needs the window to be out
                                        // of front, the alert option on and a timeout of at least
                                        // 5, so a timeout of 4 shows none.
                                        if (tabcaDataValue == 0)
                                        {
                                            if (!operatorEngine.IsWindowInFront && userSettings.OptCallAlert && userSettings.AlertTimeout >= 5)
                                            {
                                                var title = resources2.GetString("CallNotification.Title");
                                                // The format gets a newline as argument 0 and the
                                                // resolved wait text as argument 1.
                                                var message1 = string.Format(resources2.GetString("CallNotification.CallInfoMessage"), Environment.NewLine, waitList.WaitText);
                                                var message2 = resources2.GetString("CallNotification.AnswerMessage");
                                                var alertInfo = new PopupAlertInfo(title, message1, userSettings.AlertTimeout, this.FindImage("Toast.Info", ""), OnPopupAlert)
                                                {
                                                    Actions =
                                                    {
                                                        new EldaNix.Operator.Interfaces.PopupAlertAction(message2, FindImage("Toast.Answer", ""), OnPopupAlertAnswer)
                                                    }
                                                };
                                                operatorEngine.ShowPopupAlert(alertInfo);
                                            }

                                            // The queue control is activated only when neither
                                            // call window holds a call (both CallIds 0 or less)
                                            // and the show-queue-on-call option is set.
                                            if (callWindowContainer.CallWindowLeft.CallId <= 0 && callWindowContainer.CallWindowRight.CallId <= 0 && userSettings.OptShowQueueOnCall)
                                            {
                                                operatorEngine.ActivateFeatureControl(callQueueList);
                                            }
                                        }

                                        // Emergency and VIP calls share the VIP colour and the
                                        // IsVipOrEmergency flag; the entry keeps the full
                                        // wait-list record.
                                        item = new CallQueueItem(waitList.WaitText, (waitList.IsEmergencyCall || waitList.IsVipCall) ? ColorProfile.ActiveProfile.CallQueueListForeColorVip : ColorProfile.ActiveProfile.CallQueueListForeColor, waitList)
                                        {
                                            IsVipOrEmergency = (waitList.IsEmergencyCall || waitList.IsVipCall),
                                            OriginalWaitText = waitText
                                        };
                                        // The entry is inserted at the position the switch gave in
                                        // WParam1, not appended.
                                        callQueueList.AddItem(CallQueueTargets.Left, item, tabcaDataValue);
                                        // If ResolveName returned the text unchanged, only a
                                        // status entry is added; otherwise a call entry records
                                        // both the raw text and the resolved name.
                                        if (waitText.Equals(waitList.WaitText))
                                        {
                                            this.AddStatusToHistory(waitList.WaitText, PhoneListItem.PhoneListCallType.Queued);
                                        }
                                        else
                                        {
                                            this.AddCallToHistory(PhoneListItem.PhoneListCallType.Queued, waitText, waitList.WaitText, string.Empty);
                                        }

                                        if (traceEnabled)
                                        {
                                            ProcessWaitingCall(waitList);
                                        }

                                        // Call-waiting media plays on every insert into this list,
                                        // at any position, but only while a call is in at least
                                        // one call window and a media name is set.
                                        if (!string.IsNullOrEmpty(userSettings.CallWaitingMedia) && (callWindowContainer.CallWindowLeft.CallId > 0 || callWindowContainer.CallWindowRight.CallId > 0))
                                        {
                                            Play(userSettings.CallWaitingMedia);
                                        }

                                        break;
                                    }
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_MOVE:
                                    // MoveItem is given WParam2 before WParam1, the reverse of
                                    // their order in the message.
                                    callQueueList.MoveItem(CallQueueTargets.Left, waitList.WParam2, waitList.WParam1);
                                    break;
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_DELETE:
                                    {
                                        // When tracing, the text of the entry is read before it is
                                        // removed so it can be sent; an empty text sends nothing.
                                        if (traceEnabled)
                                        {
                                            var itemTextAt = callQueueList.GetItemTextAt(CallQueueTargets.Left, tabcaDataValue);
                                            if (!string.IsNullOrEmpty(itemTextAt))
                                            {
                                                this.SendListMessage(waitList.ListNumber, itemTextAt);
                                            }
                                        }

                                        callQueueList.RemoveItemAt(CallQueueTargets.Left, tabcaDataValue);
                                        break;
                                    }
                                // Tracing sends only the head entry's text before the whole Left
                                // target is cleared and the page title information is reset.
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_RESET:
                                    {
                                        if (traceEnabled)
                                        {
                                            var itemTextAt2 = callQueueList.GetItemTextAt(CallQueueTargets.Left, 0);
                                            if (!string.IsNullOrEmpty(itemTextAt2))
                                            {
                                                this.SendListMessage(waitList.ListNumber, itemTextAt2);
                                            }
                                        }

                                        callQueueList.ClearItems(CallQueueTargets.Left);
                                        callQueueList.PageContainer.ResetTitleInformation();
                                        break;
                                    }
                                // COMPTEUR and SELECT leave the queue unchanged, and
                                // UpdateWaitList reports nothing for them either.
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_COMPTEUR:
                                    break;
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_SELECT:
                                    break;
                            }
                            break;
                        }
                    case Abca.Abca.T_LIST_NUMBER.E_LIST_CAMP_ON:
                    case Abca.Abca.T_LIST_NUMBER.E_LIST_ROUTING:
                        {
                            // ROUTING sets HeldQueueActivated to true and CAMP_ON sets it to
                            // false. heldListNumber keeps whichever of the two last fed the Right
                            // target.
                            callQueueList.HeldQueueActivated = (waitList.ListNumber == Abca.Abca.T_LIST_NUMBER.E_LIST_ROUTING);
                            heldListNumber = waitList.ListNumber;
                            switch (waitList.ListAction)
                            {
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_INSERT:
                                    {
                                        // Right inserts create the same kind of entry as Left, but
                                        // raise no popup, write no history and play no media.
                                        var item2 = new CallQueueItem(waitList.WaitText, (waitList.IsEmergencyCall || waitList.IsVipCall) ? ColorProfile.ActiveProfile.CallQueueListForeColorVip : ColorProfile.ActiveProfile.CallQueueListForeColor, waitList)
                                        {
                                            IsVipOrEmergency = (waitList.IsEmergencyCall || waitList.IsVipCall),
                                            OriginalWaitText = waitText
                                        };
                                        callQueueList.AddItem(CallQueueTargets.Right, item2, tabcaDataValue);
                                        if (traceEnabled)
                                        {
                                            ProcessWaitingCall(waitList);
                                        }

                                        break;
                                    }
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_MOVE:
                                    callQueueList.MoveItem(CallQueueTargets.Right, waitList.WParam2, waitList.WParam1);
                                    break;
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_DELETE:
                                    {
                                        if (traceEnabled)
                                        {
                                            var itemTextAt3 = callQueueList.GetItemTextAt(CallQueueTargets.Right, tabcaDataValue);
                                            if (!string.IsNullOrEmpty(itemTextAt3))
                                            {
                                                this.SendListMessage(waitList.ListNumber, itemTextAt3);
                                            }
                                        }

                                        callQueueList.RemoveItemAt(CallQueueTargets.Right, tabcaDataValue);
                                        break;
                                    }
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_RESET:
                                    {
                                        if (traceEnabled)
                                        {
                                            var itemTextAt4 = callQueueList.GetItemTextAt(CallQueueTargets.Right, 0);
                                            if (!string.IsNullOrEmpty(itemTextAt4))
                                            {
                                                this.SendListMessage(waitList.ListNumber, itemTextAt4);
                                            }
                                        }

                                        callQueueList.ClearItems(CallQueueTargets.Right);
                                        break;
                                    }
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_COMPTEUR:
                                    break;
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_SELECT:
                                    break;
                            }
                            break;
                        }
                    case Abca.Abca.T_LIST_NUMBER.E_LIST_HOLD:
                        {
                            // Any hold-list message sets HeldQueueActivated to true, overriding a
                            // false value left by a camp-on message.
                            callQueueList.HeldQueueActivated = true;
                            switch (waitList.ListAction)
                            {
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_INSERT:
                                    {
                                        var item3 = new CallQueueItem(waitList.WaitText, (waitList.IsEmergencyCall || waitList.IsVipCall) ? ColorProfile.ActiveProfile.CallQueueListForeColorVip : ColorProfile.ActiveProfile.CallQueueListForeColor, waitList)
                                        {
                                            IsVipOrEmergency = (waitList.IsEmergencyCall || waitList.IsVipCall),
                                            OriginalWaitText = waitText
                                        };
                                        callQueueList.AddItem(CallQueueTargets.Held, item3, tabcaDataValue);
                                        if (traceEnabled)
                                        {
                                            ProcessWaitingCall(waitList);
                                        }

                                        break;
                                    }
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_MOVE:
                                    callQueueList.MoveItem(CallQueueTargets.Held, waitList.WParam2, waitList.WParam1);
                                    break;
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_DELETE:
                                    {
                                        if (traceEnabled)
                                        {
                                            var itemTextAt5 = callQueueList.GetItemTextAt(CallQueueTargets.Held, tabcaDataValue);
                                            if (!string.IsNullOrEmpty(itemTextAt5))
                                            {
                                                this.SendListMessage(waitList.ListNumber, itemTextAt5);
                                            }
                                        }

                                        callQueueList.RemoveItemAt(CallQueueTargets.Held, tabcaDataValue);
                                        break;
                                    }
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_RESET:
                                    {
                                        if (traceEnabled)
                                        {
                                            var itemTextAt6 = callQueueList.GetItemTextAt(CallQueueTargets.Held, 0);
                                            if (!string.IsNullOrEmpty(itemTextAt6))
                                            {
                                                this.SendListMessage(waitList.ListNumber, itemTextAt6);
                                            }
                                        }

                                        callQueueList.ClearItems(CallQueueTargets.Held);
                                        // After the Held target is cleared, queue states are
                                        // refreshed only when heldQueueEnabled is set.
                                        if (heldQueueEnabled)
                                        {
                                            UpdateQueueStates();
                                        }

                                        break;
                                    }
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_COMPTEUR:
                                    break;
                                case Abca.Abca.T_LIST_ACTION.E_A_LIST_SELECT:
                                    break;
                            }
                            break;
                        }
                }
            }
        }

        #endregion

        #region Methods and Playback Implementations
        /// <summary>
        /// A no-op until Play has created the player.
        /// </summary>
        public static void StopPlayback()
        {
            soundPlayer?.Stop();
        }

        /// <summary>
        /// The single static player is created on first use, and LoadCompleted is subscribed only
        /// then, so repeated calls never attach the handler twice. The name is matched
        /// case-sensitively against the embedded sounds. An unknown or null name returns before
        /// LoadAsync, so nothing new is loaded. Here loading is only started; what happens when it
        /// completes lies with the LoadCompleted handler, and any exception thrown by LoadAsync is
        /// swallowed.
        /// </summary>
        public static void Play(string callWaitingMedia)
        {
            var isNullPlayer = soundPlayer == null;
            if (isNullPlayer)
            {
                soundPlayer = new SoundPlayer();
                soundPlayer.LoadCompleted += CachedDelegates.Instance.OnLoadComplete;
            }

            switch (callWaitingMedia)
            {
                case "BabyPiano":
                    // Each case replaces the player's Stream with the matching embedded resource
                    // before loading starts.
                    soundPlayer.Stream = Resources.BabyPiano;
                    break;
                case "ColdRiver":
                    soundPlayer.Stream = Resources.ColdRiver;
                    break;
                case "MoonLight":
                    soundPlayer.Stream = Resources.MoonLight;
                    break;
                case "Submarine":
                    soundPlayer.Stream = Resources.Submarine;
                    break;
                case "Classic":
                    soundPlayer.Stream = Resources.Classic;
                    break;
                case "Sunrise":
                    soundPlayer.Stream = Resources.Sunrise;
                    break;
                case "Xylofun":
                    soundPlayer.Stream = Resources.Xylofun;
                    break;
                case "Disco":
                    soundPlayer.Stream = Resources.Disco;
                    break;
                case "Jazzy":
                    soundPlayer.Stream = Resources.Jazzy;
                    break;
                case "Party":
                    soundPlayer.Stream = Resources.Party;
                    break;
                case "Nature":
                    soundPlayer.Stream = Resources.Nature;
                    break;
                case "Orchid":
                    soundPlayer.Stream = Resources.Orchid;
                    break;
                case "DooingDooing":
                    soundPlayer.Stream = Resources.DooingDooing;
                    break;
                case "StreetDance":
                    soundPlayer.Stream = Resources.StreetDance;
                    break;
                case "Transatlantic":
                    soundPlayer.Stream = Resources.Transatlantic;
                    break;
                case "Zen":
                    soundPlayer.Stream = Resources.Zen;
                    break;
                default:
                    return;
            }

            try
            {
                Trace.WriteLine("Play::Loading media...");
                soundPlayer.LoadAsync();
            }
            catch
            {
            }
        }
        #endregion

        #region Call Queue and Number Helpers
        /// <summary>
        /// An emergency flag takes precedence, so a call marked both emergency and VIP becomes
        /// HotLine.
        /// </summary>
        private CallQueueItemType GetCallQueueItemType(Abca.Abca.AbcaWaitingCallMessage.TWAIT_LIST item)
        {
            var isEmergencyCall = item.IsEmergencyCall;
            CallQueueItemType callback()
            {
                if (isEmergencyCall)
                {
                    return CallQueueItemType.HotLine;
                }

                if (item.IsVipCall)
                {
                    return CallQueueItemType.VIP;
                }

                return CallQueueItemType.Normal;
            }

            return callback();
        }

        /// <summary>
        /// Only the four list-changing actions have a queue action; COMPTEUR, SELECT and any other
        /// value map to None.
        /// </summary>
        private CallQueueAction ToCallQueueAction(Abca.Abca.T_LIST_ACTION listAction)
        {
            var localListAction = listAction;
            var localListAction2 = localListAction;
            switch (localListAction2)
            {
                case Abca.Abca.T_LIST_ACTION.E_A_LIST_INSERT:
                    return CallQueueAction.ListInsert;
                case Abca.Abca.T_LIST_ACTION.E_A_LIST_MOVE:
                    return CallQueueAction.ListMove;
                case Abca.Abca.T_LIST_ACTION.E_A_LIST_DELETE:
                    return CallQueueAction.ListDelete;
                case Abca.Abca.T_LIST_ACTION.E_A_LIST_RESET:
                    return CallQueueAction.ListReset;
                default:
                    return CallQueueAction.None;
            }
        }

        /// <summary>
        /// Maps the four known lists to their queues; any other list number gives None.
        /// </summary>
        private CallQueue ToCallQueue(Abca.Abca.T_LIST_NUMBER listNumber)
        {
            var localNumber = listNumber;
            var localNumber2 = localNumber;
            switch (localNumber2)
            {
                case Abca.Abca.T_LIST_NUMBER.E_LIST_NEXT_CALL:
                    return CallQueue.ArrivalQueue;
                case Abca.Abca.T_LIST_NUMBER.E_LIST_CAMP_ON:
                    return CallQueue.CampOnQueue;
                case Abca.Abca.T_LIST_NUMBER.E_LIST_ROUTING:
                    return CallQueue.RoutingQueue;
                case Abca.Abca.T_LIST_NUMBER.E_LIST_HOLD:
                    return CallQueue.HoldQueue;
                default:
                    return CallQueue.None;
            }
        }

        /// <summary>
        /// Picks the number shown for a call-handling message from the redirect numbers, the two
        /// given numbers and the called group number, depending on message id and device type. The
        /// out value starts empty and stays empty for message ids not handled here. The return
        /// value says whether the result is non-blank.
        /// </summary>
        private bool ResolveCallNumber(ref Abca.Abca.AbcaCallHandlingMessage message, string firstNumber, string secondNumber, out string resolvedNumber)
        {
            var text = string.Empty;
            resolvedNumber = text;
            // The device type from HandleCall selects which candidates apply below.
            var localDeviceType = this.HandleCall(message.DeviceType);
            // With the voice-channel feature loaded, public calls may show only redirect numbers.
            var val = operatorEngine.HasFeature(LoadedFeatures.VoiceChannel);
            var isVoiceChannelAvailable = val;
            switch (message.MessageId)
            {
                case Abca.Abca.TABCA_MESSAGES.M_CALL_DELIVD_EVT:
                case Abca.Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT:
                    {
                        // Delivered and established events pick nothing while the device status is
                        // idle.
                        if (message.DeviceStatus != Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE)
                        {
                            switch (localDeviceType)
                            {
                                case DeviceType.PcxExtension:
                                case DeviceType.PcxHuntGroup:
                                    {
                                        // Priority order is first redirect, then last redirect,
                                        // then firstNumber, secondNumber and the called group. For
                                        // example, with an empty first redirect and a last
                                        // redirect of "2001", the result is "2001" whatever
                                        // firstNumber holds.
                                        if (!string.IsNullOrEmpty(message.FirstRedirNumber))
                                        {
                                            resolvedNumber = message.FirstRedirNumber;
                                        }
                                        else if (!string.IsNullOrEmpty(message.LastRedirNumber))
                                        {
                                            resolvedNumber = message.LastRedirNumber;
                                        }
                                        else if (!string.IsNullOrEmpty(firstNumber))
                                        {
                                            resolvedNumber = firstNumber;
                                        }
                                        else if (!string.IsNullOrEmpty(secondNumber))
                                        {
                                            resolvedNumber = secondNumber;
                                        }
                                        else if (!string.IsNullOrEmpty(message.CalledGroupNumber))
                                        {
                                            resolvedNumber = message.CalledGroupNumber;
                                        }

                                        break;
                                    }
                                // Same order as for extensions, but the last three candidates
                                // count only without a voice channel. With the channel loaded and
                                // both redirect numbers empty, the result stays empty and the
                                // method returns false; other device types also pick nothing.
                                case DeviceType.Public:
                                    {
                                        if (!string.IsNullOrEmpty(message.FirstRedirNumber))
                                        {
                                            resolvedNumber = message.FirstRedirNumber;
                                        }
                                        else if (!string.IsNullOrEmpty(message.LastRedirNumber))
                                        {
                                            resolvedNumber = message.LastRedirNumber;
                                        }
                                        else if (!string.IsNullOrEmpty(firstNumber) && !isVoiceChannelAvailable)
                                        {
                                            resolvedNumber = firstNumber;
                                        }
                                        else if (!string.IsNullOrEmpty(secondNumber) && !isVoiceChannelAvailable)
                                        {
                                            resolvedNumber = secondNumber;
                                        }
                                        else if (!string.IsNullOrEmpty(message.CalledGroupNumber) && !isVoiceChannelAvailable)
                                        {
                                            resolvedNumber = message.CalledGroupNumber;
                                        }

                                        break;
                                    }
                            }
                        }

                        break;
                    }
                case Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT:
                    {
                        switch (localDeviceType)
                        {
                            case DeviceType.PcxExtension:
                            case DeviceType.PcxHuntGroup:
                                {
                                    // For a local mailbox condition the redirect numbers come
                                    // first and firstNumber is the fallback; otherwise firstNumber
                                    // is used directly. In both cases firstNumber may be empty,
                                    // and device types other than extension and hunt group pick
                                    // nothing.
                                    if (message.CallCondition == Abca.Abca.T_CC_CONDIT.E_CC_LOCAL_MBOX)
                                    {
                                        resolvedNumber = !string.IsNullOrEmpty(message.FirstRedirNumber) ? message.FirstRedirNumber : !string.IsNullOrEmpty(message.LastRedirNumber) ? message.LastRedirNumber : firstNumber;
                                    }
                                    else
                                    {
                                        resolvedNumber = firstNumber;
                                    }

                                    break;
                                }
                        }

                        break;
                    }
                // A failed call uses firstNumber, then secondNumber, then the called group,
                // whatever the device type and status.
                case Abca.Abca.TABCA_MESSAGES.M_CALL_FAILED_EVT:
                    {
                        if (!string.IsNullOrEmpty(firstNumber))
                        {
                            resolvedNumber = firstNumber;
                        }
                        else if (!string.IsNullOrEmpty(secondNumber))
                        {
                            resolvedNumber = secondNumber;
                        }
                        else if (!string.IsNullOrEmpty(message.CalledGroupNumber))
                        {
                            resolvedNumber = message.CalledGroupNumber;
                        }

                        break;
                    }
            }

            // A whitespace-only pick such as "  " is still left in resolvedNumber, but the method
            // returns false.
            return !string.IsNullOrWhiteSpace(resolvedNumber);
        }
        #endregion
    }
}
