using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Windows.Forms.Rendering;
using static Lormevan.OXE.Abca.Abca;

namespace Lormevan.OXE.Controls.Settings
{
    /// <summary>
    /// The "Call handling" settings page: the operator's options, the soft key order, the
    /// program launched on calls and the keyboard schema buttons. It edits a copy of the
    /// settings, handed back through <see cref="Settings"/>.
    /// </summary>
    public class OXEUserSettings : SettingsControl
    {
        /// <summary>The call-waiting tunes OXELib.Play knows; empty is no music.</summary>
        private static readonly string[] CallWaitingMedias =
        {
            string.Empty, "BabyPiano", "Classic", "ColdRiver", "Disco", "DooingDooing", "Jazzy", "MoonLight", "Nature",
            "Orchid", "Party", "StreetDance", "Submarine", "Sunrise", "Transatlantic", "Xylofun", "Zen"
        };

        private OxeUserSettings settings;
        private readonly ComponentResourceManager resources;
        private readonly ComponentResourceManager functionResources;
        private readonly FlowLayoutPanel panel;
        private CheckBox checkDownFlash;
        private NumericUpDown alertTimeout;
        private RadioButton fastCallOff;
        private RadioButton fastCallBasic;
        private RadioButton fastCallFull;
        private ComboBox callWaitingMedia;
        private ListBox softKeys;
        private TextBox appLaunchPath;

        public event EventHandler SetDefault;
        public event EventHandler Import;
        public event EventHandler Export;

        public OXEUserSettings(OxeUserSettings userSettings, ref ComponentResourceManager settingsResources, ref ComponentResourceManager functionResources)
        {
            resources = settingsResources;
            this.functionResources = functionResources;
            panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            Controls.Add(panel);
            // Assigned last, because the setter fills panel and reads both resource managers.
            Settings = userSettings;
        }

        /// <summary>
        /// The edited settings. Assigning settings shows them on the page.
        /// </summary>
        public OxeUserSettings Settings
        {
            get => settings;
            set
            {
                settings = value.Clone();
                // SKeys gets its own dictionary, so reordering on this page never writes into the
                // caller's settings.
                settings.SKeys = new System.Collections.Generic.Dictionary<T_SBC_FI_FUNCTION, int>(value.SKeys);
                // BuildOptions recreates the hook-flash box as enabled, so its state is kept
                // across the rebuild. On the first assignment there is no box yet, and it counts
                // as enabled.
                bool ahlPluginLoaded = checkDownFlash?.Enabled ?? true;
                // The build order below is the order of the groups on the page.
                panel.Controls.Clear();
                BuildOptions();
                BuildSoftKeys();
                BuildAppLaunch();
                BuildKeyboard();
                checkDownFlash.Enabled = ahlPluginLoaded;
                ColorProfileChanged(ColorProfile.ActiveProfile);
            }
        }

        /// <summary>The hook-flash option needs the AHL plugin.</summary>
        public bool AhlPluginLoaded
        {
            get => checkDownFlash.Enabled;
            set => checkDownFlash.Enabled = value;
        }

        public override void ColorProfileChanged(ColorProfile newProfile)
        {
            if (newProfile != null)
                ColorProfile.ApplyProfile(this, ref newProfile);
        }

        /// <summary>
        /// A missing resource shows its key instead of blank text.
        /// </summary>
        private string L(string key) => resources.GetString(key) ?? key;

