/*
 * Names the gateway used to send SMS messages.
 */
namespace EldaNix.Types.Enums
{
    public enum MessageGatewayTypes
    {
        SMSSerial = 1,
        SMSMaingate = 2,
        SMSIGate30 = 3,
        SMSCarrotNO = 4,
    }
}
