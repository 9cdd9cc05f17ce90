/*
 * Identifies which details button is meant, from name through location, and the direction of a
 * presence color fade.
 */
namespace EldaNix.Windows.Forms.PAM.Specific
{
    /// <summary>
    /// The values count up from 1 to 0x0B and are not bit flags, so they cannot be combined.
    /// </summary>
    public enum DetailsButtonType
    {
        None = 0x00,
        Name = 0x01,
        Fonetics = 0x02,
        Schema = 0x03,
        Title = 0x04,
        Manager = 0x05,
        Replacer = 0x06,

        CompanyLeftPart = 0x07,
        CompanyRightPart = 0x08,
        CompanySeparator = 0x09,
        ContactItem = 0x0A,
        Location = 0x0B
    }

    public enum PresenceColorFadeDirections
    {
        None = 0,
        TopToBottom = 1,
        BottomToTop = 2
    }
}
