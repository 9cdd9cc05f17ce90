/*
 * Names the kind of voicemail action.
 */
namespace EldaNix.Types.Enums
{
    public enum VoicemailActionTypes
    {
        User = 1,
        Company = 2,
        Stat = 3,
        Hvdcode = 4,
        Schedule = 5,
        Holiday = 6,
        Start = 7
    }
}
