/*
 * The user picture area: user, birthday and mood phrase images, flags for a defined birthday, a
 * defined mood phrase and presence support, a presence indicator panel, and click and hover events
 * for the birthday and mood phrase, plus the container base and color profile.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IUserImageView : IContainerBase, IColorProfile
    {
        event EventHandler BirthdayClick;
        event EventHandler MoodPhraseClick;

        event EventHandler BirthdayMouseHover;
        event EventHandler MoodPhraseMouseHover;

        Panel PresenceIndicator { get; }

        Image BirthdayImage { get; set; }
        Image MoodPhraseImage { get; set; }
        Image UserImage { get; set; }

        bool IsMoodPhraseDefined { get; set; }
        bool IsBirtdayDefined { get; set; }

        bool HasPresenceSupport { get; set; }
    }
}
