/*
 * Names the kinds of item a license can hold.
 */
namespace EldaNix.Types.Enums
{
    public enum LicenseItemType
    {
        /// <summary>
        /// The values run from 0 to 25 without gaps, so a new kind added at the end takes 26.
        /// </summary>
        Undefined = -1, // no kind; the default of an empty item
        /// <summary>
        /// Admin is zero, so an uninitialised field of this type holds Admin, not Undefined.
        /// </summary>
        Admin = 0,
        Booking = 1,
        Calendar = 2,
        Contacts = 3,
        NetCams = 4,
        Nodes = 5,
        Operators = 6,
        SMSBasic = 7,
        SMSWeb = 8,
        SMSInc = 9,
        Users = 10,
        Visit = 11,
        VisitTerminals = 12,
        VoiceMails = 13,
        EwsServers = 14,
        EwsUsers = 15,
        ReportingServices = 16,
        DemoSystem = 17,
        EniroNorway = 18,
        AHLSwitchLayers = 19,
        CalendarServers = 20,
        CalendarUsers = 21,
        ThirdParty = 22,
        ApplicationVersion = 23,
        AHLMuxClients = 24,
        Manager = 25
    }
}
