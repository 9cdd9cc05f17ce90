/*
 * Names how a search string is matched against a value; Exact is zero.
 */
namespace EldaNix.Types.Enums
{
    public enum SearchFilter
    {
        Exact = 0,
        BeginsWith = 1,
        EndsWith = 2,
        Contains = 3
    }
}
