/*
 * Names which name source is used when updating a name.
 */
namespace EldaNix.Types.Enums
{
    public enum NameUpdate 
    {
        None = 0,
        PrimaryUser = 1,
        PhoneDescription = 2
    }
}
