/*
 * Dialing service: dial the current selection or a given number, each returning bool.
 */
namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IDialingManager
    {
        bool DialSelected();
        bool Dial(string number);
    }
}
