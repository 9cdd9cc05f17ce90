/*
 * Orders directory result items and passes them to the next handler as a new result that keeps the
 * original search query. Items are ordered by the lowest SortOrder among their searchables, then
 * by last name, then by first name.
 */
using System.Linq;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Interface;

namespace EldaNix.Operator.UnifiedDirectoryImpl
{
    public class SearchResultSortingHandler : ISearchableResultHandler
    {
        private readonly ISearchableResultHandler _nextHandler;

        public SearchResultSortingHandler(ISearchableResultHandler nextHandler)
        {
            _nextHandler = nextHandler;
        }

        public void Process(UnifiedDirectoryResult result)
        {
            result = result ?? new UnifiedDirectoryResult();
            var q = result.SearchQuery;

            // An item with no searchables gets key 0, and a missing name compares as an empty
            // string, so it sorts before named items with equal sort order. Example: sort orders 2
            // and 1 give key 1.
            result = new UnifiedDirectoryResult(
                result.OrderBy(x => x.Searchables.OrderBy(y => y.SortOrder).FirstOrDefault()?.SortOrder??0)
                    .ThenBy(x => x.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.LastName)?.Result?.Data ?? string.Empty)
                    .ThenBy(x => x.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.FirstName)?.Result?.Data ?? string.Empty)
                    .ToList()){SearchQuery = q};

            _nextHandler.Process(result);
            
        }

        /// <summary>
        /// Calendar responses are ignored and not forwarded.
        /// </summary>
        public void Process(ICalendarItemsResponse result)
        {
            
        }
    }
}
