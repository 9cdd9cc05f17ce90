/*
 * Kinds of contact card information, with explicit values from None = 0 through Details = 5.
 */
namespace EldaNix.Operator.Interfaces.Enums
{
    public enum ContactCardInformationType
    {
        None=0,
        General=1,
        Absence=2,
        Organisation=3,
        Phone=4,
        Details=5
    }
}
