/*
 * Flattens phone-list items into plain wrappers and writes them out as CSV text. Convert copies
 * each item's call type (as a string), name, entity, date and number into a wrapper. Serialize
 * then emits the header row State,Number,Name,Entity,Date followed by one line per wrapper from
 * ToCsv. The call type fills the State column. The export's own TimeStamp is set to local time at
 * construction.
 */
using System;
using System.Collections.Generic;
using EldaNix.Windows.Forms.Lists;

namespace Lormevan.OXE.Objects
{
    public class PhoneListExportInfo
    {
        public List<PhoneListItemWrapper> Items { get; set; }
        public DateTime TimeStamp;

        public PhoneListExportInfo()
        {
            Items = new List<PhoneListItemWrapper>();
            TimeStamp = DateTime.Now;
        }

        /// <summary>
        /// A null list throws when enumerated, while an empty list gives an export with no items.
        /// </summary>
        public static PhoneListExportInfo Convert(List<PhoneListItem> phoneListItems)
        {
            var phoneList = new PhoneListExportInfo();
            foreach (var item in phoneListItems)
            {
                phoneList.Items.Add(new PhoneListItemWrapper() { CallType = item.CallType.ToString(), Name = item.Name, Entity = item.Entity, TimeStamp = item.Date, Number = item.Number});
            }
            return phoneList;
        }

        /// <summary>
        /// Each row already ends with a newline from ToCsv, so rows are simply concatenated after
        /// the header.
        /// </summary>
        public string Serialize()
        {
            string data = "State,Number,Name,Entity,Date" + Environment.NewLine;
            foreach (var item in Items)
            {
                data += item.ToCsv();
            }
            return data;
        }
    }

    public class PhoneListItemWrapper
    {
        private const string Wrap = ",";
        public string Number { get; set; }
        public string Name { get; set; }
        public string Entity { get; set; }
        public DateTime TimeStamp { get; set; }
        public string CallType { get; set; }

        public PhoneListItemWrapper()
        {
            Number = string.Empty;
            Name = string.Empty;
            Entity = string.Empty;
            CallType = string.Empty;
        }

        public override string ToString()
        {
            return ToCsv();
        }

        public string ToCsv()
        {
            // A name or entity holding a comma, quote or line break is written in quotes;
            // the date uses the current culture's format.
            return String.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{6}"
                , Wrap, CallType, Number, Quote(Name), Quote(Entity), TimeStamp, Environment.NewLine);
        }

        /// <summary>
        /// Null and text without special characters are returned unchanged. For example, Smith, J
        /// becomes "Smith, J", and a"b becomes "a""b" because inner quotes are doubled. Number and
        /// CallType never pass through here.
        /// </summary>
        private static string Quote(string value)
        {
            if (value == null || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
