/*
 * Identifies a calendar server by ID, name and CalendarType; the parameterless form gives -1, ""
 * and Unknown, which CalendarNotification.HasServerAttached treats as no server.
 */
using System;

using EldaNix.Types.Consts;
using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.Calendar
{
	/// <summary>
	/// Summary description for CalendarServerBase.
	/// </summary>
	[Serializable]
	public class CalendarServerBase
	{
		#region Variables

		public long ID;
		public string Name;
		public CalendarType Type;

		#endregion

		public CalendarServerBase()
			: this(-1, "", CalendarType.Unknown)
		{
		}

		public CalendarServerBase(long id, string name, CalendarType type)
		{
			this.ID = id;
			this.Name = name;
			this.Type = type;
		}
	}
}
