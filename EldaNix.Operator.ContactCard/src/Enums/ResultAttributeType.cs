/*
 * Names the display kinds a result attribute can take, with None as zero.
 */
namespace EldaNix.Operator.ContactCard.Enums
{
    public enum ResultAttributeType
    {
        None = 0,

        Text,

        Image,

        DropDown,

        Button,

        Status
    }
}
