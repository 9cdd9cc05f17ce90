/*
 * Names the category of a stored text; Undefined is -1.
 */
namespace EldaNix.Types.Enums
{
    public enum TextTypes
    {
        Undefined = -1,
        Text = 0,
        UsersExtraColumn=1,
        Absence = 2,
        All = 3,
        Operator = 4,
        VisitSystem = 5,
        MyTellus = 6,
    }
}
