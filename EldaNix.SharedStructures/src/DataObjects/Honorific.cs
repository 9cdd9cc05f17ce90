/*
 * Reads a title and its gender from a database row.
 */
using System;
using System.Data;

namespace EldaNix.SharedStructures.DataObjects
{
	using EldaNix.Types.Enums;

	[System.Serializable()]
	public class Honorific
	{
		private int id;
		private string name;
		private GenderTypes gender;

		public Honorific()
		{
		}

		/// <summary>
		/// A null HonorificID becomes -1 and a null Gender becomes enum value 0. The Honorific
		/// column becomes an empty string when null. Any Gender number is cast straight to
		/// GenderTypes.
		/// </summary>
		public static Honorific FromDataRow(DataRow row)
		{
			return new Honorific()
			{
				id = row["HonorificID"] != System.DBNull.Value ? System.Convert.ToInt32(row["HonorificID"]) : -1,
				name = Convert.ToString(row["Honorific"]),
				gender = (GenderTypes)(row["Gender"] == System.DBNull.Value ? 0 : Convert.ToInt16(row["Gender"]))
			};
		}

		public int ID
		{
			get
			{
				return id;
			}

			set
			{
				id = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}

			set
			{
				name = value;
			}
		}

		public GenderTypes Gender
		{
			get
			{
				return gender;
			}

			set
			{
				gender = value;
			}
		}
	}
}
