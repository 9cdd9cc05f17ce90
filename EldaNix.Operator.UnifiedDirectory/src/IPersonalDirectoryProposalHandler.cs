/*
 * Contract to add or edit a directory result item; both calls take an item and return one.
 */
namespace EldaNix.Operator.UnifiedDirectory
{
    public interface IPersonalDirectoryProposalHandler
    {
        IUnifiedDirectoryResultItem AddEntry(IUnifiedDirectoryResultItem entry);

        IUnifiedDirectoryResultItem EditEntry(IUnifiedDirectoryResultItem entry);
    }
}
