namespace EldaNix.Operator.Interfaces.Enums
{
    /// <summary>
    /// Values are explicit, which keeps stored filters stable.
    /// </summary>
    public enum SearchFilter
    {
        None=0,
        Equals=1,
        BeginsWith=2,
        EndsWith=3,
        Contains=4
    }
}
