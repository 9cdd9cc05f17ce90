/*
 * Reasons a presence lookup is made, each with an explicit number from 0 to 18.
 */
namespace EldaNix.Operator.Interfaces.Enums
{
    /// <summary>
    /// The reason a presence lookup is made.
    /// </summary>
    public enum PresenceLookupPurpose
    {
        /// <summary>
        /// None is 0, so an unset purpose reads as None.
        /// </summary>
        None = 0,
        Presence = 1,
        PseudoReservation = 2,
        BusyLampField = 3,
        ContactCard = 4,
        Contact = 5,
        ContactCardName = 6,
        CallQualifier = 7,
        BreakingNews = 8,
        Snapshot = 9,
        SenderClient = 10,
        NEW_CALL = 11,
        Monitoring = 12,
        DeviceMonitoring = 13,
        Manual = 14,
        PeriodicMatching = 15,
        GetContact = 16,
        RosterLookup = 17,
        /// <summary>
        /// A new purpose can take 19 without shifting the existing numbers.
        /// </summary>
        SinglePhoneNumberDialog = 18
    }
}
