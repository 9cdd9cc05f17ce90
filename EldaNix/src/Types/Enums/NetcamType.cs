/*
 * Names the make of a network camera; None is -1, so a default value of zero matches no name.
 */
namespace EldaNix.Types.Enums
{
    public enum NetcamType
    {
        None = -1,
        Unknown = None,
        Axis = 1,
        Sony = 2,
        GenericMJPEG = 100
    }
}
