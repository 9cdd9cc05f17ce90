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

        // The other names the parts use for the kinds above, each the same value.
        Add = Create,
        Edit = Update,
        Change = Update,
        DELETE = Delete,
    }
}
