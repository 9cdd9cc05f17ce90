using System;
using System.Collections.Generic;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms.BLF;

namespace EldaNix.PresenceHandler.Helpers
{
    /// <summary>
    /// Tile glyphs and device ordering shared by the handler and the item dialog. A glyph is the
    /// text a tile draws with the BLF image font; a letter names the kind, so the tile stays
    /// readable when that font is missing.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Devices ordered by identifier, ignoring case.
        /// </summary>
        public static readonly Comparison<StatusData> OrderByIdentifier =
            (x, y) => string.Compare(x.Identifier, y.Identifier, StringComparison.InvariantCultureIgnoreCase);

        public static string GetDeviceImage(StatusType statusType)
        {
            switch (statusType)
            {
                case StatusType.User:
                case StatusType.DiUser:
                    return "U";
                case StatusType.Mobile:
                case StatusType.VoiceMobile:
                case StatusType.DiExternal:
                    return "M";
                case StatusType.Queue:
                    return "Q";
                case StatusType.Trunk:
                case StatusType.DiTrunkLine:
                    return "T";
                case StatusType.TrunkGroup:
                case StatusType.DiTrunkGroup:
                    return "G";
                default:
                    return "E";
            }
        }

        public static string GetItemImage(BLFItem<List<StatusData>>.BlfItemType itemType)
        {
            switch (itemType)
            {
                case BLFItem<List<StatusData>>.BlfItemType.User:
                    return GetDeviceImage(StatusType.DiUser);
                case BLFItem<List<StatusData>>.BlfItemType.TrunkLine:
                    return GetDeviceImage(StatusType.DiTrunkLine);
                case BLFItem<List<StatusData>>.BlfItemType.TrunkGroup:
                    return GetDeviceImage(StatusType.DiTrunkGroup);
                default:
                    return GetDeviceImage(StatusType.DiDevice);
            }
        }
    }
}
