/*
 * Describes one settings control returned by GetSettingsControls: id, title, scope, the control
 * itself and whether to preselect its node.
 */
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces
{
   public class SettingsControlInfo
   {
      public string Uid { get; set; }
      public string Title { get; set; }
      public SettingsScope Scope { get; set; }
      public SettingsControl Control { get; set; }
      public bool PreSelectNode { get; set; }
   }
}
