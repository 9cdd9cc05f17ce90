/*
 * Names the kind of identity used to find a user's calendar.
 */
namespace EldaNix.Types.Enums
{
    public enum CalendarIdenifier
    {
        UserID = 0,
        Username = 1,
        Email = 2,
        OtherIdentity = 3
    }
}
