/*
 * Package identity extended with a string payload.
 */
namespace EldaNix.Operator.ImportExport.Common.Interfaces
{
    public interface IPackageInfoExtended : IPackageInfoBase
    {
        string Payload { get; set; }
    }
}
