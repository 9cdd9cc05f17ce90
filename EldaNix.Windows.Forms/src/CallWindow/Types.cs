/*
 * An interface for items with a settable integer Weight and a ForceUpdate call, and an enum for
 * docked or floating positions.
 */
namespace EldaNix.Windows.Forms.CallWindow
{
    public interface ICallWindowItem
    {
        int Weight { get; set; }
        void ForceUpdate();
    }

    public enum ActionItemPositions
    {
        Docked,
        Floating
    }
}
