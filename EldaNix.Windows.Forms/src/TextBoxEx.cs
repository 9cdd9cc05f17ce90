/*
 * A TextBox that raises one event just before and another just after it handles a paste message.
 */
using System;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms
{
    public class TextBoxEx : TextBox
    {
        private const int WM_PASTE = 0x0302;

        public event PrePasteEvent OnPrePasteEvent = null;
        public event PostPastEvent OnPostPastEvent = null;

        public TextBoxEx() : base() { }

        protected override void WndProc(ref Message m)
        {
            // Pre-paste handlers run before base.WndProc inserts the clipboard content, so they
            // see the old text; the post-paste event sees the result.
            if (m.Msg == WM_PASTE)
            {
                OnPrePasteEvent?.Invoke(this, EventArgs.Empty);
            }

            base.WndProc(ref m);

            if (m.Msg == WM_PASTE)
            {
                OnPostPastEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
