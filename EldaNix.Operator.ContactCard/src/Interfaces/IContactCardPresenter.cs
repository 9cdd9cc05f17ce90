/*
 * Extends the details presenter with a write-only DetailsView flag and its card view.
 */
namespace EldaNix.Operator.ContactCard.Interfaces
{
    internal interface IContactCardPresenter : IDetailsPresenter
    {
        bool DetailsView { set; }

        IContactCardView View { get; }

    }
}
