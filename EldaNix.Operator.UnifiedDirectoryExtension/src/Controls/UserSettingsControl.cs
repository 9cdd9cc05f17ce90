/*
 * Edits a working copy of the keyboard shortcuts inside a docked KeyboardMappingControl. The
 * control shows a filterable list of customizable actions, a box that captures a pressed key
 * combination as "Modifier+Key" text, and buttons to assign, clear, import, export or restore
 * defaults. Assign parses that text back into a Keys value, stores it on the selected
 * ShortcutAction and sets HasChanges. After each captured key-up, a one-second timer blocks
 * further key-ups and then shows which listed action already uses the combination. Import, export
 * and defaults are only raised as events for the host.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Timers;

using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Controls;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.UnifiedDirectoryExtension.Controls
{
    public class UserSettingsControl : SettingsControl
    {
        #region Event(s)
        /// <summary>
        /// Raised with EventArgs.Empty by the default button, after which HasChanges is set. The
        /// control does not reload its list itself; assigning Settings does that.
        /// </summary>
        public event EventHandler         SetDefault;
        /// <summary>
        /// Raised by the import button; HasChanges is set even when no handler is attached.
        /// </summary>
        public event EventHandler         Import;
        public event EventHandler         Export;
        #endregion Event(s)

        #region Private fields
        /// <summary>
        /// Source of the localized button and label texts, read once by TransateUi.
        /// </summary>
        private readonly ComponentResourceManager _settingsResources;
        private KeyboardMappingControl            _keyboardMappingControl;
        /// <summary>
        /// Working copy that the assign and clear buttons edit in place; the Settings getter
        /// returns this same instance.
        /// </summary>
        private UserSettings                      _settings;
        /// <summary>
        /// True from a captured key-up until the timer elapses; while set,
        /// HandleKeyboardShortcutKeyUp does nothing.
        /// </summary>
        private bool                              _ignoreKeyboardShortcutKeyPress;
        #endregion Private fields

        #region Constructor
        public UserSettingsControl(UserSettings settings, ComponentResourceManager settingsResources)
        {
            InitializeComponent();
            // Works on settings.Clone() rather than the passed instance. It must run before
            // SetupKeyboardMappingControl, which fills the action list from _settings, and a null
            // argument throws here.
            _settings = settings.Clone();
            _settingsResources = settingsResources;
            SetupKeyboardMappingControl();
            SetupKeyboardKeyPressTimer();
            TransateUi();
        }
        #endregion Constructor

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Public fields
        public UserSettings Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                // Replaces the working copy with a clone of value and rebuilds the list, which
                // also clears the shortcut and used-by boxes; a null value throws.
                _settings = value.Clone();
                KeyboardShortCutsToUi();
            }
        }
        #endregion Public fields

        #region Timers
        /// <summary>
        /// keyboard handling needs a delay to ignore multiple keystrokes - i.e. Ctrl+A will return A, Ctrl+A
        /// </summary>
        private void SetupKeyboardKeyPressTimer()
        {
            // Keeps a repeated call from creating a second timer with a second Elapsed handler.
            if (_timerKeyboardShortcutKeyPress == null)
            {
                _timerKeyboardShortcutKeyPress = new System.Timers.Timer(1000);
                // Elapsed runs on a thread-pool thread because no SynchronizingObject is set, so
                // FindAndDisplayTakenShortcuts marshals itself to the UI thread. Stop makes the
                // auto-resetting timer fire once per key press.
                _timerKeyboardShortcutKeyPress.Elapsed += delegate
                {
                    _timerKeyboardShortcutKeyPress.Stop();
                    _ignoreKeyboardShortcutKeyPress = false;
                    FindAndDisplayTakenShortcuts();
                };
            }
        }
        private System.Timers.Timer _timerKeyboardShortcutKeyPress;
        #endregion Timers

        #region Setup keyboard shortcuts
        /// <summary>
        /// wire up the controls inside the keyboard mapping control
        /// </summary>
        private void SetupKeyboardMappingControl()
        {
            _keyboardMappingControl = new KeyboardMappingControl { Dock = DockStyle.Fill };
            _keyboardMappingControl.ColorProfileChanged(ColorProfile.ActiveProfile);
            Controls.Add(_keyboardMappingControl);

            // Typing in the filter rebuilds the list, which drops the selection and clears the
            // shortcut and used-by boxes.
            _keyboardMappingControl.TextBoxCommandFilter.TextChanged +=
                (sender, args) => KeyboardShortCutsToUi();

            // Only real key-ups pass isFired true, which arms the one-second window.
            _keyboardMappingControl.TextBoxShortcut.KeyUp +=
                (sender, args) => HandleKeyboardShortcutKeyUp(args, true);

            _keyboardMappingControl.ButtonAssign.Click += delegate
            {
                // Each button handler acts only while its own button holds focus.
                if (!_keyboardMappingControl.ButtonAssign.Focused) return;
                if (!(_keyboardMappingControl.ListActions.SelectedItem is DropDownItem)) return;
                var item = (DropDownItem)_keyboardMappingControl.ListActions.SelectedItem;
                if (!(item.Value is ShortcutAction)) return;
                var shortcut = (ShortcutAction)item.Value;
                // Unparseable text yields Keys.None, so assigning it leaves the action without a
                // shortcut.
                shortcut.Keys = ParseKeyboardKeyText(_keyboardMappingControl.TextBoxShortcut.Text.Trim());
                // The numeric flag is stored only when the checkbox is visible, that is, when the
                // captured key code was Return.
                shortcut.Check24tBit = _keyboardMappingControl.CheckBoxUseNumeric.Visible &&
                                       _keyboardMappingControl.CheckBoxUseNumeric.Checked;
                HasChanges = true;
            };
            _keyboardMappingControl.ButtonDeassign.Click += delegate
            {
                if (!_keyboardMappingControl.ButtonDeassign.Focused) return;
                if (!(_keyboardMappingControl.ListActions.SelectedItem is DropDownItem)) return;
                var item = (DropDownItem)_keyboardMappingControl.ListActions.SelectedItem;
                if (!(item.Value is ShortcutAction)) return;
                _keyboardMappingControl.TextBoxShortcut.Text = Keys.None.ToString();
                var shortcut = (ShortcutAction)item.Value;
                shortcut.Keys = Keys.None;
                shortcut.Check24tBit = false;
                HasChanges = true;
            };
            _keyboardMappingControl.ButtonExport.Click += delegate
            {
                if (!_keyboardMappingControl.ButtonExport.Focused) return;
                OnExport();
            };
            _keyboardMappingControl.ButtonImport.Click += delegate
            {
                if (!_keyboardMappingControl.ButtonImport.Focused) return;
                OnImport();
                HasChanges = true;
            };
            _keyboardMappingControl.ButtonSetDefault.Click += delegate
            {
                if (!_keyboardMappingControl.ButtonSetDefault.Focused) return;
                OnSetDefault();
                HasChanges = true;
            };
            _keyboardMappingControl.CheckBoxUseNumeric.CheckedChanged += delegate
            {
                if (!_keyboardMappingControl.CheckBoxUseNumeric.Focused) { }
            };
            _keyboardMappingControl.ListActions.SelectedIndexChanged += delegate
            {
                if (!(_keyboardMappingControl.ListActions.SelectedItem is DropDownItem)) return;
                var item = (DropDownItem)_keyboardMappingControl.ListActions.SelectedItem;
                if (!(item.Value is ShortcutAction)) return;
                var shortcut = (ShortcutAction)item.Value;
                // The checkbox is set first, and HandleKeyboardShortcutKeyUp then sets its
                // visibility from the stored key code. With isFired false no timer starts and no
                // used-by lookup runs. Inside an active one-second window the whole display step
                // is skipped.
                _keyboardMappingControl.CheckBoxUseNumeric.Checked = shortcut.Check24tBit;
                HandleKeyboardShortcutKeyUp(new KeyEventArgs(shortcut.Keys), false);
            };
            KeyboardShortCutsToUi();
        }

        private void HandleKeyboardShortcutKeyUp(KeyEventArgs e, bool isFired)
        {
            // Key-ups inside the window are dropped without being marked handled.
            if (_ignoreKeyboardShortcutKeyPress) return;
            e.Handled = true;
            _keyboardMappingControl.TextBoxShortcut.Text = string.Empty;
            _keyboardMappingControl.TextBoxUsedBy.Text = string.Empty;
            _keyboardMappingControl.CheckBoxUseNumeric.Visible = (e.KeyCode == Keys.Return);
            // Keys.Control | Keys.A formats as "A, Control", which splits into "A" and " Control".
            // The reverse loop then gives " Control+A", with modifiers first. The leading spaces
            // stay and are trimmed again by ParseKeyboardKeyText.
            var keys = e.KeyData.ToString().Split(",|.".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (var i = keys.Length - 1; i >= 0; i --)
                _keyboardMappingControl.TextBoxShortcut.Text += keys[i] + (i > 0 ? "+" : "");
            if (isFired)
            {
                _ignoreKeyboardShortcutKeyPress = true;
                _timerKeyboardShortcutKeyPress.Start();
            }
        }

        private void TransateUi()
        {
            _keyboardMappingControl.ButtonAssign.Text = _settingsResources.GetString("Settings.Keyboard.AssignButton.Text");
            _keyboardMappingControl.ButtonDeassign.Text = _settingsResources.GetString("Settings.Keyboard.DisableButton.Text");
            _keyboardMappingControl.ButtonExport.Text = _settingsResources.GetString("Settings.Keyboard.SaveButton.Text");
            _keyboardMappingControl.ButtonImport.Text = _settingsResources.GetString("Settings.Keyboard.LoadButton.Text");
            _keyboardMappingControl.ButtonSetDefault.Text = _settingsResources.GetString("Settings.Keyboard.DefaultButton.Text");
            _keyboardMappingControl.CheckBoxUseNumeric.Text = _settingsResources.GetString("Settings.Keyboard.UseNumeric.Text");
            _keyboardMappingControl.LabelCommandFilter.Text = _settingsResources.GetString("Settings.Keyboard.CommandFilter.Text");
            _keyboardMappingControl.LabelShortcut.Text = _settingsResources.GetString("Settings.Keyboard.PressShortCut.Text");
            _keyboardMappingControl.LabelUsedBy.Text = _settingsResources.GetString("Settings.Keyboard.CurrentlyUsedBy.Text");
        }

        private void KeyboardShortCutsToUi()
        {
            var list = _settings.KeyboardShortCuts;
            // With no shortcuts, the list and boxes are left as they were.
            if (list == null || list.Count == 0) return;
            // filter items from keyboard shortcut + CommandsFilter 
            var filter = _keyboardMappingControl.TextBoxCommandFilter.Text.Trim().ToLower();
            // Empty, "*" and "%" all mean no filter. Any other text is a case-insensitive
            // substring test on Description, so "tra" keeps "Transfer".
            var filtered = filter.Length > 0 && (filter != "*" && filter != "%");
            _keyboardMappingControl.TextBoxShortcut.Text = string.Empty;
            _keyboardMappingControl.TextBoxUsedBy.Text = string.Empty;
            _keyboardMappingControl.ListActions.Items.Clear();
            foreach (var action in list)
            {
                // Non-customizable or undescribed actions are never listed, so they can be neither
                // edited nor reported as taken.
                if (!action.IsCustomizable) continue;
                if (string.IsNullOrEmpty(action.Description)) continue;
                if (filtered && !action.Description.ToLower().Contains(filter)) continue;
                _keyboardMappingControl.ListActions.Items.Add(new DropDownItem(action.Description, action));
            }
        }
        /// <summary>
        /// show which action already uses the entered shortcut
        /// </summary>
        private void FindAndDisplayTakenShortcuts()
        {
            // The timer calls this from a worker thread, and Invoke reruns it synchronously on the
            // UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action(FindAndDisplayTakenShortcuts));
                return;
            }
            var keyEvent = ParseKeyboardKeyText(_keyboardMappingControl.TextBoxShortcut.Text.Trim());
            if (keyEvent == Keys.None) return;
            // Only actions currently in the list are searched, so one hidden by the filter is not
            // reported; the first match wins.
            foreach (var item in _keyboardMappingControl.ListActions.Items)
            {
                if (!(item is DropDownItem)) continue;
                var dropDownItem = (DropDownItem)item;
                if (!(dropDownItem.Value is ShortcutAction)) continue;
                var keyboardShortcut = (ShortcutAction)dropDownItem.Value;
                // A match needs equal keys and an equal numeric flag, where the shown flag counts
                // only while the checkbox is visible. With no match, the used-by box stays empty,
                // because the key-up cleared it.
                if (keyboardShortcut.Keys != keyEvent || keyboardShortcut.Check24tBit != (_keyboardMappingControl.CheckBoxUseNumeric.Checked && _keyboardMappingControl.CheckBoxUseNumeric.Visible)) continue;
                _keyboardMappingControl.TextBoxUsedBy.Text = keyboardShortcut.Description;
                break;
            }
        }

        private Keys ParseKeyboardKeyText(string text)
        {
            if (string.IsNullOrEmpty(text)) return Keys.None;
            try
            {
                var keys = text.Split("+".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Each part is trimmed, parsed case-insensitively as a Keys name and ORed in, so
                // "Control+A" gives Keys.Control | Keys.A. Any unknown name throws, and the whole
                // text then maps to Keys.None.
                return keys.Length == 0 ? Keys.None :
                    keys.Select(t => (Keys)Enum.Parse(typeof(Keys), t.Trim(), true)).Aggregate(Keys.None, (current, k) => current | k);
            }
            catch
            {
                return Keys.None;
            }
        }
        #endregion Setup keyboard shortcuts

        #region Event firing
        /// <summary>
        /// raise the SetDefault event - fired by the set default button
        /// </summary>
        private void OnSetDefault()
        {
            // Copying the delegate to a local keeps a handler removed between the null check and
            // the call from causing a NullReferenceException.
            var handler = SetDefault;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        /// <summary>
        /// raise the Import event - fired by the import button
        /// </summary>
        private void OnImport()
        {
            var handler = Import;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        /// <summary>
        /// raise the Export event - fired by the export button
        /// </summary>
        private void OnExport()
        {
            var handler = Export;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion Event firing

        #region Component Designer generated code
        /// <summary> Required designer variable. </summary>
        private IContainer components = null;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserSettingsControl";
            this.Size = new System.Drawing.Size(642, 415);
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code
    }
}
