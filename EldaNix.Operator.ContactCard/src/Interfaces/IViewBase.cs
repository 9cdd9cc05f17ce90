/*
 * Base view contract: a Log event, write-only admin-rights and design-mode flags, and Clear.
 */
using System;
using EldaNix.Operator.ContactCard.Events;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IViewBase
    {
        event EventHandler<GenericInfoEventArgs> Log;

        bool HasAdminRights { set; }
        bool IsDesignMode { set; }        
        void Clear();
    }
}
