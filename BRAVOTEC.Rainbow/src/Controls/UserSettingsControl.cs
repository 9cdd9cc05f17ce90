using System;
using System.ComponentModel;
using System.Drawing;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Windows.Forms.Rendering;
using Settings = BRAVOTEC.Rainbow.Translations.Settings;

namespace BRAVOTEC.Rainbow.Controls
{
    public partial class UserSettingsControl : SettingsControl
    {
        /// <summary>
        /// Holds a clone of the settings passed in. The handlers below write edits into it, and it
        /// is null until Settings is first set.
        /// </summary>
        private IUserSettings _settings;
        private readonly ComponentResourceManager _settingsResources;

        #region Construction

        /// <summary>
        /// InitializeComponent must run first, because ApplyColors and TranslateUi work on the
        /// designer controls, and the resource manager must exist before TranslateUi reads from it.
        /// </summary>
        public UserSettingsControl()
        {
            InitializeComponent();
            _settingsResources = new ComponentResourceManager(typeof(Settings));
            Font = SystemFonts.MessageBoxFont;
            ApplyColors();
            TranslateUi();
        }

        #endregion

        #region Methods

        /// <summary>
        /// As on the system page, only true has an effect.
        /// </summary>
        public override bool ReadOnly
        {
            set
            {
                // Assigning false never re-enables the fields, so once a page is read-only it
                // stays read-only.
                if (value)
                {
                    SetReadOnly();
                }
            }
        }

        private void SetReadOnly()
        {
            if (InvokeRequired)
            {
                // Invoke blocks until the UI thread has applied the change.
                Invoke(new Action(SetReadOnly));
                return;
            }
            textBoxUser.ReadOnly = true;
            textBoxPassword.ReadOnly = true;
            checkBoxSearchEnabled.Enabled = false;
        }

        private void TranslateUi()
        {
            labelUser.Text = _settingsResources.GetString("User");
            labelPassword.Text = _settingsResources.GetString("Password");
            checkBoxSearchEnabled.Text = _settingsResources.GetString("SearchEnabled");
        }

        private void ApplyColors()
        {
            var profile = ColorProfile.ActiveProfile;
            ColorProfile.ApplyProfile(this, ref profile);
        }

        #endregion

        #region ControlBase Implementation

        public IUserSettings Settings
        {
            get { return _settings; }
            // A null value throws when Clone is called, before any field changes.
            set
            {
                // The page edits a clone, which the getter returns.
                _settings = (IUserSettings)value.Clone();
                // The change handlers skip fields without focus, so filling them here does not set
                // HasChanges unless one of them has focus.
                ApplySettings();
            }
        }

        private void ApplySettings()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ApplySettings));
                return;
            }
            textBoxUser.Text = _settings.User;
            textBoxPassword.Text = _settings.Password;
            checkBoxSearchEnabled.Checked = _settings.IncludeInSearch;
        }

        #endregion

        #region Control Events

        // As on the system page, only what the user types or clicks is written back.

        private void OnUserChanged(object sender, EventArgs e)
        {
            if (textBoxUser.Focused == false)
            {
                return;
            }
            _settings.User = textBoxUser.Text;
            HasChanges = true;
        }

        private void OnPasswordChanged(object sender, EventArgs e)
        {
            if (textBoxPassword.Focused == false)
            {
                return;
            }
            _settings.Password = textBoxPassword.Text;
            HasChanges = true;
        }

        private void OnSearchEnabledChanged(object sender, EventArgs e)
        {
            if (checkBoxSearchEnabled.Focused == false)
            {
                return;
            }
            _settings.IncludeInSearch = checkBoxSearchEnabled.Checked;
            HasChanges = true;
        }

        #endregion
    }
}
