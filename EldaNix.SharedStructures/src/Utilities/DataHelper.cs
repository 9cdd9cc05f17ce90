/*
 * Small DataRow helpers that let callers read columns that may be absent.
 */
using System.Data;

namespace EldaNix.SharedStructures.Utilities
{
  public abstract class DataHelper
  {
    public static bool DataRowContainsColumn(DataRow row, string column)
    {
      return row.Table.Columns.Contains(column);
    }
    /// <summary>
    /// Returns an empty string when the column is missing or null, and otherwise its
    /// Convert.ToString text.
    /// </summary>
    public static string SafeGetValueFromRow(DataRow row, string column)
    {
      if (row.Table.Columns.Contains(column) && (row[column] != System.DBNull.Value))
        return System.Convert.ToString(row[column]);
      else
        return "";
    }
  }
}
