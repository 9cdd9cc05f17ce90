using System;

namespace EldaNix.Operator.UnifiedDirectory
{
    /// <summary>
    /// Flag values, so one number can carry several types, e.g. Office | Mobile is 0x14.
    /// </summary>
    [Flags]
    public enum PhoneType
    {
        Unknown = 1,
        Extension = 2,
        Office = 4,
        Home = 8,
        Mobile = 0x10,
        Fax = 0x20,
        CompleteNumber = 0x40
    }
}
