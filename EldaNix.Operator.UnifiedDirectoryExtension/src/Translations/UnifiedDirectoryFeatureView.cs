namespace EldaNix.Operator.UnifiedDirectoryExtension.Translations
{
    /// <summary>
    /// Names the resources with the directory tab's title and description (UnifiedDirectoryFeatureView.resx), read through a
    /// ComponentResourceManager on this type.
    /// </summary>
    public class UnifiedDirectoryFeatureView
    {
        internal UnifiedDirectoryFeatureView()
        {
        }
    }
}
