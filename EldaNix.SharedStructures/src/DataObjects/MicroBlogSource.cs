/*
 * Names where an entry came from; Unknown is zero, the default value.
 */
namespace EldaNix.SharedStructures.DataObjects
{
	using System;

	[Serializable]
	public enum MicroBlogSource : int
	{
		Unknown = 0, 
		Web = 1, 
		MyTellus = 2, 
		Cellphone = 3
	}
}
