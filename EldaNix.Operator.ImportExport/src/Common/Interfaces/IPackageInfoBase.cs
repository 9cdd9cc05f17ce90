/*
 * Identity of a package: its id together with its settings context.
 */
using EldaNix.Operator.ImportExport.Common.Enums;

namespace EldaNix.Operator.ImportExport.Common.Interfaces
{
    public interface IPackageInfoBase
    {
        string Id { get; set; }

        Context Context { get; set; }
    }
}
