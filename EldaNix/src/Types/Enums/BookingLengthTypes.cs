/*
 * Booking length units valued as powers of two: 1, 2, 4, 8.
 */
namespace EldaNix.Types.Enums
{
	public enum BookingLengthTypes
	{
		Minutes = 1,
		Hours = 2,
		Weeks = 4,
		AllDay = 8
	}
}
