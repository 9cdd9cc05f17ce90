namespace EldaNix.Operator.UnifiedDirectory
{
    /// <summary>
    /// A phone number of a directory entry; NullPhone stands for "no phone" and is compared by
    /// reference.
    /// </summary>
    public class UnifiedDirectoryPhone
    {
        public static readonly UnifiedDirectoryPhone NullPhone = new UnifiedDirectoryPhone();

        public UnifiedDirectoryPhone()
        {
        }

        public UnifiedDirectoryPhone(PhoneType type, string number)
        {
            Type = type;
            Number = number;
        }

        public PhoneType Type { get; set; } = PhoneType.Unknown;

        public string Number { get; set; } = string.Empty;

        /// <summary>
        /// The number as shown to the user; empty means show Number.
        /// </summary>
        public string DisplayedNumber { get; set; } = string.Empty;
    }
}
