/*
 * Lets a control receive a new ColorProfile and report whether it ignores profile changes.
 */
namespace EldaNix.Windows.Forms.Rendering
{
    public interface IColorProfile
    {
        void ColorProfileChanged(ColorProfile newProfile);
        bool IgnoreProfileChanges { get; }
    }
}
