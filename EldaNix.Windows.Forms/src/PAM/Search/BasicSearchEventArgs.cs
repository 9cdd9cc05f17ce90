/*
 * Holds the payloads of the basic search flow. One carries the typed criteria with a Cancel flag
 * when a search is requested; the other carries the chosen result rows when the search completes.
 */
using System;

namespace EldaNix.Windows.Forms.PAM.Search
{
    /// <summary>
    /// Arguments for the Basic Search event.
    /// </summary>
    public class BasicSearchEventArgs : EventArgs
    {
        public string SearchCriteria;
        public bool Cancel;

        public BasicSearchEventArgs(string criteria)
        {
            SearchCriteria = criteria;
            // Cancel always starts false.
            Cancel = false;
        }
    }

    public class BasicSearchCompleteEventArgs : EventArgs
    {
        public BasicSearchResultRow[] SelectedRows;

        public BasicSearchCompleteEventArgs(BasicSearchResultRow[] rows)
        {
            // Keeps the array reference as given; the search form builds a new array from its
            // checked items.
            SelectedRows = rows;
        }
    }
}
