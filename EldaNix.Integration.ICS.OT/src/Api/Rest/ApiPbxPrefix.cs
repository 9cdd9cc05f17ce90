/*
 * Holds a number string with a type string, both freely settable.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiPbxPrefix
    {
        public string number { get; set; }
        public string type { get; set; }
    }
}
