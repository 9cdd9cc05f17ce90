using System;

namespace EldaNix.Operator.UnifiedDirectory
{
    /// <summary>
    /// Flag values, so one number can carry several types, e.g. Office | Mobile is 0x14. Work,
    /// Cellphone and Internal are other names for Office, Mobile and Extension.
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
        CompleteNumber = 0x40,
        Phone = 0x80,
        Pager = 0x100,
        Business = 0x200,
        Other = 0x400,
        UnifiedMessageRouting = 0x800,
        Work = Office,
        Cellphone = Mobile,
        Internal = Extension
    }
}
