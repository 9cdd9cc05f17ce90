/*
 * Holds the statistics folder and purge age, defaulting to the personal documents folder and 30
 * days. It converts them to and from a SettingsDocument using the keys FilePath and PurgeDays.
 */
using System;
using EldaNix.Operator.Interfaces.Storage;

namespace EldaNix.Operator.Statistics
{
  public class UserSettings : ICloneable
  {
    public string FilePath { get; set; }

    public int PurgeDays { get; set; }

    public UserSettings()
    {
      FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      PurgeDays = 30;
    }

    object ICloneable.Clone() => Clone();

    /// <summary>
    /// A shallow copy is enough here because both properties are a string and an int.
    /// </summary>
    public UserSettings Clone() => (UserSettings)MemberwiseClone();

    public static UserSettings Parse(SettingsDocument doc)
    {
      // A missing PurgeDays entry falls back to 30. A value that is not numeric makes
      // Convert.ToInt32 throw.
      var settings = new UserSettings { PurgeDays = Convert.ToInt32(doc["PurgeDays"]?.Value ?? "30") };

      var filePath = doc["FilePath"]?.Value ?? string.Empty;
      // A missing or empty path keeps the default from the constructor.
      if (!string.IsNullOrEmpty(filePath))
        settings.FilePath = filePath;

      return settings;
    }

    public static SettingsDocument CreateSettingsDocument(string name, UserSettings settings)
    {
      var doc = new SettingsDocument(name, null, true);
      doc["FilePath"].Value = settings.FilePath;
      doc["PurgeDays"].Value = settings.PurgeDays.ToString();

      return doc;
    }
  }
}
