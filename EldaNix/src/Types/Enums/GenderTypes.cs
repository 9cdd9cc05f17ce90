/*
 * Names a gender; Undefined and Default share zero with None, so a fresh value is None.
 */
namespace EldaNix.Types.Enums
{
    public enum GenderTypes
    {
        None = 0,
        Undefined = None,
        Default = None,
        Male = 1,
        Female = 2
    }
}
