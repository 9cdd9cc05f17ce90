/*
 * Enumerates directory kinds used as ISearchableDirectory.DirectoryType, as a result item's Type,
 * and as keys of its Identifiers dictionary; values count from zero, so None is the default.
 */
namespace EldaNix.Operator.UnifiedDirectory
{
    public enum UnifiedDirectoryType
    {
        None,
        Ldap,
        DialByName,
        PersonalDirectory,
        Pam,
        Rainbow,
        Other,
        Personal,
        ContactEntry,
        Local,
        Person,
        Remote,
        Phone,
        EasyServiceDesk,
        SipProfiles,
        CalendarDirectory,
        SkypeFederated,
        SkypeOnPremises,
        FriendOfAFriend,
        Directory2
    }
}
