/*
 * Callback types for PAM search updates, one for each IOperatorEngine.RegisterPAMEventListner
 * overload: one for result-list changes and one for details changes.
 */
using EldaNix.SharedStructures.DataObjects;
using EldaNix.SharedStructures;
namespace EldaNix.Operator.Interfaces.EventSink.PAM
{
    public delegate void PAMSearchResultListChanged(object sender, TellusSearchUserInfo[] resultList);
    public delegate void PAMSearchResultDetailsChanged(object sender, UserDetails userDetails);
}
