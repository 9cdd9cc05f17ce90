/*
 * A message record with subject, body, timestamp and the MessageType it was sent as.
 */
using System;
using EldaNix.Operator.ContactCard.Enums;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IMessageItem
    {
        string Subject { get; set; }
        string Body { get; set; }
        DateTime TimeStamp { get; set; }

        MessageType SentAs { get; set; }
    }
}
