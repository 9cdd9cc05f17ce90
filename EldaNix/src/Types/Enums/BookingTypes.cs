namespace EldaNix.Types.Enums
{
    /// <summary>
    /// Marks a booking as internal or external; no member is zero, so a default value matches no
    /// name.
    /// </summary>
    public enum BookingTypes
    {
        Internal = 100,
        External = 1000
    }
}
