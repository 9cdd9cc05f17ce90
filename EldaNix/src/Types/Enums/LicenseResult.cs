/*
 * Names the outcome of checking a license; Valid is zero.
 */
namespace EldaNix.Types.Enums
{
    public enum LicenseResult
    {
        Valid = 0,
        AlreadyExists = 1,
        InvalidLicense = 2,
        InvalidHDSerial = 3,
        GeneralError = 4
    }
}
