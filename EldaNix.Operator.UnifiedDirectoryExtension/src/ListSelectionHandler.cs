/*
 * Reacts to selection events in the directory result list, forwarding details and hide requests to
 * a pluggable applier and dialing the chosen entry when a row is opened. The applier is never
 * null: a do-nothing NullSearchApplyDetails stands in until a real one is set, and again whenever
 * null is assigned.
 */
using System.Collections.Generic;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.Presenters;
using EldaNix.Operator.UnifiedDirectoryImpl.Presenters;

namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    public class ListSelectionHandler : IListSelectionHandler
    {
        private readonly IEnumerable<ISearchableDirectory> _directories;
        private readonly IDialingManager _dialingManager;

        private ISearchApplyDetails _detailsApplier;

        public ListSelectionHandler(IEnumerable<ISearchableDirectory> directories, IDialingManager dialingManager)
        {
            _directories = directories;
            _dialingManager = dialingManager;

            _detailsApplier = new NullSearchApplyDetails();
        }
        
        /// <summary>
        /// Write-only; assigning null installs a fresh null applier, so the row methods can call it
        /// without checks.
        /// </summary>
        public ISearchApplyDetails RowSelectionInvoker
        {
            set => _detailsApplier = value ?? new NullSearchApplyDetails();
        }
        
        public void RowSelected(IUnifiedDirectoryResultItem selectedResultItem)
        {
            // Calendar rows do nothing on plain selection, while every other type clears the
            // details view by applying null.
            if (selectedResultItem.Type == UnifiedDirectoryType.CalendarDirectory)
            {
            }
            else
            {
                _detailsApplier.ApplyDetails(null);
            }
        }

        public void RowManuallySelected(IUnifiedDirectoryResultItem selectedResultItem)
        {
            // Only calendar rows react to a manual selection, by hiding the list.
            if (selectedResultItem.Type == UnifiedDirectoryType.CalendarDirectory)
            {
                _detailsApplier.HideList();
            }
        }

        public void RowOpened(IUnifiedDirectoryResultItem selectedResultItem)
        {
            // NullPhone is a shared sentinel compared by reference, so rows without a number are
            // not dialed.
            if (!ReferenceEquals(selectedResultItem.PhoneNumber, UnifiedDirectoryPhone.NullPhone))
            { _dialingManager.MakeCall(selectedResultItem.PhoneNumber, selectedResultItem.Type); }
        }
        
        internal class NullSearchApplyDetails : ISearchApplyDetails
        {
            public void ApplyDetails(UnifiedDirectoryDetails result)
            {
            }

            public void HideList()
            {
            }

            public void ApplyCalendarDetails(EldaNix.Presence.Base.Interface.ICalendarItemsResponse result)
            {
            }
        }
    }
}
