/*
 * A personal-directory search source that never finds anything: it reports priority 0 and the
 * Personal type, and Search always returns a new empty result.
 */
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.PersonalDirectory
{
  public class PersonalDirectoryNullSearchHandler : ISearchableDirectory
  {
    public int Priority
    {
      get
      {
        return 0;
      }
    }

    public bool SearchByFirstnameFirst { get; set; }

    public bool SearchEnabled { get; set; }

    public UnifiedDirectoryType DirectoryType
    {
      get
      {
        return UnifiedDirectoryType.Personal;
      }
    }

    public UnifiedDirectoryResult Search(UnifiedDirectorySearchQuery query)
    {
      // SearchQuery is left unset here, unlike the early return in PersonalDirectorySearchHandler.
      return new UnifiedDirectoryResult();
    }
  }
}
