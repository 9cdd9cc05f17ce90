using System.Collections.Generic;
using System.Linq;

using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;

namespace EldaNix.Operator.UnifiedDirectoryExtension.Controls
{
    /// <summary>
    /// The directory's per-user settings: its keyboard shortcuts, stored as shortcut XML under
    /// UnifiedDirectory.UdSettingsKbShortcuts with the document name as owner.
    /// </summary>
    public class UserSettings
    {
        public List<ShortcutAction> KeyboardShortCuts { get; set; } = new List<ShortcutAction>();

        /// <summary>
        /// Copies each action too, so edits made on the clone never reach this object.
        /// </summary>
        public UserSettings Clone()
        {
            return new UserSettings
            {
                KeyboardShortCuts = KeyboardShortCuts.Select(x => new ShortcutAction(x.Keys, x.CallbackID, x.Check24tBit, x.Name, x.Description, x.IsCustomizable)).ToList()
            };
        }

        public static SettingsDocument CreateSettingsDocument(string name, UserSettings settings)
        {
            var doc = new SettingsDocument(name);
            doc[UnifiedDirectory.UdSettingsKbShortcuts].Value = ShortcutAction.ShortcutsToXML(name, settings.KeyboardShortCuts.ToArray());
            return doc;
        }

        /// <summary>
        /// Missing or unreadable shortcut XML gives an empty list.
        /// </summary>
        public static UserSettings FromSettingsDocument(SettingsDocument doc)
        {
            var settings = new UserSettings();
            var xml = doc[UnifiedDirectory.UdSettingsKbShortcuts].Value;
            if (!string.IsNullOrEmpty(xml))
            {
                var actions = ShortcutAction.LoadFromXML(doc.Name, xml);
                if (actions != null)
                    settings.KeyboardShortCuts = actions.ToList();
            }
            return settings;
        }
    }
}
