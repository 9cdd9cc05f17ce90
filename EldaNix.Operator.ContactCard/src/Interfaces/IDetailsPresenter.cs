/*
 * Declares the operations that IContactCardPresenter and IResultPresenter both inherit: a Log
 * event, user identifiers and settings, Init with an admin-rights flag, UI translation, search and
 * clear hooks, applying absence and presence details, two dialing overloads, and returning the
 * selected result item.
 */
using System;
using System.Collections.Generic;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IDetailsPresenter
    {
        event EventHandler<GenericInfoEventArgs> Log;
        List<string> UserIdentifiers { get; set; }

        IMachineSettingsEx MachineSettings { get; set; }
        IUserSettings UserSettings { get; set; }

        void Init(bool hasAdminRights);
    
        void TranslateUi();
        void SearchInvoked();
        void Clear();

        void ApplyAbsenceList(IContactCardDetails details);
        void UpdateAbsenceState();
        bool DialSelected();
        bool DialSelected(WellKnownSearchType phoneType);
        void ApplyPresence(IContactCardDetails details);
        IResultItem GetSelectedResultItem();
    }
}
