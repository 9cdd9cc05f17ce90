/*
 * Describes the result list view, which raises SelectedItemChanged, ItemSelected,
 * ResultColumnsChanged, RainbowMessage and RainbowInvite, translates its UI, takes a font and the
 * operator engine, and reports whether it has results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.Interfaces;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IResultViewContainer : IViewBase, IColorProfile
    {
        event EventHandler<ResultItemEventArgs> SelectedItemChanged;
        event EventHandler<ResultItemEventArgs> ItemSelected;
        event EventHandler<ResultColumnEventArgs> ResultColumnsChanged;
        event EventHandler<GenericInfoEventArgs> RainbowMessage;
        event EventHandler<GenericInfoEventArgs> RainbowInvite;

        void TranslateUi();

        /// <summary>
        /// Results arrive together with a list of contact card items, which are passed in with the
        /// results.
        /// </summary>
        void ApplyResults(IResultSet results, List<IContactCardItem> ccItems);

        bool HasResults { get; }

        /// <summary>
        /// The column set is write-only: callers push columns in and learn of changes through
        /// ResultColumnsChanged.
        /// </summary>
        List<IResultColumn> ResultColumns { set; }

        Font ApplicationFont { get; set; }

        IOperatorEngine OperatorEngine { get; set; }

        /// <summary>
        /// SetFocus returns bool; ApplyPresence takes presence from card details.
        /// </summary>
        bool SetFocus();
        void ApplyPresence(IContactCardDetails details);
    }
}
