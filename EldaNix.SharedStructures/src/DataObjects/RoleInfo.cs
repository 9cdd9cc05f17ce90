/*
 * Serializable role record with an int ID, a name and a description; the parameterless constructor
 * chains to the full one with ID -1 and empty strings.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
	[Serializable]
	public class RoleInfo
	{
		#region Constructors

		public RoleInfo() :
			this( -1, "", "" )
		{
		}

		public RoleInfo( int id, string name, string desc )
		{
			this.id				= id;
			this.name			= name;
			this.description	= desc;
		}

		#endregion


		public int ID
		{
			set { this.id = value; }
			get { return this.id; }
		}
		
		public string Name
		{
			set { this.name = value; }
			get { return this.name; }
		}

		public string Description
		{
			set { this.description = value; }
			get { return this.description; }
		}


		#region Members

		private int		id;
		private string	name;
		private	string	description;

		#endregion
	}
}
