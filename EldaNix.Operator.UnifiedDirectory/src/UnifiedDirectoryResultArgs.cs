using System;

namespace EldaNix.Operator.UnifiedDirectory
{
    /// <summary>
    /// Hands one UnifiedDirectoryResult to event handlers; it cannot be replaced afterwards.
    /// </summary>
    public class UnifiedDirectoryResultArgs : EventArgs
    {
        public UnifiedDirectoryResultArgs(UnifiedDirectoryResult result)
        {
            Result = result;
        }

        public UnifiedDirectoryResult Result { get; }
    }
}
