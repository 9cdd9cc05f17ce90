/*
 * Event data that carries a single package's information, as given to the constructor, to
 * handlers.
 */
using System;
using EldaNix.Operator.ImportExport.Common.Interfaces;

namespace EldaNix.Operator.ImportExport.Common.Events
{
    public class PackageEventArgs : EventArgs
    {
        public IPackageInfo Package { get; }

        public PackageEventArgs(IPackageInfo package)
        {
            this.Package = package;
        }
    }
}
