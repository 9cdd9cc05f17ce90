/*
 * Declares the contact card contract, which ties a ContactCardView to the pages shown in it. Pages
 * are added through the Create methods, each of which can mark its page as the default. They are
 * filled through the Apply methods from contact card details, unified directory details or a
 * result set, and PageActivated reports page switches.
 */
using System;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Presence.Base.Model;
using EldaNix.Operator.ContactCard.Views;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IContactCard
    {
        event EventHandler<PageViewEventArgs> PageActivated;

        ContactCardView View { get; }

        bool PresenceSupport { get; set; }
        
        void Clear();

        void SetDefaultPage();

        void TranslateUi();

        void ApplyResult(IContactCardDetails details);

        /// <summary>
        /// Overload for unified directory results, alongside the IContactCardDetails form above.
        /// </summary>
        void ApplyResult(UnifiedDirectoryDetails details);

        void ApplyResults(IResultSet results);

        void ApplyUserPresence(IContactCardDetails details);

        void ApplyMoodPhrase(IContactCardDetails details);

        void ApplyUserImage(IContactCardDetails details);

        void CreateOperatorInformationPage(bool isDefault = false);

        void CreateCustomDataPage(bool isDefault = false);

        void CreateAbsencePage(bool isDefault = false);

        void CreateMessagePage(bool isDefault = false);

        void CreateKeywordPage(bool isDefault = false);

        void CreateVisitPage(bool isDefault = false);

        void CreatePage(IPageView page);

        /// <summary>
        /// Adds an applyImage switch beside isDefault, which only this page method takes.
        /// </summary>
        void CreateItemInformationPage(bool isDefault = false, bool applyImage = false);
    }
}
