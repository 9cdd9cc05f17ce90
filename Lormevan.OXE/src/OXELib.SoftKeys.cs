/*
 * Drives the operator console's soft keys and lamps, the paged soft-key strip, and the status bar
 * volume icon and enable flags. It also builds the phone list context menu (save to personal
 * directory, remove, remove all, CSV export) and does setup for the call queue, call windows,
 * search setting, fonts and theme images. keyCounts, which maps each SKeyInfo to its position, is
 * the shared source. ComputeSoftKeyStates derives eight feature lamps from it and diffs them
 * against the cached keyStates. MapSoftKeys lays the same keys onto the strip one page at a time,
 * using currentPage and FunctionKeyCount. Lamp and key changes always go to operatorEngine, and
 * also to callMonitor when bravotecKeyboard is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EldaNix.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.ThirdParty;
using System.Drawing;
using EldaNix.Extensions;
using EldaNix.Sockets;
using EldaNix.Operator.UnifiedDirectory;
using Lormevan.OXE.Controls.CallQueue;
using Lormevan.OXE.CallHistory;
using static Lormevan.OXE.Abca.Abca;
using EldaNix.Windows.Forms.CallWindow;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Presence.Base;
using EldaNix.Common;
using EldaNix.Integration.ICS.OT;
using EldaNix.Windows.Forms.Lists;
using System.Runtime.InteropServices;

namespace Lormevan.OXE
{
    /// <summary>
    /// This is the specialization of the third party library
    /// object to interface with the OXE data stream.
    /// </summary>
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {
        /// <summary>
        /// Update the loudspeaker volume icon
        /// </summary>
        /// <param name="key">The type of button pressed</param>
        /// <param name="value">The new setting value</param>
        private void UpdateVolumeIcon(T_KF_KEY_FUNCT key, int value)
        {
            // These defaults stay in place for any key other than loudspeaker minus/plus, or for a
            // value outside 1..4, so the status bar item then gets a null image and a level of 0.
            Image image = null;
            int idx = 0;

            switch (key)
            {
                // Minus maps 1 and 2 to level 1, 3 to level 2 and 4 to level 3. Plus maps 1..4 to
                // levels 3..6, so the same value shows different levels depending on the key. For
                // example, value 3 gives level 2 after minus but level 5 after plus.
                case T_KF_KEY_FUNCT.E_KF_LOUDSP_MINUS:
                    switch (value)
                    {
                        case 1:
                        case 2:
                            image = FindImage("StatusBar.Volume1", "");
                            idx = 1;
                            break;
                        case 3:
                            image = FindImage("StatusBar.Volume2", "");
                            idx = 2;
                            break;
                        case 4:
                            image = FindImage("StatusBar.Volume3", "");
                            idx = 3;
                            break;
                    }
                    break;
                case T_KF_KEY_FUNCT.E_KF_LOUDSP_PLUS:
                    switch (value)
                    {
                        case 1:
                            image = FindImage("StatusBar.Volume3", "");
                            idx = 3;
                            break;
                        case 2:
                            image = FindImage("StatusBar.Volume4", "");
                            idx = 4;
                            break;
                        case 3:
                            image = FindImage("StatusBar.Volume5", "");
                            idx = 5;
                            break;
                        case 4:
                            image = FindImage("StatusBar.Volume6", "");
                            idx = 6;
                            break;
                    }
                    break;
            }

            ((StatusBarItemInfo)statusBarItems["IMG_VOLUME"].Tag).Value = idx;
            statusBarItems["IMG_VOLUME"].Image = image;
        }

        /// <summary>
        /// Determine if the key index is in the list of pending keys
        /// </summary>
        /// <param name="index">The index to check</param>
        /// <returns>True if the index is in the list</returns>
        private bool IsSelectedKey(int index)
        {
            // A null pendingKeys is treated as "no key selected" instead of being dereferenced.
            return pendingKeys != null && pendingKeys.Contains(index);
        }

        /// <summary>
        /// Set the current state of the available SKeys
        /// </summary>
        /// <param name="index">The SKey index that needs to change</param>
        /// <param name="value">The current value of the SKey</param>
        private void SetSoftKeyState(int index, int value)
        {
            PhoneKeyboard.KeyboardMode mode;
            // The raw value maps to a mode as follows: 0 or 1 gives Off, 2 gives On, and 3 or more
            // gives Blink. For example, value 3 takes the inner branch and yields Blink.
            if (value > 1)
                mode = value > 2 ? PhoneKeyboard.KeyboardMode.Blink : PhoneKeyboard.KeyboardMode.On;
            else
                mode = PhoneKeyboard.KeyboardMode.Off;

            PhoneKeyboard.KeyboardSetting flag = PhoneKeyboard.KeyboardSetting.None;
            // Only indexes 1 to 12 map to S1..S12. Any other index leaves the setting at None, so
            // nothing is sent to the keyboard or engine for it.
            switch (index)
            {
                case 1:
                    flag = PhoneKeyboard.KeyboardSetting.S1_State;
                    break;
                case 2:
                    flag = PhoneKeyboard.KeyboardSetting.S2_State;
                    break;
                case 3:
                    flag = PhoneKeyboard.KeyboardSetting.S3_State;
                    break;
                case 4:
                    flag = PhoneKeyboard.KeyboardSetting.S4_State;
                    break;
                case 5:
                    flag = PhoneKeyboard.KeyboardSetting.S5_State;
                    break;
                case 6:
                    flag = PhoneKeyboard.KeyboardSetting.S6_State;
                    break;
                case 7:
                    flag = PhoneKeyboard.KeyboardSetting.S7_State;
                    break;
                case 8:
                    flag = PhoneKeyboard.KeyboardSetting.S8_State;
                    break;
                case 9:
                    flag = PhoneKeyboard.KeyboardSetting.S9_State;
                    break;
                case 10:
                    flag = PhoneKeyboard.KeyboardSetting.S10_State;
                    break;
                case 11:
                    flag = PhoneKeyboard.KeyboardSetting.S11_State;
                    break;
                case 12:
                    flag = PhoneKeyboard.KeyboardSetting.S12_State;
                    break;
            }
            if (flag != PhoneKeyboard.KeyboardSetting.None)
            {
                // The derived mode goes to callMonitor only for that keyboard type, while the
                // engine always receives the raw value rather than the mode.
                if (bravotecKeyboard)
                    callMonitor?.SetKeyMapping(flag, mode);
                operatorEngine.SetKeyboardKeyState((int)flag, value);
            }

            // The priority array is updated even when no keyboard setting matched. Indexes at or
            // past its length are ignored.
            if (index < defaultKeyPriorities.Length)
                defaultKeyPriorities[index] = value;
        }

        /// <summary>
        /// Send S-Key state based on call states.
        /// </summary>
        private void ComputeSoftKeyStates()
        {
            // There are eight lamp slots: 0 cancel, 1 release, 2 alternate, 3 call, 4 extension, 5
            // extended trunk, 6 trunk, 7 transfer/hold. A slot is set to 1 if any key in keyCounts
            // has that function, so duplicates don't matter.
            var keys = new int[] { 0, 0, 0, 0, 0, 0, 0, 0 };
            foreach (var skey in keyCounts.Keys)
            {
                switch (skey.KeyFunction)
                {
                    case T_SBC_FI_FUNCTION.E_FI_TRUNK:
                        keys[6] = 1;
                        break;
                    case T_SBC_FI_FUNCTION.E_FI_ALTERNATE:
                        keys[2] = 1;
                        break;
                    case T_SBC_FI_FUNCTION.E_FI_RELEASE:
                        keys[1] = 1;
                        break;
                    case T_SBC_FI_FUNCTION.E_FI_EXTD_TRUNK:
                        keys[5] = 1;
                        break;
                    case T_SBC_FI_FUNCTION.E_FI_CALL:
                        keys[3] = 1;
                        break;
                    case T_SBC_FI_FUNCTION.E_FI_CANCEL:
                        keys[0] = 1;
                        break;
                    case T_SBC_FI_FUNCTION.E_FI_TRANS_HOLD:
                        keys[7] = 1;
                        break;
                    case T_SBC_FI_FUNCTION.E_FI_EXTENSION:
                        keys[4] = 1;
                        break;
                    // Key functions without a lamp leave every slot unchanged.
                    default:
                        continue;
                }                
            }

            // While a reservation window exists while OpenTouch is ready, the call and
            // release lamps are forced on. Cancel is forced on only when that reservation is the
            // call in the right window.
            if (apiState == ApiState.Ready)
            {
                var callHandler = GetReservationWindow();
                if (callHandler != null)
                {
                    keys[3] = 1;
                    keys[1] = 1;

                    // The reservation is matched against the right call window by CallId. When it
                    // matches, cancel is also forced on.
                    if (callHandler.CallId == this.callWindowContainer.CallWindowRight.CallId)
                        keys[0] = 1;
                }
            }

            // Only slots whose new value differs from the last value sent in keyStates are pushed,
            // so a repeated call with no change sends nothing. keyStates must hold at least eight
            // entries. For example, if keyStates[3] was 0 and a reservation now forces keys[3] to
            // 1, only FB_CALL_LAMP is sent, as On.
            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i] != keyStates[i])
                {
                    // Lamps here are only On or Off, never Blink. The engine receives the mode as
                    // an int, unlike SetSoftKeyState, which passes the raw value.
                    PhoneKeyboard.KeyboardMode pmt = (keys[i] == 1 ? PhoneKeyboard.KeyboardMode.On : PhoneKeyboard.KeyboardMode.Off);
                    PhoneKeyboard.KeyboardSetting k = PhoneKeyboard.KeyboardSetting.None;
                    switch (i)
                    {
                        case 6:
                            k = PhoneKeyboard.KeyboardSetting.FB_TRUNK_LAMP;
                            break;
                        case 2:
                            k = PhoneKeyboard.KeyboardSetting.FB_ALT_LAMP;
                            break;
                        case 1:
                            k = PhoneKeyboard.KeyboardSetting.FB_RELEASE_LAMP;
                            break;
                        case 5:
                            k = PhoneKeyboard.KeyboardSetting.FB_EXTD_TRK_INT_LAMP;
                            break;
                        case 3:
                            k = PhoneKeyboard.KeyboardSetting.FB_CALL_LAMP;
                            break;
                        case 0:
                            k = PhoneKeyboard.KeyboardSetting.FB_CANCEL_LAMP;
                            break;
                        case 7:
                            k = PhoneKeyboard.KeyboardSetting.FB_TRSF_LAMP;
                            break;
                        case 4:
                            k = PhoneKeyboard.KeyboardSetting.FB_EXT_LAMP;
                            break;
                        default:
                            k = PhoneKeyboard.KeyboardSetting.None;
                            break;
                    }

                    if (k == PhoneKeyboard.KeyboardSetting.None)
                        continue;
                    if (bravotecKeyboard)
                        callMonitor.SetKeyMapping(k, pmt);
                    operatorEngine.SetKeyboardKeyState((int)k, (int)pmt);
                }
            }

            // The new array becomes the baseline, so the next call diffs against what was just
            // sent.
            keyStates = keys;
        }


        /// <summary>
        /// Update the display column of S Keys/function keys on the main GUI form.
        /// </summary>
        /// <param name="useRow1">Indicate if we want to return to row one</param>
        private void ResetPage(bool useRow1)
        {
            // With false, the current page is kept and simply redrawn. With true, paging jumps
            // back to the first page.
            if (useRow1)
                currentPage = 1;
            // Now that we have a known current page, update the view
            MapSoftKeys();
        }

        private void MapSoftKeys()
        {
            // The prefix is joined with the key function's enum name to form the label's resource
            // key in callResources.
            var HOTDESKPREFIX = "Abca.T_SBC_FI_FUNCTION.";

            LogVerbose("MapSKeys(), page is {0}", currentPage);

            // Layout is suspended so the per-item text and enabled changes below are applied
            // together when ResumeLayout runs at the end.
            softKeyStrip.SuspendLayout();
            if (softKeyStrip.Items.Count <= 0)
            {
                LogVerbose("MapSKeys(), no items..??!?? - should never happen!");
                return;
            }

            // Every item is first reset to disabled with no Tag. Its text becomes its own name,
            // except that SL and SR show "<" and ">". Only slots that get a key below are
            // re-enabled.
            for (int idx = 0; idx < softKeyStrip.Items.Count; idx++) 
            {
                softKeyStrip.Items[idx].Enabled = false;
                softKeyStrip.Items[idx].Tag = null;
                softKeyStrip.Items[idx].AccessibleName = softKeyStrip.Items[idx].Name;
                if (softKeyStrip.Items[idx].Name == "SL")
                    softKeyStrip.Items[idx].Text = "<";
                else if (softKeyStrip.Items[idx].Name == "SR")
                    softKeyStrip.Items[idx].Text = ">";
                else
                    softKeyStrip.Items[idx].Text = softKeyStrip.Items[idx].Name;
            }

            string hotDeskingPrefix = HOTDESKPREFIX;
            // Right paging is enabled when there are more keys than the pages up to this one can
            // hold. For example, with 6 keys per page and 8 keys, page 1 gives 8 > 6 (enabled) and
            // page 2 gives 8 > 12 (disabled). Left paging is enabled on any page after the first.
            softKeyStrip.Items["SR"].Enabled = keyCounts.Count > FunctionKeyCount * currentPage;
            softKeyStrip.Items["SL"].Enabled = currentPage > 1;

            // This is the first key position on the current page. For example, page 2 with 6 keys
            // per page starts at position 6.
            int keyToUse = (FunctionKeyCount * currentPage) - FunctionKeyCount;
            int added = 0;

            // Keys whose position is at or past the page start fill strip slots from 0 upward, in
            // the order keyCounts enumerates them. This stops after FunctionKeyCount keys or when
            // all but one strip item is used. Each filled slot gets the label "S<n> <text>", an
            // accessible name and the SKeyInfo as its Tag.
            foreach (KeyValuePair<SKeyInfo, int> skey in keyCounts)
            {
                int idx = skey.Value;
                if (idx >= keyToUse && added < softKeyStrip.Items.Count - 1)
                {
                    LogVerbose("Assigning {0}{1} to S-Key index {2}", skey.Key.IsFake ? "(fake) " : string.Empty, skey.Key.KeyFunction, added);
                    softKeyStrip.Items[added].Text = string.Format("S{0} {1}", added + 1, callResources.GetString(hotDeskingPrefix + skey.Key.KeyFunction));
                    softKeyStrip.Items[added].AccessibleName = softKeyStrip.Items[added].Text;
                    softKeyStrip.Items[added].Tag = skey.Key;
                    softKeyStrip.Items[added].Enabled = true;
                    if (++added >= FunctionKeyCount) break;
                }
            }

            softKeyStrip.ResumeLayout();
        }

        /// <summary>
        /// Set the permissive state of the specified button
        /// </summary>
        /// <param name="button">The button to adjust</param>
        private void SetStatusBarButtonsEnabled(FeatureFlag button, bool state)
        {
            LogInfo("SetStatusBarButtonEnabledState()::{0}={1}", button, state);
            // A zero flag or an empty or missing status bar leaves everything untouched.
            if (button == 0 || statusBarItems == null || statusBarItems.Count <= 0) return;

            try
            {
                // Each bit of the flag selects one status bar image, so one call can switch
                // several at once. For example, 4|8|16 = 28 sets IMG_LSPK, IMG_VOLUP and
                // IMG_VOLDN. An exception from any lookup is logged, and the bits after it are not
                // applied.
                if (((int)button & 256) > 0) statusBarItems["IMG_AA"].Enabled = state;
                if (((int)button & 512) > 0) statusBarItems["IMG_AT"].Enabled = state;
                if (((int)button & 65536) > 0) statusBarItems["IMG_CNX"].Enabled = state;
                if (((int)button & 2) > 0) statusBarItems["IMG_DAY"].Enabled = state;
                if (((int)button & 1024) > 0) statusBarItems["IMG_GDE"].Enabled = state;
                if (((int)button & 128) > 0) statusBarItems["IMG_HF"].Enabled = state;
                if (((int)button & 32768) > 0) statusBarItems["IMG_KB"].Enabled = state;
                if (((int)button & 4) > 0) statusBarItems["IMG_LSPK"].Enabled = state;
                if (((int)button & 64) > 0) statusBarItems["IMG_MUTE"].Enabled = state;
                if (((int)button & 1) > 0) statusBarItems["IMG_PLUGIN"].Enabled = state;
                if (((int)button & 2048) > 0) statusBarItems["IMG_SRV"].Enabled = state;
                if (((int)button & 16384) > 0) statusBarItems["IMG_TRKRES"].Enabled = state;
                if (((int)button & 8192) > 0) statusBarItems["IMG_USRMAIL"].Enabled = state;
                if (((int)button & 32) > 0) statusBarItems["IMG_VOLUME"].Enabled = state;
                if (((int)button & 16) > 0) statusBarItems["IMG_VOLDN"].Enabled = state;
                if (((int)button & 8) > 0) statusBarItems["IMG_VOLUP"].Enabled = state;
            }
            catch (System.Exception exec)
            {
                LogException(exec);
            }
        }

        /// <summary>
        /// Create the sign on menu item
        /// </summary>
        private void CreateSignOnMenu()
        {
            // Create a context menu for the signon button
            signOnMenuItem = new ToolStripMenuItem(resources2.GetString("MainMenu.SignOn"));
            // The item starts disabled and unchecked, and is registered in the engine's main File
            // menu. Clicking it toggles sign-off through OnSignOnClick.
            signOnMenuItem.Enabled = false;
            signOnMenuItem.CheckState = CheckState.Unchecked;
            signOnMenuItem.Click += OnSignOnClick;
            operatorEngine.RegisterMainMenuFileItem(signOnMenuItem);
        }

        /// <summary>
        /// Handle clicks on the sign on menu item
        /// </summary>
        private void OnSignOnClick(object sender, EventArgs e)
        {
            ToggleSignOff();
        }

        /// <summary>
        /// Initialize the phone list context menu
        /// </summary>
        /// <param name="list">The phone list to initialize with the menu</param>
        private void SetupPhoneListContextMenu(PhoneList list)
        {
            if (list == null) return;

            // A new menu is built on each call and replaces the contextMenu field. One ItemClicked
            // handler dispatches every item.
            contextMenu = new EldaNix.Windows.Forms.ContextMenuStripEx();
            contextMenu.ItemClicked += OnPhoneListMenuClicked;

            addRecentMenuItem = new ToolStripMenuItem(resources2.GetString("ContextMenu.PhoneLists.AddRecentToSaved"))
            {
                Image = Lormevan.OXE.Properties.Resources.Add_16x161,
                ImageAlign = ContentAlignment.MiddleLeft
            };
            removeMenuItem = new ToolStripMenuItem(resources2.GetString("ContextMenu.PhoneLists.Remove"))
            {
                Image = Lormevan.OXE.Properties.Resources.BLF_16_Remove,
                ImageAlign = ContentAlignment.MiddleLeft
            };
            removeAllMenuItem = new ToolStripMenuItem(resources2.GetString("ContextMenu.PhoneLists.RemoveAll"))
            {
                Image = Lormevan.OXE.Properties.Resources.BLF_16_Remove,
                ImageAlign = ContentAlignment.MiddleLeft
            };
            exportMenuItem = new ToolStripMenuItem(resources2.GetString("ContextMenu.PhoneLists.Export"))
            {
                Image = Lormevan.OXE.Properties.Resources.BLF_16_Right_Blue,
                ImageAlign = ContentAlignment.MiddleLeft
            };

            contextMenu.Items.AddRange(new ToolStripItem[]
            {
                addRecentMenuItem,
                removeMenuItem,
                removeAllMenuItem,
                exportMenuItem
            });

            // The separators are inserted after AddRange, and the second index counts the first
            // separator. The result is: add, remove, separator, remove all, separator, export.
            contextMenu.Items.Insert(2, new ToolStripSeparator());
            contextMenu.Items.Insert(4, new ToolStripSeparator());

            list.ContextMenuStrip = contextMenu;
        }

        /// <summary>
        /// Handle item click events for the context menu
        /// </summary>
        /// <param name="sender">the collection sending the event</param>
        /// <param name="e">Event arguments for the context menu</param>
        private void OnPhoneListMenuClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Check if there are any active items to work with first
            var item = phoneList.ActiveItem;

            // Every action, including remove all and export, requires an active item. Without one,
            // the click does nothing.
            if (item == null)
                return;

            // Next determine which menu item was selected
            if (e.ClickedItem == addRecentMenuItem)
            {
                // The name is split on spaces, and the last word becomes the last name while all
                // earlier words form the first name. For example, "A B C" gives first "A B" and
                // last "C". A single word becomes the first name with an empty last name, and an
                // empty name leaves the first name null.
                try
                {
                    // Copy the entry to the unified directory
                    string[] components =
                        item.Name.Split(" ".ToCharArray(),
                            StringSplitOptions.RemoveEmptyEntries);

                    string firstName = components.FirstOrDefault();
                    string lastname = string.Empty;

                    if (components.Length == 2)
                        lastname = components.LastOrDefault();
                    else if (components.Length > 2)
                    {
                        // Last component will be the last name
                        lastname = components.LastOrDefault();
                        // Everything else is concatenated in the first name field.
                        for (int i = 1; i < (components.Length - 1); i++)
                            firstName = firstName + " " + components[i];
                    }

                    operatorEngine.Audit(new AuditInfo{Context = "OxeLib", Type = AuditType.INFO, Info = "Saving phone list item to personal directory", Details = item.ToString() });
                    operatorEngine.UnifiedDirectory.AddEntry(new PersonalDirectoryEntrySuggestion(lastname,
                        firstName, item.Number));
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }

                return;
            }

            if (e.ClickedItem == removeMenuItem)
            {
                var items = phoneList.ActiveItems;

                if (!items.Any()) return;

                var caption = resources2.GetString("ContextMenu.PhoneLists.Remove");
                var selected = resources2.GetString("ContextMenu.PhoneLists.SelectedItems");
                // For one item, the prompt names it, falling back to its number when the name is
                // empty. For several items, it uses the generic "selected items" text.
                var selection = items.Count == 1 ? !string.IsNullOrEmpty(item.Name) ? item.Name : item.Number : selected;
                var title = caption + " " + selection;
                var msg = title + "?";

                if (MsgBox.Show(msg, title, resources2.GetString("Button.OK"),
                        resources2.GetString("Button.Cancel"), string.Empty, MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK) return;

                // Each item's Tag is cast to CallHistoryEntry with as, so a Tag of another type
                // adds a null entry. Each item is audited before anything is removed.
                var deletedItems = new List<CallHistoryEntry>(items.Count);

                foreach (var i in items)
                {
                    deletedItems.Add(i.Tag as CallHistoryEntry);
                    operatorEngine.Audit(new AuditInfo
                    {
                        Context = "OxeLib",
                        Type = AuditType.DELETE,
                        Info = "Deleting phone list item",
                        Details = i.ToString()
                    });
                }

                // The rows are removed from the list first, then their entries are removed from
                // callHistoryEntries. The whole remaining history is then rewritten to the file as
                // JSON.
                phoneList.RemoveActiveItems();

                if (deletedItems.Any())
                {
                    foreach (var i in deletedItems)
                    {
                        callHistoryEntries.Remove(i);
                    }

                    SaveCallHistoryFile(callHistoryEntries.ToJson());
                }

                return;
            }

            if (e.ClickedItem == removeAllMenuItem)
            {
                var caption = resources2.GetString("ContextMenu.PhoneLists.RemoveAll");
                var msg = caption + "?";

                if (MsgBox.Show(msg, msg, resources2.GetString("Button.OK"),
                        resources2.GetString("Button.Cancel"), string.Empty, MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK) return;

                operatorEngine.Audit(new AuditInfo
                {
                    Context = "OxeLib",
                    Type = AuditType.DELETE,
                    Info = "Deleting entire call history"
                });

                // The active list is cleared, but the entire in-memory call history is emptied
                // too. The file is then rewritten with that empty history.
                phoneList.ClearActiveList();
                callHistoryEntries.Clear();

                SaveCallHistoryFile(callHistoryEntries.ToJson());
                return;
            }

            if (e.ClickedItem == exportMenuItem)
            {
                // An export with zero entries returns before any file dialog is shown.
                var content = SerializePhoneListExport(out int count);

                if (count <= 0)
                    return;

                using (SaveFileDialog fileDialog = new SaveFileDialog())
                {
                    fileDialog.RestoreDirectory = true;
                    fileDialog.FileName = "PhoneLists.csv";
                    fileDialog.Filter = "Comma separated vector files(*.csv)|*.csv";
                    fileDialog.FilterIndex = 1;
                    fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        using (var s = fileDialog.OpenFile())
                        {
                            // The CSV text is written to the chosen file as UTF-8 bytes. The
                            // stream is disposed when the using block ends.
                            var bytes = Encoding.UTF8.GetBytes(content);
                            s.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Export details from the current phone list in a serialized format
        /// </summary>
        /// <returns>A string representing a serialized list of the data</returns>
        private string SerializePhoneListExport(out int count)
        {
            // The count is returned through the out parameter so the caller can skip an empty
            // export without inspecting the serialized text.
            var phoneListExportInfo = Objects.PhoneListExportInfo.Convert(phoneList.ActiveItems);
            count = phoneListExportInfo.Items.Count;
            return phoneListExportInfo.Serialize();
        }

        /// <summary>
        /// Launch the phone list edit dialog to edit or create a list entry
        /// </summary>
        /// <param name="phoneListItem">the PhoneListItem to edit</param>
        /// <returns>A new PhoneListItem, or null if the dialog was cancelled</returns>
        private PhoneListItem EditPhoneListItem(PhoneListItem phoneListItem)
        {
            // A new item is returned only when the user confirms with OK and both name and number
            // are non-empty. Confirming with a blank field gives null, just like Cancel.
            using (var dlg = new Dialogs.frmPhoneList(phoneListItem, ref resources2))
            {
                dlg.StartPosition = FormStartPosition.CenterParent;

                if (dlg.ShowDialog(mainForm) == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dlg.SavedName) && !string.IsNullOrEmpty(dlg.SavedNumber))
                        return new PhoneListItem(dlg.SavedNumber, dlg.SavedName);
                }
            }

            return null;
        }

        /// <summary>
        /// Create the call queue list and the call windows and register them as feature controls
        /// </summary>
        private void InitializeCallQueueAndWindows()
        {
            // The call queue list and the two call windows are each registered with the engine
            // under their feature IDs. Both windows share the tooltip handler (GetRoutingDetails)
            // and the dropped-text handler (RequestExternalCall).
            callQueueList = new CallQueueList(ref resources2);
            callQueueList.Name = "OXE.CallQueues";
            callQueueList.Title = resources2.GetString("ToolBar.CallQueue");
            callQueueList.OnSelectedItemChanged += OnCallQueueItemActivated;
            operatorEngine.RegisterFeatureControl(this, LoadedFeatures.CallQueue, callQueueList);

            callWindowContainer = new CallWindowContainer<AbcaCallHandlingMessage>();
            callWindowContainer.CallWindowLeft.OnNeedsTooltipInformation += GetRoutingDetails;
            callWindowContainer.CallWindowRight.OnNeedsTooltipInformation += GetRoutingDetails;
            callWindowContainer.CallWindowLeft.OnDroppedText += RequestExternalCall;
            callWindowContainer.CallWindowRight.OnDroppedText += RequestExternalCall;
            operatorEngine.RegisterFeatureControl(this, LoadedFeatures.CallWindow, callWindowContainer);
        }

        /// <summary>
        /// Read the search by first name value from the user settings
        /// </summary>
        private void LoadSearchSetting()
        {
            try
            {
                // If reading the settings fails, the exception is logged and
                // SearchByFirstnameFirst keeps its previous value.
                SearchByFirstnameFirst = operatorEngine.ReadUserSettings().SearchByFirstName;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Update the font in the call windows and the phone list directory
        /// </summary>
        /// <param name="font">The new font</param>
        private void ApplyFont(Font font)
        {
            try
            {
                LogVerbose("SetFonts()::Setting font to {0}", font);

                // The call windows get only an integer size, truncated, so 10.5 becomes 10. The
                // queue list, phone list and engine input get the full Font. The call windows are
                // not null-checked, so an exception there is logged and the remaining targets are
                // skipped.
                int fontSize = (int)font.Size;
                callWindowContainer.CallWindowLeft.BaseFontSize = fontSize;
                callWindowContainer.CallWindowRight.BaseFontSize = fontSize;

                if (callQueueList != null)
                    callQueueList.ApplicationFont = font;

                if (phoneList != null)
                    phoneList.ApplicationFont = font;

                operatorEngine.CallAndSearchInputFont = font;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Load Image resources from the current resource files
        /// </summary>
        void LoadSkins()
        {
            // The cache is emptied first and then filled for all five themes, so images from
            // earlier registrations don't remain.
            this.imageCache.Clear();
            this.RegisterThemeImages("Dark");
            this.RegisterThemeImages("Light");
            this.RegisterThemeImages("Rainbow");
            this.RegisterThemeImages("RainbowDark");
            this.RegisterThemeImages("HighContrast");
        }
    }
}
