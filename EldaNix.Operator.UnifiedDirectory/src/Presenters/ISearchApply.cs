namespace EldaNix.Operator.UnifiedDirectory.Presenters
{
    /// <summary>
    /// Marks a presenter that search results are applied to.
    /// </summary>
    public interface ISearchApply
    {
    }
}
