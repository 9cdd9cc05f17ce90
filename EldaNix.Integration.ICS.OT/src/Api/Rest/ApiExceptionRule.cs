/*
 * Holds one exception to a dialing rule: a length and a begin pattern.
 */
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiExceptionRule
    {
        public int lengthException { get; set; }
        public string beginPatternException { get; set; }
    }
}
