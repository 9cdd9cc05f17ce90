/*
 * Contract for a searchable directory: a priority, a directory type, two settable toggles, and a
 * Search method from query to result.
 */
namespace EldaNix.Operator.UnifiedDirectory
{
    public interface ISearchableDirectory
    {
        int Priority { get; }

        bool SearchByFirstnameFirst { get; set; }

        bool SearchEnabled { get; set; }

        UnifiedDirectoryType DirectoryType { get; }

        UnifiedDirectoryResult Search(UnifiedDirectorySearchQuery query);
    }
}
