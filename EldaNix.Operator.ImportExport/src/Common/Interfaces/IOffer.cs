/*
 * An offer message: the sending peer's list of packages.
 */
using System.Collections.Generic;

namespace EldaNix.Operator.ImportExport.Common.Interfaces
{
    public interface IOffer : IRequestResponseBase
    {
        List<Package> Packages { get; set; }
    }
}
