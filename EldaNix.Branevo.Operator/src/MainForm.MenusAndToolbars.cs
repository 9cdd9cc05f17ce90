using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.ImportExport;
using EldaNix.SharedStructures;
using EldaNix.SystemLicense;
using EldaNix.Branevo.Operator.Controls;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Interfaces;
using EldaNix.Windows.Forms.PAM;
using EldaNix.Branevo.Operator.Settings;

namespace EldaNix.Branevo.Operator
{
    public partial class MainForm : Form, IOperatorEngine
    {
        /// <summary>
        /// Activate a new feature control page
        /// </summary>
        /// <param name="pageToActivate">Page to be activated</param>
        /// <returns></returns>
        public bool ActivateFeatureControl(IPage pageToActivate)
        {  
            if (pageToActivate == null)
                return false;

            // Invoke blocks until the UI thread has run the call, so the caller gets the real
            // result.
            if (InvokeRequired)
                return (bool)Invoke(new Func<IPage, bool>(ActivateFeatureControl), pageToActivate);

            // Lets jump to the destination.
            pamContainer.GoToPage(pageToActivate);
            return true;
        }

        /// <summary>
        /// Activate the user's given Default PAM View.
        /// </summary>
        public bool GoToDefaultView()
        {
            if (pamContainer is { })
            {
                if (pamContainer.InvokeRequired == true)
                {
                    // The result is true once the call has been marshaled to the UI thread, not
                    // the result of the nested call.
                    Invoke(new Action(() => GoToDefaultView()));
                    return true;
                }

                // With no pinned page, the call-handling feature's own default page is shown.
                if (!pamContainer.GoToDefaultPage() && CallhandlingSet?.BaseHandler?.DefaultPage != null)
                    pamContainer.GoToPage(CallhandlingSet.BaseHandler.DefaultPage);
                // A refresh after switching pages repaints the container with the default page.
                pamContainer.Refresh();
                return true;
            }
            return false;
        }

        /// <summary>
        /// [Obsolete]
        /// </summary>
        /// <param name="addInTab">AddIn Tab</param>
        /// <returns>True/False</returns>
        [Obsolete]
        public bool RegisterAddInTab(PamAddInTab addInTab)
        {      
            return false;
        }

        /// <summary>
        /// [Obsolete]
        /// </summary>
        /// <param name="addInTab">AddIn Tabb</param>
        /// <returns>True/False</returns>
        [Obsolete]
        public bool RemoveAddInTab(PamAddInTab addInTab)
        {
            return false;
        }

        /// <summary>
        /// Register a system hotkey
        /// </summary>
        /// <param name="hotkey">The hotkey to be set</param>
        /// <returns></returns>
        public bool RegisterHotkey(HotKey hotkey)
        {
            if (hotkey is null)
                return false;

            // Identifiers must be positive and a key is required. An identifier or key already
            // held by a registered hotkey is rejected, and the key is compared without its
            // modifiers.
            if (hotkey.Identifier <= 0 || hotkey.Key == Keys.None)
                return false;

            // Lets see if we are already registered with this id or key
            foreach (var key in hotKeys)
            {
                if (key is null)
                    continue;

                if (key.Identifier == hotkey.Identifier)
                    return false;

                if (key.Key == hotkey.Key)
                    return false;
            }

            try
            {
                // The hotkey is kept only when Windows accepts the registration. A combination
                // already taken by another application is not stored.
                if (Win32.RegisterHotKey(Handle, hotkey.Identifier, (int)hotkey.ModifierKeys, (int)hotkey.Key))
                {
                    hotKeys.Add(hotkey);
                    return true;
                }
            }
            catch (Exception x)
            {
                WriteToLog(LogLevels.Error, "Error performing action MainForm::RegisterHotkey() : {0}", x);
            }

            return false;
        }

