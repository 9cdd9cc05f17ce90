/*
 * Names the kind of key used to pick users or phones.
 */
namespace EldaNix.Types.Enums
{
    public enum Identifiers
    {
        UserID = 0,
        PhoneNumber = 1,
        Extension = 2,
        ExtensionInNode = 3,
        /// <summary>
        /// The Node variants pair with the ones just above them, as ExtensionInNode pairs with
        /// Extension.
        /// </summary>
        AllPcxPhones = 4,
        AllPcxPhonesInNode = 5,
        AllPublicPhones = 6,
        MobilePhone = 7,
        LoginName = 8,
        EMail = 9,
        Other = 10
    }
}
