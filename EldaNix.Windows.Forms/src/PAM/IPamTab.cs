/*
 * A tab contract for class-typed custom data, text, an active flag and a position, with calls for
 * becoming active and being deactivated.
 */
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.PAM
{
    public interface IPAMTab<T> where T : class
    {
        T CustomData { get; set; }
        string Text { get; set; }
        bool IsActive { get; set; }
        int TabPosition { get; set; }

        void BecomesActive();

        void Deactivated();
    }
}
