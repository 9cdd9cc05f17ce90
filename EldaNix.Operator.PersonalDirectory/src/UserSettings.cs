/*
 * Holds the personal directory's user settings and converts them to and from a SettingsDocument of
 * string values.
 */
using System;
using System.IO;
using EldaNix.Operator.Interfaces.Storage;

namespace EldaNix.Operator.PersonalDirectory
{
  public class UserSettings
  {
    public bool SearchEnabled { get; set; }

    public string Path { get; set; }

    /// <summary>
    /// The defaults are search enabled and a fixed subfolder of the user's roaming application data
    /// folder.
    /// </summary>
    public UserSettings()
    {
      SearchEnabled = true;
      Path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AL-Enterprise", "4059EE");
    }

    public static SettingsDocument CreateSettingsDocument(string name, UserSettings setting)
    {
      var settingsDocument = new SettingsDocument(name);

      settingsDocument["SearchEnabled"].Value = setting.SearchEnabled.ToString();
      settingsDocument["Path"].Value = setting.Path;

      return settingsDocument;
    }

    public static UserSettings FromSettingsDocument(SettingsDocument doc)
    {
      // Starts from the defaults and overwrites only non-empty values, so a missing key keeps its
      // default.
      var settings = new UserSettings();
            
      if (!string.IsNullOrEmpty(doc["SearchEnabled"].Value))
      {
        // bool.Parse accepts the "True"/"False" text written by CreateSettingsDocument and throws
        // a FormatException on any other text.
        settings.SearchEnabled = bool.Parse(doc["SearchEnabled"].Value);
      }

      if (!string.IsNullOrEmpty(doc["Path"].Value))
      {
        settings.Path = doc["Path"].Value;
      }

      return settings;
    }
  }
}
