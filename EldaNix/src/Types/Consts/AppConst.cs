namespace EldaNix.Types.Consts
{
    /// <summary>
    /// Constants shared by the data objects: -1 marks a missing id, 99 is the priority of
    /// work-schema entries.
    /// </summary>
    public static class AppConst
    {
        public const int NonValidKey = -1;
        public const long NonValidIntegerKey = -1;
        public const int PrioWorkSchema = 99;
    }
}
