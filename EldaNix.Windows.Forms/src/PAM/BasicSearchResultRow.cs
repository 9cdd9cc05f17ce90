using System.Collections.Generic;

namespace EldaNix.Windows.Forms.PAM
{
	public class BasicSearchResultRow
	{
		/// <summary>
		/// Maps Column Headers to values for that column
		/// </summary>
		private Dictionary<string, string> columnValues;

		/// <summary>
		/// Store random data in here
		/// </summary>
		private object tag;


		public BasicSearchResultRow() : this(new Dictionary<string, string>())
		{
		}

		/// <summary>
		/// The dictionary is kept as given, not copied, so the caller's later edits show through
		/// ColumnValues.
		/// </summary>
		public BasicSearchResultRow(Dictionary<string, string> columnValues)
		{
			this.columnValues = columnValues;
			tag = null;
		}

		public Dictionary<string, string> ColumnValues
		{
			get => columnValues;
		    set => columnValues = value;
		}

		public object Tag
		{
			get => tag;
		    set=>tag = value;
		}
	}
}