        private GroupBox AddGroup(string key)
        {
            var group = new GroupBox { Text = L(key), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, MinimumSize = new Size(460, 0) };
            // Each group holds this one flow panel, and Add puts controls into Controls[0]. So
            // nothing else may be added to a group before it.
            group.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false });
            panel.Controls.Add(group);
            return group;
        }

        private static void Add(GroupBox group, Control control)
        {
            group.Controls[0].Controls.Add(control);
        }

        private CheckBox AddCheck(GroupBox group, string key, bool value, Action<bool> set)
        {
            // Checked is set before the handler is attached, so building the page does not set
            // HasChanges. The other controls follow the same order.
            var check = new CheckBox { Text = L(key), Checked = value, AutoSize = true };
            check.CheckedChanged += (s, e) => { set(check.Checked); HasChanges = true; };
            Add(group, check);
            return check;
        }

        private TextBox AddText(GroupBox group, string key, string value, Action<string> set)
        {
            Add(group, new Label { Text = L(key), AutoSize = true });
            var text = new TextBox { Text = value ?? string.Empty, Width = 420 };
            text.TextChanged += (s, e) => { set(text.Text); HasChanges = true; };
            Add(group, text);
            return text;
        }

        private void BuildOptions()
        {
            var group = AddGroup("Settings.Options");
            checkDownFlash = AddCheck(group, "Settings.Options.UseDownFlash", settings.OptDownFlash, v => settings.OptDownFlash = v);
            AddCheck(group, "Settings.Options.UseBlindTransfer", settings.OptBlindTransfer, v => settings.OptBlindTransfer = v);
            // alertTimeout is created just below. The lambda only runs on a later user change,
            // when it exists.
            AddCheck(group, "Settings.Options.ShowCallAlerts", settings.OptCallAlert, v => { settings.OptCallAlert = v; alertTimeout.Enabled = v; });
            Add(group, new Label { Text = L("Settings.Options.AlertTimeout"), AutoSize = true });
            // The stored value is clamped into the control's 0..3600 range, since NumericUpDown
            // rejects values outside it. Example: 5000 shows as 3600, and settings keeps 5000
            // until the user edits it.
            alertTimeout = new NumericUpDown { Minimum = 0, Maximum = 3600, Value = Math.Max(0, Math.Min(3600, settings.AlertTimeout)), Enabled = settings.OptCallAlert };
            alertTimeout.ValueChanged += (s, e) => { settings.AlertTimeout = (int)alertTimeout.Value; HasChanges = true; };
            Add(group, alertTimeout);
            AddCheck(group, "Settings.Options.DialByCGI", settings.OptCgi, v => settings.OptCgi = v);
            AddCheck(group, "Settings.Options.ShowQueueOnIncomingCall", settings.OptShowQueueOnCall, v => settings.OptShowQueueOnCall = v);
            AddCheck(group, "Settings.Options.SaveMissedCalls", settings.OptSaveMissedCalls, v => settings.OptSaveMissedCalls = v);
            AddCheck(group, "Settings.Options.SaveReservedCalls", settings.OptSaveReservedCalls, v => settings.OptSaveReservedCalls = v);
            AddCheck(group, "Settings.Options.SearchEnabled", settings.OptSearchEnabled, v => settings.OptSearchEnabled = v);
            AddCheck(group, "Settings.Options.AutoSignOn", settings.OptAutoSignOn, v => settings.OptAutoSignOn = v);
            AddCheck(group, "Settings.Options.AutoSignOnOnError", settings.OptAutoSignOnOnError, v => settings.OptAutoSignOnOnError = v);

            // Fast call: off, by timeout on a typed number (basic) or every number at once (full).
            Add(group, new Label { Text = L("Settings.Options.FastCall"), AutoSize = true });
            var fastCall = new FlowLayoutPanel { AutoSize = true };
            // Off is neither flag set, basic is OptFastCall alone, and full is OptFastCallGlobal
            // whatever OptFastCall holds.
            fastCallOff = new RadioButton { Text = "-", AutoSize = true, Checked = !settings.OptFastCall && !settings.OptFastCallGlobal };
            fastCallBasic = new RadioButton { Text = L("Settings.Options.FastCallBasic"), AutoSize = true, Checked = settings.OptFastCall && !settings.OptFastCallGlobal };
            fastCallFull = new RadioButton { Text = L("Settings.Options.FastCallFull"), AutoSize = true, Checked = settings.OptFastCallGlobal };
            foreach (var radio in new[] { fastCallOff, fastCallBasic, fastCallFull })
            {
                // CheckedChanged fires for both the radio that clears and the one that sets. The
                // flags are recomputed from all three radios, so both calls give the same result.
                radio.CheckedChanged += (s, e) =>
                {
                    settings.OptFastCall = !fastCallOff.Checked;
                    settings.OptFastCallGlobal = fastCallFull.Checked;
                    HasChanges = true;
                };
                fastCall.Controls.Add(radio);
            }
            Add(group, fastCall);

            Add(group, new Label { Text = L("Settings.Options.CallWaitingMelody"), AutoSize = true });
            callWaitingMedia = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            callWaitingMedia.Items.AddRange(CallWaitingMedias);
            // An unknown stored tune shows as no music. The setting itself changes only when the
            // user picks one.
            callWaitingMedia.SelectedItem = CallWaitingMedias.Contains(settings.CallWaitingMedia) ? settings.CallWaitingMedia : string.Empty;
            callWaitingMedia.SelectedIndexChanged += (s, e) =>
            {
                settings.CallWaitingMedia = (string)callWaitingMedia.SelectedItem;
                HasChanges = true;
            };
            Add(group, callWaitingMedia);
        }

        /// <summary>
        /// The soft keys in priority order; with the default set-up off, Up and Down move the
        /// selected one.
        /// </summary>
        private void BuildSoftKeys()
        {
            var group = AddGroup("Settings.QuickSettings.TabSKeys");
            AddCheck(group, "Settings.SKeys.UseDefault", settings.OptDefaultSKeys, v => { settings.OptDefaultSKeys = v; softKeys.Enabled = !v; });
            softKeys = new ListBox { Width = 420, Height = 120, Enabled = !settings.OptDefaultSKeys, FormattingEnabled = true };
            // The items stay enum values, which MoveSoftKey casts back. Only the shown text is
            // localised.
            softKeys.Format += (s, e) => e.Value = FunctionText((T_SBC_FI_FUNCTION)e.ListItem);
            foreach (var pair in settings.SKeys.OrderBy(p => p.Value))
                softKeys.Items.Add(pair.Key);
            Add(group, softKeys);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            var up = new Button { Text = "\u25B2", Width = 40 };
            var down = new Button { Text = "\u25BC", Width = 40 };
            up.Click += (s, e) => MoveSoftKey(-1);
            down.Click += (s, e) => MoveSoftKey(1);
            buttons.Controls.Add(up);
            buttons.Controls.Add(down);
            Add(group, buttons);
        }

        private string FunctionText(T_SBC_FI_FUNCTION function)
        {
            return functionResources.GetString("Abca.T_SBC_FI_FUNCTION." + function) ?? function.ToString();
        }

        private void MoveSoftKey(int step)
        {
            int index = softKeys.SelectedIndex;
            int target = index + step;
            // Does nothing while the default set-up is on, with nothing selected, or when the move
            // would leave the list.
            if (!softKeys.Enabled || index < 0 || target < 0 || target >= softKeys.Items.Count)
                return;
            var item = softKeys.Items[index];
            softKeys.Items.RemoveAt(index);
            softKeys.Items.Insert(target, item);
            softKeys.SelectedIndex = target;
            // The list order is the priority, from 1.
            for (int i = 0; i < softKeys.Items.Count; i++)
                settings.SKeys[(T_SBC_FI_FUNCTION)softKeys.Items[i]] = i + 1;
            HasChanges = true;
        }

        private void BuildAppLaunch()
        {
            var group = AddGroup("Settings.AppLaunch.Caption.Text");
            AddCheck(group, "Settings.AppLaunch.InternalCalls", settings.OptAppLaunchInternalCalls, v => settings.OptAppLaunchInternalCalls = v);
            AddCheck(group, "Settings.AppLaunch.ExternalCalls", settings.OptAppLaunchExternalCalls, v => settings.OptAppLaunchExternalCalls = v);
            appLaunchPath = AddText(group, "Settings.AppLaunch.Path", settings.AppLaunchPath, v => settings.AppLaunchPath = v);
            var browse = new Button { Text = "...", Width = 40 };
            browse.Click += (s, e) =>
            {
                using (var dialog = new OpenFileDialog { FileName = appLaunchPath.Text })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        appLaunchPath.Text = dialog.FileName;
                }
            };
            Add(group, browse);
            AddCheck(group, "Settings.AppLaunch.AllowEmptyArgs", settings.OptAppLaunchAllowEmptyArgs, v => settings.OptAppLaunchAllowEmptyArgs = v);
            AddCheck(group, "Settings.AppLaunch.ArgType.Number", settings.OptAppLaunchArgTypeNumber, v => settings.OptAppLaunchArgTypeNumber = v);
            // The three argument name boxes share one label key. Each belongs to the argument-type
            // check above it.
            AddText(group, "Settings.AppLaunch.ArgName", settings.AppLaunchArgNumber, v => settings.AppLaunchArgNumber = v);
            AddCheck(group, "Settings.AppLaunch.ArgType.Name", settings.OptAppLaunchArgTypeName, v => settings.OptAppLaunchArgTypeName = v);
            AddText(group, "Settings.AppLaunch.ArgName", settings.AppLaunchArgName, v => settings.AppLaunchArgName = v);
            AddCheck(group, "Settings.AppLaunch.ArgType.Entity", settings.OptAppLaunchArgTypeEntity, v => settings.OptAppLaunchArgTypeEntity = v);
            AddText(group, "Settings.AppLaunch.ArgName", settings.AppLaunchArgEntity, v => settings.AppLaunchArgEntity = v);
        }

        private void BuildKeyboard()
        {
            var group = AddGroup("Settings.Keyboard.Caption.Text");
            var buttons = new FlowLayoutPanel { AutoSize = true };
            foreach (var entry in new[]
            {
                Tuple.Create("Settings.Keyboard.DefaultButton.Text", (Action)(() => SetDefault?.Invoke(this, EventArgs.Empty))),
                Tuple.Create("Settings.Keyboard.LoadButton.Text", (Action)(() => Import?.Invoke(this, EventArgs.Empty))),
                Tuple.Create("Settings.Keyboard.SaveButton.Text", (Action)(() => Export?.Invoke(this, EventArgs.Empty)))
            })
            {
                var button = new Button { Text = L(entry.Item1), AutoSize = true };
                var action = entry.Item2;
                // The events are raised null-conditionally, so with no subscriber a button does
                // nothing.
                button.Click += (s, e) => action();
                buttons.Controls.Add(button);
            }
            Add(group, buttons);
        }
    }
}
