/*
 * API error codes; NoPrimaryUserFound takes the next implicit value, 1.
 */
namespace EldaNix.Types.Enums
{
	public enum ApiErrorCodes
	{
		NoError = 0,
		NoPrimaryUserFound
	}
}
