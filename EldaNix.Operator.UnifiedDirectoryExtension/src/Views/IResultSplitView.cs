/*
 * Describes a view split into left and right panels, exposing its SplitContainer and a SizeChanged
 * event.
 */
using System.Windows.Forms;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.UnifiedDirectoryExtension.Views
{
    public interface IResultSplitView : IView
    {
        Control LeftPanel { get; }
        Control RightPanel { get; }
        SplitContainer SplitContainer { get; }
        event System.EventHandler SizeChanged;
    }
}
