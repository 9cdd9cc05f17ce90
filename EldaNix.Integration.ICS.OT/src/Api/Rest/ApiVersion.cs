/*
 * Describes API versions: ApiVersion gives an id, a status and internal and public URLs, and
 * ApiVersions wraps a list of them.
 */
using System.Collections.Generic;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    public class ApiVersion
    {
        public string id { get; set; }
        public string status { get; set; }
        public string internalUrl { get; set; }
        public string publicUrl { get; set; }
    }

    public class ApiVersions
    {
        public List<ApiVersion> versions { get; set; }
    }
}
