namespace EldaNix.Operator.ImportExport.Common.Enums
{
    /// <summary>
    /// None is the default value, and GetSettings matches no package id under it.
    /// </summary>
    public enum Context
    {
        None,

        User,

        System,

        /// <summary>
        /// No package is ever sent with it; the import dialog skips a state update that names it.
        /// </summary>
        Unknown
    }
}
