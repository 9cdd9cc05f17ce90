using EldaNix.Operator.Interfaces.EventSink.Callhandling;

namespace EldaNix.Operator.Interfaces.Features
{
    /// <summary>
    /// The call-handling side of a feature set; the console hands its own call requests on to it.
    /// </summary>
    public interface ICallhandler
    {
        IAccessCodes AccessCodes { get; }
        ICallInfo[] ActiveCalls { get; }
        IContactCenterAgentState AgentState { set; }
        bool AnswerCall();
        bool ClearCall();
        bool MakeCall(string phoneNumber);
        bool TransferCall(string originalCallID, string toCallID);
        string ExternalMakeCall(string unformattedPhoneNumber, bool applyFormatting, out bool successful, bool suppressSearch = false);
        string FormatPhoneNumber(string unformattedPhoneNumber);
        ICallInfo GetActiveCall();
        CallStateSnapshot GetCurrentCallState();
        void GetPresenceSnapshot(string identifier);
        void HandlePhoneKeyboardKey(int key);
    }

    /// <summary>
    /// The directory (PAM) side of a feature set; it keeps a copy of a settings file in the
    /// directory's roaming profile.
    /// </summary>
    public interface ITellusPAM
    {
        bool SaveToRoamingProfile(string file);
    }
}
