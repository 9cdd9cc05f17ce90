/*
 * Message type tags; Helpers.Deserialize picks the concrete message class by this value.
 */
namespace EldaNix.Operator.ImportExport.Common.Enums
{
    public enum RequestResponseType
    {
        None,

        Discover,

        Offer,

        Request,

        Response
    }
}
