namespace EldaNix.Operator.UnifiedDirectoryExtension.Translations
{
    /// <summary>
    /// Names the resources with the keyboard settings page (Settings.resx), read through a
    /// ComponentResourceManager on this type.
    /// </summary>
    public class Settings
    {
        internal Settings()
        {
        }
    }
}
