using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.Search;
using EldaNix.Operator.UnifiedDirectoryImpl;
using UnifiedDirectoryFactory = EldaNix.Operator.UnifiedDirectoryExtension.UnifiedDirectoryFactory;
using EldaNix.Presence.Base.Interface;
using EldaNix.Presence.Base.Model;
using Xunit;

namespace EldaNix.Tests
{
    public class UnifiedDirectoryImplTests : IDisposable
    {
        /// <summary>
        /// xUnit disposes the class instance after each test, so this runs after every test here,
        /// not only the one that starts the console.
        /// </summary>
        public void Dispose() => UdConsole.Pause();

        /// <summary>A directory provider: parses the query and matches names by prefix, numbers exactly.</summary>
        internal class TestDirectory : ISearchableDirectory
        {
            private readonly UnifiedDirectoryDetails[] _entries;
            /// <summary>
            /// Every query string in arrival order. The tests count and compare it to prove which
            /// directories were asked, and how often. It is locked because searches call in from
            /// pool threads.
            /// </summary>
            public readonly List<string> Queries = new List<string>();
            /// <summary>
            /// Starts set, so searches pass at once. A test resets it to hold every Search call
            /// after its query is recorded, which keeps the search busy.
            /// </summary>
            public readonly ManualResetEvent Gate = new ManualResetEvent(true);

            public TestDirectory(UnifiedDirectoryType type, params UnifiedDirectoryDetails[] entries)
            {
                DirectoryType = type;
                _entries = entries;
            }

            public int Priority => 0;
            public bool SearchByFirstnameFirst { get; set; }
            public bool SearchEnabled { get; set; } = true;
            public UnifiedDirectoryType DirectoryType { get; }

            public UnifiedDirectoryResult Search(UnifiedDirectorySearchQuery query)
            {
                var info = query.QueryInfos[0];
                // Recorded before the gate wait, so a search held at the gate still counts as
                // asked.
                lock (Queries) Queries.Add(info.Query);
                Gate.WaitOne();
                // A lookup by id matches any identifier value of the entry, whatever directory
                // type keys it.
                if (info.FieldType == WellKnownSearchType.UniqueId)
                    return new UnifiedDirectoryResult(_entries.Where(e => e.Identifiers.ContainsValue(info.Query)));
                var parsed = new UnifiedDirectorySearchParser().Parse(info.Query);
                // Null when the query lists no searchables; then every type that
                // Searchable.IsPhone accepts counts as a number field.
                var numberFields = query.Searchables?.Where(x => x.IsSearchable).Select(x => x.SearchType).ToList();
                // A parsed number needs an exact match in a number field. Otherwise both the last
                // and first names must start with the parsed parts, ignoring case. An empty part
                // matches every name, since StartsWith("") is true. "lee, b" matches only Bob Lee.
                return new UnifiedDirectoryResult(_entries.Where(e => parsed.Number.Length > 0
                    ? e.Searchables.Any(s => (numberFields?.Contains(s.SearchType) ?? Searchable.IsPhone(s.SearchType)) && s.Result.Data == parsed.Number)
                    : e.GetValue(WellKnownSearchType.LastName).StartsWith(parsed.Lastname, StringComparison.OrdinalIgnoreCase)
                      && e.GetValue(WellKnownSearchType.FirstName).StartsWith(parsed.Firstname, StringComparison.OrdinalIgnoreCase)));
            }
        }

        /// <summary>
        /// Gathers handled results in a blocking collection, so the test thread can wait for a
        /// handler chain that runs on another thread. Calendar responses are dropped.
        /// </summary>
        private class Sink : ISearchableResultHandler
        {
            public readonly BlockingCollection<UnifiedDirectoryResult> Results = new BlockingCollection<UnifiedDirectoryResult>();
            public void Process(UnifiedDirectoryResult result) => Results.Add(result);
            public void Process(ICalendarItemsResponse result) { }
        }

        /// <summary>
        /// The identifier is keyed by the entry's own type. Fields become searchables in the order
        /// given.
        /// </summary>
        internal static UnifiedDirectoryDetails Entry(UnifiedDirectoryType type, string id, params (WellKnownSearchType, string)[] fields)
        {
            var entry = new UnifiedDirectoryDetails { Type = type };
            entry.Identifiers[type] = id;
            entry.Searchables.AddRange(fields.Select(f => new Searchable { SearchType = f.Item1, Result = new SearchableResult { Data = f.Item2 } }));
            return entry;
        }

        private static T Take<T>(BlockingCollection<T> items)
        {
            // Fails the test after 10 s instead of letting it hang.
            Assert.True(items.TryTake(out var item, 10000), "no search result within 10 s");
            return item;
        }

