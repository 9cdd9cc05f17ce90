/*
 * Enumerates search modes with implicit values counting from zero, so Auto is the default;
 * inserting a member shifts the numbers of every later one, which matters wherever values are
 * stored.
 */
namespace EldaNix.Operator.UnifiedDirectory
{
    public enum UnifiedSearchType
    {
        Auto,
        Manual,
        Unique,
        Image,
        Default,
        Unknown,
        General,
        Directory,
        CompanyDirectory,
        InDirectory,
        History,
        Presence,
        Synchronous,
        SearchContact,
        Number,
        Exact,
        ExactNumber,
        ImCallerId,
        CallByName,
        CallByDigits,
        SingleContactUnique,
        SingleContactForNotification
    }
}
