/*
 * Contract for an import dialog: it raises RefreshOffers, adds offers one at a time, and lists
 * packages.
 */
using System;
using System.Collections.Generic;

namespace EldaNix.Operator.ImportExport.Common.Interfaces
{
    public interface IImportDialog
    {
        event EventHandler RefreshOffers;

        string ButtonRefreshText { get; set; }

        void AddOffer(IOffer offer);

        void ShowPackages(List<IPackageInfo> packages);
    }
}
