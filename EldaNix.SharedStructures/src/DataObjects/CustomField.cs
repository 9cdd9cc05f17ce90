/*
 * Pairs a column name with a string value under an ID; the parameterless form gives -1 and empty
 * strings.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
	/// <summary>
	/// Summary description for CustomField.
	/// </summary>
	[Serializable]
	public class CustomField
	{
		public long ID;
		public string ColumnName;
		public string Value;

		public CustomField():this(-1, "", "")
		{}

		public CustomField(long id, string columnName, string value)
		{
			ID = id;
			ColumnName = columnName;
			Value = value;
		}
	}
}
