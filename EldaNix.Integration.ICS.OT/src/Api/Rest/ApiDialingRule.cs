/*
 * Holds dialing-rule settings as plain settable properties: prefixes, codes, a length value and a
 * list of ApiExceptionRule entries.
 */
using System.Collections.Generic;
using EldaNix.Integration.ICS.OT.IcsApi;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiDialingRule
    {
        public int addPfxForNbLength { get; set; }
        public string areaCode { get; set; }
        public string countryCode { get; set; }
        public string externalPrefix { get; set; }
        public List<ApiExceptionRule> exceptionRules { get; set; }
    }
}
