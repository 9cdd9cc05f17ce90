using System.Collections.Generic;
using System.Linq;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.Search;
using Xunit;

namespace EldaNix.Tests
{
    public class UnifiedDirectoryTests
    {
        /// <summary>
        /// Builds an entry with one searchable per pair, kept in the given order. GetValue reads
        /// the first field of a type, so the order decides which duplicate wins.
        /// </summary>
        private static UnifiedDirectoryDetails Entry(UnifiedDirectoryType type, params (WellKnownSearchType, string)[] fields)
        {
            var entry = new UnifiedDirectoryDetails { Type = type };
            entry.Searchables.AddRange(fields.Select(f => new Searchable { SearchType = f.Item1, Result = new SearchableResult { Data = f.Item2 } }));
            return entry;
        }

        [Fact]
        public void ParserSplitsNamesAndNumbers()
        {
            var parser = new UnifiedDirectorySearchParser();

            // The comma splits "Last, First" into two words in the order typed and marks the query
            // as composed. Number stays "", not null.
            var comma = parser.Parse("van Dyk, Jo");
            Assert.Equal(new[] { "van Dyk", "Jo" }, comma.Words);
            Assert.True(comma.IsComposed);
            Assert.Equal("", comma.Number);

            var twoWords = parser.Parse("John Smith");
            Assert.Equal(new[] { "John", "Smith" }, twoWords.Words);
            Assert.False(twoWords.IsComposed);

            // A named field keeps the words together; the single words stay reachable.
            var field = parser.Parse("John Smith", WellKnownSearchType.LocalDirectory);
            Assert.Equal(new[] { "John Smith" }, field.Words);
            Assert.True(field.IsComposed);
            Assert.Equal(("John", "Smith"), (field.FirstWord, field.SecondWord));

            // Digits with +, * and # count as a number: the whole text goes to Number and no words
            // are made.
            var number = parser.Parse("+4930*1#");
            Assert.Equal("+4930*1#", number.Number);
            Assert.Empty(number.Words);

            // Letters outside A-D make it a name again; empty parts of a comma split are dropped.
            Assert.Equal(new[] { "12ab" }, parser.Parse("12ab").Words);
            Assert.Equal(new[] { "Anna" }, parser.Parse(",Anna").Words);
            Assert.Empty(parser.Parse("").Words);
        }

        [Fact]
        public void MergeHashGroupsTheSamePersonAcrossDirectories()
        {
            var ldap = Entry(UnifiedDirectoryType.Ldap, (WellKnownSearchType.FirstName, "Ann"), (WellKnownSearchType.LastName, "Lee"), (WellKnownSearchType.Email, "ann@x.org"));
            var rainbow = Entry(UnifiedDirectoryType.Rainbow, (WellKnownSearchType.FirstName, "ANN "), (WellKnownSearchType.LastName, "lee"), (WellKnownSearchType.Email, "Ann@X.org"));
            var personal = Entry(UnifiedDirectoryType.Personal, (WellKnownSearchType.FirstName, "Ann"), (WellKnownSearchType.LastName, "Lee"));
            var dialByName = Entry(UnifiedDirectoryType.DialByName, (WellKnownSearchType.DisplayName, "Ann Lee"));
            var noName1 = Entry(UnifiedDirectoryType.Ldap, (WellKnownSearchType.Phone, "100"));
            var noName2 = Entry(UnifiedDirectoryType.Rainbow, (WellKnownSearchType.Phone, "100"));
            var result = new UnifiedDirectoryResult { ldap, rainbow, personal, dialByName, noName1, noName2 };

            // Name and e-mail, ignoring case and spaces: the entries without e-mail pair up apart,
            // and entries without a name never merge.
            Assert.Equal(4, result.GroupBy(x => x.GetMergeHashCode(false)).Count());
            // Four groups: ldap with rainbow (same name and e-mail after case and spaces are
            // ignored), personal with dialByName, and each phone-only entry on its own.
            Assert.Equal(ldap.GetMergeHashCode(false), rainbow.GetMergeHashCode(false));
            Assert.NotEqual(ldap.GetMergeHashCode(false), personal.GetMergeHashCode(false));
            // With a dial-by-name entry present only the name counts, display name included.
            var groups = result.GroupBy(x => x.GetMergeHashCode(true)).ToList();
            // Three groups: the four Ann Lee entries together, and the two phone-only entries
            // apart, although both carry "100".
            Assert.Equal(3, groups.Count);
            Assert.Equal(4, groups.Max(g => g.Count()));
        }

        [Fact]
        public void GetValueReadsTheFirstFieldOfAType()
        {
            var entry = Entry(UnifiedDirectoryType.Ldap, (WellKnownSearchType.Mobile, "0170"), (WellKnownSearchType.Mobile, "0171"));

            Assert.Equal("0170", entry.GetValue(WellKnownSearchType.Mobile));
            // A type the entry lacks gives "", not null.
            Assert.Equal("", entry.GetValue(WellKnownSearchType.Email));
        }
    }
}
