namespace EldaNix.Operator.Interfaces.Enums
{
    /// <summary>
    /// The kind of change recorded by Audit.
    /// </summary>
    public enum AuditType
    {
        None = 0,
        Create,
        Update,
        Delete,
    }
}
