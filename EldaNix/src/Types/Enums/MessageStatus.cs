using System;

namespace EldaNix.Types.Enums
{
    /// <summary>
    /// Serializable flags for the state of a message; no member is zero, so a default value matches
    /// no name.
    /// </summary>
    [Serializable(),
		Flags()]
    public enum MessageStatus
    {
        New = 0x0001,
        Read = 0x0002,
        Deleted = 0x0004,
        Replied = 0x0008,
        Forwarded = 0x0010,
        Delivered = 0x0020,
        /// <summary>
        /// Sent and Queued share the bits of Delivered and Pending, so a stored value cannot tell
        /// them apart.
        /// </summary>
        Sent = Delivered,
        Pending = 0x0040,
        Queued = Pending,
        Failed = 0x0080,
        /// <summary>
        /// All is 0xFF, which is every distinct bit above combined.
        /// </summary>
        All = 0xFF
    }
}
