/*
 * Declares placing a call to a unified directory phone for a given directory type.
 */
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    public interface IDialingManager
    {
        void MakeCall(UnifiedDirectoryPhone phone, UnifiedDirectoryType directoryType);
    }
}
