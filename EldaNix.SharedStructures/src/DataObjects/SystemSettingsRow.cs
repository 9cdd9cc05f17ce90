/*
 * Holds a settings variable name and its value; only the name decides validity.
 */
using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
	public class SystemSettingsRow
	{
		public SystemSettingsRow() :
			this( "", "" )
		{
		}

		public SystemSettingsRow( string var, string value )
		{
			this.Variabel = var;
			this.Value = value;
		}


		/// <summary>
		/// True only for a non-empty name; a null name throws a NullReferenceException.
		/// </summary>
		public bool IsValid
		{
			get { return this.Variabel.Length > 0; }
		}

		public string Variabel;
		public string Value;
	}
}
