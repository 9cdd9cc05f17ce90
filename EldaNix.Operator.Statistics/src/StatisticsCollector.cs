using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Objects;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Windows.Forms.Interfaces;

namespace EldaNix.Operator.Statistics
{
  /// <summary>
  /// The statistics plugin: the console hands it every statistic the feature set posts, and it
  /// appends each one as text to a daily file in the folder of its user settings. Files of its
  /// own older than the purge days are deleted whenever a new daily file is started.
  /// </summary>
  public class StatisticsCollector : IStatisticsCollector
  {
    private const string FilePrefix = "Statistics_";
    private const string FileExtension = ".txt";

    private readonly object _lock = new object();
    private IOperatorEngine _operatorEngine;
    private UserSettings _userSettings = new UserSettings();
    // The daily file written last; null makes the next statistic purge and start a file.
    private string _currentFile;

    public bool Initialize(RunningMode runningMode, Form owningForm, IOperatorEngine operatorEngine)
    {
      // Shown code uses the engine only to log purge failures; before Initialize those failures go
      // unlogged.
      _operatorEngine = operatorEngine;
      return true;
    }

    public void CollectStatistics(Interfaces.Objects.Statistics stats)
    {
      // The same lock guards the settings swap, so a file name is never built from one settings
      // object and purged with another.
      lock (_lock)
      {
        // The yyyyMMdd local date is in the name, so a new file starts at local midnight; a
        // changed FilePath also yields a new name.
        var file = Path.Combine(_userSettings.FilePath, FilePrefix + DateTime.Today.ToString("yyyyMMdd") + FileExtension);
        // Comparing full paths means folder creation and purge run once per day or folder; later
        // statistics skip both.
        if (file != _currentFile)
        {
          // Must come before Purge, since Directory.GetFiles throws on a missing folder.
          Directory.CreateDirectory(_userSettings.FilePath);
          Purge();
          // Set last: if creating the folder or listing it throws, the statistic is not written
          // and the next call tries again.
          _currentFile = file;
        }

        // One statistic per line, as its ToString text; AppendAllText creates the file when
        // missing.
        File.AppendAllText(file, stats + Environment.NewLine);
      }
    }

    /// <summary>
    /// Deletes this plugin's files last written before today less the purge days; other files in
    /// the folder are left alone.
    /// </summary>
    private void Purge()
    {
      // With PurgeDays 30, files last written before midnight 30 days back are deleted; with 0,
      // every file not written today goes.
      var limit = DateTime.Today.AddDays(-_userSettings.PurgeDays);
      foreach (var file in Directory.GetFiles(_userSettings.FilePath, FilePrefix + "*" + FileExtension))
      {
        // Age comes from the last write time, not from the date in the name.
        if (File.GetLastWriteTime(file) >= limit)
          continue;
        try
        {
          File.Delete(file);
        }
        catch (Exception ex)
        {
          // A file that cannot be deleted is logged and skipped, so the other files and the
          // pending statistic still go through.
          _operatorEngine?.WriteToLog(LogLevels.Warning, "Statistics: cannot purge {0}: {1}", file, ex.Message);
        }
      }
    }

    public string UniqueUUID => "9E1B5675-8BDC-4A53-B82C-14CAB1E909E7";

    public bool RequireLicenseFromLicenseEngine => false;

    public string Name => "Statistics";

    public string Description => "Call statistics collector";

    public Image ImageSmall => null;

    public Image ImageLarge => null;

    public Uri ExternalURL => new Uri("https://www.vendor.example/");

    /// <summary>
    /// Reported from the assembly version.
    /// </summary>
    public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();

    // The feature set posts statistics only while a plugin offers this feature.
    public LoadedFeatures Feature => LoadedFeatures.CallStatistics;

    public Dependency[] Dependencies => null;

    public int LoadPriority => 10;

    /// <summary>
    /// Tied to UniqueUUID, so the two change together.
    /// </summary>
    public string SettingsDocumentName => UniqueUUID;

    public string[] SupportedCultures => new[] { "en-US" };

    public IPage DefaultPage => null;

    public List<ShortcutAction> KeyboardActions { get => null; set { } }

    public bool GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControls)
    {
      settingsControls = new[]
      {
        new SettingsControlInfo
        {
          // The control gets a Clone, not the live object; its values take effect only through
          // OnSettingsControlsChanged.
          Control = new Controls.SettingsControl { UserSettings = _userSettings.Clone() },
          Scope = SettingsScope.User,
          Title = Name,
          Uid = UniqueUUID
        }
      };
      return true;
    }

    public void OnSettingsControlsChanged(IEnumerable<SettingsControlInfo> settingsControls)
    {
      foreach (var info in settingsControls)
      {
        if (info.Control is Controls.SettingsControl control)
          ApplyUserSettings(control.UserSettings);
      }
    }

    public void OnReceiveUserSettings(SettingsDocument savedSettings)
    {
      ApplyUserSettings(UserSettings.Parse(savedSettings));
    }

    private void ApplyUserSettings(UserSettings settings)
    {
      lock (_lock)
      {
        _userSettings = settings;
        // Clearing makes the next statistic rebuild its path, create the folder and purge with the
        // new days.
        _currentFile = null;
      }
    }

    public SettingsDocument OnRequestUserSettings(bool isClosing)
    {
      return UserSettings.CreateSettingsDocument(SettingsDocumentName, _userSettings);
    }

    public void OnReceiveMachineSettings(SettingsDocument savedSettings)
    {
    }

    public SettingsDocument OnRequestMachineSettings(bool isClosing)
    {
      return null;
    }

    public List<SettingsDocument> OnReceiveSettingsForMigration(List<SettingsDocument> machineSettings, List<SettingsDocument> userSettings)
    {
      // User settings pass through unchanged; machine settings are not used.
      return userSettings;
    }

    public bool ValidateSettings()
    {
      return true;
    }

    public void OnApplicationFinishedLoading()
    {
    }

    public void OnApplicationCultureChanged(CultureInfo newCulture)
    {
    }

    public void OnApplicationFontChanged(Font font)
    {
    }

    public void OnNetworkConnectivityChanged(IOperatorEngine engine, NetworkConnectivityChangedArgs args)
    {
    }

    public void OnNetworkAddressChanged(IOperatorEngine engine, System.EventArgs e)
    {
    }

    public bool Unload()
    {
      return true;
    }

    public bool OnActionNodeActivated(TreeNode activatedNode)
    {
      return false;
    }

    public bool OnShortcutActionTriggered(object sender, string callbackID)
    {
      return false;
    }

    public bool SaveKeyboardSchemaToFile(string targetPath)
    {
      return true;
    }

    public bool LoadKeyboardSchemaFromFile(string targetPath)
    {
      return true;
    }

    public bool RestoreDefaultKeyboardSchema()
    {
      return true;
    }

    public void KeyboardSchemaChanged()
    {
    }

    public ShortcutAction[] GetTranslatedShortcuts()
    {
      return null;
    }

    public bool OnMessageNotificationClicked()
    {
      return false;
    }

    public void Dispose()
    {
    }
  }
}
