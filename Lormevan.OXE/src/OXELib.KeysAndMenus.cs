/*
 * Mirrors the phone's key layout and feature states in the operator window, on an optional
 * external keyboard and in the operator engine. The register methods fill three shared tables from
 * incoming key descriptions: fixedKeyNumbers maps a fixed function to its key number, keyInfoById
 * holds LED keys by number, and pendingKeys tracks function keys already given a caption.
 * UpdateKeyLed reads the first two tables, so a key's LED changes only take effect after that key
 * has been registered. ApplyDeviceFeature and HandleMenuDisplay both write isCallBlocked, the
 * sign-on menu item and the plug-in icon, and both can record maintenance statistics. Every status
 * bar change follows the same pattern: set the item's StatusBarItemInfo flag, swap its image, set
 * the keyboard mapping when bravotecKeyboard is set, then report a 0/1 state to operatorEngine.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static Lormevan.OXE.Abca.Abca;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;
using OXEMaintenanceType = EldaNix.Operator.Interfaces.Objects.OXEMaintenanceStatistics.OXEMaintenanceType;

#endregion

namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        /// <summary>
        /// Records which key number carries a fixed function and stores that number in the matching
        /// status bar item's StatusBarItemInfo.Value. A function that is registered again replaces
        /// its earlier key number. The table is created on first use.
        /// </summary>
        private void RegisterFixedKey(ref TKEY_INFO keyInfo)
        {
            if (fixedKeyNumbers == null)
            {
                fixedKeyNumbers = new Dictionary<T_KF_KEY_FUNCT, int>();
            }

            // Removing first lets the Add below replace an earlier registration; Dictionary.Add
            // alone would throw on a repeated function.
            if (fixedKeyNumbers.ContainsKey(keyInfo.KeyFunc))
            {
                fixedKeyNumbers.Remove(keyInfo.KeyFunc);
            }

            fixedKeyNumbers.Add(keyInfo.KeyFunc, keyInfo.KeyNum);
            LogVerbose("RegisterFixedKeys():{0}/{1}", keyInfo.KeyNum, keyInfo.KeyFunc);
            // Only the five audio functions below have a status bar item. The item is updated only
            // if statusBarItems holds its key, so a missing icon is skipped instead of raising
            // KeyNotFoundException.
            switch (keyInfo.KeyFunc)
            {
                case T_KF_KEY_FUNCT.E_KF_LOUDSP_MODE:
                    if (statusBarItems.ContainsKey("IMG_LSPK"))
                    {
                        ((StatusBarItemInfo) statusBarItems["IMG_LSPK"].Tag).Value = keyInfo.KeyNum;
                    }

                    return;
                case T_KF_KEY_FUNCT.E_KF_LOUDSP_MINUS:
                    if (statusBarItems.ContainsKey("IMG_VOLDN"))
                    {
                        ((StatusBarItemInfo) statusBarItems["IMG_VOLDN"].Tag).Value = keyInfo.KeyNum;
                    }

                    return;
                case T_KF_KEY_FUNCT.E_KF_LOUDSP_PLUS:
                    if (statusBarItems.ContainsKey("IMG_VOLUP"))
                    {
                        ((StatusBarItemInfo) statusBarItems["IMG_VOLUP"].Tag).Value = keyInfo.KeyNum;
                    }

                    return;
                case T_KF_KEY_FUNCT.E_KF_HANDS_FREE:
                    if (statusBarItems.ContainsKey("IMG_HF"))
                    {
                        ((StatusBarItemInfo) statusBarItems["IMG_HF"].Tag).Value = keyInfo.KeyNum;
                    }

                    return;
                case T_KF_KEY_FUNCT.E_KF_MUTE:
                    if (statusBarItems.ContainsKey("IMG_MUTE"))
                    {
                        ((StatusBarItemInfo) statusBarItems["IMG_MUTE"].Tag).Value = keyInfo.KeyNum;
                    }

                    break;
            }
        }

        /// <summary>
        /// Stores LED keys by key number so that UpdateKeyLed can later find the function behind a
        /// number. A later registration of the same number replaces the earlier one.
        /// </summary>
        private void RegisterLedKey(ref TKEY_INFO keyInfo)
        {
            if (keyInfoById == null)
            {
                keyInfoById = new Dictionary<int, TKEY_INFO>();
            }

            if (keyInfoById.ContainsKey(keyInfo.KeyNum))
            {
                keyInfoById.Remove(keyInfo.KeyNum);
            }

            keyInfoById.Add(keyInfo.KeyNum, keyInfo);
        }

        /// <summary>
        /// Labels one button of fButtonToolBar for a function key and attaches the key data to it.
        /// Button index is KeyNum - 1, so F1 uses item 0, and KeyNum must lie between 1 and the
        /// toolbar's item count.
        /// </summary>
        private void RegisterFunctionKey(ref TKEY_INFO keyInfo)
        {
            if (pendingKeys == null)
            {
                pendingKeys = new List<int>();
            }

            // The toolbar must already hold at least 12 items. With fewer, nothing is labelled.
            if (fButtonToolBar.Items.Count < 12)
            {
                LogInfo("RegisterFKeys()::General failure, no keys available");
                return;
            }

            // A programmable telephone-resource key with no parameters gets no caption. It is only
            // passed to ToggleFunctionKey, and the method stops there.
            if (keyInfo.KeyFunc == T_KF_KEY_FUNCT.E_KF_TEL_RESOURCE && keyInfo.KeyType == T_KT_KEY_TYPE.E_KT_PROGRAMABLE && keyInfo.KeyParams.Count <= 0)
            {
                ToggleFunctionKey(keyInfo.KeyNum);
                return;
            }

            // The fallback text is a resource named after the enum value, for example
            // "Abca.T_KF_KEY_FUNCT." followed by the function's name.
            var resourcePrefix = "Abca.T_KF_KEY_FUNCT.";
            var functionText   = defaultResources.GetString(resourcePrefix + keyInfo.KeyFunc.ToString());
            var caption        = string.Empty;
            if (keyInfo.KeyParams != null && keyInfo.KeyParams.Count > 0)
            {
                foreach (var keyParam in keyInfo.KeyParams)
                {
                    LogVerbose("KeyParams for F{0}:{1}", keyInfo.KeyNum, keyParam);
                }

                // For a programmable telephone resource, the first parameter names the key. For
                // other keys, the last parameter is used only if it is not an integer. Example:
                // KeyNum 4 with params ["12", "Reception"] gives "F4 Reception", while params
                // ["12"] leaves the caption empty, so it becomes "F4 " plus the resource text.
                if (keyInfo.KeyFunc == T_KF_KEY_FUNCT.E_KF_TEL_RESOURCE && keyInfo.KeyType == T_KT_KEY_TYPE.E_KT_PROGRAMABLE)
                {
                    caption = string.Format("F{0} {1}", keyInfo.KeyNum, keyInfo.KeyParams[0]);
                }
                else
                {
                    if (!int.TryParse(keyInfo.KeyParams[keyInfo.KeyParams.Count - 1], out var _))
                    {
                        caption = string.Format("F{0} {1}", keyInfo.KeyNum, keyInfo.KeyParams[keyInfo.KeyParams.Count - 1]);
                    }
                }
            }

            if (string.IsNullOrEmpty(caption))
            {
                caption = string.Format("F{0} {1}", keyInfo.KeyNum, functionText);
            }

            // If the key number was already seen, it is passed to ToggleFunctionKey before the key
            // is added to pendingKeys again.
            if (pendingKeys.Contains(keyInfo.KeyNum))
            {
                ToggleFunctionKey(keyInfo.KeyNum);
            }

            pendingKeys.Add(keyInfo.KeyNum);
            LogVerbose("Setting F{0} caption to {1}", keyInfo.KeyNum, caption);
            var fKeyInfo = new FKeyInfo
            {
                KeyIndex    = keyInfo.KeyNum,
                KeyFunction = keyInfo.KeyFunc,
                KeyType     = keyInfo.KeyType,
                KeyText     = caption
            };
            // The cast assumes every item in fButtonToolBar is a ToolStripButtonEx.
            var button = (ToolStripButtonEx) fButtonToolBar.Items[keyInfo.KeyNum - 1];
            button.Text           = caption;
            button.AccessibleName = caption;
            button.Tag            = fKeyInfo;
            // Enablement follows isCallBlocked, which ApplyDeviceFeature and HandleMenuDisplay
            // set.
            button.Enabled        = isCallBlocked;
            SetKeyTooltip(button, caption);
            // Only programmable telephone-resource keys keep an edit menu. It is attached once and
            // reused on later registrations. Any other function clears a menu that the same button
            // may have had before.
            if (keyInfo.KeyFunc == T_KF_KEY_FUNCT.E_KF_TEL_RESOURCE && keyInfo.KeyType == T_KT_KEY_TYPE.E_KT_PROGRAMABLE)
            {
                if (button.ContextMenuStrip == null)
                {
                    AttachEditMenu(button, fKeyInfo);
                }
            }
            else
            {
                button.ContextMenuStrip = null;
            }

            // Runs after every caption change so the labels are fitted again to the new text.
            FitFButtonLabels();
        }

        /// <summary>
        /// Builds a one-entry context menu whose Edit item carries the key's FKeyInfo in Tag for
        /// OnFKeyContextMenuEdit. The menu is assigned last, so an exception leaves the button
        /// without a menu and is swallowed.
        /// </summary>
        private void AttachEditMenu(ToolStripButtonEx button, FKeyInfo keyInfo)
        {
            try
            {
                var menu = new ContextMenuStripEx();
                var editItem = new ToolStripMenuItem(resources2.GetString("ContextMenu.FKey.Edit"))
                {
                    Tag = keyInfo
                };
                editItem.Click += OnFKeyContextMenuEdit;
                menu.Items.Add(editItem);
                button.ContextMenuStrip = menu;
            }
            catch { }
        }

        /// <summary>
        /// Applies the flag to every item of fButtonToolBar, including items that carry no function
        /// key.
        /// </summary>
        private void SetStatusBarEnabled(bool enabled)
        {
            for (var index = 0; index < fButtonToolBar.Items.Count; index++)
            {
                fButtonToolBar.Items[index].Enabled = enabled;
            }
        }

        /// <summary>
        /// Applies one device feature notification to the local flags, status bar icons, keyboard
        /// LEDs and operator engine. The OPE1 to OPE8 features and any unlisted feature change
        /// nothing.
        /// </summary>
        private void ApplyDeviceFeature(ref TDEVICE_FEATURE deviceFeature)
        {
            switch (deviceFeature.DeviceFeature)
            {
                case T_DF_DEV_FEATURE.E_DF_PLUG_IN_OUT:
                {
                    // Plug-in ON means the operator is signed on. Calls are unblocked, day mode is
                    // set, and the sign-on menu offers Sign Off. OFF only clears isCallBlocked and
                    // leaves dayMode and isAlreadySignedOn unchanged.
                    var isOn = deviceFeature.FeatureState == T_FS_FEATURE_STATE.E_FS_ON;
                    if (isOn)
                    {
                        // The cache is cleared only on a change from not signed on to signed on,
                        // not on a repeated ON.
                        if (!isCallBlocked)
                        {
                            ClearCache();
                        }

                        isCallBlocked     = true;
                        dayMode           = true;
                        isAlreadySignedOn = true;
                        ((StatusBarItemInfo) statusBarItems["IMG_PLUGIN"].Tag).Active = true;
                        statusBarItems["IMG_PLUGIN"].Image                            = FindImage("StatusBar.Stop");
                        if (signOnMenuItem != null)
                        {
                            signOnMenuItem.Checked = true;
                            signOnMenuItem.Text    = resources2.GetString("MainMenu.SignOff");
                        }
                    }
                    else
                    {
                        isCallBlocked = false;
                        ((StatusBarItemInfo) statusBarItems["IMG_PLUGIN"].Tag).Active = false;
                        statusBarItems["IMG_PLUGIN"].Image                            = FindImage("StatusBar.Play");
                        if (signOnMenuItem != null)
                        {
                            signOnMenuItem.Checked = false;
                            signOnMenuItem.Text    = resources2.GetString("MainMenu.SignOn");
                        }
                    }

                    // Runs for both ON and OFF, and it runs before the engine is told the new
                    // sign-on state.
                    UpdateConnectionState(false);
                    operatorEngine.SignedOnState(isCallBlocked);
                    if (traceEnabled)
                    {
                        // Only a change against the last recorded featureState is logged, so
                        // repeated identical notifications add one statistic. HandleMenuDisplay
                        // resets featureState to OFF for an absent operator, so the next ON is
                        // recorded again.
                        if (deviceFeature.FeatureState != featureState)
                        {
                            AddMaintenanceStatistics(deviceFeature.FeatureState == T_FS_FEATURE_STATE.E_FS_ON ? OXEMaintenanceType.AUTOLOG_INFO_ON : OXEMaintenanceType.AUTOLOG_INFO_OFF, string.Empty);
                            featureState = deviceFeature.FeatureState;
                        }
                    }

                    break;
                }
                case T_DF_DEV_FEATURE.E_DF_AUTO_ANSWER:
                    // The auto-answer, auto-transfer and hands-free cases follow the same steps:
                    // set the flag, set the icon's Active flag and image, set the keyboard mapping
                    // if enabled, then send the engine 1 for ON and 0 for anything else.
                    autoAnswerOn = deviceFeature.FeatureState == T_FS_FEATURE_STATE.E_FS_ON;
                    ((StatusBarItemInfo) statusBarItems["IMG_AA"].Tag).Active = autoAnswerOn;
                    statusBarItems["IMG_AA"].Image = autoAnswerOn ? FindImage("StatusBar.AutoAnswer") : FindImage("StatusBar.AutoAnswerDisabled");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_busyled, autoAnswerOn ? PhoneKeyboard.KeyboardMode.On : PhoneKeyboard.KeyboardMode.Off);
                    }

                    operatorEngine.SetKeyboardKeyState(15, autoAnswerOn ? 1 : 0);

                    break;
                case T_DF_DEV_FEATURE.E_DF_TRANS_AUTO:
                    autoTransferOn = deviceFeature.FeatureState == T_FS_FEATURE_STATE.E_FS_ON;
                    ((StatusBarItemInfo) statusBarItems["IMG_AT"].Tag).Active = autoTransferOn;
                    statusBarItems["IMG_AT"].Image = autoTransferOn ? FindImage("StatusBar.AutoTransfer") : FindImage("StatusBar.AutoTransferDisabled");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda11, autoTransferOn ? PhoneKeyboard.KeyboardMode.On : PhoneKeyboard.KeyboardMode.Off);
                    }

                    operatorEngine.SetKeyboardKeyState(35, autoTransferOn ? 1 : 0);

                    break;
                case T_DF_DEV_FEATURE.E_DF_HANDS_FREE:
                    handsFreeOn = deviceFeature.FeatureState == T_FS_FEATURE_STATE.E_FS_ON;
                    ((StatusBarItemInfo) statusBarItems["IMG_HF"].Tag).Active = handsFreeOn;
                    statusBarItems["IMG_HF"].Image = handsFreeOn ? FindImage("StatusBar.Speaker") : FindImage("StatusBar.SpeakerMuted");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxeh_headset, handsFreeOn ? PhoneKeyboard.KeyboardMode.On : PhoneKeyboard.KeyboardMode.Off);
                    }

                    operatorEngine.SetKeyboardKeyState(34, handsFreeOn ? 1 : 0);
                    break;
                case T_DF_DEV_FEATURE.E_DF_FEATURE_OPE1:
                case T_DF_DEV_FEATURE.E_DF_FEATURE_OPE2:
                case T_DF_DEV_FEATURE.E_DF_FEATURE_OPE3:
                case T_DF_DEV_FEATURE.E_DF_FEATURE_OPE4:
                case T_DF_DEV_FEATURE.E_DF_FEATURE_OPE5:
                case T_DF_DEV_FEATURE.E_DF_FEATURE_OPE6:
                case T_DF_DEV_FEATURE.E_DF_FEATURE_OPE7:
                case T_DF_DEV_FEATURE.E_DF_FEATURE_OPE8:
                    break;

            }
        }

        /// <summary>
        /// Handles a menu display from the phone in two parts. The text id updates the sign-on and
        /// service-mode displays, and the function id list rebuilds the soft keys. isFake marks the
        /// rebuilt keys and keeps keyInfoOffsets unchanged.
        /// </summary>
        private void HandleMenuDisplay(ref TMENU_DISPLAY menuDisplay, bool isFake = false)
        {
            // SKeys holds the user's saved soft-key positions. It is created here so the count and
            // lookups below never meet null.
            if (userSettings.SKeys == null)
            {
                userSettings.SKeys = new Dictionary<T_SBC_FI_FUNCTION, int>();
            }

            switch (menuDisplay.MenuTextId)
            {
                // An absent operator is treated as signed off: calls blocked, night mode, Pause
                // icon and a Sign On menu entry. Unlike plug-in OFF, it calls
                // UpdateConnectionState with true.
                case T_SBC_MT_TEXT_ID.E_MT_ABSENT_OPER:
                    isCallBlocked = false;
                    dayMode       = false;
                    ((StatusBarItemInfo) statusBarItems["IMG_PLUGIN"].Tag).Active = false;
                    statusBarItems["IMG_PLUGIN"].Image                            = FindImage("StatusBar.Pause");
                    if (signOnMenuItem != null)
                    {
                        signOnMenuItem.Checked = false;
                        signOnMenuItem.Text    = resources2.GetString("MainMenu.SignOn");
                    }

                    UpdateConnectionState(true);
                    break;
                // IMG_DAY.Value records the service mode: 3 for day, 1 and 2 for the two forward
                // modes, 0 for night. Only day and night change the keyboard LED and the engine
                // key state, to 0 and 1. The forward modes change only the icon.
                case T_SBC_MT_TEXT_ID.E_MT_DAY_SERVICE:
                    ((StatusBarItemInfo) statusBarItems["IMG_DAY"].Tag).Value = 3;
                    statusBarItems["IMG_DAY"].Image                           = FindImage("StatusBar.ModeDay");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda08, PhoneKeyboard.KeyboardMode.Off);
                    }

                    operatorEngine.SetKeyboardKeyState(14, 0);

                    break;
                case T_SBC_MT_TEXT_ID.E_MT_FORWARD_1:
                    ((StatusBarItemInfo) statusBarItems["IMG_DAY"].Tag).Value = 1;
                    statusBarItems["IMG_DAY"].Image                           = FindImage("StatusBar.ModeFwd1");
                    break;
                case T_SBC_MT_TEXT_ID.E_MT_FORWARD_2:
                    ((StatusBarItemInfo) statusBarItems["IMG_DAY"].Tag).Value = 2;
                    statusBarItems["IMG_DAY"].Image                           = FindImage("StatusBar.ModeFwd2");
                    break;
                case T_SBC_MT_TEXT_ID.E_MT_NIGHT_SERVICE:
                    ((StatusBarItemInfo) statusBarItems["IMG_DAY"].Tag).Value = 0;
                    statusBarItems["IMG_DAY"].Image                           = FindImage("StatusBar.ModeNight");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda08, PhoneKeyboard.KeyboardMode.On);
                    }

                    operatorEngine.SetKeyboardKeyState(14, 1);
                    
                    break;
                // The SURNUM texts and any unlisted text id leave the displays unchanged.
                case T_SBC_MT_TEXT_ID.E_MT_SURNUM_ON:
                    break;
                case T_SBC_MT_TEXT_ID.E_MT_SURNUM_OFF:
                    break;
            }

            // An empty or null function list keeps the current soft keys. ResetPage and
            // ComputeSoftKeyStates then do not run.
            if (menuDisplay.FunctionIds != null && menuDisplay.FunctionIds.Count > 0)
            {
                // With no saved positions, default ordering is switched on permanently. This also
                // ensures that SKeys.Values.Max() below is only called on a non-empty collection.
                if (userSettings.SKeys.Count == 0)
                {
                    userSettings.OptDefaultSKeys = true;
                }

                var sortedKeys = new SortedDictionary<int, SKeyInfo>();

                // keyCounts is rebuilt from scratch. Each function maps to its index in the
                // incoming list in default mode, or to its rank in custom mode.
                keyCounts.Clear();
                for (var index = 0; index < menuDisplay.FunctionIds.Count; index++)
                {
                    var function = menuDisplay.FunctionIds[index];
                    // Undefined slots are skipped, but they still use up an index, so default
                    // positions keep gaps. For example, ids [A, undefined, B] give A=0 and B=2.
                    if (function == T_SBC_FI_FUNCTION.E_FI_NOT_DEFINED)
                    {
                        continue;
                    }

                    // Default mode keeps the phone's order and leaves out functions for which
                    // HasFunctionKey is true.
                    if (userSettings.OptDefaultSKeys)
                    {
                        if (!HasFunctionKey(function))
                        {
                            LogVerbose("HandleMenuDisplay: Adding {0}function {1}", isFake ? "fake " : string.Empty, function);

                            keyCounts.Add(new SKeyInfo
                            {
                                KeyFunction = function,
                                IsFake      = isFake
                            }, index);
                        }

                        continue;
                    }

                    // Custom order: the user's stored position is the sort key; a function missing
                    // from SKeys is placed after the stored ones, and two functions sharing a
                    // position keep only the first.
                    if (!userSettings.SKeys.TryGetValue(function, out var savedPosition))
                    {
                        // Example: saved positions {0, 3, 5} and an unsaved function at index 2
                        // give 5 + 1 + 2 = 8, placing it after every saved one and keeping unsaved
                        // functions in their incoming order.
                        savedPosition = userSettings.SKeys.Values.Max() + 1 + index;
                    }

                    if (!sortedKeys.ContainsKey(savedPosition))
                    {
                        LogVerbose("HandleMenuDisplay: Sorting {0}function {1}", isFake ? "fake " : string.Empty, function);
                        sortedKeys.Add(savedPosition, new SKeyInfo
                        {
                            KeyFunction = function,
                            IsFake      = isFake
                        });
                    }
                }

                // SortedDictionary enumerates by ascending saved position. The positions are then
                // packed into 0, 1, 2, and so on, skipping functions that already have a key.
                // Saved positions {3, 8, 12} become 0, 1, 2.
                if (!userSettings.OptDefaultSKeys)
                {
                    var position = 0;
                    foreach (var entry in sortedKeys)
                    {
                        if (!HasFunctionKey(entry.Value.KeyFunction))
                        {
                            LogVerbose("HandleMenuDisplay: Adding (sorted) {0}function {1}", entry.Value.IsFake ? "fake " : string.Empty, entry.Value.KeyFunction);
                            keyCounts.Add(entry.Value, position);
                            position++;
                        }
                    }
                }

                // Only a real display replaces keyInfoOffsets. A fake pass changes keyCounts but
                // keeps the offsets of the last real menu.
                if (!isFake)
                {
                    keyInfoOffsets.Clear();
                    foreach (var pair in keyCounts)
                    {
                        keyInfoOffsets.Add(pair.Key, pair.Value);
                    }
                }

                // Paging is reset before the soft key states are computed, so the states apply to
                // the first page of the new layout.
                ResetPage(true);
                ComputeSoftKeyStates();
            }

            // With tracing off, the absent-operator statistic is not recorded and featureState is
            // not reset.
            if (!traceEnabled)
            {
                return;
            }

            if (menuDisplay.MenuTextId == T_SBC_MT_TEXT_ID.E_MT_ABSENT_OPER)
            {
                AddMaintenanceStatistics(OXEMaintenanceType.AUTOLOG_INFO_NOT_CONFIGURED, string.Empty);
                featureState = T_FS_FEATURE_STATE.E_FS_OFF;
            }
        }

        /// <summary>
        /// Sets the LED state of a key on the phone, such as the mode keys and hands free,
        /// for internal processing and for the keyboard.
        /// </summary>
        private void UpdateKeyLed(int keyNumber, int ledState)
        {
            // Key numbers 1 to 12 are the toolbar buttons, at index keyNumber - 1. Any ledState
            // above 1 counts as lit: the button turns bold and its foreground and background
            // colours are swapped. For example, key 3 with state 2 highlights item 2, and state 1
            // returns it to regular.
            if (keyNumber > 0 && keyNumber < 13)
            {
                if (bravotecKeyboard)
                {
                    SetSoftKeyState(keyNumber, ledState);
                }

                var item = GetStatusBarItem(keyNumber - 1);
                if (item != null)
                {
                    // A new Font is created on every call, including when the style does not
                    // change.
                    var isActive = ledState > 1;
                    var font = isActive
                        ? new Font(item.Font, FontStyle.Bold)
                        : new Font(item.Font, FontStyle.Regular);
                    item.Font      = font;
                    item.ForeColor = isActive ? ColorProfile.ActiveProfile.ToolStripBgColor : ColorProfile.ActiveProfile.ToolStripForeColor;
                    item.BackColor = isActive ? ColorProfile.ActiveProfile.ToolStripForeColor : ColorProfile.ActiveProfile.ToolStripBgColor;
                }
            }

            T_KF_KEY_FUNCT keyFunction;
            // Finds the fixed function that owns this key number by searching the values. The loop
            // stops at the first match, so only one function is handled even if several share the
            // number.
            if (fixedKeyNumbers.ContainsValue(keyNumber))
            {
                foreach (var pair in fixedKeyNumbers)
                {
                    if (pair.Value == keyNumber)
                    {
                        keyFunction = pair.Key;
                        switch (keyFunction)
                        {
                            case T_KF_KEY_FUNCT.E_KF_HANDS_FREE:
                                // ledState is cast directly to the enum. A value that is not named
                                // in the enum matches no case in the Apply methods and changes
                                // nothing.
                                ApplyHandsFreeState((HandsFreeState) ledState);
                                break;
                            case T_KF_KEY_FUNCT.E_KF_LOUDSP_PLUS:
                            case T_KF_KEY_FUNCT.E_KF_LOUDSP_MINUS:
                                UpdateVolumeIcon(keyFunction, ledState);
                                break;
                            case T_KF_KEY_FUNCT.E_KF_LOUDSP_MODE:
                                ApplySpeakerState((SpeakerState) ledState);
                                break;
                            case T_KF_KEY_FUNCT.E_KF_MUTE:
                                ApplyMuteState((MuteState) ledState);
                                break;
                        }

                        break;
                    }
                }
            }

            // Keys never passed to RegisterLedKey end here. A fixed key is still handled above
            // even when it has no LED entry.
            if (!keyInfoById.ContainsKey(keyNumber))
            {
                return;
            }

            LogVerbose("Setting LED Key:{0} to {1}", keyInfoById[keyNumber].KeyFunc, ledState);
            var keyInfo = keyInfoById[keyNumber];
            if (keyInfo == null)
            {
                return;
            }

            // As in the toolbar highlight, a state above 1 counts as on and sends 1 to the engine.
            // Mail keys blink on the keyboard instead of staying lit. Night forward and any
            // unlisted function change nothing.
            switch (keyInfo.KeyFunc)
            {
                case T_KF_KEY_FUNCT.E_KFL_AUTO_REPLY:
                    if (bravotecKeyboard)
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_busyled, ledState > 1 ? PhoneKeyboard.KeyboardMode.On : PhoneKeyboard.KeyboardMode.Off);
                    statusBarItems["IMG_AA"].Image = ledState > 1 ? FindImage("StatusBar.AutoAnswer") : FindImage("StatusBar.AutoAnswerDisabled");
                    operatorEngine.SetKeyboardKeyState(15, ledState > 1 ? 1 : 0);

                    break;
                case T_KF_KEY_FUNCT.E_KFL_AUTO_TRANS:
                    if (bravotecKeyboard)
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda11, ledState > 1 ? PhoneKeyboard.KeyboardMode.On : PhoneKeyboard.KeyboardMode.Off);
                    statusBarItems["IMG_AT"].Image = ledState > 1 ? FindImage("StatusBar.AutoTransfer") : FindImage("StatusBar.AutoTransferDisabled");
                    operatorEngine.SetKeyboardKeyState(35, ledState > 1 ? 1 : 0);
                    break;
                case T_KF_KEY_FUNCT.E_KFL_NIGHT_FWD:
                    break;
                case T_KF_KEY_FUNCT.E_KFL_SYS_MAIL:
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda14, ledState > 1 ? PhoneKeyboard.KeyboardMode.Blink : PhoneKeyboard.KeyboardMode.Off);
                    }

                    operatorEngine.SetKeyboardKeyState(18, ledState > 1 ? 1 : 0);
                    break;
                case T_KF_KEY_FUNCT.E_KFL_USER_MAIL:
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda13, ledState > 1 ? PhoneKeyboard.KeyboardMode.Blink : PhoneKeyboard.KeyboardMode.Off);
                    }

                    statusBarItems["IMG_USRMAIL"].Image = ledState > 1 ? FindImage("StatusBar.MessageActive") : FindImage("StatusBar.Message");
                    operatorEngine.SetKeyboardKeyState(17, ledState > 1 ? 1 : 0);
                    break;
                case T_KF_KEY_FUNCT.E_KFL_RESERV:
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda12, ledState > 1 ? PhoneKeyboard.KeyboardMode.On : PhoneKeyboard.KeyboardMode.Off);
                    }

                    statusBarItems["IMG_TRKRES"].Image = ledState > 1 ? FindImage("StatusBar.TrunkReservationActive") : FindImage("StatusBar.TrunkReservation");
                    operatorEngine.SetKeyboardKeyState(16, ledState > 1 ? 1 : 0);
                    break;
            }
        }

        /// <summary>
        /// Returns null when the toolbar does not exist or the index is past its last item. A
        /// negative index is not checked, so callers pass keyNumber - 1 with keyNumber of at least
        /// 1.
        /// </summary>
        private ToolStripItem GetStatusBarItem(int index)
        {
            if (fButtonToolBar == null)
            {
                return null;
            }

            if (fButtonToolBar.Items.Count <= index)
            {
                return null;
            }

            return fButtonToolBar.Items[index];
        }

        /// <summary>
        /// The headset icon, keyboard mapping and engine key state follow the hands-free LED.
        /// States other than On and Off leave everything as it is.
        /// </summary>
        private void ApplyHandsFreeState(HandsFreeState state)
        {
            switch (state)
            {
                case HandsFreeState.On:
                    ((StatusBarItemInfo) statusBarItems["IMG_HF"].Tag).Active = true;
                    statusBarItems["IMG_HF"].Image = FindImage("StatusBar.HeadPhonesDisabled");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxeh_headset, PhoneKeyboard.KeyboardMode.On);
                    }

                    operatorEngine.SetKeyboardKeyState(34, 1);
                    break;
                case HandsFreeState.Off:
                    ((StatusBarItemInfo) statusBarItems["IMG_HF"].Tag).Active = false;
                    statusBarItems["IMG_HF"].Image = FindImage("StatusBar.HeadPhones");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxeh_headset, PhoneKeyboard.KeyboardMode.Off);
                    }

                    operatorEngine.SetKeyboardKeyState(34, 0);
                    break;
            }
        }

        /// <summary>
        /// Reflects the mute LED on the microphone icon, keyboard LED and engine key state. States
        /// other than On and Off are ignored.
        /// </summary>
        private void ApplyMuteState(MuteState state)
        {
            switch (state)
            {
                case MuteState.On:
                    ((StatusBarItemInfo) statusBarItems["IMG_MUTE"].Tag).Active = true;
                    statusBarItems["IMG_MUTE"].Image = FindImage("StatusBar.MicMute");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda10, PhoneKeyboard.KeyboardMode.On);
                    }

                    operatorEngine.SetKeyboardKeyState(32, 1);

                    break;
                case MuteState.Off:
                    ((StatusBarItemInfo) statusBarItems["IMG_MUTE"].Tag).Active = false;
                    statusBarItems["IMG_MUTE"].Image = FindImage("StatusBar.Mic");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda10, PhoneKeyboard.KeyboardMode.Off);
                    }

                    operatorEngine.SetKeyboardKeyState(32, 0);
                    break;
            }
        }

        /// <summary>
        /// Reflects the loudspeaker-mode LED on the speaker icon, keyboard LED and engine key
        /// state. Other states are ignored.
        /// </summary>
        private void ApplySpeakerState(SpeakerState state)
        {
            switch (state)
            {
                case SpeakerState.On:
                    ((StatusBarItemInfo) statusBarItems["IMG_LSPK"].Tag).Active = true;
                    statusBarItems["IMG_LSPK"].Image = FindImage("StatusBar.Speaker");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda09, PhoneKeyboard.KeyboardMode.On);
                    }

                    operatorEngine.SetKeyboardKeyState(33, 1);

                    break;
                case SpeakerState.Off:
                    ((StatusBarItemInfo) statusBarItems["IMG_LSPK"].Tag).Active = false;
                    statusBarItems["IMG_LSPK"].Image = FindImage("StatusBar.SpeakerMuted");
                    if (bravotecKeyboard)
                    {
                        callMonitor.SetKeyMapping(PhoneKeyboard.KeyboardSetting.oxes_keyleda09, PhoneKeyboard.KeyboardMode.Off);
                    }

                    operatorEngine.SetKeyboardKeyState(33, 0);
                    break;
            }
        }
    }
}
