/*
 * Unified directory access that accepts suggested personal directory entries.
 */
namespace EldaNix.Operator.Interfaces
{
    public interface IUnifiedDirectoryAccess
    {
        void AddEntry(PersonalDirectoryEntrySuggestion entrySuggestion);
    }
}
