/*
 * Builds a scheduled absence entry from a database row whose shape varies between queries, so it
 * checks which columns exist before reading them. FromDataRow starts from the parameterless
 * defaults, then fills the ID, the definition, the schema flag and the times. It sets the priority
 * last because the priority depends on the schema flag. A null return means the row had a
 * definition column holding null.
 */
using System;
using System.Data;

using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
	using EldaNix.Types.Enums;

	[System.Serializable()]
	public class ActiveEntry
	{
		private long lID;
		private long lUserID;
		private long lAbsenceDefinitionID;
		private int iPriority;
		private DateTime dtStart;
		private ActionTypes eStartAction;
		private string strStartRedirectNumber;
		private DateTime dtEnd;
		private ActionTypes eEndAction;
		private string strEndRedirectNumber;
		private string strNotes;
		private string strDescription;
		private AbsenceTypes eType;
		private long lStartProfileID;
		private long lEndProfileID;
		private int iBiaz;
		private bool isSchemaEntry;

		/// <summary>
		/// Defaults are -1 for every ID, priority 99, a Biaz of 0, DateTime.MinValue for both
		/// times, Transfer for both actions, empty strings and an Undefined type.
		/// </summary>
		public ActiveEntry() : this(-1, -1, -1, 99, 0, DateTime.MinValue, DateTime.MinValue, ActionTypes.Transfer, ActionTypes.Transfer, "", "", "", "", AbsenceTypes.Undefined, -1, -1, false)
		{
		}

		public ActiveEntry(long entryID, long userID, long absenceDefinitionID, int priority, int biaz, DateTime start, DateTime end, ActionTypes startAction, ActionTypes endAction, string startRedirect, string endRedirect, string notes, string absenceDescription, AbsenceTypes absenceType, long startProfileID, long endProfileID, bool entryIsFromSchema)
		{
			lID = entryID;
			lUserID = userID;
			lAbsenceDefinitionID = absenceDefinitionID;
			iPriority = priority;
			iBiaz = biaz;
			dtStart = start;
			dtEnd = end;
			eStartAction = startAction;
			eEndAction = endAction;
			strStartRedirectNumber = startRedirect;
			strEndRedirectNumber = endRedirect;
			strNotes = notes;
			strDescription = absenceDescription;
			eType = absenceType;
			lStartProfileID = startProfileID;
			lEndProfileID = endProfileID;
			isSchemaEntry = entryIsFromSchema;
		}

		/// <summary>
		/// Returns null instead of throwing when the chosen definition ID is null; any other
		/// required column that is missing still throws.
		/// </summary>
		public static ActiveEntry FromDataRow(DataRow row)
		{
			// A row counts as a schema entry when IsSchema is true, or when IsSchema is false or
			// absent and IsHoliday is true; either column may be missing.
			bool bIsSchema = false;
			if (row.Table.Columns.Contains("IsSchema"))
			{
				bIsSchema = Convert.ToBoolean(row["IsSchema"]);
			}

			if (row.Table.Columns.Contains("IsHoliday"))
			{
				if (!bIsSchema)
				{
					bIsSchema = Convert.ToBoolean(row["IsHoliday"]);
				}
			}

			ActiveEntry rc = new ActiveEntry();

			// EntryID wins over ID; if neither column exists, the indexer throws.
			if (row.Table.Columns.Contains("EntryID"))
			{
				rc.lID = Convert.ToInt64(row["EntryID"]);
			}
			else
			{
				rc.lID = Convert.ToInt64(row["ID"]);
			}

			rc.lUserID = Convert.ToInt64(row["UserID"]);

			// AbsenceDefinitionID is preferred over DefinitionID. A null in whichever one is used
			// rejects the whole row before any later column is parsed. With neither column
			// present, the ID stays -1.
			if (row.Table.Columns.Contains("AbsenceDefinitionID"))
			{
				if (row["AbsenceDefinitionID"] == System.DBNull.Value)
				{
					return null;
				}

				rc.lAbsenceDefinitionID = Convert.ToInt64(row["AbsenceDefinitionID"]);
			}
			else if (row.Table.Columns.Contains("DefinitionID"))
			{
				if (row["DefinitionID"] == System.DBNull.Value)
				{
					return null;
				}

				rc.lAbsenceDefinitionID = Convert.ToInt64(row["DefinitionID"]);
			}
			// Biaz stays 0 when the column is missing, null or empty; a non-numeric value makes
			// Convert.ToInt32 throw.
			string strBiaz = DataHelper.SafeGetValueFromRow(row, "Biaz");
			if (strBiaz.Length > 0)
			{
				rc.iBiaz = Convert.ToInt32(strBiaz);
			}
			rc.isSchemaEntry = bIsSchema;
			// The AbsenceDescription column feeds Description, while the row's Description column
			// feeds Notes.
			rc.strDescription = DataHelper.SafeGetValueFromRow(row, "AbsenceDescription");
			rc.strNotes = DataHelper.SafeGetValueFromRow(row, "Description");
			// StartTime, EndTime and the three enum columns are required, and a null or missing
			// value throws.
			rc.dtStart = Convert.ToDateTime(row["StartTime"]);
			rc.strStartRedirectNumber = DataHelper.SafeGetValueFromRow(row, "StartDestination");
			rc.dtEnd = Convert.ToDateTime(row["EndTime"]);
			rc.strEndRedirectNumber = DataHelper.SafeGetValueFromRow(row, "EndDestination");
			rc.eStartAction = (ActionTypes)Enum.Parse(typeof(ActionTypes), Convert.ToString(row["StartAction"]));
			rc.eEndAction = (ActionTypes)Enum.Parse(typeof(ActionTypes), Convert.ToString(row["EndAction"]));
			rc.eType = (AbsenceTypes)Enum.Parse(typeof(AbsenceTypes), Convert.ToString(row["AbsenceType"]));

			// Priority comes from its column when the column exists, with 5 for a null. Without
			// the column, a regular entry gets 0 and a schema entry gets 99. So a schema row
			// lacking Priority ends at 99 and a plain row at 0.
			if (DataHelper.DataRowContainsColumn(row, "Priority"))
			{
				rc.iPriority = row["Priority"] != System.DBNull.Value ? Convert.ToInt32(row["Priority"]) : 5;
			}
			else if (!bIsSchema)
			{
				rc.iPriority = 0;
			}
			else
			{
				rc.iPriority = 99;
			}

			return rc;
		}

		public long EntryID
		{
			get
			{
				return lID;
			}

			set
			{
				lID = value;
			}
		}

		public long UserID
		{
			get
			{
				return lUserID;
			}

			set
			{
				lUserID = value;
			}
		}

		public long AbsenceDefinitionID
		{
			get
			{
				return lAbsenceDefinitionID;
			}

			set
			{
				lAbsenceDefinitionID = value;
			}
		}

		public int Priority
		{
			get
			{
				return iPriority;
			}

			set
			{
				iPriority = value;
			}
		}

		public DateTime StartTime
		{
			get
			{
				return dtStart;
			}

			set
			{
				dtStart = value;
			}
		}

		public ActionTypes StartAction
		{
			get
			{
				return eStartAction;
			}

			set
			{
				eStartAction = value;
			}
		}

		public DateTime EndTime
		{
			get
			{
				return dtEnd;
			}

			set
			{
				dtEnd = value;
			}
		}

		public ActionTypes EndAction
		{
			get
			{
				return eEndAction;
			}

			set
			{
				eEndAction = value;
			}
		}

		public string Notes
		{
			get
			{
				return strNotes;
			}

			set
			{
				strNotes = value;
			}
		}

		public string Description
		{
			get
			{
				return strDescription;
			}

			set
			{
				strDescription = value;
			}
		}

		public AbsenceTypes AbsenceType
		{
			get
			{
				return eType;
			}

			set
			{
				eType = value;
			}
		}

		public string StartRedirectNumber
		{
			get
			{
				return strStartRedirectNumber;
			}

			set
			{
				strStartRedirectNumber = value;
			}
		}

		public string EndRedirectNumber
		{
			get
			{
				return strEndRedirectNumber;
			}

			set
			{
				strEndRedirectNumber = value;
			}
		}

		public long StartProfileID
		{
			get
			{
				return lStartProfileID;
			}

			set
			{
				lStartProfileID = value;
			}
		}

		public long EndProfileID
		{
			get
			{
				return lEndProfileID;
			}

			set
			{
				lEndProfileID = value;
			}
		}

		public int Biaz
		{
			get
			{
				return iBiaz;
			}

			set
			{
				iBiaz = value;
			}
		}

		public bool IsSchemaEntry
		{
			get
			{
				return isSchemaEntry;
			}

			set
			{
				isSchemaEntry = value;
			}
		}
	}
}
