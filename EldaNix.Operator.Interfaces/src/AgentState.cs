/*
 * Plain implementation of IContactCenterAgentState holding separate inbound and outbound agent
 * states, each paired with its own call id.
 */
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces
{
   public class AgentState : IContactCenterAgentState
   {
      #region IContactCenterAgentState Members
      public ContactCenterAgentState Inbound { get; set; }
      public ContactCenterAgentState Outbound { get; set; }
      public int InboundCallId { get; set; }
      public int OutboundCallId { get; set; }
      #endregion
   }
}
