/*
 * Names a field of an external catalog entry.
 */
namespace EldaNix.Types.Enums
{
    public enum ExtCatIdentifier
    {
        /// <summary>
        /// All is zero; each single field has its own number from 1 to 14.
        /// </summary>
        All = 0,
        Name = 1,
        Organisation = 2,
        PhoneNumber = 3,
        AbbreviatedNumber = 4,
        ExtensionNumber = 5,
        CellPhoneNumber = 6,
        FaxNumber = 7,
        Email = 8,
        HomePage = 9,
        Street = 10,
        State = 11,
        ZipCode = 12,
        Country = 13,
        Notes = 14,
    }
}
