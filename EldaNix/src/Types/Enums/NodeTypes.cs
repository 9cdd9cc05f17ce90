/*
 * Names the kind of switch node, one number per model.
 */
namespace EldaNix.Types.Enums
{
    public enum NodeTypes
    {
        AHLTCP5 = 1,
        AHLTCP8 = 2,
        LINF5 = 3,
        LINF8 = 4,
        STOFFICE = 5,
        MD110 = 6,
        MD110VM = 7,
        AVAYA = 8
    }
}
