/*
 * Flags for days of the week, one bit per day, so a set of days fits in one value.
 */
using System;

namespace EldaNix.Types.Enums
{
    [Flags]
    public enum DaysSelected
    {
        NoDay = 0x00000000,
        NoDays = NoDay,
        /// <summary>
        /// Sunday takes the lowest bit and Saturday the highest (0x40).
        /// </summary>
        Sunday = 0x00000001,
        Monday = 0x00000002,
        Tuesday = 0x00000004,
        Wednesday = 0x00000008,
        Thursday = 0x00000010,
        Friday = 0x00000020,
        Saturday = 0x00000040,
        /// <summary>
        /// Workdays is 0x3E, Weekend 0x41 and AllDays 0x7F, so Workdays | Weekend equals AllDays.
        /// </summary>
        Workdays = Monday | Tuesday | Wednesday | Thursday | Friday,
        Weekend = Sunday | Saturday,
        AllDays = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday
    }
}
