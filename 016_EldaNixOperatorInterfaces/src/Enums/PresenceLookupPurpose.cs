namespace EldaNix.Operator.Interfaces.Enums
{
    /// <summary>
    /// The reason a presence lookup is made.
    /// </summary>
    public enum PresenceLookupPurpose
    {
        None = 0,
        Presence = 1,
        PseudoReservation = 2,
        BusyLampField = 3,
        ContactCard = 4
    }
}
