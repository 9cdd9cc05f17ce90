using System.Collections.Generic;
using EldaNix.Operator.Interfaces;

namespace EldaNix.Operator.ContactCard
{
    /// <summary>
    /// A message handed to a messaging plugin; Recipients starts empty so it can be filled with a
    /// collection initializer.
    /// </summary>
    public class MessageDetails : IMessageDetails
    {
        public List<IMessageRecipient> Recipients { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool Important { get; set; }

        public MessageDetails()
        {
            Clear();
        }

        public void Clear()
        {
            Recipients = new List<IMessageRecipient>();
            Subject = string.Empty;
            Body = string.Empty;
            Important = false;
        }
    }
}
