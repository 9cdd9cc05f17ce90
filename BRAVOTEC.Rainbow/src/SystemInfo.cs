namespace BRAVOTEC.Rainbow
{
    /// <summary>
    /// Defines a Rainbow system
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// Unique identifier
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Description of the system
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Application (client) identifier
        /// </summary>
        public string ApplicationId { get; set; }
        /// <summary>
        /// Application (client) key
        /// </summary>
        public string ApplicationKey { get; set; }
        /// <summary>
        /// Host URL
        /// </summary>
        public string Host { get; set; }
        /// <summary>
        /// True to indicate predefined
        /// </summary>
        public bool IsSystem { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SystemInfo()
        {
            Id = 0;
            // Strings start empty rather than null, so a new profile can be listed or compared
            // without null checks.
            Description = string.Empty;
            ApplicationId = string.Empty;
            ApplicationKey = string.Empty;
            Host = string.Empty;
            // Profiles created here are not predefined unless the caller sets this flag.
            IsSystem = false;
        }

        /// <summary>
        /// Provide a string used for display
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // List controls call this to show the item, so a profile without a description appears
            // as a blank entry.
            return Description;
        }
    }
}
