namespace EldaNix.Operator.UnifiedDirectory
{
    /// <summary>
    /// Decides how a search is started or what kind of result it yields.
    /// </summary>
    public enum UnifiedSearchType
    {
        Auto,
        Manual,
        Unique,
        Image
    }
}
