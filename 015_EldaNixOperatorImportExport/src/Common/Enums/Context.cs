namespace EldaNix.Operator.ImportExport.Common.Enums
{
    /// <summary>
    /// None is the default value, and GetSettings matches no package id under it.
    /// </summary>
    public enum Context
    {
        None,

        User,

        System
    }
}
