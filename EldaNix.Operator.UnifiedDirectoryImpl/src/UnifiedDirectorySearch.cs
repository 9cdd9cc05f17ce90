/*
 * Runs directory lookups over a list of searchable directories, either synchronously to turn a
 * number into a name or on a BackgroundWorker that raises Completed with the merged results.
 * Search starts one worker at a time; a query that arrives while one runs becomes the pending
 * query and is replayed by the completion handler, and only the latest such query is kept. A
 * ManualResetEvent gates each worker so that it waits, up to the query timeout, until the previous
 * worker has finished. Abort clears the pending query and the busy flag, and the completion
 * handler then raises nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.UnifiedDirectoryImpl
{
    public class UnifiedDirectorySearch : IUnifiedDirectorySearchAsync
    {
        /// <summary>
        /// Directories are searched in list order, so earlier entries win in GetNameFromNumber and
        /// come first in merged results.
        /// </summary>
        private readonly List<ISearchableDirectory> _directories;
        private BackgroundWorker _worker;
        private readonly ManualResetEvent _syncronizedResetEvent;
        private bool _isSearchInProgress;
        /// <summary>
        /// Set by Abort and cleared only when the next Search actually starts a worker; both the
        /// worker and the completion handler check it.
        /// </summary>
        private bool _isAborted;
        /// <summary>
        /// Overwritten by each Search made while busy, so queued queries collapse to the most
        /// recent one.
        /// </summary>
        private UnifiedDirectorySearchQuery _pendingQuery;
        /// <summary>
        /// Copied from the query when its worker starts and read by WorkerDoWork as a WaitOne
        /// timeout in milliseconds.
        /// </summary>
        private int _searchTimeout;
        /// <summary>
        /// Holds the last started query that was not a company-directory search, for Repeat.
        /// </summary>
        private UnifiedDirectorySearchQuery _lastQuery;

        public UnifiedDirectorySearch(List<ISearchableDirectory> directories)
        {
            _directories = directories;
            _syncronizedResetEvent = new ManualResetEvent(true);
        }

        /// <summary>
        /// Returns false when no non-company query has started yet. Otherwise it goes through
        /// Search, which may only queue the query as pending.
        /// </summary>
        public bool Repeat()
        {
            if (_lastQuery == null) return false;
            Search(_lastQuery);
            return true;
        }

        /// <summary>
        /// The abort flag is set even when idle, though the next Search clears it. When busy, it
        /// also releases any worker blocked on the event. The running worker's completion sees the
        /// flag and raises no Completed.
        /// </summary>
        public void Abort()
        {
            _isAborted = true;
            if (_isSearchInProgress)
            {
                Trace.WriteLine("Search()::Aborting...");
                _pendingQuery = null;
                SetSearchInProgress(false);
                _syncronizedResetEvent.Set();
            }
        }

        public event EventHandler<UnifiedDirectoryResultArgs> Completed;

        /// <summary>
        /// Runs synchronously on the caller's thread, ignoring SearchEnabled and exceptions alike,
        /// with a 500 ms query. Only the first entry each directory returns is read. FullName wins;
        /// otherwise FirstName plus LastName joined by a space, or FirstName alone. For example,
        /// with no FullName, "Ana" and "Lind" give "Ana Lind". A directory whose first entry has
        /// neither name is passed over, and an empty string means no directory matched.
        /// </summary>
        public string GetNameFromNumber(string number)
        {
            var query = new UnifiedDirectorySearchQuery(number, UnifiedSearchType.ImCallerId)
            {
                Timeout = 500,
                Searchables = new List<ISearchable>
                {
                    new Searchable()
                    {
                        // Only the three phone types are marked searchable; the three name types
                        // are listed with IsSearchable false.
                        SearchType = WellKnownSearchType.Business,
                        IsSearchable = true
                    },
                    new Searchable()
                    {
                        SearchType = WellKnownSearchType.Home,
                        IsSearchable = true
                    },
                    new Searchable()
                    {
                        SearchType = WellKnownSearchType.Mobile,
                        IsSearchable = true
                    },
                    new Searchable()
                    {
                        SearchType = WellKnownSearchType.FullName,
                        IsSearchable = false
                    },
                    new Searchable()
                    {
                        SearchType = WellKnownSearchType.LastName,
                        IsSearchable = false
                    },
                    new Searchable()
                    {
                        SearchType = WellKnownSearchType.FirstName,
                        IsSearchable = false
                    },
                }
            };

            foreach (var directory in _directories)
            {
                var result = directory.Search(query);
                if (result != null && result.Any())
                {
                    var searchables = result.First().Searchables;
                    var fullName = searchables?.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FullName);
                    if (!string.IsNullOrWhiteSpace(fullName?.Result?.Data))
                        return fullName?.Result?.Data;
                    var firstName = searchables?.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FirstName);
                    if (!string.IsNullOrWhiteSpace(firstName?.Result?.Data))
                    {
                        var lastName = searchables?.FirstOrDefault(x => x.SearchType == WellKnownSearchType.LastName);
                        return string.IsNullOrWhiteSpace(lastName?.Result?.Data) ? firstName.Result.Data : $"{firstName.Result.Data} {lastName.Result.Data}";
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// With no Completed subscriber the query is neither run nor queued, only logged. The busy
        /// flag is set before the worker starts, so a second call made straight after is queued as
        /// pending.
        /// </summary>
        public void Search(UnifiedDirectorySearchQuery query)
        {
            foreach (var i in query.QueryInfos)
            {
                Trace.WriteLine($"UD Search()::[{i.FieldType}] => {i.Query ?? string.Empty}");
            }

            if (Completed == null)
            {
                return;
            }

            if (IsSearchInProgress())
            {
                _pendingQuery = query;
                return;
            }

            _isAborted = false;
            _pendingQuery = null;
            _searchTimeout = query.Timeout;
            if (query.Type != UnifiedSearchType.CompanyDirectory)
                _lastQuery = query;
            SetSearchInProgress(true);

            // The cursor set here is restored to Default by the completion handler.
            Cursor.Current = Cursors.AppStarting;
            // A new worker is made for each search, and _worker keeps only the newest so stale
            // completions can be told apart.
            _worker = new BackgroundWorker();
            _worker.DoWork += new DoWorkEventHandler(WorkerDoWork);
            _worker.RunWorkerCompleted += WorkerRunWorkerCompleted;
            _worker.RunWorkerAsync(query);
        }

        /// <summary>
        /// The lock object is static, so every instance shares it.
        /// </summary>
        private static readonly object SearchProgressLock = new object();

        private void SetSearchInProgress(bool isSearching)
        {
            lock (SearchProgressLock)
            {
                _isSearchInProgress = isSearching;
            }
        }

        private bool IsSearchInProgress()
        {
            lock (SearchProgressLock)
            {
                return _isSearchInProgress;
            }
        }

        /// <summary>
        /// Runs on a background thread, and every path puts a UnifiedDirectoryResult carrying the
        /// query into e.Result, even if it is empty.
        /// </summary>
        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var query = e.Argument as UnifiedDirectorySearchQuery;
            var result = new UnifiedDirectoryResult {SearchQuery = query};

            if (query == null)
            {
                e.Result = result;
                return;
            }

            // Timeout is in milliseconds, as the query defines it. The event starts
            // signalled, so the first search passes at once; each worker resets it and the
            // completion handler sets it again.
            if (!_syncronizedResetEvent.WaitOne(_searchTimeout))
            {
                Trace.WriteLine($" UD: Timed out ({_searchTimeout}ms)...");
                // A timed-out run still returns its empty result, and Completed reports it as a
                // normal, empty search.
                _syncronizedResetEvent.Reset();
                e.Result = result;
                return;
            }

            // Reset here so the next worker blocks until this run's completion sets the event
            // again.
            _syncronizedResetEvent.Reset();
            if (_isAborted)
            {
                Trace.WriteLine("UD: Aborted...");
                // Set again as Abort left it: an aborted run's completion does not set it.
                _syncronizedResetEvent.Set();
                e.Result = result;
                return;
            }

            // Unique-id lookups replace the general search entirely. Each key picks the first
            // enabled directory of that type, and keys with no such directory are skipped.
            if (query.UniqueIds != null && query.UniqueIds.Any())
            {
                foreach (var uniqueId in query.UniqueIds)
                {
                    var directory =
                        _directories.FirstOrDefault(x => x.DirectoryType == uniqueId.Key && x.SearchEnabled);
                    if (directory != null)
                    {
                        // Each pass rewrites the caller's QueryInfos to a single UniqueId entry.
                        // The same object may be held as _lastQuery, so Repeat would send the
                        // rewritten infos.
                        query.QueryInfos.Clear();
                        query.QueryInfos.Add(new UnifiedDirectoryQueryInfo()
                        {
                            Query = uniqueId.Value,
                            FieldType = WellKnownSearchType.UniqueId
                        });
                        try
                        {
                            var uniqueResult = directory.Search(query);
                            if (uniqueResult != null && uniqueResult.Count > 0)
                            {
                                Trace.WriteLine($"UD::Adding {uniqueResult.Count} entries from {uniqueResult[0].Type}...");
                                result.AddRange(uniqueResult);
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine($"Unable to perform search of directory: {directory}");
                            Trace.WriteLine(ex);
                        }
                    }
                }
                e.Result = result;
                return;
            }


            // Logging only; it applies the same enabled and directory filter as the loop below.
            _directories.ForEach(directory => Trace.WriteLineIf(directory.SearchEnabled && (
                                                                    query.Directory == UnifiedDirectoryType.None ||
                                                                    query.Directory == directory.DirectoryType),
                $"UD::Will perform search in {directory}"));

            foreach (var directory in _directories)
            {
                try
                {
                    if (!directory.SearchEnabled)
                    {
                        continue;
                    }

                    // UnifiedDirectoryType.None means every enabled directory; any other value
                    // limits the search to directories of that type.
                    if (query.Directory != UnifiedDirectoryType.None)
                    {
                        if (directory.DirectoryType != query.Directory)
                        {
                            continue;
                        }
                    }

                    var directoryResult = directory.Search(query);
                    if (directoryResult != null && directoryResult.Count > 0)
                    {
                        Trace.WriteLine(
                            $"UD::Adding {directoryResult.Count} entries from {directoryResult[0].Type}...");
                        result.AddRange(directoryResult);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Unable to perform search of directory: {directory}");
                    Trace.WriteLine($"Error: ");
                    Trace.WriteLine(ex);
                    // A failure in any one directory is logged and the remaining directories are
                    // still searched.
                    continue;
                }
            }

            e.Result = result;
        }

        /// <summary>
        /// BackgroundWorker raises this on the synchronization context that started the worker.
        /// </summary>
        private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A worker superseded by a newer search after Abort has nothing left to report.
            if (!ReferenceEquals(sender, _worker))
                return;
            // Cleared before Completed is raised, so a Search called from a handler starts a
            // worker at once instead of queueing.
            SetSearchInProgress(false);
            if (!_isAborted)
            {
                if (e.Result is UnifiedDirectoryResult result)
                {
                    Completed?.Invoke(this, new UnifiedDirectoryResultArgs(result));
                }

                // Set after Completed so the next worker, including the pending one started below,
                // passes its wait.
                _syncronizedResetEvent.Set();

                if (_pendingQuery != null)
                {
                    Trace.WriteLine("Rerunning pending search...");
                    Search(_pendingQuery);
                }
            }
            else
            {
                // The event is not set on this path; Abort and the worker's abort branch set it.
                Trace.WriteLine("WorkerRunWorkerCompleted: Aborted...");
            }

            // Reached in both branches, but a superseded worker returns before it and leaves the
            // cursor unchanged.
            Cursor.Current = Cursors.Default;
        }
    }
}
