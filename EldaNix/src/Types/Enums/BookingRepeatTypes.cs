/*
 * Names the ways a booking can repeat, with None as the zero value meaning no repetition.
 */
namespace EldaNix.Types.Enums
{
    public enum BookingRepeatTypes
    {
        None = 0,
        Daily = 1,
        Weekly = 7,
        Monthly = 30,
        MonthlySameDay = 31,
        Yearly = 365,
    }
}