        /// <summary>
        /// Remove a system hotkey
        /// </summary>
        /// <param name="hotkey">Hotkey to be removed</param>
        /// <returns>True/False based on rusult</returns>
        public bool RemoveHotkey(HotKey hotkey)
        {
            if (hotkey is { })
            {
                if (hotkey.Identifier > 0)
                {
                    // Lets see if we are already registered with this id or key
                    try
                    {
                        for (var pos = 0; pos < hotKeys.Count; pos++)
                        {
                            if (hotKeys[pos] is { })
                            {
                                // A hotkey matches only when both its identifier and its key are
                                // equal. It is removed from the list before the Windows call, so a
                                // failing call still leaves it unlisted.
                                if ((hotKeys[pos].Identifier == hotkey.Identifier) && (hotKeys[pos].Key == hotkey.Key))
                                {
                                    hotKeys.RemoveAt(pos);
                                    try
                                    {
                                        Win32.UnregisterHotKey(Handle, hotkey.Identifier);
                                    }
                                    catch { }

                                    return true;
                                }
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        WriteToLog(LogLevels.Error, "Error performing action MainForm::RemoveHotkey() : {0}", x);
                    }
                }
            }

            return false;
        }

        #region Input Search Controls

        /// <summary>
        /// Bring keyboard focus to the main search control.
        /// Also this methods ensures that the search controls are not collapsed.
        /// This method should be used by Add-Ins to bring user input focus to the application search box.
        /// But it may also be used to be enforce a uniform behavior among all components.
        /// </summary>
        /// <param name="setFocusToSearchTypeDrop">If true: Set the focus onto the combo box containing possible search types</param>
        public bool ActivateSearchControls(bool setFocusToSearchTypeDrop)
        {
            // Every search-control method switches to the UI thread first, because the strips and
            // textboxes can only be touched there.
            if (InvokeRequired == true)
                return (bool)Invoke(new Func<bool, bool>(ActivateSearchControls), setFocusToSearchTypeDrop);

            if (searchTextboxStrip == null)
                return false;

            // Focus is moved only when this form is already the active one, so other applications
            // do not lose keyboard input.
            if (Form.ActiveForm != this)
                return false;  // Without this it might steal focus from PQ and/or MS Outlook 14.

            if (searchTextboxStrip.Textboxes.Count < 1)
                return false;

            // Focus goes to the first box that has no search type value. If every box has one, the
            // first box gets focus.
            var focusToControl = searchTextboxStrip.Textboxes.FirstOrDefault(x => x.Value == null);
            if (focusToControl is { })
                focusToControl.Focus();
            else
                searchTextboxStrip.Textboxes[0].Focus();

            return true;
        }

        /// <summary>
        /// Clear input search controls to default values provided by host settings
        /// </summary>
        /// <param name="setFocus">If input focus to first search text box</param>
        public void ClearSearchInputToDefault(bool setFocus)
        {
            if (InvokeRequired == true)
            {
                Invoke(new Action<bool>(ClearSearchInputToDefault), setFocus);
                return;
            }

            if (searchTextboxStrip == null || searchTextboxStrip.Textboxes.Count < 1)
                return;

            // Lets get our default search controls defined in our settings.
            var keyValueItems = new List<KeyValuePair<string, KeyValueItem>>(userSettings.DefaultSearchTypes.Count + 1);
            keyValueItems.AddRange(userSettings.DefaultSearchTypes.Select(x => new KeyValuePair<string, KeyValueItem>(x.Text, x)));
            // When the user has no default entries, the Phone search type is appended to the
            // user's default list and the method runs again with the extended list. This makes the
            // defaults change the user settings, not just the textboxes.
            if (!keyValueItems.Any())
            {
                if (_availableSearchTypes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.Phone) is KeyValueItem searchTypePhone)
                {
                    userSettings.DefaultSearchTypes.Add(searchTypePhone);
                    ClearSearchInputToDefault(setFocus);
                    return;
                }
            }

            // Lets update our search controls.

            // Lets update the labels 
            foreach (var pair in keyValueItems)
            {
                // Labels are taken from the registered search type with the same SearchType, so
                // the box labels follow the text from RegisterSearchTypes. An empty registered
                // text keeps the label from the settings.
                var item = _availableSearchTypes.FirstOrDefault(x => x.SearchType == pair.Value.SearchType);
                if (!string.IsNullOrEmpty(item?.Text))
                    (pair.Value.Text) = item.Text;
            }

            searchTextboxStrip.ReplaceTextboxes(keyValueItems);

            // Lets pass in our autocomplete sources. - (Names, Numbers, Businesses/Alternate, MrsName)
            RegisterAutoCompleteData(_autoCompleteSearchSources.ToArray());

            // Lets reload our search type drop down.
            ReloadSearchTypesToUI();

            // Lets change our image to indicate pinned.
            btnPinSearchbarSettings.Image = GetThemeImage("SearchBar.Pinned", string.Empty);
            // Tag true marks the search bar as pinned, to match the pinned icon.
            btnPinSearchbarSettings.Tag = true;
            if (setFocus && searchTextboxStrip.Textboxes.Count > 0)
                searchTextboxStrip.Textboxes[0].Focus();
        }

        /// <summary>
        /// Preapare window to be shown and set input focus to search controls
        /// </summary>
        /// <param name="forceFocus">True to force using ActivateSearchControls</param>
        public void BringToFront(bool forceFocus)
        {
            if (InvokeRequired == true)
            {
                WriteToLog(LogLevels.Error, "BringToFront() - Starting invoke on main UI thread");
                Invoke(new Action<bool>(BringToFront), forceFocus);
                return;
            }

            // Force showing window
            ForceForegroundWindow(Handle.ToInt32());

            if (forceFocus)
                ActivateSearchControls(false);
        }

        /// <summary>
        /// Bring the given window to the foreground and remember the window that was in front before.
        /// </summary>
        /// <param name="handle">Window handle</param>
        private void ForceForegroundWindow(int handle)
        {
            // If window is minimized: Restore it.
            bool windowIsMinimized = Win32.IsIconic(handle);
            // A minimized window is restored first, because bringing an iconic window to the top
            // would leave it minimized.
            if (windowIsMinimized == true) Win32.ShowWindowAsync(handle, Win32.SW_RESTORE);

            int foregroundWindow = Win32.GetForegroundWindow();
            int foreThread = Win32.GetWindowThreadProcessId(foregroundWindow, 0);
            int appThread = Win32.GetCurrentThreadId();
            if (foreThread != appThread)
            {
                // Joining this thread's input queue with the foreground window's thread lets
                // SetForegroundWindow succeed from a background process. The queues are detached
                // right after, so they stay joined only for the two calls.
                if (Win32.AttachThreadInput(appThread, foreThread, Win32.TRUE))
                {
                    Win32.BringWindowToTop(handle);
                    Win32.SetForegroundWindow(handle);
                    Win32.AttachThreadInput(appThread, foreThread, Win32.FALSE);
                }

                // If attaching the input queues still did not make this window the foreground one,
                // the foreground lock timeout is set to zero around a second attempt. Windows uses
                // that timeout to block SetForegroundWindow calls from processes that did not
                // receive the last input.
                if (Win32.GetForegroundWindow() != handle)
                {
                    int timeout = 0;
                    Win32.SystemParametersInfo(Win32.SPI_GETFOREGROUNDLOCKTIMEOUT, 0, ref timeout, 0);
                    Win32.SystemParametersInfo(Win32.SPI_SETFOREGROUNDLOCKTIMEOUT, 0, (IntPtr)0, Win32.SPIF_SENDWININICHANGE);

                    Win32.BringWindowToTop(handle);
                    Win32.SetForegroundWindow(handle);

                    Win32.SystemParametersInfo(Win32.SPI_SETFOREGROUNDLOCKTIMEOUT, 0, (IntPtr)timeout, Win32.SPIF_SENDWININICHANGE);
                }

                // The previous foreground window is recorded only when it belongs to another
                // thread. Calls from this thread keep the last recorded handle, so
                // BringPreviousWindowToFront returns to the last outside window.
                _focusHandle = foregroundWindow;
            }
            else
            {
                Win32.SetForegroundWindow(handle);
            }
        }

        /// <summary>
        /// Bring previously to front form handle to front, ignoring local ones
        /// </summary>
        public void BringPreviousWindowToFront()
        {
            // Nothing happens until a foreground window from another thread has been recorded.
            if (_focusHandle <= 0)
                return;

            ForceForegroundWindow(_focusHandle);
        }        
        #endregion

        /// <summary>
        /// The reason for this is speed.
        /// </summary>
        public IAccessCodes AccessCodes => CallhandlingSet != null ? CallhandlingSet.CallHandler.AccessCodes : null;

        /// <summary>
        /// Checks if the 4059 EE is the current active window and is in front.
        /// </summary>
        /// <returns></returns>
        public bool IsWindowInFront
        {
            get
            {
                // Any active form of this application counts as in front, not only this window.
                if (Form.ActiveForm != null)
                    return true;

                if (Handle == IntPtr.Zero)
                    return false;

                int foreground = Win32.GetForegroundWindow();
                int ownerHandle = Handle.ToInt32();

                return foreground == ownerHandle;
            }
        }

        public bool RegisterMenu(int position, ToolStripItem menuItem)
        {
            if (menuItem == null)
                return false;

            // A negative or out-of-range position appends the item at the end instead of throwing.
            if (position < 0 || position >= menuStrip.Items.Count)
                menuStrip.Items.Add(menuItem);
            else
                menuStrip.Items.Insert(position, menuItem);

            return true;
        }

        public bool RegisterMainMenuFileItem(ToolStripItem menuItem)
        {
            if (_fileMenu != null && !_fileMenu.IsDisposed)
            {
                // Search for the file menu, then insert a str above the exit option.
                int index = 0;

                // Default to 0.
                if (_fileExitItem != null)
                    index = (_fileMenu.DropDownItems.IndexOf(_fileExitItem) - 1);

                // Lets insert the desired menu item above the exit option.
                if (index < _fileMenu.DropDownItems.Count)
                    _fileMenu.DropDownItems.Insert(Math.Max(0, index), menuItem);
                else
                    _fileMenu.DropDownItems.Add(menuItem);

                return true;
            }

            return false;
        }

        public bool RemoveMenu(ToolStripItem menuItem)
        {
            if (menuItem is null)
                return false;

            menuStrip.Items.Remove(menuItem);
            return true;
        }

        /// <summary>
        /// This add the given menu to the main menu "set view", so it would appear as a user mode.
        /// (When quick settings menu is attached, the drop down item, arrow symbol, will pe placed beside the
        /// main Visible toggle button.
        /// </summary>
        /// <param name="menu">Given menu collection.</param>
        /// <returns>True when registrated, otherwise false</returns>
        public bool RegisterQuickSettingsMenu(ToolStripMenuItem menu)
        {
            settingsToolStripMenuItem.DropDownItems.Add(menu);
            return true;
        }

        public bool RemoveQuickSettingsMenu(ToolStripMenuItem menu)
        {
            settingsToolStripMenuItem.DropDownItems.Remove(menu);
            return true;
        }

        public bool RegisterMainToolbarItem(ToolStripItem toolstripItem)
        {
            if (toolstripItem == null)
                return false;

            mainToolStrip.Items.Add(toolstripItem);
            // The main toolbar is visible only while it holds items, both after adding and after
            // removing.
            this.mainToolStrip.Visible = mainToolStrip.Items.Count > 0;
            return true;
        }

        public bool RemoveMainToolbarItem(ToolStripItem toolstripItem)
        {
            if (toolstripItem == null)
                return false;

            // Ok.
            mainToolStrip.Items.Remove(toolstripItem);
            this.mainToolStrip.Visible = mainToolStrip.Items.Count > 0;
            return true;
        }

        public bool RegisterStatusbarItem(ToolStripItem toolstripItem, int preferedIndex)
        {
            if (statusStrip == null)
                return false;

            if (toolstripItem == null)
                return false;

            // A negative index inserts at the front. An index at or past the end appends.
            if (preferedIndex < 0)
            {
                preferedIndex = 0;
            }
            else
            {
                // Are we in the zone ?  
                if (preferedIndex >= statusStrip.Items.Count)
                {
                    statusStrip.Items.Add(toolstripItem);
                    return true;
                }
            }

            // Lets insert our item at the given index.
            if (statusStrip.Items.Count > 0)
                statusStrip.Items.Insert(preferedIndex, toolstripItem);
            else
                statusStrip.Items.Add(toolstripItem);

            return true;
        }

        public bool RemoveStatusbarItem(ToolStripItem toolstripItem)
        {
            if (statusStrip == null)
                return false;

            if (toolstripItem == null)
                return false;

            statusStrip.Items.Remove(toolstripItem);
            return true;
        }

        /// <summary>
        /// Add a new toolbar to the UI, users will be abble to hide and show the toolbar using the devemlop tools.
        /// </summary>
        /// <param name="toolbar">Toolbar to be added</param>
        /// <param name="colorTable">Color table to be added</param>
        public bool RegisterToolbar(ToolStrip toolbar, ProfessionalColorTable colorTable)
        {
            if (toolbar != null)
            {
                if (toolbar.Dock == DockStyle.Fill || toolbar.Dock == DockStyle.None)
                    toolbar.Dock = DockStyle.Top;

                toolbar.RenderMode = ToolStripRenderMode.Professional;

                toolbar.Renderer = colorTable != null ? new ToolStripProfessionalRenderer(colorTable) : new EldaNix.Windows.Forms.Rendering.CustomToolStripRenderer(EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile);
                // New toolbars start hidden unless pinning is disabled.
                if (!_disablePinned) toolbar.Visible = false;
                toolStrips.Add(toolbar);
                Controls.Add(toolbar);
                int index = 0; // Default at index 0.

                // Windows Grid needs to be on index in order to display correctly.
                if (toolbar.Dock == DockStyle.Top || toolbar.Dock == DockStyle.Left)
                {
                    // Docking order follows the child index in Controls. Giving the toolbar the
                    // same index as the set-view tree, or as the status bar for bottom and right
                    // docks, fixes where it sits relative to that control.
                    index = Controls.IndexOf(navigationTree);
                }
                else if (toolbar.Dock == DockStyle.Bottom || toolbar.Dock == DockStyle.Right)
                {
                    index = Controls.IndexOf(statusStrip);
                }

                Controls.SetChildIndex(toolbar, index);

                return true;
            }

            return false;
        }

        public bool RemoveToolbar(ToolStrip toolbar)
        {
            if (toolbar is null)
                return false;

            Controls.Remove(toolbar);
            return true;
        }

        /// <summary>
        /// Insert a list of available search types. 
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public bool RegisterSearchTypes(KeyValueItem[] items)
        {
            if (items is { })
            {
                if (items.Length == 0)
                    return false;

                // Remove options we might already have
                RemoveSearchTypes(items);

                // Populate the available search types
                foreach (var item in items)
                {
                    // Lets see if we have contact card overrides to use.
                    if (machineSettings.ContactCardItems?.FirstOrDefault(x => x.SearchType == item.SearchType) is IContactCardItem customItem)
                    {
                        if (!string.IsNullOrEmpty(customItem.DisplayAs))
                            item.Text = customItem.DisplayAs;
                    }
                }

                _availableSearchTypes.AddRange(items);

                // The search panel, the add-input button and the dropdown are shown only while at
                // least one search type is available.
                this.txtSearch_Add.Visible =
                    this.btnPinSearchbarSettings.Visible =
                        this.searchTypePopup.Enabled = _availableSearchTypes.Any();

                // Lets re-generate our UI if possible.
                ReloadSearchTypesToUI();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Regenerate our dropdown choices for search types based on 
        /// the available search types and search boxes currently displayed.
        /// </summary>
        private void ReloadSearchTypesToUI()
        {
            if (searchTypePopup == null)
                return;

            var searchLvic = searchTypePopup.Items;

            /* WARNING:: 
            * Most UI updates must be done on the UI thread.
            * Or by using the Invoke statement.
            * Keep it in mind when updating the search bar UI.
            */

            searchLvic.Clear();

            // The dropdown is cleared before this check, so a null list leaves it empty.
            if (_availableSearchTypes == null)
                return;

            foreach (var searchType in _availableSearchTypes)
            {
                WriteToLog("ReloadSearchTypesToUI():: availableSearchTypes {0} ['{1}']", searchType.SearchType, searchType.Text);
                switch (searchType.SearchType)
                {
                    // Notebook search types never appear in the dropdown, and entries without text
                    // are skipped as well.
                    case WellKnownSearchType.Notebook:
                        break;

                    default:
                        if (string.IsNullOrEmpty(searchType.Text))
                            continue;

                        var item = new ListViewItem(searchType.Text)
                        {
                            Tag = searchType
                        };

                        searchTypePopup.Items.Add(item);
                        break;
                }
            }

            if (searchTextboxStrip is null || searchTextboxStrip.Textboxes.Count < 1)
                return;

            WriteToLog("ReloadSearchTypesToUI():: Got {0} boxes...", searchTextboxStrip.Textboxes.Count);

            // Reloading the text property
            foreach (var textbox in searchTextboxStrip.Textboxes.ToArray())
            {
                if (textbox.Value is null)
                    continue;

                var matchingCreation = _availableSearchTypes.FirstOrDefault(x => x.SearchType == textbox.Value.SearchType);
                if (matchingCreation is null)
                    continue;

                textbox.Value = matchingCreation;
                textbox.WatermarkText = matchingCreation.Text ?? string.Empty;
            }
        }
    }
}
