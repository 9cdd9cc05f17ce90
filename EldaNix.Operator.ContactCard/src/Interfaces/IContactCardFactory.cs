/*
 * Declares the object that assembles a contact card and hands out its parts: one instance of each
 * presenter, the dark item image list and resource manager, the engine, search, dialing, message
 * and calendar services, and user and machine settings. The page-creation methods add the built-in
 * pages, and CreatePage adds a caller-supplied view.
 */
using System.ComponentModel;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Presenters;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IContactCardFactory
    {
        ContactCardPresenter ContactCardPresenter { get; }
        UserImagePresenter UserImagePresenter { get; }
        DetailsPresenter DetailsPresenter { get; }
        PagePresenter PagePresenter { get; }
        CalendarPresenter CalendarPresenter { get; }
        ResultPresenter ResultPresenter { get; }

        ImageList ItemImagesDark { get; }
        ComponentResourceManager Resources { get; }

        IOperatorEngine OperatorEngine { get; set; }
        IUnifiedDirectorySearchAsync SearchManager { get; set; }

        IDialingManager DialingManager { get; }
        IMessageManager MessageManager { get; }
        ICalendarManager CalendarManager { get; }

        IUserSettings UserSettings { get; set; }
        IMachineSettingsEx MachineSettings { get; set; }

        /// <summary>
        /// Each page creator takes isDefault, which is false unless passed;
        /// CreateItemInformationPage also takes applyImage, false by default.
        /// </summary>
        void CreateAbsencePage(bool isDefault = false);
        void CreateOperatorInformationPage(bool isDefault = false);
        void CreateMessagePage(bool isDefault = false);
        void CreateKeywordPage(bool isDefault = false);
        void CreateCustomDataPage(bool isDefault = false);
        void CreateVisitPage(bool isDefault =false);
        void CreateItemInformationPage(bool isDefault = false, bool applyImage = false);
        void CreatePage(IPageView page);

        /// <summary>
        /// The interface fixes no order among Clear, Init and Stop.
        /// </summary>
        void Clear();
        void Init();
        void Stop();
    }
}
