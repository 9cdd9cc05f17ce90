/*
 * Flags for the state of a calendar subscription, so one value can hold several at once.
 */
using System;

namespace EldaNix.Types.Enums
{
    [Flags]
    public enum CalendarSubscriptionStatusFlags
    {
        /// <summary>
        /// Unknown is zero, so it means no flag is set; a value such as Valid | Warning is 5.
        /// </summary>
        Unknown = 0,
        Valid = 0x00000001,
        Pending = 0x00000002,
        Warning = 0x00000004,
        Invalid = 0x00000008
    }
}
