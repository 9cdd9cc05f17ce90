namespace EldaNix.Operator.Statistics.Translations
{
  /// <summary>
  /// Names the texts of the settings page (UserSettings.resx): SettingsControl reads them with a
  /// ComponentResourceManager made from this type.
  /// </summary>
  internal class UserSettings
  {
  }
}
