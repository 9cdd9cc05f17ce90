/*
 * Keeps personal directory entries in memory and mirrors changes to a file through a reader and
 * writer pair. Init, or Reload, replaces the list with what the reader returns and records its
 * hash. AddEntry and RemoveEntry change the list and rewrite the whole file with encryption on,
 * while SaveEntries replaces the list from outside. Each add re-sorts the list by last name, first
 * name and phone number. Duplicates are found through the entries' own Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.PersonalDirectory;
using EldaNix.Operator.PersonalDirectory.Storage;
using EldaNix.Operator.Interfaces;
using Microsoft.Win32;
using System.IO;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.PersonalDirectory
{
    public class PersonalDirectoryHandler : IPersonalDirectoryHandler, IPersonalDirectoryDataStore
    {
        /// <summary>
        /// The cap is checked by AddEntry and applied by GetAllEntries; lists passed to SaveEntries
        /// or returned by the reader are not limited.
        /// </summary>
        private const int MaxEntries = 120000;

        private readonly IPersonalDirectoryReader _reader;
        private readonly IPersonalDirectoryWriter _writer;
        private readonly IOperatorEngine _operatorEngine;
        private List<IUnifiedDirectoryResultItem> _entries;
        public PersonalDirectoryHandler(string path) : this(null, path) {}
        public PersonalDirectoryHandler(IOperatorEngine operatorEngine, string path)
        {
            _operatorEngine = operatorEngine;
            _entries = new List<IUnifiedDirectoryResultItem>();
            var provider = new StreamProvider(path);
            var extension = Path.GetExtension(path);
            // A .dat extension in any letter case selects A4059IPStoreReader. Every other path,
            // including one without an extension, uses PersonalDirectoryReader. Writing always
            // goes through PersonalDirectoryWriter on the same stream provider.
            if (extension != null && extension.ToLower() == ".dat")
                _reader = new A4059IPStoreReader(provider);
            else
                _reader = new PersonalDirectoryReader(provider);
            _writer = new PersonalDirectoryWriter(provider);
        }
        /// <summary>
        /// The operator engine stays null here. A null reader makes Init keep the empty list.
        /// </summary>
        public PersonalDirectoryHandler(IPersonalDirectoryReader reader, IPersonalDirectoryWriter writer)
        {
            _entries = new List<IUnifiedDirectoryResultItem>();
            _reader = reader;
            _writer = writer;
        }

        public void AddEntry(IUnifiedDirectoryResultItem entry)
        {
            // The limit is checked before the duplicate test, so at the cap even an entry that is
            // already stored throws.
            if (_entries.Count() >= MaxEntries)
                throw new OverflowException("Limit for number of stored entries: " + MaxEntries);
            // The type is set on the caller's entry before the duplicate test, so it changes even
            // when the entry is not added.
            entry.Type = UnifiedDirectoryType.ContactEntry;
            if (!_entries.Contains(entry))
            {
                _entries.Add(entry);
                _entries.Sort(OrderByNameAndNumber);
                _writer.Write(_entries, true);
            }
        }

        #region IPersonalDirectoryHandler

        public void RemoveEntry(IEnumerable<IUnifiedDirectoryResultItem> entry)
        {
            // Entries are matched through their Equals, as in AddEntry; the rest is rewritten,
            // even when nothing is left.
            var removed = entry.ToList();
            if (_entries.RemoveAll(x => removed.Contains(x)) > 0)
                _writer.Write(_entries, true);
        }

        public IEnumerable<IUnifiedDirectoryResultItem> GetAllEntries()
        {
            // Take is deferred: the result reads the list object that was current at this call, at
            // the time it is enumerated.
            return _entries.Take(MaxEntries);
        }

        #endregion

        public void SaveEntries(List<IUnifiedDirectoryResultItem> entries, bool encrypt = true)
        {
            // An empty list clears the entries in memory but writes nothing, so the file keeps its
            // earlier contents.
            _entries = entries.ToList();
            if (_entries.Any())
            {
                _writer.Write(entries, encrypt);
            }
        }

        /// <summary>
        /// Without a reader this is 0. Hash holds the value from the last Init, while CurrentHash
        /// asks the reader again on each read.
        /// </summary>
        public int GetCurrentHash() => _reader?.GetHash() ?? 0;

        /// <summary>
        /// Returns the live list, so changes made through it skip the limit, the sorting and the
        /// file writes.
        /// </summary>
        public List<IUnifiedDirectoryResultItem> Store=>_entries;

        public int Hash { get; set; }
        public int CurrentHash => GetCurrentHash();

        public void Init()
        {
            if (_reader != null)
            {
                // A null result from the reader becomes an empty list, so later calls never see a
                // null list.
                _entries = _reader.Read() ?? new List<IUnifiedDirectoryResultItem>();
                Hash = _reader.GetHash();
            }
        }

        public void Reload()
        {
            Init();
        }

        public bool HasAdminRights { get; set; }

        private int OrderByNameAndNumber(IUnifiedDirectoryResultItem a, IUnifiedDirectoryResultItem b)
        {
            var alastName = a.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.LastName);
            var blastName = b.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.LastName);

            var afirstName = a.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FirstName);
            var bfirstName = b.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FirstName);

            var aphone = a.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PhoneNumber);
            var bphone = b.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PhoneNumber);

            // Compares by last name, then first name, then phone, ignoring case under the
            // invariant culture. A missing value counts as empty and sorts first. For example,
            // "smith"/"Anna" and "Smith"/"anna" tie on both names and are ordered by phone number.
            var result = string.Compare(alastName?.Result?.Data ?? string.Empty, blastName?.Result?.Data ?? string.Empty, StringComparison.InvariantCultureIgnoreCase);
            if (result == 0)
            {
                result = string.Compare(afirstName?.Result?.Data ?? string.Empty, bfirstName?.Result?.Data ?? string.Empty, StringComparison.InvariantCultureIgnoreCase);
                if (result == 0)
                    result = string.Compare(aphone?.Result?.Data ?? string.Empty, bphone?.Result?.Data ?? string.Empty, StringComparison.InvariantCultureIgnoreCase);
            }

            return result;
        }
    }
}
