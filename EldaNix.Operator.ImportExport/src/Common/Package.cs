/*
 * Wire form of a package identity, serialized under the short JSON names id and ctx, together with
 * the fixed ids of the known settings groups.
 */
using Newtonsoft.Json;
using EldaNix.Operator.ImportExport.Common.Interfaces;

namespace EldaNix.Operator.ImportExport.Common
{
    public class Package : IPackageInfoBase
    {
        /// <summary>
        /// GetSettings recognizes neither this id nor AllUserSettingsId, so the package builders in
        /// Helpers never emit them.
        /// </summary>
        public const string AllMachineSettingsId = "5C1E0C66-C8CB-4460-9C2D-824ACB7378D5";
        public const string AllUserSettingsId = "79B3414A-8835-4680-8453-51334AA24828";
        public const string MachineSettingsGeneralId = "A1A92CD8-DC50-491A-8112-82ACF159A31B";
        public const string UserSettingsGeneralId = "841F85C2-7BBA-4313-A583-9F9E56EDAA37";
        public const string PresenceHandlerId = "F2008D74-C5D8-426F-A7CB-3FB1A8948BC2";
        public const string LdapId = "92CF557E-1187-4051-ADDA-F8997B1FD1CA";
        /// <summary>
        /// This id and PamId are lowercase, unlike the rest; GetSettings matches setting names
        /// against them case-sensitively.
        /// </summary>
        public const string OxeLibId = "b8eb6804-3d03-405e-8fa7-bc4895b699c2";
        public const string RainbowId = "BEF88610-B710-4A76-B63C-D398E48DE77D";
        public const string UnifiedDirId = "1292F509-3EBA-42C1-BC9D-2977C7BE6E40";
        public const string PamId = "eff2edcc-16d8-4735-ade1-944d909a2382";

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "ctx")]
        public Enums.Context Context { get; set; }

        /// <summary>
        /// Id starts as an empty string rather than null, and Context defaults to None.
        /// </summary>
        public Package()
        {
            Id = string.Empty;
        }
    }
}
