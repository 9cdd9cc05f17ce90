using System.Collections.Generic;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.PersonalDirectory
{
    /// <summary>
    /// The loaded entries; Hash is the store's stamp at load, CurrentHash the one on disk now.
    /// </summary>
    public interface IPersonalDirectoryDataStore
    {
        List<IUnifiedDirectoryResultItem> Store { get; }

        int Hash { get; }

        int CurrentHash { get; }

        void Reload();
    }
}
