/*
 * Search returns nothing, so its results reach callers through the Completed event, while
 * GetNameFromNumber answers synchronously.
 */
using System;

namespace EldaNix.Operator.UnifiedDirectory
{
    public interface IUnifiedDirectorySearchAsync
    {
        string GetNameFromNumber(string number);

        void Search(UnifiedDirectorySearchQuery query);

        bool Repeat();

        void Abort();

        event EventHandler<UnifiedDirectoryResultArgs> Completed;
    }
}
