using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.Presenters;

namespace EldaNix.Operator.PersonalDirectory.Presenters
{
    /// <summary>
    /// Callers may set EditEntry and ProposeEntry but can only read SavedEntry.
    /// </summary>
    public interface IPersonalDirectoryAddPresenter : IUnifiedDirectoryDialogPresenter
    {
        IUnifiedDirectoryResultItem EditEntry { get; set; }

        IUnifiedDirectoryResultItem ProposeEntry { get; set; }

        IUnifiedDirectoryResultItem SavedEntry { get; }
    }
}
