using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.UnifiedDirectory
{
    /// <summary>
    /// One searched text and the field it is searched in.
    /// </summary>
    public class UnifiedDirectoryQueryInfo
    {
        public string Query { get; set; }

        public WellKnownSearchType FieldType { get; set; }
    }
}
