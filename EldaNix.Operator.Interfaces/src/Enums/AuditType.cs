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
        Connect,
        Alarm,
        EventLog,
        AdministrativeEvent,
        ApplicationConfigurationChange,
        INFO,

        // The other names the parts use, each its own value: the audit list shows the kind by name.
        Add,
        Edit,
        Change,
        DELETE,
    }
}
