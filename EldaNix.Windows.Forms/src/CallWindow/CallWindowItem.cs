/*
 * Abstract base control for call window items, setting container, transparent-background and
 * double-buffered styles with 4-pixel padding, and giving subclasses an overridable no-op refresh
 * hook and a virtual Weight backed by a protected field.
 */
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.CallWindow
{
    public abstract class CallWindowItem : Control , ICallWindowItem
    {
        /// <summary>
        /// Subclasses may assign this directly, as CallWindowLabel does, bypassing the virtual
        /// setter.
        /// </summary>
        protected int weight;

        public CallWindowItem()
        {
            SetStyle(ControlStyles.ContainerControl | ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            this.Padding = new Padding(4);
        }

        public virtual void ForceUpdate()
        {
        }

        public virtual int Weight
        {
            set
            {
                this.weight = value;
            }
            get
            {
                return this.weight;
            }
        }
    }
}
