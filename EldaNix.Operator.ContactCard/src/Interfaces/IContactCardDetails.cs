/*
 * Declares the data a contact card is filled from, and makes it cloneable through ICloneable. Each
 * content member has a matching Defined flag, such as Keywords with KeywordsDefined, so a consumer
 * can tell a section that was never supplied from one that is merely empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IContactCardDetails : ICloneable
    {
        UnifiedDirectoryType DirectoryType { get; set; }

        List<string> Identifiers { get; set; }

        bool ContactCardItemsDefined { get; set; }

        bool CustomDataDefined { get; set; }

        bool KeywordsDefined { get; set; }

        bool MessagesDefined { get; set; }

        bool OperatorInformationDefined { get; set; }

        bool AbsenceItemsDefined { get; set; }

        bool UserImageDefined { get; set; }

        bool PresenceDefined { get; set; }

        bool MoodPhraseDefined { get; set; }

        bool DateOfBirthDefined { get; set; }

        List<IContactCardItem> ContactCardItems { get; set; }

        List<IItemView> CustomData { get; set; }

        List<IItemView> Keywords { get; set; }

        List<IMessageItem> Messages { get; set; }

        string OperatorInformation { get; set; }

        List<IAbsenceListItem> AbsenceItems { get; set; }

        Image UserImage { get; set; }

        StatusData Presence { get; set; }

        string MoodPhrase { get; set; }

        /// <summary>
        /// DateTime cannot be null, so DateOfBirthDefined, not a null check, marks whether this
        /// value is set.
        /// </summary>
        DateTime DateOfBirth { get; set; }
    }
}
