/*
 * Calendar period choices, stored in IUserSettings.CalendarView.
 */
namespace EldaNix.Operator.Interfaces.Enums
{
    public enum ViewSelection
    {
        None,
        Day, 
        Week,
        Month,
        Year
    }
}
