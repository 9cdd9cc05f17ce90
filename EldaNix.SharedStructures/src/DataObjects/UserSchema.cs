/*
 * UserSchema holds an ID, owning user, description and a list of UserSchemaEntry items, and
 * SchemaInfo is a bare ID and description. Each entry has a start minute, duration, weekdays,
 * priority, absence type, entry type and holiday flag. FromDataTable walks joined rows in which a
 * schema's columns repeat once for each of its entries. It starts a new UserSchema through
 * UserSchema.FromDataRow whenever SchemaID changes, and adds an entry from
 * UserSchemaEntry.FromDataRow for every row.
 */
using System;
using System.Collections.Generic;
using System.Data;

using EldaNix.Types.Consts;
using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.DataObjects
{
	[Serializable]
	public class UserSchema
	{
    #region Variables
		private	long						lID;
		private	long						lOwningUserID;
		private	string						strDescription;
		/// <summary>
		/// Never null after a constructor, because a null argument becomes an empty list; only the
		/// setter can make it null.
		/// </summary>
		private	List<UserSchemaEntry>		pEntrys;
	  #endregion

		public	UserSchema():this(-1, -1, "", null)
		{}

		public	UserSchema(long id, long userID, string description, List<UserSchemaEntry> entrys)
		{
			this.lID				= id;
			this.lOwningUserID = userID;
			this.strDescription	= description;
			this.pEntrys			= entrys != null ? entrys : new List<UserSchemaEntry>();
		}

		/// <summary>
		/// Fill the UserSchema object from a datarow
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static UserSchema FromDataRow(DataRow row)
		{
			// The object initializer runs after the parameterless constructor, so Entrys is
			// already an empty list that FromDataTable can insert into.
			return new UserSchema()
			{
				lID						= Convert.ToInt64(row["SchemaID"]),
				lOwningUserID	= Convert.ToInt64(row["UserID"]),
				strDescription			= Utilities.DataHelper.SafeGetValueFromRow(row, "SchemaDescription")
			};
		}

		/// <summary>
		/// Convert a datatable containing several schemas to an array of schema-objects
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static UserSchema[] FromDataTable(DataTable dt)
		{
			// A null or empty table returns null, not an empty array.
			if(dt != null && dt.Rows.Count > 0)
			{
				List<UserSchema> arrSchemas = new List<UserSchema>();
				long				lCurSchema = -1;
				UserSchema		pCurSchema = null;

				foreach(DataRow dr in dt.Rows)
				{
					long		lSchemaID = Convert.ToInt64(dr["SchemaID"]);

					// Rows must be grouped by SchemaID. Rows with IDs 5, 5, 7 give two schemas,
					// but 5, 7, 5 gives three, two of them with ID 5.
					if(lCurSchema != lSchemaID)
					{
						// A schema is added to the result only when the next one starts; the last
						// one is added after the loop.
						if(pCurSchema != null)
							arrSchemas.Add(pCurSchema);

						pCurSchema = UserSchema.FromDataRow(dr);
						lCurSchema = lSchemaID;
					}

					UserSchemaEntry		pEntry;

					pEntry = UserSchemaEntry.FromDataRow(dr);

					// Each entry goes in at index 0, so entries end up in reverse row order: rows
					// a, b, c give c, b, a.
					if(pEntry != null && !pCurSchema.Entrys.Contains(pEntry))
					{
						pCurSchema.Entrys.Insert(0, pEntry);
					}
				}

				if(pCurSchema != null && !arrSchemas.Contains(pCurSchema))
				{
					arrSchemas.Add(pCurSchema);
				}

				return arrSchemas.ToArray();
			}

			return null;
		}
		#region Public Properties
		public long						ID
		{
			get{return lID;}
			set{lID = value;}
		}

		public long						OwningUserID
		{
			get{return lOwningUserID;}
			set{lOwningUserID = value;}
		}
		public string					Description
		{
			get{return strDescription;}
			set{strDescription = value;}
		}

		public List<UserSchemaEntry>	Entrys
		{
			get{return pEntrys;}
			set{pEntrys = value;}
		}
	  #endregion
	}

	/// <summary>
	/// One timed rule of a schema, running from StartMinute for Duration on the selected WeekDays,
	/// with a Priority, AbsenceType, EntryType and holiday flag.
	/// </summary>
	[Serializable]
	public class UserSchemaEntry
	{
		#region Variables
		private	long						lID;
		private	long						lSchemaID;
		private	int							iStartMinute;
		private	int							iDuration;
		private	DaysSelected				eWeekDays;
		private	int							iPriority;
		private	AbsenceTypes				eAbsenceType;
		/// <summary>
		/// FromDataRow never sets this, so loaded entries keep the empty description.
		/// </summary>
		private	string						strDescription = "";
		private	UserSchemaEntryTypes		eEntryType;
		private bool						bIsHoliday;
		#endregion

		/// <summary>
		/// Defaults are IDs -1, zero start and duration, no days, AbsenceTypes.Free, priority 0,
		/// entry type AbsenceType and not a holiday.
		/// </summary>
		public	UserSchemaEntry()
			: this(-1, -1, 0, 0, DaysSelected.NoDays, AbsenceTypes.Free, 0)
		{ }

		public	UserSchemaEntry(
			long id, 
			long schemaID, 
			int startMinute, 
			int duration, 
			DaysSelected weekDays, 
			AbsenceTypes absenceType, 
			int priority
			)
			: this(id, schemaID, startMinute, duration, weekDays, absenceType, priority, UserSchemaEntryTypes.AbsenceType, false)
		{}

		public	UserSchemaEntry(
			long id, 
			long schemaID, 
			int startMinute, 
			int duration, 
			DaysSelected weekDays, 
			AbsenceTypes absenceType, 
			int priority, 
			UserSchemaEntryTypes entryType, 
			bool isHoliday)
		{
			lID					= id;
			lSchemaID			= schemaID;
			iStartMinute		= startMinute;
			iDuration			= duration;
			eWeekDays			= weekDays;
			eAbsenceType		= absenceType;
			iPriority			= priority;
			eEntryType			= entryType;
			bIsHoliday			= isHoliday;
		}

		/// <summary>
		/// Fill the UserSchemaEntry object from a datarow
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static UserSchemaEntry FromDataRow(DataRow row)
		{
			// Starting from the parameterless defaults means null AbsenceType or WeekDays columns
			// leave Free and NoDays.
			UserSchemaEntry			pUserSchemaEntry	= new UserSchemaEntry();

			// These five columns are converted without null checks and throw on DBNull.
			pUserSchemaEntry.iStartMinute		= Convert.ToInt32(row["StartMinute"]);
			pUserSchemaEntry.iDuration			= Convert.ToInt32(row["Duration"]);
			pUserSchemaEntry.iPriority				= Convert.ToInt32(row["Priority"]);
			pUserSchemaEntry.lID						= Convert.ToInt64(row["SchemaEntryID"]);
			pUserSchemaEntry.lSchemaID			= Convert.ToInt64(row["SchemaID"]);

			// Enum.Parse takes the column text as a member name, a comma-separated list of names
			// or a number, and throws on anything else.
			if(row["AbsenceType"] != DBNull.Value)
				pUserSchemaEntry.eAbsenceType		= (AbsenceTypes)Enum.Parse(typeof(AbsenceTypes), Convert.ToString(row["AbsenceType"]));

			if(row["WeekDays"] != DBNull.Value)
				pUserSchemaEntry.eWeekDays			= (DaysSelected)Enum.Parse(typeof(DaysSelected), Convert.ToString(row["WeekDays"]));

			// Runs after the parse, so a row whose Priority equals AppConst.PrioWorkSchema is
			// always Work, whatever its AbsenceType column holds.
			if(pUserSchemaEntry.iPriority == AppConst.PrioWorkSchema)
				pUserSchemaEntry.eAbsenceType = AbsenceTypes.Work;

			// Loaded entries are always AbsenceType entries; the other UserSchemaEntryTypes values
			// are never produced here.
			pUserSchemaEntry.EntryType = UserSchemaEntryTypes.AbsenceType;

			// IsHoliday is optional: a missing column or a null value leaves it false.
			if(row.Table.Columns.Contains("IsHoliday"))
			{
				pUserSchemaEntry.IsHoliday	= row["IsHoliday"] != DBNull.Value ? Convert.ToBoolean(row["IsHoliday"]) : false;
			}

			return pUserSchemaEntry;
		}
		#region Public Properties
		public long ID
		{
			get{return lID;}
			set{lID = value;}
		}

		public long SchemaID
		{
			get{return lSchemaID;}
			set{lSchemaID = value;}
		}

		public int StartMinute
		{
			get{return iStartMinute;}
			set{iStartMinute = value;}
		}

		public int Duration
		{
			get{return iDuration;}
			set{iDuration = value;}
		}

		public DaysSelected	WeekDays
		{
			get{return eWeekDays;}
			set{eWeekDays = value;}
		}

		public int Priority
		{
			get{return iPriority;}
			set{iPriority = value;}
		}

		public AbsenceTypes	AbsenceType
		{
			get{return eAbsenceType;}
			set{eAbsenceType = value;}
		}
		public string Description
		{
			get{return strDescription;}
			set{strDescription = value;}
		}

		public UserSchemaEntryTypes EntryType
		{
			get
			{
				return this.eEntryType;
			}
			set
			{
				this.eEntryType = value;
			}
		}

		public bool IsHoliday
		{
			get
			{
				return this.bIsHoliday;
			}
			set
			{
				this.bIsHoliday = value;
			}
		}
		#endregion
	}

	[Serializable]
	public class SchemaInfo
	{
		public	SchemaInfo()
		{}

		/// <summary>
		/// Reads ID and Description; a null Description becomes an empty string, while a null ID
		/// throws.
		/// </summary>
		public static SchemaInfo FromDataRow(DataRow row)
		{
			return new SchemaInfo()
			{
				id = Convert.ToInt64(row["ID"]),
				description = Convert.ToString(row["Description"])
			};
		}

		#region Variables
		private	long			id;
		private	string			description;
		#endregion
		#region Public Properties
		public string Description
		{
			get{return description;}
			set{description = value;}
		}
		public long ID
		{
			get{return id;}
			set{id = value;}
		}
	  #endregion
	}
}
