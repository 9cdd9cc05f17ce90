/*
 * Event data naming a phone to call and the directory type it came from, fixed once the
 * constructor sets them; the presenter here passes UnifiedDirectoryType.Phone.
 */
using System;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.UnifiedDirectoryImpl.EventHandling
{
    public class ClickToCallEventArgs : EventArgs
    {
        public UnifiedDirectoryPhone Phone { get; private set;  }
        public UnifiedDirectoryType DirectoryType { get; private set; }

        public ClickToCallEventArgs(UnifiedDirectoryPhone phone, UnifiedDirectoryType directoryType)
        {
            Phone = phone;
            DirectoryType = directoryType;
        }
    }
}
