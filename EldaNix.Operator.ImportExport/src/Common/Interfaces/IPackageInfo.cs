/*
 * Displayable package: id, context and payload, plus a name and description.
 */
namespace EldaNix.Operator.ImportExport.Common.Interfaces
{
    public interface IPackageInfo : IPackageInfoExtended, IPackageInfoBase
    {
        string Name { get; set; }

        string Description { get; set; }
    }
}
