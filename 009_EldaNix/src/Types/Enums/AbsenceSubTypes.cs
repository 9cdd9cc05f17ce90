namespace EldaNix.Types.Enums
{
	/// <summary>
	/// Values start at 1, so a zero default matches no member.
	/// </summary>
	public enum AbsenceSubTypes
	{
		DateTime = 1,
		TimeDate = 2,
		Continous = 3,
		External = 4
	}
}
