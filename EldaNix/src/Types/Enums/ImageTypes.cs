/*
 * Names the kind of stored image.
 */
namespace EldaNix.Types.Enums
{
    public enum ImageTypes
    {
        UserImage = 1,
        Logotype = 2
    }
}
