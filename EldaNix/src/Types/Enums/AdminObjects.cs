/*
 * Administrable object kinds numbered implicitly from zero in listed order, from AdminObjects at 0
 * through Way at 20.
 */
namespace EldaNix.Types.Enums
{
	public enum AdminObjects
	{
		AdminObjects,
		AbsenceDefinitions,
		AbsenceProfiles,
		Addresses,
		APIUsers,
		Booking,
		Changelog,
		ExtCatalog,
		Languages,
		Mailservers,
		MessageGateways,
		NetCams,
		Nodes,
		NumberTranslator,
		Organisation,
		Schemas,
		SpecialDays,
		Systemsettings,
		Titles,
		UsersAndPhones,
		Way
	}
}
