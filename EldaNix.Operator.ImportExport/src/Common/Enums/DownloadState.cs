/*
 * Outcome of a download, with None as the default value.
 */
namespace EldaNix.Operator.ImportExport.Common.Enums
{
    public enum DownloadState
    {
        None,

        Success,

        Failed
    }
}
