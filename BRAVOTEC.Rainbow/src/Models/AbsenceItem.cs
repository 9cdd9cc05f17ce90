/*
 * Holds one absence entry (an id, a subject, a time range and a description), together with the
 * two views that display it, so that an absence list can show and edit it.
 */
namespace BRAVOTEC.Rainbow.Models
{
    #region Using Directives

    using EldaNix.Operator.ContactCard.Events;
    using EldaNix.Operator.ContactCard.Interfaces;
    using System;

    #endregion

    public class AbsenceItem : IAbsenceListItem
    {
        #region Public Events

        public event EventHandler<AbsenceActionEventArgs> Delete;

        public event EventHandler<AbsenceActionEventArgs> Modify;

        #endregion

        #region Public Constructors

        /// <summary>
        /// From starts at the current local time, while To stays at DateTime.MinValue until a
        /// caller sets it.
        /// </summary>
        public AbsenceItem()
        {
            Subject = string.Empty;
            Description = string.Empty;
            From = DateTime.Now;
        }

        #endregion

        #region Public Properties

        public long AbsenceId
        {
            get;
            set;
        }

        public string Subject
        {
            get;
            set;
        }

        public DateTime From
        {
            get;
            set;
        }

        public DateTime To
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public IItemView DetailView
        {
            get;
            set;
        }

        public IItemView ListView
        {
            get;
            set;
        }

        #endregion
    }
}
