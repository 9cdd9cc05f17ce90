/*
 * Names the kind of schema, either work time or automatic absence.
 */
namespace EldaNix.Types.Enums
{
    public enum SchemaType
    {
        WorkTimeSchema = 1,
        AutoAbsenceSchema = 2
    }
}
