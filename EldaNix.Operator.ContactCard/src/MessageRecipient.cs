/*
 * Holds one recipient for a plugin message, with Name starting as an empty string rather than
 * null.
 */
using EldaNix.Operator.Interfaces;

namespace EldaNix.Operator.ContactCard
{
    public class MessageRecipient : IMessageRecipient
    {
        public long UserId { get; set; }
        public string Name { get; set; }

        public MessageRecipient()
        {
            this.Name = string.Empty;
        }
    }
}
