using System;
using System.Collections.Generic;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces.ThirdParty
{
    /// <summary>
    /// The Rainbow messaging plugin, through which the console sends messages and invitations.
    /// </summary>
    public interface IRainbowPlugin : IEldaNixPlugin
    {
        bool Online { get; }
        void SendMessage(string identifier, string message, RainbowMessagePriority priority, Action<MessageCallBack> messageCallBack = null);
        bool ContainsContact(string email);
        bool IsInvited(string email);
        bool CanSendUrgentMessageToContact(string email);
        List<string> GetAvailableInvitees(List<string> invitees);
        void InviteUser(string email);
    }
}
