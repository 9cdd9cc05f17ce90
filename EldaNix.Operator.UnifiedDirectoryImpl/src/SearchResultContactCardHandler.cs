/*
 * Turns unified directory search results into contact card updates. Process is the entry point: a
 * result with exactly one identified item is shown as a single contact and gets a portrait, taken
 * from image data already in the result or requested through follow-up History searches on the
 * search manager. Any other non-History result is flattened into a ResultSet of header columns and
 * rows. History-type results only update the portrait. Paths that show new results clear the card
 * first, and errors raised while applying are traced instead of thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using EldaNix.Operator.ContactCard.Interfaces;
using UnifiedDirectoryResult = EldaNix.Operator.UnifiedDirectory.UnifiedDirectoryResult;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.ContactCard;
using EldaNix.Presence.Base.Interface;

namespace EldaNix.Operator.UnifiedDirectoryImpl
{
    public class SearchResultContactCardHandler : ISearchableResultHandler, IClearSearchResultHandler
    {
        private readonly IContactCard _contactCard;
        private readonly IUnifiedDirectorySearchAsync _searchManager;

        public SearchResultContactCardHandler(IContactCard contactCard, 
            IUnifiedDirectorySearchAsync searchManager)
        {
            _contactCard = contactCard;
            _searchManager = searchManager;
        }
        
        /// <summary>
        /// Null results are ignored, and any exception from the apply steps is written to the
        /// trace, so a failed update leaves the card in whatever state it had reached.
        /// </summary>
        public void Process(UnifiedDirectoryResult result)
        {
            if(result == null)
                return;
            
            try
            {
                ApplyResults(result);
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("Process():Error:{0}", e));
            }
        }

        private void ApplyResults(UnifiedDirectoryResult results)
        {
            // An empty History result means no portrait came back, so the card is left untouched;
            // an empty result of any other type falls through to the multi-result path and shows
            // an empty set.
            if (results.Count == 0 && results.SearchQuery.Type == UnifiedSearchType.History)
            {
                return;
            }

            // Only one item that has identifiers counts as a single contact; one item without
            // identifiers is still shown as a one-row table.
            if (results.Count == 1 && results[0].Identifiers.Any())
            {
                var details = results[0] as UnifiedDirectoryDetails;

                // History results are treated as portrait replies and only update the image, never
                // the card contents.
                if (results.SearchQuery.Type == UnifiedSearchType.History)
                {
                    ApplyUserImage(details);
                }
                else
                {
                    ApplySingleResult(details);

                    var queryImage = details?.Searchables?.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PortraitImageData);
                    if (queryImage != null)
                    {
                        // The portrait counts as present if either its text data or its binary
                        // data is non-empty; only then is the follow-up search skipped.
                        if (!string.IsNullOrEmpty(queryImage.Result?.Data) || queryImage.BinaryResult.Length > 0)
                        {
                            ApplyUserImage(details);
                            return;
                        }
                    }
                    
                    RetrieveUserImage(details);
                }
            }
            else
            {
                ApplyMultipleResults(results);
            }
        }
        
        private void RetrieveUserImage(IUnifiedDirectoryResultItem details)
        {
            // Each follow-up query is keyed by an identifier value, so without identifiers there
            // is nothing to search for.
            if (!details.Identifiers.Any())
                return;
            
            var queryImage = details.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PortraitImageData);
            var sipUri = details.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.SIPUri);
            if (queryImage == null || sipUri == null) 
                return;

            // The SIP searchable object is changed in place to require an exact match and is then
            // reused as the query's criterion.
            sipUri.Filter = SearchFilter.eq;
            foreach (var pair in details.Identifiers)
            {
                // One History query is issued for each identifier from the two Skype directories
                // or the FriendOfAFriend directory; identifiers of other directory types are
                // skipped, so up to three searches can be sent.
                switch (pair.Key)
                {
                    case UnifiedDirectoryType.SkypeFederated:
                    case UnifiedDirectoryType.SkypeOnPremises:
                    case UnifiedDirectoryType.FriendOfAFriend:
                    {
                        var query = new UnifiedDirectorySearchQuery(pair.Value, UnifiedSearchType.History, WellKnownSearchType.SIPUri)
                        {
                            Directory = pair.Key,
                            Timeout = 1000,
                            Searchables = new List<ISearchable>
                            {
                                sipUri,
                                queryImage
                            }
                        };
                        _searchManager.Search(query);
                        break;

                    }
                }
            }
        }

        private IResultSet ToResultSet(UnifiedDirectoryResult results)
        {
            // The header template starts as an empty item with zero searchables, so the first item
            // with at least one searchable replaces it.
            var current = new UnifiedDirectoryDetails {Searchables = new List<ISearchable>()};
            
            foreach (var item in results)
            {
                // Strict greater-than keeps the earliest item on ties: with items of 3, 5 and 5
                // searchables the second one becomes the template. Once current is not a
                // UnifiedDirectoryDetails it is null, the comparison is false and it is never
                // replaced again.
                if (item.Searchables.Count > current?.Searchables?.Count)
                {
                    current = item as UnifiedDirectoryDetails;
                }
            }

            var set = new ResultSet {
                Searched = GetSearched(results.SearchQuery),
                UnifiedSearchType = results.SearchQuery.Type,
                Headers = results.Count > 0 ? GetHeaders(current) : new List<IResultAttribute>()
            };
            
            ApplyResultItems(set, results);

            return set;
        }
        
        private string GetSearched(UnifiedDirectorySearchQuery query)
        {
            if(query?.QueryInfos == null)
                return string.Empty;

            // Query strings are joined with single spaces and trimmed, so queries "John" and
            // "Smith" give "John Smith".
            return query.QueryInfos.Aggregate(string.Empty, (current, queryInfo) => current + " " + queryInfo.Query).Trim();
        }
        
        private void ApplyResultItems(IResultSet set, UnifiedDirectoryResult results)
        {
            foreach (var item in results)
            {
                var item1 = item as UnifiedDirectoryDetails;
                // Items that are not UnifiedDirectoryDetails or have no searchables get no row at
                // all.
                if (item1?.Searchables == null)
                    continue;

                var result = new ResultItem
                {
                    Directory = item.Type,
                    Presence = item.Presence,
                    UniqueIds = item1.Identifiers
                };

                foreach (var searchable in item1.Searchables)
                {
                    // A cell is added only when its search type has a header, which keeps rows
                    // aligned with the columns and drops system search types filtered out of the
                    // headers.
                    var header = set.Headers.FirstOrDefault(x => x.SearchType == searchable.SearchType);
                    if (header == null)
                        continue;
                    
                    var phoneNumber = searchable.Result?.Data ?? string.Empty;
                    var displayedNumber = searchable.Result?.Displayed ?? string.Empty;

                    result.Attributes.Add(new ResultAttribute
                    {
                        SearchType = searchable.SearchType, Text = phoneNumber?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? string.Empty,
                        DisplayedText = displayedNumber
                    });
                }
                set.Items.Add(result);
            }
        }
 
        private string GetPhoneNumber(List<UnifiedDirectoryPhone> phones, PhoneType type, out string displayedNumber)
        {
            displayedNumber = string.Empty;
            if (phones == null || !phones.Any()) return string.Empty;
            // A phone matches when all of its type flags fall within the requested flags: asking
            // for A|B matches a phone typed A, but not one typed A|C. The first match in list
            // order wins.
            var number = phones.FirstOrDefault(x => x.Type == (x.Type & type));
            // The out value is always set, and it is empty when no phone matches.
            displayedNumber = number?.DisplayedNumber ?? string.Empty;
            return number?.Number ?? string.Empty;
        }

        private List<IResultAttribute> GetHeaders(UnifiedDirectoryDetails result)
        {
            var headers = new List<IResultAttribute>();
            // An empty template yields no headers at all, not even the Status column.
            if (result.Searchables == null || result.Searchables.Count == 0)
                return headers;
            headers.Add(new ResultAttribute
            {
                AttributeType = EldaNix.Operator.ContactCard.Enums.ResultAttributeType.Status,
                Text = "Status"
            });
            // After the Status column, each non-system searchable of the template becomes a Button
            // column titled with its search type name, in the template's order.
            headers.AddRange(result.Searchables.Select(searchable => new ResultAttribute
            {
                Text = searchable.SearchType.ToString(),
                AttributeType = EldaNix.Operator.ContactCard.Enums.ResultAttributeType.Button,
                SearchType = searchable.SearchType
            }).Where(x => !Searchable.IsSystemSearchType(x.SearchType)));
            return headers;
        }

        private void ApplyUserImage(UnifiedDirectoryDetails details)
        {
            var image = details.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PortraitImageData);
            Image portraitImage = null;
            // Binary portrait data takes precedence; base64 text is decoded only when no binary
            // data is present.
            if (image?.BinaryResult.Length > 0)
            {
                portraitImage = GetImage(image.BinaryResult);
            }
            else
            {
                if (!string.IsNullOrEmpty(image?.Result?.Data))
                {
                    portraitImage = GetImage(image.Result.Data);
                }
            }

            // The card is updated only when decoding succeeded, so a bad or missing image leaves
            // the existing portrait unchanged.
            if (portraitImage != null)
            {
                _contactCard.ApplyUserImage(new ContactCardDetails {DirectoryType = details.Type, UserImage = portraitImage});
            }
        }

        private Image GetImage(string base64PayLoad)
        {
            try
            {
                // Invalid base64 throws a format exception, which is caught here and reported as
                // no image.
                return GetImage(Convert.FromBase64String(base64PayLoad));
            }
            catch
            {
                return null;
            }
        }
        
        private Image GetImage(byte[] bytes)
        {
            MemoryStream stream = null;
            try
            {
                stream = new MemoryStream(bytes);
                // The image reads from the stream for its lifetime, so it is closed only when decoding fails.
                return Image.FromStream(stream);
            }
            catch
            {
                stream?.Close();
                return null;
            }
        }

        private void ApplySingleResult(UnifiedDirectoryDetails details)
        {
            // The card is cleared before the null check, so a single result that is not
            // UnifiedDirectoryDetails still leaves the card blank.
            _contactCard.Clear();
            if (details == null)
                return;
            System.Diagnostics.Trace.WriteLine("SearchResultContactCardHandler()::Applying single result...");
            _contactCard.ApplyResult(details);
        }

        private void ApplyMultipleResults(UnifiedDirectoryResult results)
        {
            _contactCard.Clear();
            System.Diagnostics.Trace.WriteLine(string.Format("SearchResultContactCardHandler()::Applying {0} results...", results.Count));
            _contactCard.ApplyResults(ToResultSet(results));
        }

        /// <summary>
        /// Calendar responses are ignored by this handler.
        /// </summary>
        public void Process(ICalendarItemsResponse result)
        {
        }

        public void Clear()
        {
            _contactCard.Clear();
        }
    }
}
