/*
 * Maps a database row that describes an absence kind onto a serializable object, and adds a
 * subclass that also reads a code column. Both FromDataRow methods read the same columns into the
 * protected fields through an object initializer, so a change to the column set has to be made in
 * both.
 */
using System;
using System.Data;

using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
	using EldaNix.Types.Enums;

	[System.Serializable()]
	public class AbsenceDefinition
	{
		protected long lID;
		protected long lProfileID;
		protected AbsenceTypes eAbsenceType;
		protected AbsenceSubTypes eAbsenceSubType;
		protected string strDescription;
		protected int iDefaultValue;

		/// <summary>
		/// Unset values are marked with -1 IDs, Undefined enum members, an empty description and a
		/// default value of 0.
		/// </summary>
		public AbsenceDefinition() : this(-1, -1, AbsenceTypes.Undefined, AbsenceSubTypes.Undefined, "", 0)
		{
		}

		public AbsenceDefinition(long id, long profileID, AbsenceTypes type, AbsenceSubTypes subType, string description, int defaultValue)
		{
			lID = id;
			lProfileID = profileID;
			eAbsenceType = type;
			eAbsenceSubType = subType;
			strDescription = description;
			iDefaultValue = defaultValue;
		}

		/// <summary>
		/// DefinitionID, ProfileID, DefaultValue, AbsenceType and AbsenceSubType must exist and be
		/// non-null, or the row indexer or Convert throws. The enum columns may hold a member name
		/// or a number, and Enum.Parse throws on an empty or unknown name. Only AbsenceDescription
		/// is optional; it becomes an empty string when missing or null.
		/// </summary>
		public static AbsenceDefinition FromDataRow(DataRow row)
		{
			return new AbsenceDefinition()
			{
				lID = Convert.ToInt64(row["DefinitionID"]),
				lProfileID = Convert.ToInt64(row["ProfileID"]),
				strDescription = DataHelper.SafeGetValueFromRow(row, "AbsenceDescription"),
				iDefaultValue = Convert.ToInt32(row["DefaultValue"]),
				eAbsenceType = (AbsenceTypes)Enum.Parse(typeof(AbsenceTypes), Convert.ToString(row["AbsenceType"])),
				eAbsenceSubType = (AbsenceSubTypes)Enum.Parse(typeof(AbsenceSubTypes), Convert.ToString(row["AbsenceSubType"]))
			};
		}

		public long ID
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

		public long ProfileID
		{
			get
			{
				return lProfileID;
			}

			set
			{
				lProfileID = value;
			}
		}

		public AbsenceTypes AbsenceType
		{
			get
			{
				return eAbsenceType;
			}

			set
			{
				eAbsenceType = value;
			}
		}

		public AbsenceSubTypes AbsenceSubType
		{
			get
			{
				return eAbsenceSubType;
			}

			set
			{
				eAbsenceSubType = value;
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

		public int DefaultValue
		{
			get
			{
				return iDefaultValue;
			}

			set
			{
				iDefaultValue = value;
			}
		}
	}

	[System.Serializable()]
	public class AbsenceDefinitionCodes : AbsenceDefinition
	{
		private string strCode;

		public AbsenceDefinitionCodes()
		{
			strCode = string.Empty;
		}

		/// <summary>
		/// Hides the base factory rather than overriding it, so the static type at the call site
		/// decides which columns are read. A null Code becomes an empty string through
		/// Convert.ToString.
		/// </summary>
		public static new AbsenceDefinitionCodes FromDataRow(DataRow row)
		{
			return new AbsenceDefinitionCodes()
			{
				lID = Convert.ToInt64(row["DefinitionID"]),
				lProfileID = Convert.ToInt64(row["ProfileID"]),
				strDescription = DataHelper.SafeGetValueFromRow(row, "AbsenceDescription"),
				iDefaultValue = Convert.ToInt32(row["DefaultValue"]),
				eAbsenceType = (AbsenceTypes)Enum.Parse(typeof(AbsenceTypes), Convert.ToString(row["AbsenceType"])),
				eAbsenceSubType = (AbsenceSubTypes)Enum.Parse(typeof(AbsenceSubTypes), Convert.ToString(row["AbsenceSubType"])),
				strCode = Convert.ToString(row["Code"])
			};
		}

		public string AbsenceCode
		{
			get
			{
				return strCode;
			}

			set
			{
				strCode = value;
			}
		}
	}
}
