/*
 * A single item view holding two contact card items, ItemA and ItemB, that raises Clicked with
 * ItemEventArgs and can apply absence coloring or a StatusData presence.
 */
using System;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.Interfaces;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IItemView
    {
        event EventHandler<ItemEventArgs> Clicked;

        IContactCardItem ItemA { get; set; }
        IContactCardItem ItemB { get; set; }
        void ApplyAbsenseColor();
        void ApplyPresence(StatusData presence);

        string Name { get; set; }
    }
}
