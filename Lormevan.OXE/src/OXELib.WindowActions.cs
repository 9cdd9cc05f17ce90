/*
 * Links the remote window protocol handled by abcaClient to the local window held in oxeWindow and
 * to the status bar icons in statusBarItems. Incoming extension and window messages open, fill,
 * show or close that window. Closing the window and the close-extension message both reset the
 * guide or service icon to inactive, and show-window sets it to active. Local double-clicks on
 * guide tree nodes are sent back to abcaClient as list double-click actions. A global hotkey
 * toggles the main window to the front, and incoming shortcut lists are merged into userSettings
 * after the defaults are registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.EventSink;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;

using Lormevan.OXE.Dialogs;

namespace Lormevan.OXE
{
    public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
    {


        #region new directory


        /// <summary>
        /// This property is backed by the isLoaded field, so reading or writing it shares state
        /// with any other code that uses isLoaded.
        /// </summary>
        public bool SearchByFirstnameFirst
        {
            get { return isLoaded; }
            set { isLoaded = value; }
        }

        #endregion

        #region CALLBACKS Implementation

        /// <summary>
        /// Maps a callback ID string to a readable name through an exact, case-sensitive match. Any
        /// string not listed, including null, comes back unchanged; a switch on a null string
        /// matches no case, so nothing throws.
        /// </summary>
        private string ToCallbackName(string nativeCallback)
        {
            string RetVal = nativeCallback;
            switch (nativeCallback)
            {
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaa": RetVal = "MakeAnswerTransferCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aab": RetVal = "ClearCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aac": RetVal = "AlternateCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aad": RetVal = "CancelCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aae": RetVal = "AssociateCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaf": RetVal = "CallBackID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aag": RetVal = "RecordCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aah": RetVal = "BwdOverrideCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aai": RetVal = "FwdOverrideCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaj": RetVal = "IntrudeCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aak": RetVal = "RingCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aal": RetVal = "VoicemailCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aam": RetVal = "AnswerCampedCallID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21aan": RetVal = "AlternateCallID2"; break;


                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21baa": RetVal = "CallByNameID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21caa": RetVal = "RedialNumberID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21abc": RetVal = "SwapToRecentList"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21abb": RetVal = "SwapToWaitQueue"; break;


                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21000": RetVal = "ClearInputID"; break;

                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf1": RetVal = "PhoneKey_F1"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf2": RetVal = "PhoneKey_F2"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf3": RetVal = "PhoneKey_F3"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf4": RetVal = "PhoneKey_F4"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf5": RetVal = "PhoneKey_F5"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf6": RetVal = "PhoneKey_F6"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf7": RetVal = "PhoneKey_F7"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf8": RetVal = "PhoneKey_F8"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zf9": RetVal = "PhoneKey_F9"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfa": RetVal = "PhoneKey_F10"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfb": RetVal = "PhoneKey_F11"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zfc": RetVal = "PhoneKey_F12"; break;


                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs1": RetVal = "PhoneKey_S1"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs2": RetVal = "PhoneKey_S2"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs3": RetVal = "PhoneKey_S3"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs4": RetVal = "PhoneKey_S4"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs5": RetVal = "PhoneKey_S5"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zs6": RetVal = "PhoneKey_S6"; break;

                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zsl": RetVal = "PhoneKey_SL"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zsr": RetVal = "PhoneKey_SR"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa21zha": RetVal = "PhoneKey_Hash"; break;

                case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaa": RetVal = "MuteID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aab": RetVal = "VolumeUpID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aac": RetVal = "VolumeDownID"; break;

                case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aad": RetVal = "GuideModeID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aae": RetVal = "ServiceModeID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaf": RetVal = "DirectoryLookupID"; break;
                case "a0d7dd18-1d82-4760-b81e-cc0a2fa22aag": RetVal = "HandsFreeID"; break;
            }

            return RetVal;
        }
        

        #endregion

        #region OXELib

        /// <summary>
        /// Handles the window closing. It clears the active state and restores the inactive image
        /// of both the guide and service icons, because either mode may have been shown.
        /// </summary>
        void OnWindowClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                LogInfo("oxeWndDialog_FormClosed()::" + e.CloseReason.ToString(), new object[0]);

                // Each icon is looked up by key only if the dictionary exists and holds that key.
                // Its Tag is cast to StatusBarItemInfo without a type check, so a Tag of any other
                // type throws and is caught below.
                if (statusBarItems != null && statusBarItems.Keys.Contains("IMG_GDE"))
                {
                    ((StatusBarItemInfo)statusBarItems["IMG_GDE"].Tag).Active = false;
                    statusBarItems["IMG_GDE"].Image = FindImage("StatusBar.GuideMode", "");
                }

                if (statusBarItems != null && statusBarItems.Keys.Contains("IMG_SRV"))
                {
                    ((StatusBarItemInfo)statusBarItems["IMG_SRV"].Tag).Active = false;
                    statusBarItems["IMG_SRV"].Image = FindImage("StatusBar.ServiceMode", "");
                }

                // Nulling the reference turns the later oxeWindow?. calls in HandleWindowAction
                // into no-ops, and makes E_WIN_LIST_ADD, E_WIN_PREPARE_WINDOW and
                // E_WIN_SHOW_WINDOW skip, until a new window is prepared.
                oxeWindow = null;

                operatorEngine.ActivateSearchControls(false);
            }
            catch (Exception exp)
            {
                // Exceptions are only logged, so a failure partway can leave oxeWindow set or the
                // search controls active.
                LogException(exp);
            }
        }

        /// <summary>
        /// Forwards a guide tree double-click to the remote side as an E_WIN_LIST_DBL_CLICK action
        /// with both numeric arguments set to 0.
        /// </summary>
        void OnGuideTreeNodeDoubleClick(object sender, frmOxeWindow.OxeWindowTreeNodeInfo e)
        {
            LogVerbose("oxeWndDialog_OnGuideServiceTreeViewAction():: Id:{0}", new object[] { e.NodeInfo.Id });
            List<Lormevan.OXE.Abca.Abca.E_WIN_WINDOW.WIN_ELT> elts = new List<Lormevan.OXE.Abca.Abca.E_WIN_WINDOW.WIN_ELT>();
            // One element carries three values in a fixed order: WindowId, then node Id, then
            // ParentId. Count must match the array length that is allocated next.
            Lormevan.OXE.Abca.Abca.E_WIN_WINDOW.WIN_ELT elt = new Lormevan.OXE.Abca.Abca.E_WIN_WINDOW.WIN_ELT() { Count = 3 };
            elt.ShortValues = new int[elt.Count];
            elt.ShortValues[0] = e.NodeInfo.WindowId;
            elt.ShortValues[1] = e.NodeInfo.Id;
            elt.ShortValues[2] = e.NodeInfo.ParentId;
            elts.Add(elt);
            abcaClient.SendAbcaSendElt(Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_DBL_CLICK, 0, 0, elts);
        }

        /// <summary>
        /// Only the open and close extension actions are handled here; any other ActionId is
        /// ignored.
        /// </summary>
        private void HandleExtensionAction(ref Lormevan.OXE.Abca.Abca.E_WIN_EXTENSION msg)
        {
            switch (msg.ActionId)
            {
                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_OPEN_EXTENSION:
                    this.PrepareOxeWindowDialog(msg);
                    break;
                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_CLOSE_EXTENSION:
                    this.CloseOxeWindow();
                    // Function selects which icon to reset. A value equal to InvalidIndexThree
                    // resets the guide icon, InvalidIndexFour resets the service icon, and any
                    // other value closes the window without touching an icon.
                    if (msg.Function == InvalidIndexThree)
                    {
                        
                        if (statusBarItems != null && statusBarItems.Keys.Contains("IMG_GDE"))
                        {
                            ((StatusBarItemInfo)statusBarItems["IMG_GDE"].Tag).Active = false;
                            statusBarItems["IMG_GDE"].Image = FindImage("StatusBar.GuideMode", "");
                        }
                       
                    }
                    else if (msg.Function == InvalidIndexFour)
                    {
                        if (statusBarItems != null && statusBarItems.Keys.Contains("IMG_SRV"))
                        {
                            ((StatusBarItemInfo)statusBarItems["IMG_SRV"].Tag).Active = false;
                            statusBarItems["IMG_SRV"].Image = FindImage("StatusBar.ServiceMode", "");
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Routes a window message to the open window by ActionId. Most cases are deliberate
        /// no-ops, and the update cases use ?. so they do nothing once OnWindowClosed has cleared
        /// oxeWindow.
        /// </summary>
        private void HandleWindowAction(ref Lormevan.OXE.Abca.Abca.E_WIN_WINDOW msg)
        {
            switch (msg.ActionId)
            {
                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_OPEN_EXTENSION:
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_CLOSE_EXTENSION:
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_BUTTON_CLICKED:
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_CHANGE_ATTRIB:
                    this.oxeWindow?.UpdateData(msg);
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_DELETE_WINDOW:
                    this.oxeWindow?.DeleteWindow(msg.Function);
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_DBL_CLICK:
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_DELETE:
                    // Passing false is the only thing that separates list delete from
                    // E_WIN_LIST_REPLACE below, which uses the default of the same method.
                    this.oxeWindow?.ReplaceLists(msg, false);
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_DELETE_ALL:
                    this.oxeWindow?.DeleteAllData(msg);
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_REPLACE:
                    this.oxeWindow?.ReplaceLists(msg);
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_SEL_CHANGE:
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_NOT_DEFINED:
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_LIST_ADD:
                    // An add with no elements is dropped rather than passed to the window.
                    if(oxeWindow != null && msg.Elts.Count > 0)
                        oxeWindow.AddLists(msg);
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_PREPARE_WINDOW:
                    if (oxeWindow != null && msg.Elts.Count > 0)
                        oxeWindow.PrepareWindow(msg);
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_SAVE_MODIF:
                    {
						// The sequence value is only logged. For example, Sequence 1 logs "SEQ =
						// EXT_SAVE_MODIF_BEFORE_CLOSING", 0 logs "SEQ = EXT_SAVE_MODIF_NORMAL",
						// and 2 logs "SEQ = UNKNOWN: 2".
						string TempStr = String.Empty;
						if (msg.Sequence == 1)
						    TempStr = "SEQ = EXT_SAVE_MODIF_BEFORE_CLOSING";
						else if (msg.Sequence == 0)
						    TempStr = "SEQ = EXT_SAVE_MODIF_NORMAL";
						else
						    TempStr = "SEQ = UNKNOWN: " + msg.Sequence.ToString();
                        LogVerbose("E_WIN_SAVE_MODIF::{0}", new object[] { TempStr });
                        // The save is answered at once with -1, the same Function and an empty
                        // element list. The reply is sent whether or not a window exists.
                        abcaClient.SendAbcaSendElt(Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_SAVE_MODIF, -1, msg.Function, new List<Lormevan.OXE.Abca.Abca.E_WIN_WINDOW.WIN_ELT>());
                    }
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_SET_FOCUS:
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_SHOW_WINDOW:
                    // Show requests are ignored when no window has been prepared, so the icon only
                    // turns active when there is a window to show.
                    if (oxeWindow != null)
                    {
                        // The same Function rule as in HandleExtensionAction applies, but here the
                        // icon is set to active with the active image before the window is shown.
                        if (msg.Function == InvalidIndexThree)
                        {
                            
                            if (statusBarItems != null && statusBarItems.Keys.Contains("IMG_GDE"))
                            {
                                ((StatusBarItemInfo)statusBarItems["IMG_GDE"].Tag).Active = true;
                                statusBarItems["IMG_GDE"].Image = FindImage("StatusBar.GuideModeActive", "");
                            }
                        }
                        else if (msg.Function == InvalidIndexFour)
                        {
                            if (statusBarItems != null && statusBarItems.Keys.Contains("IMG_SRV"))
                            {
                                ((StatusBarItemInfo)statusBarItems["IMG_SRV"].Tag).Active = true;
                                statusBarItems["IMG_SRV"].Image = FindImage("StatusBar.ServiceModeActive", "");
                            }
                        }

                        ShowOxeWindow(msg);
                    }
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_RESERVED_1:
                    break;

                case Lormevan.OXE.Abca.Abca.T_WIN_WINDOW_ACTION_ID.E_WIN_RESERVED_2:
                    break;

            }
        }

        private void RegisterHotkeys()
        {
            // The ID 4617 must match the check in OnHotkeyTriggered; if one changes without the
            // other, pressing Pause does nothing.
            operatorEngine.RegisterHotkey(new HotKey(4617, Keys.Pause, OnHotkeyTriggered));
        }

        /// <summary>
        /// Toggles the main window. If it is not in front, it is brought forward; if it is already
        /// in front, the previously active window is brought back instead.
        /// </summary>
        private void OnHotkeyTriggered(object sender, HotkeyTriggeredEventArg e)
        {
            bool b = (e.VirtualKeyID == 4617);

            if (b)
            {
                if (!operatorEngine.IsWindowInFront)
                {
                    operatorEngine.BringToFront(true);
                }
                else
                {
                    operatorEngine.BringPreviousWindowToFront();
                }
            }
        }

        /// <summary>
        /// A shortcut is known only when the CallbackID, Keys and Modifiers all match one existing
        /// entry. The same callback with a different key combination counts as unknown.
        /// </summary>
        private bool IsShortcutKnown(ShortcutAction tmpSC)
        {
            return (userSettings.KeyboardShortCuts.Any(ks => (ks.CallbackID == tmpSC.CallbackID && ks.Keys == tmpSC.Keys && ks.Modifiers == tmpSC.Modifiers)));
        }

        /// <summary>
        /// Replaces the first entry with the same CallbackID and stops there. Later entries with
        /// that ID are left as they are, and nothing happens if no entry matches.
        /// </summary>
        private void UpdateShortcut(ShortcutAction sc)
        {
            for (int i = 0; i < userSettings.KeyboardShortCuts.Count; ++i)
            {
                if (userSettings.KeyboardShortCuts[i].CallbackID == sc.CallbackID)
                {
                    userSettings.KeyboardShortCuts[i] = sc;
                    break;
                }
            }
        }

        /// <summary>
        /// Merges an incoming shortcut list into userSettings. Defaults are registered first, so
        /// the list is always applied on top of them. Only entries that IsShortcutKnown already
        /// finds are written through UpdateShortcut; unknown entries are not added.
        /// </summary>
        private void AddShortcuts(ShortcutAction[] list)
        {
            RegisterDefaultShortcuts();

            // The null check must stay after RegisterDefaultShortcuts and before the loop, because
            // IsShortcutKnown calls Any on this list, which throws on null.
            if (userSettings.KeyboardShortCuts == null)
                return;

            for (int i = 0; i < list.Length; ++i)
            {
                // With bravotecKeyboard set, incoming entries for the call-control, volume and
                // mute IDs below are skipped, so their entries keep the values set by the
                // defaults.
                if (bravotecKeyboard)
                {
                    if (list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaa" || //MakeAnswerTransferCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aab" || //ClearCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aac" || //AlternateCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aan" || //AlternateCallID2
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aal" || //VoicemailCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aad" || //CancelCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aae" || //AssociateCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaf" || //CallBackID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aag" || //RecordCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aah" || //BwdOverrideCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aai" || //FwdOverrideCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aaj" || //IntrudeCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aak" || //RingCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21caa" || //RedialNumberID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21aam" || //AnswerCampedCallID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa22aaa" || //MuteID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa22aac" || //VolumeDownID
                        list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa22aab") continue; //VolumeUpID

                    if (IsShortcutKnown(list[i]))
                    {
                        UpdateShortcut(list[i]);
                        LogVerbose("AddShortCuts()::Updating Name:{0}, Id:{1}, Keys:{2}", new object[] { list[i].Name, list[i].CallbackID, list[i].Keys });
                    }
                }
                else
                {
                    // Without bravotecKeyboard, only the hash key ID is skipped; every other known
                    // entry is updated.
                    if (list[i].CallbackID == "a0d7dd18-1d82-4760-b81e-cc0a2fa21zha" && !bravotecKeyboard) continue;
                    if (IsShortcutKnown(list[i])) //Update existing ShortCuts
                    {
                        UpdateShortcut(list[i]);
                        LogVerbose("AddShortCuts()::Updating Name:{0}, Id:{1}, Keys:{2}", new object[] { list[i].Name, list[i].CallbackID, list[i].Keys });
                    }
                }
            }

        }

        /// <summary>
        /// Matches the Comparison delegate shape, so it can be passed to List.Sort to order
        /// shortcuts by Description. string.CompareTo uses the current culture, and a null
        /// Description on the first argument throws.
        /// </summary>
        private int CompareByDescription(ShortcutAction ss1, ShortcutAction ss2)
        {
            return ss1.Description.CompareTo(ss2.Description);
        }

        #endregion
    }
}
