/*
 * Presenter contract that adds only a Show method to the base.
 */
namespace EldaNix.Operator.UnifiedDirectory.Presenters
{
    public interface IUnifiedDirectoryDialogPresenter : IUnifiedDirectoryPresenter
    {
        void Show();
    }
}
