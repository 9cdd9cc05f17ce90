/*
 * Absence kinds keyed by number; several names alias one value, so comparisons by either name
 * match.
 */
namespace EldaNix.Types.Enums
{
	// MUST CORRESPOND TO CODES IN Absence table !!!!
	public enum AbsenceTypes
	{
		/// <summary>
		/// Void, None and Undefined all equal zero, so a default-initialized field reads as each of
		/// them.
		/// </summary>
		Void = 0,
		None = Void,
		Undefined = Void,

		Present = 1,
		Work = Present,
		OutOfOffice = 2,
		DutyFree = 3,
		Free = DutyFree,
		DutyMission = 4,
		DutyTravel = 5,
		HomeSickChild = 6,
		HomeWorking = 7,
		Lunch = 8,
		Meeting = 9,
		Sick = 10,
		Training = 11,
		TempOut = 12,
		Vacation = 13,
		WorkingPartTime = 14,
		WorkingRemote = 15,
		NotAvailable = 16,
		ParentalLeave = 17,
		HasVisit = 18,
		OnDuty = 19,
		HasTraining = 20,
		Inventory = 21,
		CompensatoryLeave = 22,
		Conference = 23,
		CustomerVisit = 24,
		OnLeave = 25,
		Lesson = 26,
		OnMobile = 27,
		SickLeave = 28,
		HasQuit = 29,
		AvailableTomorrow = 30,
		TravelAbroad = 31,
		BackAt = 32,
		Busy = 33,

		/// <summary>
		/// PhoneForwarding aliases Forwarded at 999, just after DisableEntry at 998.
		/// </summary>
		DisableEntry = 998,
		Forwarded = 999,
		PhoneForwarding = Forwarded,

		/// <summary>
		/// Undefined1 to Undefined20 take 1001 to 1020, so each value is 1000 plus its suffix.
		/// </summary>
		MultipleAbsences = 1000,
		Undefined1 = 1001,
		Undefined2 = 1002,
		Undefined3 = 1003,
		Undefined4 = 1004,
		Undefined5 = 1005,
		Undefined6 = 1006,
		Undefined7 = 1007,
		Undefined8 = 1008,
		Undefined9 = 1009,
		Undefined10 = 1010,
		Undefined11 = 1011,
		Undefined12 = 1012,
		Undefined13 = 1013,
		Undefined14 = 1014,
		Undefined15 = 1015,
		Undefined16 = 1016,
		Undefined17 = 1017,
		Undefined18 = 1018,
		Undefined19 = 1019,
		Undefined20 = 1020,

		System = 10000
	}
}
