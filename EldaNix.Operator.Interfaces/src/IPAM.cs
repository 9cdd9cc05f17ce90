/*
 * Contracts for PAM sign-in credentials, and for a PAM link that stores user settings as strings
 * and sends messages.
 */
namespace EldaNix.Operator.Interfaces
{
    public interface IPAMCredentials
    {
        string Username { get; }
        string Password { get; }

        object Token { get; }
    }

    public interface IPam
    {
        bool SaveUserSettings(string settings);

        string GetUserSettings();

        void SendMessage(IMessageDetails message);
    }
}
