namespace Lormevan.OXE
{
    /// <summary>
    /// The phone list groups kept in the user settings.
    /// </summary>
    internal static class ListsManager
    {
        /// <summary>
        /// A group's Tag; the call log group is tagged 3.
        /// </summary>
        internal enum GroupType
        {
            CallLog = 3
        }
    }

    /// <summary>
    /// The image index of a phone list entry, in the order OXELib.InitializePhoneLists adds the
    /// images: no direction, outgoing, incoming, missed.
    /// </summary>
    internal enum OxeDirEntryType
    {
        Outgoing = 1,
        Incoming = 2,
        Missed = 3
    }
}
