/*
 * Collapses directory search results that describe the same entry into one item, then hands the
 * list to the next handler in the chain. Items are grouped by their merge hash, which also depends
 * on whether any item in the result is of the DialByName type. Within each group, the item with
 * the most searchables becomes the reference. Searchables, identifiers, empty text values, empty
 * image data and presence from the other group members are copied onto it. The references form a
 * new result that keeps the original search query.
 */
using System;
using System.Diagnostics;
using System.Linq;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Interface;

namespace EldaNix.Operator.UnifiedDirectoryImpl
{
    public class SearchResultMergingHandler : ISearchableResultHandler
    {
        private readonly ISearchableResultHandler _nextHandler;

        public SearchResultMergingHandler(ISearchableResultHandler nextHandler)
        {
            _nextHandler = nextHandler;
        }

        public void Process(UnifiedDirectoryResult result)
        {
            
            Trace.WriteLine(string.Format("Merge::Processing {0}...",result?.SearchQuery));
            // A null result becomes an empty one, so the grouping below yields no groups and the
            // empty result is forwarded as it is.
            result = result ?? new UnifiedDirectoryResult();
            // Saved because the result is replaced by a new instance whenever groups exist.
            var q = result.SearchQuery;

            

            // Computed once for the whole result so every item is hashed with the same flag; one
            // DialByName item can change how all items group.
            var hasDialByName = result.Any(x => x.Type == UnifiedDirectoryType.DialByName);
            var groupedResults = result.GroupBy(r => r.GetMergeHashCode(hasDialByName)).ToList();
            // Diagnostic only: logs each item's first name, last name and display name with its
            // hash, writing n/a for a missing value.
            foreach (var item in result)
            {
                var ss = item.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.DisplayName);
                var firstname = item.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FirstName);
                var lastname = item.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.LastName);

                Trace.WriteLine(
                    $"Hash for '{firstname?.Result.Data ?? "n/a"} {lastname?.Result.Data ?? "n/a"} {ss?.Result.Data ?? "n/a"}' [{item.Type}] is {item.GetMergeHashCode(hasDialByName)}");
            }
            if (groupedResults.Any())
            {
                result = new UnifiedDirectoryResult {SearchQuery = q};
                
                foreach (var g in groupedResults)
                {
                    // The item with the most searchables is the merge target; on a tie the earlier
                    // item in group order wins because the ordering is stable. Example: counts 3,
                    // 5, 5 pick the first item with 5.
                    var reference = g.OrderByDescending(x => x.Searchables.Count).First();
                    

                    if (g.Count() > 1)
                    {
                        Trace.WriteLine($"Merge::Setting {reference.Type} as reference item");
                        foreach (var i in g)
                        {
                            // Skips the reference itself and also any other member of the same
                            // directory type, so only items of other types contribute.
                            if (i.Type == reference.Type)
                                continue;

                            if (i.Searchables == null)
                                continue;

                            foreach (var searchable in i.Searchables)
                            {
                                // A search type the reference lacks is added as it is, and all of
                                // the contributing item's identifiers are copied, overwriting
                                // reference identifiers with the same key.
                                if (reference.Searchables.All(x => x.SearchType != searchable.SearchType))
                                {
                                    Trace.WriteLine($"Merge::Adding {searchable.SearchType} to reference item");
                                    reference.Searchables.Add(searchable);
                                    //also identifiers
                                    foreach (var id in i.Identifiers)
                                        reference.Identifiers[id.Key] = id.Value;
                                }
                                else
                                {
                                    // When both carry the type, text data only fills a reference
                                    // value that is null or empty; a non-empty reference value is
                                    // kept.
                                    if (!string.IsNullOrEmpty(searchable.Result.Data))
                                    {
                                        var refSearchable =
                                            reference.Searchables.FirstOrDefault(
                                                x => x.SearchType == searchable.SearchType);
                                        if (refSearchable != null)
                                        {
                                            if (string.IsNullOrEmpty(refSearchable.Result.Data))
                                            {
                                                Trace.WriteLine(
                                                    $"Merge::Replacing empty ref item {searchable.SearchType} with {searchable.Result.Data}");
                                                refSearchable.Result = searchable.Result;
                                                //also identifiers
                                                foreach (var id in i.Identifiers)
                                                    reference.Identifiers[id.Key] = id.Value;
                                            }
                                        }
                                    }
                                    else if (searchable.SearchType == WellKnownSearchType.ImageData)
                                    {
                                        // Image searchables without text data are checked for
                                        // bytes; any exception in this block is ignored and
                                        // merging moves on.
                                        try
                                        {
                                            if (searchable.BinaryResult.Length > 0 ||
                                                !string.IsNullOrEmpty(searchable.Result.Data))
                                            {
                                                var refSearchable =
                                                    reference.Searchables.FirstOrDefault(
                                                        x => x.SearchType == WellKnownSearchType.ImageData);
                                                if (refSearchable != null)
                                                {
                                                    // The reference image is replaced only when it has
                                                    // neither bytes nor text data.
                                                    if (refSearchable.BinaryResult.Length == 0 &&
                                                        string.IsNullOrEmpty(refSearchable.Result.Data))

                                                    {
                                                        Trace.WriteLine("Merge::Replacing empty ref image...");
                                                        refSearchable.BinaryResult = searchable.BinaryResult;
                                                        refSearchable.Result.Data = searchable.Result.Data;
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }

                            // Presence comes from the first contributing member that has one, in
                            // group order.
                            if (reference.Presence == null && i.Presence != null)
                            {
                                Trace.WriteLine($"Merge::Applying presence from {i.Type}");
                                reference.Presence = i.Presence;
                            }
                        }
                    }

                    // Single-item groups are added unchanged.
                    result.Add(reference);
                }
            }
            _nextHandler.Process(result);
        }

        /// <summary>
        /// Calendar responses are neither merged nor passed to the next handler.
        /// </summary>
        public void Process(ICalendarItemsResponse result)
        {
            
        }
    }
}
