namespace EldaNix.Operator.ImportExport.Translations
{
    /// <summary>
    /// Texts of the import dialog and of its packages (ImportExport.resx beside this file), read by
    /// key through a ComponentResourceManager on this type.
    /// </summary>
    internal class ImportExport
    {
    }
}
