namespace EldaNix.PresenceHandler
{
    /// <summary>
    /// stores the tab name information
    /// </summary>
    internal class TabInfo
    {
        /// <summary>
        /// Display name for the tab
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Unique identification in the collection of Settings connected to a given DN/Phone
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// True if expanded
        /// </summary>
        public bool Selected { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        public TabInfo()
        {
            // Name and Id start empty rather than null, and the tab starts collapsed.
            Name = string.Empty;
            Id = string.Empty;
            Selected = false;
        }
    }
}