        internal static UnifiedDirectorySearch NewSearch(params ISearchableDirectory[] directories)
        {
            // The console gets results on its UI thread; here they come on the thread pool.
            SynchronizationContext.SetSynchronizationContext(null);
            // Created before any test subscribes its own Completed handlers. Delegates run in
            // subscription order, so the context reset below runs ahead of them on every
            // completion.
            var search = new UnifiedDirectorySearch(directories.ToList());
            // A pool thread may keep the WinForms context an earlier test's code left on it, which
            // Mono posts to the held test window: searches started from a completion (a nested
            // search, the pending rerun) must complete on the pool too.
            search.Completed += (s, a) => SynchronizationContext.SetSynchronizationContext(null);
            return search;
        }

        [Fact]
        public void SearchAcrossDirectoriesMergesAndSortsResults()
        {
            var ldap = new TestDirectory(UnifiedDirectoryType.Ldap,
                Entry(UnifiedDirectoryType.Ldap, "cn=bob", (WellKnownSearchType.FirstName, "Bob"), (WellKnownSearchType.LastName, "Lee")),
                Entry(UnifiedDirectoryType.Ldap, "cn=ann", (WellKnownSearchType.FirstName, "Ann"), (WellKnownSearchType.LastName, "Lee"),
                    (WellKnownSearchType.Email, "ann@x.org"), (WellKnownSearchType.Phone, "2001"), (WellKnownSearchType.Department, "")),
                Entry(UnifiedDirectoryType.Ldap, "cn=eve", (WellKnownSearchType.FirstName, "Eve"), (WellKnownSearchType.LastName, "Long")));
            // Same names as the Ldap Ann; the email differs only in case. The test expects the two
            // to merge into one row.
            var rainbowAnn = Entry(UnifiedDirectoryType.Rainbow, "r-ann", (WellKnownSearchType.FirstName, "Ann"), (WellKnownSearchType.LastName, "Lee"),
                (WellKnownSearchType.Email, "ANN@x.org"), (WellKnownSearchType.Mobile, "0170"), (WellKnownSearchType.Department, "Sales"));
            rainbowAnn.Presence = new StatusData { Identifier = "ann" };
            var rainbow = new TestDirectory(UnifiedDirectoryType.Rainbow, rainbowAnn);
            // Disabled, so the search must never ask it.
            var personal = new TestDirectory(UnifiedDirectoryType.Personal, Entry(UnifiedDirectoryType.Personal, "p1", (WellKnownSearchType.LastName, "Lee"))) { SearchEnabled = false };

            // Joined as the directory factory (019) joins them.
            var search = NewSearch(ldap, rainbow, personal);
            var sink = new Sink();
            // Merging wraps sorting, which wraps the sink: results are merged first, then sorted,
            // then delivered.
            var merge = new SearchResultMergingHandler(new SearchResultSortingHandler(sink));
            search.Completed += (s, a) => merge.Process(a.Result);

            search.Search(new UnifiedDirectorySearchQuery("Lee"));
            var result = Take(sink.Results);

            // The result carries the query that produced it.
            Assert.Equal("Lee", result.SearchQuery.QueryInfos[0].Query);
            Assert.Empty(personal.Queries);
            // One Ann from both directories, sorted ahead of Bob; Eve did not match.
            Assert.Equal(new[] { "Ann", "Bob" }, result.Select(x => ((UnifiedDirectoryDetails)x).GetValue(WellKnownSearchType.FirstName)));
            var ann = (UnifiedDirectoryDetails)result[0];
            // The merged Ann keeps the Ldap type and phone. It takes mobile and the department
            // from the Rainbow entry, because the Ldap department was empty. It also gains the
            // Rainbow id and presence.
            Assert.Equal(UnifiedDirectoryType.Ldap, ann.Type);
            Assert.Equal(("2001", "0170", "Sales"), (ann.GetValue(WellKnownSearchType.Phone), ann.GetValue(WellKnownSearchType.Mobile), ann.GetValue(WellKnownSearchType.Department)));
            Assert.Equal("r-ann", ann.Identifiers[UnifiedDirectoryType.Rainbow]);
            Assert.Same(rainbowAnn.Presence, ann.Presence);

            // "Last, First" and a search restricted to one directory.
            search.Search(new UnifiedDirectorySearchQuery("lee, b") { Directory = UnifiedDirectoryType.Ldap });
            Assert.Equal("Bob", ((UnifiedDirectoryDetails)Take(sink.Results).Single()).GetValue(WellKnownSearchType.FirstName));
            // Still one query from the first search: the restricted search left Rainbow alone.
            Assert.Single(rainbow.Queries);

            // A row picked by its ids asks only the directories named there.
            search.Search(new UnifiedDirectorySearchQuery(new Dictionary<UnifiedDirectoryType, string> { { UnifiedDirectoryType.Rainbow, "r-ann" } }));
            // The lookup by id hands on the directory's own entry object.
            Assert.Same(rainbowAnn, Take(sink.Results).Single());
            // Two from the name searches; the lookup naming only Rainbow did not reach Ldap.
            Assert.Equal(2, ldap.Queries.Count);
        }

