/*
 * Plain data holder that pairs a name and a unique identifier with an array of shortcut actions
 * and an optional tag.
 */
using EldaNix.Operator.Interfaces.Keyboard;

namespace EldaNix.Branevo.Operator.Settings
{
    public class ShortcutModule
    {
        public string Name;
        public string UniqueIdentifier;
        public object Tag = null;
        public ShortcutAction[] Actions;
    }
}
