/*
 * Names which stored ID a search by ID matches on.
 */
namespace EldaNix.Types.Enums
{
    public enum SearchByIdTypes
    {
        UserID = 0,
        ReplacerID = 1,
        ManagerID = 2,
        OrganisationID = 3,
		TitleID = 4,
		NumberTranslatorID = 5,
		PhoneID = 6
    }
}
