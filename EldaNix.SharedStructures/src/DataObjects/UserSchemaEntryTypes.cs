namespace EldaNix.SharedStructures.DataObjects
{
	using System;

	/// <summary>
	/// Kan inget vettigt namn komma på just nu, men är i alla fall nyttig.
	/// </summary>
	[Serializable]
	public enum UserSchemaEntryTypes
	{
		AbsenceType,
		MidnightBefore,
		MidnightAfter,
		DaylightSavingTimeStart,
		DaylightSavingTimeEnd,
		DaylightSavingTimeStartForUser,
		DaylightSavingTimeEndForUser,
		DaylightSavingTimeStartForViewer,
		DaylightSavingTimeEndForViewer
	}
}
