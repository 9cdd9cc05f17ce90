using System;
using EldaNix.Operator.Interfaces.Objects;
using EldaNix.SharedStructures.DataObjects;
namespace EldaNix.Operator.Interfaces.EventSink
{
    /// <summary>
    /// Function delegate used when a provider has completed its work and generated a list of results
    /// or an error occured.
    /// </summary>
    public delegate void SearchCompleted(object sender, SearchCompletedEventArgs result);

    /// <summary>
    /// Callbacks for the asynchronous GetUserDetails and GetUserAbsenceStatus methods.
    /// </summary>
    public delegate void UserDetailsRecived(object sender, UserDetails user);
    public delegate void FetchActiveEntryCompleted(object sender, ActiveEntry entry);

    public delegate void HotkeyTriggered(object sender, EventArgs.HotkeyTriggeredEventArg e);
}
