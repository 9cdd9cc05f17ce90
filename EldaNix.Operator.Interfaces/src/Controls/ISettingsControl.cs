/*
 * Settings-page contract holding flags for unsaved changes, read-only mode and multi-instance
 * running.
 */
using System;

namespace EldaNix.Operator.Interfaces.Controls
{
    public interface ISettingsControl
    {
        Boolean HasChanges { get; set; }
        Boolean ReadOnly { get; set; }
        Boolean IsMultiInstance { get; set; }
    }
}
