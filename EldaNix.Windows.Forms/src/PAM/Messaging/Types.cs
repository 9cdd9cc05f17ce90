/*
 * Delegates for adding and removing recipients, clearing a message and sending one, plus enums for
 * message severity and delivery type.
 */
namespace EldaNix.Windows.Forms.PAM.Messaging
{
    public delegate void AddRecipient(object sender, AddRecipientArg e);

    public delegate void ClearMessage(object sender, ClearMessageArg e);

    public enum MessageSeverity
    {
        Low = 0x01,
        Medium = 0x02,
        High = 0x03
    }

    /// <summary>
    /// Each channel is its own bit, so values can be combined bitwise; All is 0x07, which covers
    /// every channel.
    /// </summary>
    public enum MessageType
    {
        None = 0x00,
        TellusMessage = 0x01,
        Email = 0x02,
        SMS = 0x04,
        All = TellusMessage | Email | SMS
    }

    public delegate void RemoveRecipient(object sender, RemoveRecipientArg e);

    public delegate void SendMessage(object sender, SendMessageArg e);
}
