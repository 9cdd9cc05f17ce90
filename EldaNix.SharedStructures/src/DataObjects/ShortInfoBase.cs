/*
 * Minimal serializable pair of an ID and a name in public fields, defaulting to -1 and an empty
 * string.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
	[Serializable]
	public class ShortInfoBase
	{
		public long ID;
		public string Name;

		public ShortInfoBase() :
			this( -1, "" )
		{
		}

		public ShortInfoBase( long id, string name )
		{
			ID		= id;
			Name	= name;
		}
	}
}
