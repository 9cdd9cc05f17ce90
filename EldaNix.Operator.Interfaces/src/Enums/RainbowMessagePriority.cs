/*
 * Message priority levels passed to IOperatorEngine.SendRainbowMessage, with None as 0.
 */
namespace EldaNix.Operator.Interfaces.Enums
{
    public enum RainbowMessagePriority
    {
        None = 0,
        Standard,
        Low,
        Middle,
        High,
    }
}
