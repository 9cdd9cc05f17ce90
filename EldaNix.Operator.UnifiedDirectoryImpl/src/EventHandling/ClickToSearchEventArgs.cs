/*
 * Event data carrying one settable text value, Content, copied from the constructor without
 * checks.
 */
using System;

namespace EldaNix.Operator.UnifiedDirectoryImpl.EventHandling
{
    public class ClickToSearchEventArgs : EventArgs
    {
        public string Content { get; set; }

        public ClickToSearchEventArgs(string content)
        {
            Content = content;
        }
    }
}
