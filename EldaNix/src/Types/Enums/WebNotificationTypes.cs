/*
 * Names the area a web notification is about.
 */
namespace EldaNix.Types.Enums
{
    public enum WebNotificationTypes
    {
        /// <summary>
        /// The values run from 1 to 12 without gaps, and none is zero, so a default value matches
        /// no name.
        /// </summary>
        Absence = 1,
        Voicemail = 2,
        Messaging = 3,
        NodeManagement = 4,
        MessageManagement = 5,
        UserManagement = 6,
        LicenseManagement = 7,
        ActivePhoneManagement = 8,
        DatabaseUpgrade = 9,
        Visits = 10,
        SchemaManagement = 11,
        PhoneCategory = 12
    }
}
