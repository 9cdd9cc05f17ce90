/*
 * Names the calendar system behind a calendar; Unknown shares zero with None.
 */
namespace EldaNix.Types.Enums
{
    public enum CalendarType
    {
        None = 0,
        Unknown = None,
        Exchange = 1,
        GroupWise = 101,
        FirstClass = 201,
    }
}
