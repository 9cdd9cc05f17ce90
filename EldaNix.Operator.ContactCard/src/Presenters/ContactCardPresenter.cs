/*
 * Puts several detail presenters behind one IDetailsPresenter. Absence calls, dial requests and
 * the identifier list go to each child in list order. Clearing and the calendar and details flags
 * act only on the contact card view. When the child list is null, every forwarding member does
 * nothing and the dial methods return false.
 */
using System;
using System.Collections.Generic;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.ContactCard.Presenters
{
    public class ContactCardPresenter : IDetailsPresenter
    {
        private readonly List<IDetailsPresenter> _presenters;
        private List<string> _userIdentifiers;

        public event EventHandler<GenericInfoEventArgs> Log;

        /// <summary>
        /// _presenters is assigned before UserIdentifiers, so the setter can hand the new list to
        /// every child; if the order were reversed, the children would keep their own lists.
        /// </summary>
        public ContactCardPresenter(IContactCardView contactCardView, List<IDetailsPresenter> presenters)
        {
            _presenters = presenters;
            View = contactCardView;
            UserIdentifiers = new List<string>();
        }

        public IUserSettings UserSettings { get; set; }

        /// <summary>
        /// Children are not initialized here. The list being cleared is the instance every child
        /// shares, so their lists are emptied too.
        /// </summary>
        public void Init(bool hasAdminRights)
        {
            Clear();
            UserIdentifiers.Clear();
        }

        public void SearchInvoked()
        {
        }

        public void Clear()
        {
            View.Clear();
        }

        public void ApplyAbsenceList(IContactCardDetails details)
        {
            if (_presenters == null) return;
            foreach (var presenter in _presenters)
            {
                presenter.ApplyAbsenceList(details);
            }
        }

        public void UpdateAbsenceState()
        {
            if (_presenters == null) return;
            foreach (var presenter in _presenters)
            {
                presenter.UpdateAbsenceState();
            }
        }

        /// <summary>
        /// Gives each child the same list instance rather than a copy, so adds or clears made
        /// through any holder are seen by all of them.
        /// </summary>
        public List<string> UserIdentifiers
        {
            set
            {
                _userIdentifiers = value;
                if (_presenters == null) return;
                foreach (var presenter in _presenters)
                {
                    presenter.UserIdentifiers = _userIdentifiers;
                }
            }
            get => _userIdentifiers;
        }

        public IMachineSettingsEx MachineSettings { get; set; }

        /// <summary>
        /// Asks the children in order and stops at the first one that returns true; the children
        /// after it are not asked.
        /// </summary>
        public bool DialSelected()
        {
            if (_presenters == null) return false;
            foreach (var presenter in _presenters)
            {
                var dial = presenter.DialSelected();
                if (dial)
                {
                    return true;
                }
            }

            return false;
        }

        public bool DialSelected(WellKnownSearchType phoneType)
        {
            if (_presenters == null) return false;
            foreach (var presenter in _presenters)
            {
                var dial = presenter.DialSelected(phoneType);
                if (dial)
                {
                    return true;
                }
            }

            return false;
        }

        public IResultItem GetSelectedResultItem()
        {
            return null;
        }

        public void ApplyPresence(IContactCardDetails details)
        {
        }

        public bool CalendarSupport
        {
            set => View.CalendarSupport = value;
        }

        public bool DetailsView
        {
            set => View.DetailsView = value;
        }

        public IContactCardView View { get; }

        private void OnLog(string format, params object[] args)
        {
            Log?.Invoke(this, new GenericInfoEventArgs("ContactCardPresenter: " + format, args));
        }

        public void TranslateUi()
        {
        }

        public void ApplyApplicationFont(System.Drawing.Font font)
        {
        }
    }
}
