/*
 * Names how severe an event is; Information and Informational are the same value as Low.
 */
namespace EldaNix.Types.Enums
{
    public enum Severities
    {
        Low = 1, 
        Information = Low,
        Informational = Low,
        Medium = 2,
        High = 3
    }
}
