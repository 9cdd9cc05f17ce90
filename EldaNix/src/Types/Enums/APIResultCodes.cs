/*
 * Result codes from 0 to 6; only Success is zero.
 */
namespace EldaNix.Types.Enums
{
	public enum APIResultCodes
	{
		Success					= 0,
		GeneralFailure			= 1,
		IdenticalEntry			= 2,
		InvalidDate				= 3,
		InvalidAbsCode			= 4,
		InvalidEntry			= 5,
		InvalidUserId			= 6
	}
}
