/*
 * Enumerates contact card page kinds; None is zero, and the others count upward from one.
 */
namespace EldaNix.Operator.ContactCard.Enums
{
    public enum PageType
    {
        None = 0,

        OperatorInfo,

        Keywords,

        CustomData,

        Absences,

        Messages,

        ItemInformation,

        Custom
    }
}
