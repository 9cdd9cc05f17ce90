/*
 * Settings scopes, where Machine and SystemWide are aliases with the same value as System.
 */
namespace EldaNix.Operator.Interfaces.Enums
{
    public enum SettingsScope { None, User, System, Machine = System, SystemWide = System }
}
