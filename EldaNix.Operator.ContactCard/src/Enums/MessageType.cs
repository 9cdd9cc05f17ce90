/*
 * Declares message channels as bit flags, so Email | Sms gives 3.
 */
using System;

namespace EldaNix.Operator.ContactCard.Enums
{
    [Flags]
    public enum MessageType
    {
        None = 0,

        Email = 1,

        Sms = 2,
    }
}