        [Fact]
        public void SortOrderComesBeforeNames()
        {
            var sink = new Sink();
            var zed = Entry(UnifiedDirectoryType.Ldap, "z", (WellKnownSearchType.LastName, "Zed"));
            var abe = Entry(UnifiedDirectoryType.Ldap, "a", (WellKnownSearchType.LastName, "Abe"));
            // Zed keeps the default sort order, which sorts ahead of 2 even though "Abe" comes
            // first by name.
            abe.Searchables[0].SortOrder = 2;
            new SearchResultSortingHandler(sink).Process(new UnifiedDirectoryResult { abe, zed });
            Assert.Equal(new IUnifiedDirectoryResultItem[] { zed, abe }, Take(sink.Results));
        }

        [Fact]
        public void WhileBusyOnlyTheLatestQueryIsKeptAndRepeatRerunsIt()
        {
            var ldap = new TestDirectory(UnifiedDirectoryType.Ldap);
            // The first search now blocks inside Search, so the next two arrive while the search
            // is busy.
            ldap.Gate.Reset();
            var search = NewSearch(ldap);
            var done = new BlockingCollection<string>();
            search.Completed += (s, a) => done.Add(a.Result.SearchQuery.QueryInfos[0].Query);

            // Nothing to repeat before the first query.
            Assert.False(search.Repeat());
            search.Search(new UnifiedDirectorySearchQuery("first"));
            search.Search(new UnifiedDirectorySearchQuery("second"));
            search.Search(new UnifiedDirectorySearchQuery("third"));
            ldap.Gate.Set();

            // "second" was replaced by "third" while busy and never runs.
            Assert.Equal("first", Take(done));
            Assert.Equal("third", Take(done));
            // Repeat reruns the latest query and returns true.
            Assert.True(search.Repeat());
            Assert.Equal("third", Take(done));
            Assert.Equal(new[] { "first", "third", "third" }, ldap.Queries);
        }

        [Fact]
        public void SearchStartedWhileResultsAreHandledTimesOutEmpty()
        {
            var ldap = new TestDirectory(UnifiedDirectoryType.Ldap, Entry(UnifiedDirectoryType.Ldap, "cn=ann", (WellKnownSearchType.LastName, "Lee")));
            var search = NewSearch(ldap);
            // The wait for the running handler is bounded to 1 ms.
            var lookup = new UnifiedDirectorySearchQuery("Lee") { Timeout = 1 };
            UnifiedDirectoryResult lookupResult = null;
            var lookupDone = new ManualResetEvent(false);
            search.Completed += (s, a) =>
            {
                // Compared by reference: only this exact query object is the lookup.
                if (a.Result.SearchQuery == lookup)
                {
                    lookupResult = a.Result;
                    lookupDone.Set();
                    return;
                }
                // Like the portrait lookup: a follow-up search from inside the handler waits for
                // the handler to finish, at most its Timeout in milliseconds.
                search.Search(lookup);
                // Holding the handler until the lookup completes forces the lookup's 1 ms wait to
                // run out. It then completes empty without asking the directory.
                lookupDone.WaitOne(10000);
            };

            search.Search(new UnifiedDirectorySearchQuery("Lee"));

            Assert.True(lookupDone.WaitOne(10000));
            Assert.Empty(lookupResult);
            // Only the outer search reached the directory.
            Assert.Single(ldap.Queries);
        }

        [Fact]
        public void ASearchAfterAnAbortRunsAtOnce()
        {
            var ldap = new TestDirectory(UnifiedDirectoryType.Ldap, Entry(UnifiedDirectoryType.Ldap, "cn=ann", (WellKnownSearchType.LastName, "Lee")));
            var search = NewSearch(ldap);
            var done = new BlockingCollection<int>();
            search.Completed += (s, a) => done.Add(a.Result.Count);

            // Esc as a search starts: its worker sees the abort after passing the wait.
            search.Search(new UnifiedDirectorySearchQuery("Lee"));
            search.Abort();
            // Gives the aborted worker time to pass its wait before the next search starts.
            Thread.Sleep(200);
            // This search's wait for the previous one is bounded to 2000 ms.
            search.Search(new UnifiedDirectorySearchQuery("Lee") { Timeout = 2000 });

            // The first completion seen must be this search with its one hit.
            Assert.Equal(1, Take(done));
        }

