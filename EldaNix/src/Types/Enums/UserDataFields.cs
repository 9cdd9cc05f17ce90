/*
 * Names a field of user data; each single field has a number from 0 to 12.
 */
namespace EldaNix.Types.Enums
{
    public enum UserDataFields
    {
        ID = 0,
        FirstName = 1,
        SurName = 2,
        Email = 3,
        LoginName = 4,
        Organisation = 5,
        PhoneNumber = 6,
        CellPhone = 7,
        Title = 8,
        FonecticeFirstName = 9,
        FoneticsSurName = 10,
        DateOfBirth = 11,
        SortOrder = 12,
		/// <summary>
		/// AllFields stands apart at 1000, so new single fields can be added after 12 without
		/// clashing with it.
		/// </summary>
		AllFields = 1000
    }
}
