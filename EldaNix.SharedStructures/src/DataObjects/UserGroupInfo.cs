/*
 * Adds an IsPublic flag to ShortInfoBase's ID and name; groups are public unless the
 * three-argument form says otherwise.
 */
namespace EldaNix.SharedStructures.DataObjects
{
	/// <summary>
	/// UserGroup
	/// </summary>
	public class UserGroupInfo : ShortInfoBase
	{
		public bool IsPublic;

		public UserGroupInfo()
			:this(-1, "", true)
		{ }

		public UserGroupInfo(long id, string groupName)
			:this(id, groupName, true)
		{ }

		public UserGroupInfo(long id, string groupName, bool isPublic)
			:base(id, groupName)
		{
			this.IsPublic = isPublic;
		}
	}
}
