using System.Windows.Forms;

namespace EldaNix.Common
{
    /// <summary>
    /// ListView that is double buffered and ignores background erase messages to reduce flicker
    /// </summary>
    public class FlickerFreeListView : ListView
    {
        /// <summary>
        /// Windows message sent to erase a window's background.
        /// </summary>
        private const int WM_ERASEBKGND = 0x0014;

        /// <summary>
        /// Constructs a new FlickerFreeListView control with double buffering turned on
        /// </summary>
        public FlickerFreeListView()
        {
            // AllPaintingInWmPaint skips separate background erasing, and OptimizedDoubleBuffer
            // paints through an offscreen buffer.
            this.SetStyle(
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
                true);
            // Without this style, OnNotifyMessage below is never called.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        protected override void OnNotifyMessage(Message m)
        {
            //Filter out the WM_ERASEBKGND message
            if (m.Msg != WM_ERASEBKGND)
            {
                base.OnNotifyMessage(m);
            }
        }
    }
}
