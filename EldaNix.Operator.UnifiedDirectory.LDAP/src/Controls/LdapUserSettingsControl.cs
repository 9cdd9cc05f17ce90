/*
 * Shows two yes/no options of an LdapUserSettings object as check boxes and writes the user's
 * clicks back into it. Assigning Settings stores a clone and refreshes the boxes from it.
 * Assigning SettingsResources replaces the box captions with strings from that resource manager. A
 * user change sets HasChanges, and the Settings getter returns the edited clone.
 */
using System;
using System.ComponentModel;

namespace EldaNix.Operator.UnifiedDirectory.LDAP.Controls
{
	public partial class LdapUserSettingsControl : EldaNix.Operator.Interfaces.Controls.SettingsControl
	{
		#region Constructors and Destructors

		public LdapUserSettingsControl()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Properties

		public ComponentResourceManager SettingsResources
		{
			set
			{
				_settingsResources = value;

				ApplyResources();
			}
		}

		public LdapUserSettings Settings
		{
			get { return _settings; }
			set
			{
				// Because of the clone, the caller's object stays unchanged until it reads
				// Settings back.
				_settings = value.Clone();

				UpdateControls();
			}
		}

		#endregion

		#region Private Members

		[NonSerialized]
		private ComponentResourceManager _settingsResources;

		private LdapUserSettings _settings;
		private System.Windows.Forms.CheckBox checkBoxNormalizeAccentedChars;
		private System.Windows.Forms.CheckBox checkBoxSearchEnabled;
		

		private void UpdateControls()
		{
			// Invoke runs UpdateControls on the thread that owns the control and waits for it to
			// finish.
			if (InvokeRequired)
			{
				Invoke(new Action(UpdateControls));
			}
			else
			{
				checkBoxNormalizeAccentedChars.Checked = _settings.NormalizeAccentedChars;
				checkBoxSearchEnabled.Checked = _settings.SearchEnabled;
			}
		}

		private void ApplyResources()
		{
			checkBoxNormalizeAccentedChars.Text = _settingsResources.GetString("CheckNormalizeAccentedChars.Text");
			checkBoxSearchEnabled.Text = _settingsResources.GetString("CheckSearchEnabled.Text");
		}

		#endregion
		#region Event Handlers

		private void checkBoxNormalizeAccentedChars_CheckedChanged(object sender, EventArgs e)
		{
			// Setting Checked in UpdateControls also raises this event, but the box is not focused
			// then, so only user clicks change the settings and set HasChanges.
			if (checkBoxNormalizeAccentedChars.Focused)
			{
				_settings.NormalizeAccentedChars = checkBoxNormalizeAccentedChars.Checked;

				HasChanges = true;
			}
		}

		private void checkBoxSearchEnabled_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxSearchEnabled.Focused)
			{
				_settings.SearchEnabled = checkBoxSearchEnabled.Checked;

				HasChanges = true;
			}
		}

		#endregion

		#region IDisposable Regeneration Pattern

		protected override void
			Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion
	}
}
