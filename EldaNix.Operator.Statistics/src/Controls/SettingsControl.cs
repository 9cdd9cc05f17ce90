/*
 * Lets the user pick the statistics folder and a purge age in days, editing a UserSettings
 * instance that the host assigns through the UserSettings property. Assigning the property fills
 * the label and spinner. The folder button and spinner handlers write changes back into that
 * instance and set HasChanges, and the host reads a copy back through the getter. The property
 * must be set before either handler runs or the getter is used, since both dereference the stored
 * settings.
 */
using System;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Statistics.Translations;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.Statistics.Controls
{
  public partial class SettingsControl : Interfaces.Controls.SettingsControl
  {
    /// <summary>
    /// Null until the UserSettings property is assigned.
    /// </summary>
    private UserSettings _userSettings;
    private readonly System.ComponentModel.ComponentResourceManager _resources;
    public SettingsControl()
    {
      // Created before TranslateUi runs, which reads the purge label text from these resources.
      _resources = new System.ComponentModel.ComponentResourceManager(typeof(Translations.UserSettings));

      InitializeComponent();
      ApplyColorProfile(ColorProfile.ActiveProfile);
      TranslateUi();
    }

    private void TranslateUi()
    {
      labelPurge.Text = _resources.GetString("PurgeDays");
    }

    private void ApplyColorProfile(ColorProfile activeProfile)
    {
      var profile = activeProfile;
      ColorProfile.ApplyProfile((UserControl)this, ref profile);
    }

    public UserSettings UserSettings
    {
      // Returns a copy, so later edits in this control do not reach what the caller already holds.
      get => _userSettings.Clone();
      set
      {
        // Keeps the given instance itself, so the handlers below edit it in place. NumericUpDown
        // throws if PurgeDays is outside 0 to 365.
        _userSettings = value;
        ApplySettings();
      }
    }

    private void ApplySettings()
    {
      labelPath.Text = _userSettings.FilePath;
      numericUpDownPurgeDays.Value = _userSettings.PurgeDays;
    }

    private void buttonSetPath_Click(object sender, EventArgs e)
    {
      using (var folderBrowserDialog = new FolderBrowserDialog())
      {
        // Opens the dialog on the current folder, and the settings change only when the user
        // confirms with OK.
        folderBrowserDialog.SelectedPath = _userSettings.FilePath;
        folderBrowserDialog.Description = _resources.GetString("FolderDialog.Description");
        folderBrowserDialog.ShowNewFolderButton = true;
        folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;

        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
          _userSettings.FilePath = folderBrowserDialog.SelectedPath;
          labelPath.Text = _userSettings.FilePath;
          HasChanges = true;
        }
      }
    }

    private void numericUpDownPurgeDays_ValueChanged(object sender, EventArgs e)
    {
      // ApplySettings also raises ValueChanged when it sets Value, and this focus check keeps that
      // programmatic change from marking the settings as changed.
      if (numericUpDownPurgeDays.Focused)
      {
        _userSettings.PurgeDays = (int)numericUpDownPurgeDays.Value;
        HasChanges = true;
      }
    }
  }
}
