using System.Collections.Generic;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.PersonalDirectory.Storage
{
    public interface IPersonalDirectoryReader
    {
        List<IUnifiedDirectoryResultItem> Read();

        /// <summary>
        /// An int, so different contents can yield the same value.
        /// </summary>
        int GetHash();
    }
}
