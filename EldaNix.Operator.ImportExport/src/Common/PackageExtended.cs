/*
 * Package identity plus a payload serialized under JSON name d, next to the inherited id and ctx;
 * the payload starts empty.
 */
using Newtonsoft.Json;
using EldaNix.Operator.ImportExport.Common.Interfaces;

namespace EldaNix.Operator.ImportExport.Common
{
    public class PackageExtended : Package, IPackageInfoExtended
    {
        [JsonProperty(PropertyName = "d")]
        public string Payload { get; set; }

        public PackageExtended()
        {
            Payload = string.Empty;
        }
    }
}
