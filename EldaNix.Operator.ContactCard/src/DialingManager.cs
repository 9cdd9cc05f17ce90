using System.Collections.Generic;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.Interfaces;

namespace EldaNix.Operator.ContactCard
{
    /// <summary>
    /// Dials for the contact card: the selection of the first presenter that can dial it, or a
    /// number given directly, such as a clicked item.
    /// </summary>
    public class DialingManager : IDialingManager
    {
        private readonly List<IDetailsPresenter> _presenters;
        private readonly IOperatorEngine _operatorEngine;

        public DialingManager(List<IDetailsPresenter> presenters, IOperatorEngine operatorEngine)
        {
            _presenters = presenters;
            _operatorEngine = operatorEngine;
        }

        /// <summary>
        /// Presenters are asked in list order; the first one that places a call ends the search.
        /// </summary>
        public bool DialSelected()
        {
            foreach (var presenter in _presenters)
            {
                if (presenter.DialSelected()) return true;
            }
            return false;
        }

        public bool Dial(string number)
        {
            if (string.IsNullOrEmpty(number)) return false;
            _operatorEngine.ExternalMakeCall(number, true, out var successful, true);
            return successful;
        }
    }
}
