/*
 * Contract with one parameterless Clear method that returns nothing.
 */
namespace EldaNix.Operator.UnifiedDirectory
{
    public interface IClearSearchResultHandler
    {
        void Clear();
    }
}
