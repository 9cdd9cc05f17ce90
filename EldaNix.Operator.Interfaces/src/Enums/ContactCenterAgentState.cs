/*
 * Contact-center agent states, numbered implicitly from None = 0, so Idle is 1 and Connected is
 * 12; adding a member anywhere but the end shifts the values after it.
 */
namespace EldaNix.Operator.Interfaces.Enums
{
    public enum ContactCenterAgentState
    {
        None = 0,
        Idle,
        Setup,
        Alerting,
        Established,
        Delivered,
        Transfered,
        Held,
        Failed,
        Ready,
        Initiated,
        Reserved,
        Connected,
    }
}
