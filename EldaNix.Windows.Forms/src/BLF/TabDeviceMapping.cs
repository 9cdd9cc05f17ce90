namespace EldaNix.Windows.Forms.BLF
{
    /// <summary>
    /// A mapping class allowing binding tabs and device lists.
    /// </summary>
    /// <typeparam name="T">The system's list type, may be anythings and not need to be identical across multi BTs.</typeparam>
    public struct TabDeviceMapping<T>
    {
        public string          TabID;
        public string          TabText;
        public BLFItem<T>[]    Items;

        /// <summary>
        /// Stores the items array reference as passed, so later changes to that array show through
        /// this mapping.
        /// </summary>
        public TabDeviceMapping(string id, string text, BLFItem<T>[] items)
        {
            this.TabID = id;
            this.TabText = text;
            this.Items = items;
        }
    }
}
