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
        Contains=4,
        Approximate=5,
        Ignore=6,

        // The other names the parts use for the filters above, each the same value.
        Exact=Equals,
        eq=Equals,
        SearchFilterExact=Equals,
        StartsWith=BeginsWith,
        SearchFilterPrefix=BeginsWith,
        Both=Contains,
        SearchFilterPartial=Contains
    }
}
