/*
 * Searches an in-memory personal directory for a unified directory query and returns at most 1000
 * matching items. Search takes the first UnifiedDirectorySearch entry of the query and parses its
 * text through the injected parser. It reloads the data store when Hash differs from CurrentHash,
 * then filters the store with one of three per-item predicates: Contains when the raw query holds
 * a "*", Equals for exact searches and StartsWith otherwise. Each predicate reads first name, last
 * name and phone number from the item's searchables and treats a missing one as empty. Equals and
 * StartsWith shorten phone numbers stored with a leading "+" by the engine's country and area
 * access codes before comparing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.Search;

namespace EldaNix.Operator.PersonalDirectory
{
  public class PersonalDirectorySearchHandler : ISearchableDirectory
  {
    private const int MaxResults = 1000;
    private const string Wildcard = "*";
    private readonly IPersonalDirectoryDataStore _dataStore;
    private readonly IUnifiedDirectorySearchParser _searchParser;
    /// <summary>
    /// Used only for its AccessCodes. A null engine or null codes simply skip the prefix stripping.
    /// </summary>
    private readonly IOperatorEngine _operatorEngine;

    public PersonalDirectorySearchHandler(IPersonalDirectoryDataStore dataStore, IUnifiedDirectorySearchParser searchParser, IOperatorEngine operatorEngine)
    {
      _dataStore = dataStore;
      _searchParser = searchParser;
      _operatorEngine = operatorEngine;
    }

    /// <summary>
    /// Case- and culture-insensitive match, used on phone numbers against the parsed query number.
    /// </summary>
    private bool Contains(string input, string pattern)
    {
      var regexPattern = WildcardToRegex(pattern);

      return Regex.IsMatch(input, regexPattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    }

    /// <summary>
    /// Without a "*" the pattern is escaped and used literally, so Contains then matches it anywhere in
    /// the input; with one the pattern is anchored and each "*" becomes ".*", e.g. "55*" becomes
    /// "^55.*$".
    /// </summary>
    private string WildcardToRegex(string pattern)
    {
      var result = pattern.Contains(Wildcard) ? "^" + Regex.Escape(pattern).Replace("\\" + Wildcard, ".*") + "$" : Regex.Escape(pattern);

      return result;
    }

    public int Priority
    { 
      get
      {
        return 0;
      }
    }

    public bool SearchByFirstnameFirst { get; set; }

    public bool SearchEnabled { get; set; }

    public UnifiedDirectoryType DirectoryType
    { 
      get
      {
        return UnifiedDirectoryType.Personal;
      }
    }

    public UnifiedDirectoryResult Search(UnifiedDirectorySearchQuery query)
    {
      // Queries with no UnifiedDirectorySearch entry, and combo searches, are not served here: the
      // result carries the query back but holds no items.
      if (query.QueryInfos.All(x => x.FieldType != WellKnownSearchType.UnifiedDirectorySearch) || query.IsComboSearch)
      {
        return new UnifiedDirectoryResult {SearchQuery = query};
      }

      var queryInfo = query.QueryInfos.FirstOrDefault(x => x.FieldType == WellKnownSearchType.UnifiedDirectorySearch);
      // Only the first matching entry is used. The null fallback hands the parser an empty string
      // rather than null.
      var parsedQuery = _searchParser.Parse(queryInfo?.Query ?? string.Empty, WellKnownSearchType.None);

      // The reload runs before the store is read, so the filter below sees the current contents.
      if (_dataStore.Hash != _dataStore.CurrentHash)
      {
        System.Diagnostics.Trace.WriteLine("Hash has changed, reloading store...");
        _dataStore.Reload();
      }

      // The wildcard test looks at the parser's OriginalQuery, so a "*" anywhere selects Contains
      // even when the search type is Exact.
      var items = parsedQuery.OriginalQuery.Contains(Wildcard)
                  ? _dataStore.Store.Where(x => Contains(x, parsedQuery))
                  : query.Type == UnifiedSearchType.Exact 
                    ? _dataStore.Store.Where(x => Equals(x, parsedQuery))
                    : _dataStore.Store.Where(x => StartsWith(x, parsedQuery));

      // When the result is enumerated, Take stops after the first 1000 matches in store order, so
      // the predicates do not run over the rest of the store.
      return new UnifiedDirectoryResult(items.Take(MaxResults)) { SearchQuery = query };
    }

    /// <summary>
    /// Wildcard predicate. An item matches when every query word hits its first or last name, or,
    /// failing that, when the parsed number wildcard-matches its phone.
    /// </summary>
    private bool Contains(IUnifiedDirectoryResultItem item, SearchParserResult query)
    {
      var firstName = item.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.OperatorDirectorySearchFirstName)?.Result?.Data.ToLower() ?? string.Empty;
      var lastName = item.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.OperatorDirectorySearchLastName)?.Result?.Data.ToLower() ?? string.Empty;
      var phoneNumber = item.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.OperatorDirectorySearchPhoneNumber)?.Result?.Data ?? string.Empty;

      var words = new List<KeyValuePair<SearchFilter, string>>();
      foreach (var word in query.Words)
      {
        // A word is mapped to a filter by where its stars sit: "ab*" becomes StartsWith, "*ab" and
        // "*ab*" become EndsWith, "a*b" becomes Both, and a word with no star becomes Exact.
        var f = word.StartsWith(Wildcard) ? SearchFilter.EndsWith : word.EndsWith(Wildcard) ? SearchFilter.StartsWith : word.Contains(Wildcard) ? SearchFilter.Both : SearchFilter.Exact;
        if (f == SearchFilter.Both)
        {
          // Splitting on "*" turns "a*b" into a StartsWith "a" filter and an EndsWith "b" filter.
          var w = word.Split(Wildcard.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
          if (w.Length > 1)
          {
            words.Add(new KeyValuePair<SearchFilter, string>(SearchFilter.StartsWith, w[0].ToLower()));
            words.Add(new KeyValuePair<SearchFilter, string>(SearchFilter.EndsWith, w[1].ToLower()));
          }
        }
        else
        {
          // Every star is removed, so "*ab*" is tested as EndsWith "ab". Names were lowercased
          // above, so the value is lowercased to match them.
          words.Add(new KeyValuePair<SearchFilter, string>(f, word.Replace("*", string.Empty).ToLower()));
        }
      }

      // The Count check is needed because All on an empty list is true. Without it, a number-only
      // query would match every item on names alone.
      if (words.Count > 0 && words.All(word => Find(word, firstName, lastName)))
      {
        return true;
      }

      // The number is tested only after the name test fails, so a name hit is enough whatever the
      // number is.
      if (!string.IsNullOrWhiteSpace(query.Number))
      {
        if (Contains(phoneNumber, query.Number))
        {
          return true;
        }        
      }

      return false;
    }

    /// <summary>
    /// Tests one filter against either name. Both sides are already lowercased by Contains, so case
    /// does not matter.
    /// </summary>
    private bool Find(KeyValuePair<SearchFilter, string> word, string firstName, string lastName)
    {
      switch (word.Key)
      {
        case SearchFilter.Both:
          return firstName.Contains(word.Value) || lastName.Contains(word.Value);

        case SearchFilter.StartsWith:
          return firstName.StartsWith(word.Value) || lastName.StartsWith(word.Value);

        case SearchFilter.EndsWith:
          return firstName.EndsWith(word.Value) || lastName.EndsWith(word.Value);

        case SearchFilter.Exact:
          return firstName.Equals(word.Value) || lastName.Equals(word.Value);
      }

      return false;
    }

    /// <summary>
    /// Exact-search predicate. With two or more words, or one word plus a number, each word must be
    /// a case-insensitive prefix of the first or last name, and the phone must equal the number. A
    /// single word must equal a whole name. A number alone must equal the phone, after prefix
    /// stripping for "+" numbers.
    /// </summary>
    private bool Equals(IUnifiedDirectoryResultItem item, SearchParserResult query)
    {
      var firstName = item.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.OperatorDirectorySearchFirstName)?.Result?.Data ?? string.Empty;
      var lastName = item.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.OperatorDirectorySearchLastName)?.Result?.Data ?? string.Empty;
      var phoneNumber = item.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.OperatorDirectorySearchPhoneNumber)?.Result?.Data ?? string.Empty;

      // A lone word is treated as a full name (checked below), while several words, or a word with
      // a number, only need to be name prefixes.
      var hasAName = query.Words.Count > 1 || (query.Words.Count > 0 && !string.IsNullOrWhiteSpace(query.Number));

      if (hasAName)
      {
        if (query.Words.Any(word => !firstName.StartsWith(word, StringComparison.InvariantCultureIgnoreCase) && !lastName.StartsWith(word, StringComparison.InvariantCultureIgnoreCase)))
        {
          return false;
        }

        if(!string.IsNullOrWhiteSpace(query.Number))
        {
          return phoneNumber.Equals(query.Number);
        }
        
        return true;
      }

      if (query.Words.Count > 0)
      {
        var word = query.Words.First();
        return firstName.Equals(word, StringComparison.InvariantCultureIgnoreCase) || lastName.Equals(word, StringComparison.InvariantCultureIgnoreCase);
      }

      if (!string.IsNullOrWhiteSpace(query.Number))
      {
        if(!phoneNumber.StartsWith("+"))
          return phoneNumber.Equals(query.Number);
        // Example with Country "12" and Area "34": "+1234567890" becomes "1234567890", then
        // "34567890", then "567890". The area part is cut by its length alone, and only when more
        // digits than that would remain.
        string aPhone = phoneNumber.Substring(1);
        if( string.IsNullOrWhiteSpace(_operatorEngine?.AccessCodes?.Country) == false && aPhone.StartsWith(_operatorEngine.AccessCodes.Country)  )
        {
          aPhone = aPhone.Substring( _operatorEngine.AccessCodes.Country.Length );
          if (string.IsNullOrWhiteSpace(_operatorEngine?.AccessCodes?.Area) == false && aPhone.Length > _operatorEngine.AccessCodes.Area.Length)
          {
            aPhone = aPhone.Substring( _operatorEngine.AccessCodes.Area.Length );
          }
        }
        return query.Number.Equals( aPhone );
      }
      
      // A query with no words and no number keeps every item.
      return true;
    }

    /// <summary>
    /// Prefix variant of Equals: words must be name prefixes, the phone must start with the number,
    /// and a single word need only prefix either name. Number-only queries use the same "+"
    /// stripping as Equals.
    /// </summary>
    private bool StartsWith(IUnifiedDirectoryResultItem item, SearchParserResult query)
    {
      var firstName = item.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.OperatorDirectorySearchFirstName)?.Result?.Data ?? string.Empty;
      var lastName = item.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.OperatorDirectorySearchLastName)?.Result?.Data ?? string.Empty;
      var phoneNumber = item.Searchables.FirstOrDefault(y => y.SearchType == WellKnownSearchType.OperatorDirectorySearchPhoneNumber)?.Result?.Data ?? string.Empty;

      var hasAName = query.Words.Count > 1 || (query.Words.Count > 0 && !string.IsNullOrWhiteSpace(query.Number));

      if (hasAName)
      {
        if (query.Words.Any(word => !firstName.StartsWith(word, StringComparison.InvariantCultureIgnoreCase) && !lastName.StartsWith(word, StringComparison.InvariantCultureIgnoreCase)))
        {
          return false;
        }

        if(!string.IsNullOrWhiteSpace(query.Number))
        {
          return phoneNumber.StartsWith(query.Number);
        }
        
        return true;
      }

      if (query.Words.Count > 0)
      {
        var word = query.Words.First();
        return firstName.StartsWith(word, StringComparison.InvariantCultureIgnoreCase) || lastName.StartsWith(word, StringComparison.InvariantCultureIgnoreCase);
      }

      if (!string.IsNullOrWhiteSpace(query.Number))
      {
        if(!phoneNumber.StartsWith("+"))
          return phoneNumber.StartsWith(query.Number);
        string aPhone = phoneNumber.Substring(1);
        if( string.IsNullOrWhiteSpace(_operatorEngine?.AccessCodes?.Country) == false && aPhone.StartsWith(_operatorEngine.AccessCodes.Country)  )
        {
          aPhone = aPhone.Substring( _operatorEngine.AccessCodes.Country.Length );
          if (string.IsNullOrWhiteSpace(_operatorEngine?.AccessCodes?.Area) == false && aPhone.Length > _operatorEngine.AccessCodes.Area.Length)
          {
            aPhone = aPhone.Substring( _operatorEngine.AccessCodes.Area.Length );
          }
        }
        // A typed part of the local number matches, and so does a whole number (e.g. a caller's)
        // that ends with the stored local part.
        return aPhone.StartsWith( query.Number) || query.Number.EndsWith( aPhone);
      }
      
      return true;
    }
  }
}
