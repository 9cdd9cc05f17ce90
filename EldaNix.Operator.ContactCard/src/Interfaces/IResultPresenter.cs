/*
 * A details presenter that additionally accepts a result set to apply.
 */
namespace EldaNix.Operator.ContactCard.Interfaces
{
    internal interface IResultPresenter : IDetailsPresenter
    {
        void ApplyResults(IResultSet results);
    }
}
