/*
 * Declares an empty class that has no properties or behavior of its own.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiDeviceCapabilities
    {
    }
}