        private class FailingDirectory : ISearchableDirectory
        {
            public int Priority => 0;
            public bool SearchByFirstnameFirst { get; set; }
            public bool SearchEnabled { get; set; } = true;
            public UnifiedDirectoryType DirectoryType => UnifiedDirectoryType.Rainbow;
            /// <summary>
            /// Always throws, standing for an unreachable server.
            /// </summary>
            public UnifiedDirectoryResult Search(UnifiedDirectorySearchQuery query) => throw new InvalidOperationException("server down");
        }

        [Fact]
        public void ADirectoryThatFailsKeepsTheHitsOfTheOthers()
        {
            var ldap = new TestDirectory(UnifiedDirectoryType.Ldap, Entry(UnifiedDirectoryType.Ldap, "cn=ann", (WellKnownSearchType.LastName, "Lee")));
            var search = NewSearch(ldap, new FailingDirectory());
            var done = new BlockingCollection<UnifiedDirectoryResult>();
            search.Completed += (s, a) => done.Add(a.Result);

            var query = new UnifiedDirectorySearchQuery("Lee");
            search.Search(query);
            var result = Take(done);

            // The throwing directory costs neither the query on the result nor the Ldap hit.
            Assert.Same(query, result.SearchQuery);
            Assert.Single(result);
        }

        [Fact]
        public void CallerNameFromNumberTakesTheFirstDirectoryThatKnowsIt()
        {
            var ldap = new TestDirectory(UnifiedDirectoryType.Ldap, Entry(UnifiedDirectoryType.Ldap, "cn=bob", (WellKnownSearchType.FirstName, "Bob"), (WellKnownSearchType.Mobile, "0171")));
            var rainbow = new TestDirectory(UnifiedDirectoryType.Rainbow, Entry(UnifiedDirectoryType.Rainbow, "r-ann",
                (WellKnownSearchType.FirstName, "Ann"), (WellKnownSearchType.LastName, "Lee"), (WellKnownSearchType.Mobile, "0170")));
            var personal = new TestDirectory(UnifiedDirectoryType.Personal,
                Entry(UnifiedDirectoryType.Personal, "p1", (WellKnownSearchType.FullName, "Ann L."), (WellKnownSearchType.Mobile, "0170")),
                Entry(UnifiedDirectoryType.Personal, "p2", (WellKnownSearchType.FullName, "Carl C."), (WellKnownSearchType.Business, "300")));
            // No Completed handlers are needed: the name lookup returns its answer directly.
            var search = new UnifiedDirectorySearch(new List<ISearchableDirectory> { ldap, rainbow, personal });

            // Both Rainbow and Personal know 0170; Rainbow comes first in the list and yields
            // "First Last".
            Assert.Equal("Ann Lee", search.GetNameFromNumber("0170"));
            // Rainbow already answered, so Personal was never asked.
            Assert.Empty(personal.Queries);
            // With no last name, the first name stands alone.
            Assert.Equal("Bob", search.GetNameFromNumber("0171"));
            // A Personal entry answers with its FullName, matched on a Business number.
            Assert.Equal("Carl C.", search.GetNameFromNumber("300"));
            // An unknown number gives an empty string, not null.
            Assert.Equal("", search.GetNameFromNumber("999"));
        }

        [Fact]
        public void SearchBarHitsFromBothDirectoriesAreMergedSortedAndShownAsListOrCard()
        {
            UdConsole.Start(UdConsole.Personal("Cid|Lee|2003", "Ann|Lee|2001"), UdConsole.Rainbow());

            // Ann Lee of both directories is one row, Rainbow's richer entry with the personal
            // entry's phone it lacks; rows go by last, then first name.
            UdConsole.Type("lee");
            UdConsole.Until(() => UdConsole.Rows.Count == 3, "three rows");
            Assert.Equal(new[] { "Ann Lee 2001", "Bob Lee 4712", "Cid Lee 2003" }, UdConsole.Rows);
            Assert.False(UdConsole.View.DetailsView);

            // One hit with an identifier opens the card; one without shows as a list.
            UdConsole.Type("bob");
            UdConsole.Until(() => UdConsole.View.DetailsView, "no card");
            UdConsole.Type("lee, c");
            UdConsole.Until(() => !UdConsole.View.DetailsView && UdConsole.Rows.Count == 1, "no single row");
            Assert.Equal("Cid Lee 2003", UdConsole.Rows.Single());
            // The caller's name for a number, from the first directory that knows it.
            Assert.Equal("Cid Lee", UnifiedDirectoryFactory.Instance.SearchManager.GetNameFromNumber("2003"));
        }
    }
}
