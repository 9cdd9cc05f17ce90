/*
 * Personal directory storage contract: initialise, add one entry, remove several, list all, save a
 * list with encryption on by default, and get the current hash as an int.
 */
using System.Collections.Generic;

namespace EldaNix.Operator.UnifiedDirectory.PersonalDirectory
{
    public interface IPersonalDirectoryHandler
    {
        void Init();

        void AddEntry(IUnifiedDirectoryResultItem entry);

        void RemoveEntry(IEnumerable<IUnifiedDirectoryResultItem> entry);

        IEnumerable<IUnifiedDirectoryResultItem> GetAllEntries();

        void SaveEntries(List<IUnifiedDirectoryResultItem> entries, bool encrypt = true);

        int GetCurrentHash();
    }
}
