using System.Collections.Generic;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.PersonalDirectory.Storage
{
    public interface IPersonalDirectoryWriter
    {
        /// <summary>
        /// Default values bind at the call site, so changing this default needs callers rebuilt.
        /// </summary>
        void Write(IEnumerable<IUnifiedDirectoryResultItem> entries, bool encrypt = true);
    }
}
