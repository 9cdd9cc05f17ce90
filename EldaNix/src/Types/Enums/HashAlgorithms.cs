/*
 * Names a hash algorithm by a small number.
 */
namespace EldaNix.Types.Enums
{
    public enum HashAlgorithms
    {
        SHA256 = 1,
        MD5 = 2
    }
}
