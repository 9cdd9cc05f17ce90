namespace EldaNix.Operator.UnifiedDirectory.Translations
{
    /// <summary>
    /// Names the resources with the unified directory's shortcut descriptions
    /// (KeyboardMapping.resx), read through a ComponentResourceManager on this type.
    /// </summary>
    public class KeyboardMapping
    {
        internal KeyboardMapping()
        {
        }
    }
}
