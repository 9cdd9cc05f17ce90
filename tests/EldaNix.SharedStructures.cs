using System;
using System.Data;
using EldaNix.SharedStructures.DataObjects;
using EldaNix.Types.Consts;
using EldaNix.Types.Enums;
using Xunit;

namespace EldaNix.Tests
{
    public class EldaNixSharedStructuresTests
    {
        /// <summary>
        /// This builds one row with every column FromDataRow reads. With Country "46" and Filter
        /// "{CC}-{NUM}", a public number 701234 formats as "46-701234".
        /// </summary>
        private static DataRow SearchRow(object priority, object absenceType, string phoneType = "", string number = "", string isPrivate = "")
        {
            var t = new DataTable();
            foreach (var c in new[] { "UserID", "AbsencePriority", "AbsenceType", "ReturnTime", "PhoneType", "PhoneNumber", "IsPrivate", "Country", "Filter" })
                t.Columns.Add(c, typeof(object));
            return t.Rows.Add(7L, priority, absenceType, DBNull.Value, phoneType, number, isPrivate, "46", "{CC}-{NUM}");
        }

        [Theory]
        // No absence profile: absent, not forwarded
        [InlineData(null, null, true, false)]
        // Priority below the forwarding level: absent
        [InlineData(10, (int)AbsenceTypes.Lunch, true, false)]
        // Priority 99 or more: present
        [InlineData(99, (int)AbsenceTypes.Lunch, false, false)]
        // A DisableEntry profile never counts as absent
        [InlineData(10, (int)AbsenceTypes.DisableEntry, false, false)]
        [InlineData(99, (int)AbsenceTypes.PhoneForwarding, false, true)]
        public void SearchHitReadsAbsenceAndForwardingFromRow(object priority, object absenceType, bool absent, bool forwarded)
        {
            // InlineData cannot pass DBNull, so null here means an empty database value.
            var hit = TellusSearchUserInfo.FromDataRow(SearchRow(priority ?? DBNull.Value, absenceType ?? DBNull.Value));
            Assert.Equal(7L, hit.ID);
            Assert.Equal(absent, hit.IsAbsent);
            Assert.Equal(forwarded, hit.IsForwarded);
        }

        [Theory]
        // Internal (PCX) devices show the number as dialled, public ones through the translator
        [InlineData("PcxExtension", "", "2001")]
        [InlineData("PubMobile", "", "46-701234")]
        [InlineData("PubMobile", "true", "***")]
        public void SearchHitFormatsActivePhoneNumberByType(string phoneType, string isPrivate, string expected)
        {
            string number = phoneType == "PcxExtension" ? "2001" : "701234";
            var hit = TellusSearchUserInfo.FromDataRow(SearchRow(DBNull.Value, DBNull.Value, phoneType, number, isPrivate));
            Assert.Equal(expected, hit.ActivePhoneNumber);
            // Privacy masks only the number that is shown; ActivePhone keeps the raw number.
            Assert.Equal(number, hit.ActivePhone.PhoneNumber);
        }

        [Fact]
        public void SchemaEntryAtWorkPriorityIsWork()
        {
            var t = new DataTable();
            foreach (var c in new[] { "StartMinute", "Duration", "Priority", "SchemaEntryID", "SchemaID", "AbsenceType", "WeekDays" })
                t.Columns.Add(c, typeof(object));
            // The row's AbsenceType says Lunch, but the work-schema priority wins and makes it
            // Work. StartMinute 480 with Duration 540 covers minutes 480 to 1020.
            var work = UserSchemaEntry.FromDataRow(t.Rows.Add(480, 540, AppConst.PrioWorkSchema, 1L, 2L, "Lunch", "Workdays"));
            Assert.Equal(AbsenceTypes.Work, work.AbsenceType);
            // Any other priority keeps the type from the column.
            var lunch = UserSchemaEntry.FromDataRow(t.Rows.Add(720, 60, 10, 3L, 2L, "Lunch", "Workdays"));
            Assert.Equal(AbsenceTypes.Lunch, lunch.AbsenceType);
        }

        [Theory]
        [InlineData("12", "", 12L)]
        [InlineData("", "34", 34L)]
        [InlineData("x", "34", -1L)]
        public void NumberTranslatorIdFallsBackToTranslatorIdThenInvalid(string id, string translatorId, long expected)
        {
            var t = new DataTable();
            // There is no Filter column, so Filter comes back as "".
            t.Columns.Add("ID"); t.Columns.Add("TranslatorID"); t.Columns.Add("Country");
            // ID "x" gives -1 even with a valid TranslatorID 34: the fallback is taken for an
            // empty ID, not for one that fails to parse.
            var nt = NumberTranslator.FromDataRow(t.Rows.Add(id, translatorId, "46"));
            Assert.Equal(expected, nt.ID);
            Assert.Equal("46", nt.Country);
            Assert.Equal("", nt.Filter);
        }
    }
}
