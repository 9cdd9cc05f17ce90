/*
 * Stores one set of phone number formatting rules: country, two area code parts, a regional value,
 * a filter and a description. It applies them to a number through
 * EldaNix.Common.Utilities.FormatPhoneNumberDynamic. FromDataRow fills every field from a data
 * row, takes the ID from either an ID or a TranslatorID column, and falls back to -1 when the ID
 * is not numeric. OperatorUser calls it on the same row it reads operator data from.
 */
using System;
using System.Data;

using EldaNix.Common;
using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class NumberTranslator
    {
        /// <summary>
        /// Placeholder instance with ID -1 and empty rules. OperatorUser uses it when no translator
        /// is supplied.
        /// </summary>
        public NumberTranslator()
            : this(-1, "", "", "", "", "", "")
        { }

        public NumberTranslator(long id, string cc, string a1, string a2, string reg,
            string filter, string desc)
        {
            _iD = id;
            _country = cc;
            _areacodePart1 = a1;
            _areacodePart2 = a2;
            _regional = reg;
            _filter = filter;
            _description = desc;
        }

        protected long _iD;
        public long ID
        {
            set { _iD = value; }
            get { return _iD; }
        }

        protected string _country;
        public string Country
        {
            set { _country = value; }
            get { return _country; }
        }

        protected string _areacodePart1;
        public string AreacodePart1
        {
            set { _areacodePart1 = value; }
            get { return _areacodePart1; }
        }

        protected string _areacodePart2;
        public string AreacodePart2
        {
            set { _areacodePart2 = value; }
            get { return _areacodePart2; }
        }

        protected string _regional;
        public string Regional
        {
            set { _regional = value; }
            get { return _regional; }
        }

        protected string _filter;
        public string Filter
        {
            set { _filter = value; }
            get { return _filter; }
        }

        protected string _description;
        public string Description
        {
            set { _description = value; }
            get { return _description; }
        }

        /// <summary>
        /// Shorthand for a non-private number with a leading plus.
        /// </summary>
        public string FormatPhoneNumber(string phoneNumber)
        {
            return FormatPhoneNumber(phoneNumber, false, true);
        }

        /// <summary>
        /// Passes the stored rules to EldaNix.Common.Utilities. The argument order must match that
        /// helper's signature.
        /// </summary>
        public string FormatPhoneNumber(string phoneNumber, bool privateNumber, bool prependPlus)
        {
            return EldaNix.Common.Utilities.FormatPhoneNumberDynamic(Filter, Country, AreacodePart1, AreacodePart2, 
                    Regional, phoneNumber, privateNumber, prependPlus);
        }

        #region Static Methods

        /// <summary>
        /// Assigns the protected fields directly instead of going through the constructor. Every
        /// value is read with DataHelper.SafeGetValueFromRow, so no column is accessed by direct
        /// indexing here.
        /// </summary>
        public static NumberTranslator FromDataRow(DataRow row)
        {
            NumberTranslator pRet = new NumberTranslator();

            string strID = DataHelper.SafeGetValueFromRow(row, "ID");
            // An empty ID column means the row uses the other naming, for example when translator
            // columns come joined into an operator row.
            if (strID.Length <= 0)
            {
                strID = DataHelper.SafeGetValueFromRow(row, "TranslatorID");
            }

            long id = -1;
            // TryParse sets its out value to 0 on failure, so -1 is assigned again. For example,
            // "42" gives 42, but "abc" would otherwise give 0 rather than the -1 placeholder.
            if (!long.TryParse(strID, out id))
            {
                id = -1;
            }
            pRet._iD = id;
            pRet._country = DataHelper.SafeGetValueFromRow(row, "Country");
            pRet._areacodePart1 = DataHelper.SafeGetValueFromRow(row, "AreaCodePart1");
            pRet._areacodePart2 = DataHelper.SafeGetValueFromRow(row, "AreaCodePart2");
            pRet._regional = DataHelper.SafeGetValueFromRow(row, "Regional");
            pRet._filter = DataHelper.SafeGetValueFromRow(row, "Filter");
            pRet._description = DataHelper.SafeGetValueFromRow(row, "Description");

            return pRet;
        }

        #endregion
    }
}
