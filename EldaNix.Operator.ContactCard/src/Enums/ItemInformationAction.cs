/*
 * Lists the actions an item-information entry can carry, with None as zero.
 */
namespace EldaNix.Operator.ContactCard.Enums
{
    public enum ItemInformationAction
    {
        None = 0,

        Dial,

        SendMessage,

        Search,

        Pam,

        Custom,

        Other
    }
}
