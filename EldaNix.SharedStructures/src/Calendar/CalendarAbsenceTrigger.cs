/*
 * Pairs an absence type with an array of trigger strings under an ID; the parameterless form gives
 * ID -1, AbsenceTypes.None and a null Triggers array.
 */
namespace EldaNix.SharedStructures.Calendar
{
	using System;

	using EldaNix.Types.Enums;

	/// <summary>
	/// AbsenceTrigger.
	/// </summary>
	[Serializable]
	public class CalendarAbsenceTrigger
	{
		public long ID;
		public AbsenceTypes AbsenceType;
		public string[] Triggers;
        
		public CalendarAbsenceTrigger()
			:this(-1, AbsenceTypes.None, null)
		{
		}

		public CalendarAbsenceTrigger(long id, AbsenceTypes type, string[] triggers)
		{
			this.ID = id;
			this.AbsenceType = type;
			this.Triggers = triggers;
		}
    }
}
