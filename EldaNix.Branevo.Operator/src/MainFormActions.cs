/*
 * Handles the main window's input and setup: copied-data messages, hotkeys, keystrokes,
 * activation, the title, the layout check and the tree view. Keyboard input goes through
 * ProcessCmdKey. Key-down messages go to ProcessKeyDown, which offers the key to every feature
 * set's and plugin's shortcut list. Typed characters go to ProcessCharacter, which edits the
 * entered phone number. The keyHandled field links a key-down to its later character and key-up
 * messages, so a handled key-down stops its character from also reaching the number. Copied-data
 * messages from other processes can start a call, run a contact search or register a callback port
 * with the keyboard plugin.
 */
using EldaNix.Operator.UnifiedDirectoryExtension;
using EldaNix.Windows.Forms.Rendering;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Branevo.Operator
{
  /// <summary>
  /// Represents the main window of the client.
  /// </summary>
  public partial class MainForm :
    global::System.Windows.Forms.Form,
    global::EldaNix.Operator.Interfaces.IOperatorEngine,
    IDisposable
  {
    private string GetTraceFolder()
    {
      // Trace files share the log folder, so both follow any change to GetLogPath.
      return this.GetLogPath();
    }

    private string GetLogPath()
    {
      try
      {
        // The folder is "uac_trac" under the user profile and is not created here.
        return Path.Combine(global::System.Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "uac_trac");
      }
      catch (global::System.Exception ex)
      {
        // On failure the error is logged and callers get an empty string, so they must handle that
        // case.
        this.WriteToLog(global::EldaNix.Operator.Interfaces.Enums.LogLevels.Error, "Can't access logpath! :: {0}", ex);
      }
      return string.Empty;
    }

    private void ApplyColorProfile()
    {
      // ActiveProfile is copied into a local because a property cannot be passed by ref.
      var activeProfile = ColorProfile.ActiveProfile;
      ColorProfile.ApplyProfile(this, ref activeProfile);
    }

    protected override void WndProc(ref Message m)
    {
      // The LParam of this message is read as a COPYDATASTRUCT, so the string payload comes from
      // lpData. This branch returns without calling base.WndProc, and any exception is swallowed.
      if (m.Msg == 74)
      {
        var str = string.Empty;
        try
        {
          var copyDataStruct = default(Win32.COPYDATASTRUCT);
          copyDataStruct = (Win32.COPYDATASTRUCT)m.GetLParam(copyDataStruct.GetType());
          if ((copyDataStruct.lpData is object))
          {
            str = copyDataStruct.lpData;
          }

          // WParam selects the action; dwData is only read by the 1126 case.
          var num = m.WParam.ToInt32();
          switch (num)
          {
            case 1126:                                        //StreamDeck plugin notify us that we should send events towards its port.
            {
              try
              {
                // A positive dwData with the plugin loaded is a key code; otherwise the payload
                // string is only treated as a port number.
                int wParam = copyDataStruct.dwData.ToInt32();
                if (wParam > 0 && streamDeckPluginLoaded)
                {
                  //DO FIRST time initialization of LP
                  if (keyboardCallbackPort == 0)
                  {
                    // Inside this branch, the port from the string is taken only while none is
                    // registered yet, so later key messages cannot change it.
                    if (int.TryParse(str, out var messageCode) && messageCode > 0)
                    {
                      WriteToLog(LogLevels.Info, "WndProc::StreamDeck plugin registered notification port {0}", messageCode);
                      keyboardCallbackPort = messageCode;

                      var plugin = plugins.FirstOrDefault(o => o.Metadata.EntryPoint == "JintaClient.Plugins.Keyboard.Interface");
                      if (plugin != null)
                      {
                        var spicKeeb = (EldaNix.Operator.Interfaces.ThirdParty.IEldaNixKeyboardPlugin)plugin.Plugin;
                        spicKeeb.CallBackUdpPort = messageCode;
                      }
                    }
                  }

                  // Codes 1 to 9 map to their digits, 10 to '0', 11 to '*' and 12 to '#'. For
                  // example, dwData 10 with "555" entered gives "5550". Codes above 12 go to the
                  // call handler instead.
                  if (wParam <= 12)
                  {
                    char value = '\0';
                    switch (wParam)
                    {
                      case 1:
                        value = '1';
                        break;
                      case 2:
                        value = '2';
                        break;
                      case 3:
                        value = '3';
                        break;
                      case 4:
                        value = '4';
                        break;
                      case 5:
                        value = '5';
                        break;
                      case 6:
                        value = '6';
                        break;
                      case 7:
                        value = '7';
                        break;
                      case 8:
                        value = '8';
                        break;
                      case 9:
                        value = '9';
                        break;
                      case 10:
                        value = '0';
                        break;
                      case 11:
                        value = '*';
                        break;
                      case 12:
                        value = '#';
                        break;
                    }

                    if (value != '\0')
                    {
                      var enteredPhoneNumber = this.GetCurrentEnteredPhoneNumber();
                      this.SetCurrentPhoneNumberOrSearchCriteria(enteredPhoneNumber += value.ToString());
                    }
                  }
                  else
                  {
                    CallhandlingSet.CallHandler.HandlePhoneKeyboardKey(wParam);
                  }
                }
                else
                {
                  // In this branch a valid positive port always replaces the registered one, even
                  // if a port was already set.
                  if (int.TryParse(str, out var portNumber) && portNumber > 0)
                  {
                    WriteToLog(LogLevels.Info, "WndProc::StreamDeck plugin registered notification port {0}", portNumber);
                    keyboardCallbackPort = portNumber;

                    var plugin = plugins.FirstOrDefault(o => o.Metadata.EntryPoint == "JintaClient.Plugins.Keyboard.Interface");
                    if (plugin != null)
                    {
                      var spicKeeb = (EldaNix.Operator.Interfaces.ThirdParty.IEldaNixKeyboardPlugin)plugin.Plugin;
                      spicKeeb.CallBackUdpPort = portNumber;
                    }
                  }
                }
              }
              catch (Exception ex2)
              {
                this.WriteToLog(ex2.Message);
              }

              break;
            }
            case 1124:
              // result stays false when the call handling feature is absent, so the warning is
              // also logged in that case.
              bool result = false;
              if (this.HasFeature(LoadedFeatures.CallHandling))
                this.ExternalMakeCall(str, true, out result, false);
              if (!result)
                this.WriteToLog(LogLevels.Warning, "WndProc::Unable to complete the ExternalMakeCall() operation from callto:// data");
              // The number is shown and search focus dropped whether or not the call was placed.
              this.SetCurrentPhoneNumberOrSearchCriteria(str);
              this.ActivateSearchControls(false);
              break;
            case 1125:
              // Searches contacts by number using the payload string, then shows it as the current
              // criteria.
              UnifiedDirectoryFactory.Instance.SearchManager.Search(new global::EldaNix.Operator.UnifiedDirectory.UnifiedDirectorySearchQuery(global::EldaNix.Operator.UnifiedDirectory.UnifiedSearchType.SearchContact, new global::System.Collections.Generic.List<global::EldaNix.Operator.UnifiedDirectory.UnifiedDirectoryQueryInfo>()
              {
                new global::EldaNix.Operator.UnifiedDirectory.UnifiedDirectoryQueryInfo()
                {
                  FieldType = global::EldaNix.Operator.Interfaces.Enums.WellKnownSearchType.Search_Number,
                  Query = str
                }
              }));
              this.SetCurrentPhoneNumberOrSearchCriteria(str);
              this.ActivateSearchControls(false);
              break;
          }
        }
        catch (Exception)
        {
        }
        return;
      }

      // Bits 0 to 15 of LParam hold the modifiers and bits 16 to 31 the key. Every matching entry
      // with a callback runs, since the loop does not stop at the first match.
      if (m.Msg == 0x312)
      {
        //Call from keyboard shortcuts engine.
        var modifierAndKey = m.LParam.ToInt32();

        var key = (Keys)((modifierAndKey >> 16) & 0xFFFF);
        var modifierKeys = (global::EldaNix.Operator.Interfaces.Keyboard.HotModifierKeys)(modifierAndKey & 0xFFFF);

        for (var i = 0; i < hotKeys.Count; ++i)
        {
          if (hotKeys[i] == null)
            continue;

          if (hotKeys[i].Key == key && hotKeys[i].ModifierKeys == modifierKeys)
          {
            if (hotKeys[i].Callback != null)
            {
              // A non-zero Result marks the message as handled, but base.WndProc still runs after
              // the loop.
              m.Result = (IntPtr)1;
              hotKeys[i].Callback(this, new global::EldaNix.Operator.Interfaces.EventArgs.HotkeyTriggeredEventArg(hotKeys[i].Identifier));
            }
          }
        }
      }

      base.WndProc(ref m);
    }

    private void UpdateWindowTitle()
    {
      // Calls from other threads are marshalled to the UI thread and wait there until the title
      // has been set.
      var method = new global::System.Action(UpdateWindowTitle);
      if (InvokeRequired)
      {
        Invoke(method);
        return;
      }

      // The title is the fixed name, the user name in brackets, then each non-empty _titleId value
      // followed by a space. For example, user "ann" with values "A", "" and "B" ends in "[ann] A
      // B ".
      var str = string.Format("{0} [{1}] ", (object)"Lormevan-Lucent 4059 Extended Edition", (object)global::System.Environment.UserName);
      foreach (var keyValuePair in _titleId)
      {
        if (string.IsNullOrEmpty(keyValuePair.Value))
          continue;
        str = str + keyValuePair.Value + " ";
      }

      Text = str;
    }

    private void ValidateLoadedFeatures()
    {
      // Skips the check once the form is being torn down, since the controls below would be gone.
      if (this.IsDisposed || this.Disposing)
        return;
      this.WriteToLog("ValidateLoadedFeatures()");
      bool flag1 = this.HasFeature(global::EldaNix.Operator.Interfaces.Enums.LoadedFeatures.UnifiedSearch);
      bool flag2 = this.HasFeature(global::EldaNix.Operator.Interfaces.Enums.LoadedFeatures.CallHandling);
      if (!flag2)
      {
        global::EldaNix.Windows.Forms.Dialogs.MsgBox.Show(
          "Unable to find call handling feature set.\nWithout it the application is unable to continue.\n\nThe application will terminate.",
          "Feature validation error",
          MessageBoxButtons.OK, MessageBoxIcon.Hand);
        // Call handling is required, so the process exits right after the dialog is closed.
        global::System.Environment.Exit(-90000);
      }
      if (!flag1)
      {
        // Without unified search, the function area, splitter and search strip are docked at the
        // bottom and the call handling panel fills the rest. The child-index and BringToFront
        // calls set the z-order that WinForms uses to decide docking order.
        this.callhandlingSplitter.ExpandableControl = this.pamContainer;
        this.callhandlingSplitter.Dock = DockStyle.Bottom;
        this.pamContainer.Dock = DockStyle.Bottom;
        this.callhandlingPanel.Dock = DockStyle.Fill;
        this.searchTextboxStrip.Dock = DockStyle.Bottom;
        this.contentContainer.Controls.SetChildIndex(this.callhandlingSplitter, 1);
        this.callhandlingSplitter.BringToFront();
        this.callhandlingPanel.BringToFront();
        this.contentContainer.Controls.SetChildIndex(this.searchTextboxStrip, 0);
        this.searchTextboxStrip.BringToFront();
        this.searchTextboxStrip.Textboxes[0].SupportsNavigateToSearchResults = true;
        this.searchTextboxStrip.AlwaysExpandTextboxes = true;
        // The call handling panel starts 125 pixels tall and spans the form's width.
        this.callhandlingPanel.Size = new Size(Width, 125);
      }
      if (this.pamContainer.PageCount > 0)
        this.pamContainer.GoToDefaultPage();
      this.ResumeLayout(true);
    }

    /// <summary>
    /// Matches cached documents by Name only. When remove is true, the match is removed and the
    /// method returns at once, so the foreach never goes on over the changed list.
    /// </summary>
    private bool ContainsCachedSetting(global::EldaNix.Operator.Interfaces.Storage.SettingsDocument document, bool remove)
    {
      foreach (var cachedSetting in userSettingsDocuments)
      {
        if (document.Name == cachedSetting.Name)
        {
          if (remove)
            userSettingsDocuments.Remove(cachedSetting);
          return true;
        }
      }
      return false;
    }

    protected override bool ProcessCmdKey(ref global::System.Windows.Forms.Message m, Keys keyData)
    {
      try
      {
        int msg = m.Msg;
        // 256 and 260 are handled as key-down, 257 as key-up and 258 as a character whose code is
        // in WParam.
        if (msg != 256 && msg != 260)
        {
          if (msg != 257)
          {
            if (msg == 258)
            {
              var e = m.WParam;
              var character = (char)e.ToInt32();
              if (!keyHandled)
              {
                // A character is added to the number only if its key-down was not already claimed
                // by a shortcut.
                ProcessCharacter(character);
              }
            }
          }
          else
          {
            // The key-up clears keyHandled so the next keystroke starts fresh.
            keyHandled = false;
          }
        }
        else
        {
          var ee = m.LParam;
          uint num = (uint)ee.ToInt32();
          // Bit 24 of LParam is passed on as isNumeric, and only then can actions marked
          // Check24tBit fire.
          bool isNumeric = ((num & (1 << 24)) != 0);
          // A paste into a search box formats the number in the clipboard first, then pastes it
          // once the clipboard holds it.
          if ((keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)) && this.ActiveControl is global::EldaNix.Windows.Forms.SearchBox<global::EldaNix.Operator.Interfaces.KeyValueItem> box)
          {
            OnPrePasteEvent(box, EventArgs.Empty);
            // BeginInvoke queues the paste so it runs after this key message returns and after
            // OnPrePasteEvent has prepared the clipboard.
            BeginInvoke(new Action(box.Paste));
            return keyHandled = true;
          }
          keyHandled = ProcessKeyDown(keyData, isNumeric);
        }
      }
      catch
      {

      }

      // A handled key is consumed here; otherwise normal WinForms command-key handling continues.
      return keyHandled ? true : base.ProcessCmdKey(ref m, keyData);
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
      if (!e.Handled)
      {
        // Typing into the number is blocked in edit mode and while a search box has focus, where
        // the box gets the keys itself.
        var m = true;
        if (EditMode)
          m = false;
        if (m)
        {
          try
          {
            if (!(this.ActiveControl is global::EldaNix.Windows.Forms.SearchBox<global::EldaNix.Operator.Interfaces.KeyValueItem>))
            {
              if (IsDialableCharacter(e.KeyChar))
              {
                // dismiss focus from the searchbox
                ActivateSearchControls(false);

                // get the current entered phone number
                var value = GetCurrentEnteredPhoneNumber();

                // add new number
                char keyChar = e.KeyChar;
                switch (keyChar)
                {
                  // Backspace removes the last character, so "123" becomes "12"; on an empty
                  // number it does nothing.
                  case (char)8: // backspace
                    if (value.Length > 0)
                      value = value.Substring(0, value.Length - 1);
                    break;
                  default:
                    value += keyChar.ToString();
                    break;
                }

                // update the current phone number/search criteria
                SetCurrentPhoneNumberOrSearchCriteria(value);
              }
            }
          }
          catch
          {

          }
        }
      }

      base.OnKeyPress(e);
    }

    private void ProcessCharacter(char character)
    {
      try
      {
        // Applies the same rules as OnKeyPress, but for characters that arrive through
        // ProcessCmdKey.
        if (!(this.ActiveControl is global::EldaNix.Windows.Forms.SearchBox<global::EldaNix.Operator.Interfaces.KeyValueItem>) && IsDialableCharacter(character))
        {
          // dismiss focus from the searchbox
          ActivateSearchControls(false);

          // get the current entered phone number
          var value = GetCurrentEnteredPhoneNumber();

          // add new number
          char key = character;
          switch (key)
          {
            case (char)8: // backspace
              if (value.Length > 0)
                value = value.Substring(0, value.Length - 1);
              break;
            default:
              value += key.ToString();
              break;
          }

          // update the current phone number/search criteria
          SetCurrentPhoneNumberOrSearchCriteria(value);
        }
      }
      catch
      {

      }
    }

    private bool IsDialableCharacter(char character)
    {
      try
      {
        switch (character)
        {
          case (char)8:
            return true;
          default:
            // Accepts backspace and every code from space (0x20) up to 0xFF; other control
            // characters and higher code points are rejected.
            return character >= ' ' && character <= 'ÿ';
        }
      }
      catch
      {

        return false;
      }
    }

    private bool ProcessKeyDown(Keys keyData, bool isNumeric = false)
    {
      // Shortcuts only run while this form is in front, active and not in edit mode.
      if (!IsWindowInFront)
        return false;

      if (Form.ActiveForm != this)
        return false;

      if (EditMode)
        return false;

      var e = new KeyEventArgs(keyData);

      this.WriteToLog("ProcessKeyDownEvent::Keys:{0} IsNumeric:{1}", keyData, isNumeric);

      // The same KeyEventArgs is passed to every handler, so Handled stays true once any handler
      // claims the key. Later feature sets and plugins are still offered it.
      foreach (var featureSetBase in featureSets)
      {
        // Feature sets with no handler or an empty action list are skipped.
        if (featureSetBase?.BaseHandler?.KeyboardActions?.Count == null || featureSetBase.BaseHandler.KeyboardActions.Count == 0)
          continue;

        // process
        ProcessKeyboardActions(featureSetBase.BaseHandler, featureSetBase.BaseHandler.KeyboardActions, isNumeric, ref e);
      }

      foreach (var plugin in plugins)
      {
        if (plugin.BaseHandler == null)
          continue;

        // process
        ProcessKeyboardActions(plugin.BaseHandler, plugin.BaseHandler.KeyboardActions, isNumeric, ref e);
      }

      this.WriteToLog("ProcessKeyDownEvent::Keys:{0} IsNumeric:{1}, handled:{2}", keyData, isNumeric, e.Handled);

      return e.Handled;
    }

    private void ProcessKeyboardActions(global::EldaNix.Operator.Interfaces.IEldaNixBase baseHandler, List<global::EldaNix.Operator.Interfaces.Keyboard.ShortcutAction> keyboardActions, bool IsNumericDialing, ref KeyEventArgs e)
    {
      if (keyboardActions == null || keyboardActions.Count <= 0)
        return;
      var key1 = e.KeyData;
      // Matching compares the full KeyData, so modifiers must match exactly; Ctrl+A does not fire
      // an action bound to A.
      var list = keyboardActions.Where(action => action.Key == key1).ToList();
      if (list.Count == 0)
        return;
      foreach (var shortcutAction in list)
      {
        if (shortcutAction.Check24tBit && !IsNumericDialing)
        {
          continue;
        }

        // Within one handler, the first action whose callback returns true ends the search; a
        // false result tries the next match.
        if (baseHandler.OnShortcutActionTriggered(this, shortcutAction.CallbackID))
        {
          e.Handled = true;
          break;
        }
      }
    }

    protected override void OnActivated(EventArgs e)
    {
      base.OnActivated(e);
      // When startup is to be aborted, the window closes on its first activation instead of
      // raising the focus event.
      if (abortAtStartup)
      {
        this.WriteToLog(global::EldaNix.Operator.Interfaces.Enums.LogLevels.Info, "Terminating...");
        // isClosing is cleared before Close is called.
        isClosing = false;
        Close();
      }
      else
      {
        // The handler is copied to a local so an unsubscribe between the null check and the call
        // cannot leave it null.
        EventHandler eventHandler = _onApplicationRecivesFocus;
        eventHandler?.Invoke(this, e);
      }
    }

    protected override void OnDeactivate(EventArgs e)
    {
      base.OnDeactivate(e);
      EventHandler eventHandler = _onApplicationLostFocus;
      eventHandler?.Invoke(this, e);
    }

    private void SetTreeViewVisible(bool visible)
    {
      // Splitter colours are refreshed from the active profile only when showing; hiding keeps the
      // previous colours.
      if (visible)
      {
        leftSplitter.BackColor = ColorProfile.ActiveProfile.SplitterBackColor;
        leftSplitter.BackColor2 = ColorProfile.ActiveProfile.SplitterBackColor;
        leftSplitter.GripDarkColor = ColorProfile.ActiveProfile.SplitterGripColor;
        leftSplitter.GripLightColor = ColorProfile.ActiveProfile.SplitterGripColor;
        leftSplitter.HotBackColor = ColorProfile.ActiveProfile.SplitterHotBackColor;
        leftSplitter.HotBackColor2 = ColorProfile.ActiveProfile.SplitterHotBackColor;
      }
      leftSplitter.Visible = visible;
      navigationTree.Visible = visible;
    }
  }
}
