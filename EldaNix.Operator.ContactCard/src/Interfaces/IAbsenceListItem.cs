/*
 * Extends an absence record with a detail view and a list view, plus Modify and Delete events that
 * carry AbsenceActionEventArgs.
 */
using EldaNix.Operator.ContactCard.Events;
using System;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IAbsenceListItem : IAbsenceInformation
    {
        IItemView DetailView { get; set; }

        IItemView ListView { get; set; }

        event EventHandler<AbsenceActionEventArgs> Modify;

        event EventHandler<AbsenceActionEventArgs> Delete;
    }
}
