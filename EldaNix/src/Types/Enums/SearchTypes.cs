/*
 * Names what a search looks at; the type has no Flags attribute, and most values are even steps of
 * two.
 */
namespace EldaNix.Types.Enums
{
    public enum SearchTypes
    {
        stFilter = 0,
        Name = 2,
        Number = 4,
        /// <summary>
        /// NameAndNumber is 6, but combining other members with | can collide with named values.
        /// </summary>
        NameAndNumber = Name | Number,
        Metaphone = 8,
        /// <summary>
        /// For example, Name | Metaphone is 2 | 8 = 10, which is Company, and Number | Metaphone is
        /// 12, which is Organisation.
        /// </summary>
        Company = 10,
        Organisation = 12,
        Cellphone = 14,
        Title = 16,
        ExternalCatalog = 18,
        Errand = 20,
        UserGroup = 22,
        State = 24,
        Street = 26,
        UserDefinedCols = 28,
        Boss = 30,
        Collegue = 32,
		Username = 34,
		FirstName = 36,
		LastName = 38,
		Location = 40,
		Email = 42,
        Combination = 100
    }
}
