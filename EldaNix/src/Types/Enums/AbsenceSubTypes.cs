namespace EldaNix.Types.Enums
{
	/// <summary>
	/// Values start at 1; a zero default reads as Undefined.
	/// </summary>
	public enum AbsenceSubTypes
	{
		Undefined = 0,
		DateTime = 1,
		TimeDate = 2,
		Continous = 3,
		External = 4
	}
}
