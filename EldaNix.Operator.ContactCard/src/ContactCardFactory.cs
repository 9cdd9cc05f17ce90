/*
 * Builds the contact card's view, presenters and managers and hands them out through lazily
 * created properties. Most properties are created on first read, and the presenter constructors
 * receive OperatorEngine, SearchManager and the settings as they stand at that moment, so callers
 * assign those before touching any presenter or manager. The caller creates the pages and then
 * calls Init, which passes one elevated-user flag to each presenter and routes their Log events
 * into the operator engine's log. A one-second timer can refresh absence state on four presenters
 * every five seconds. Two parallel image lists supply light and dark item icons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Graphics;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Presenters;
using EldaNix.Operator.ContactCard.Properties;
using EldaNix.Operator.ContactCard.Views;
using EldaNix.Operator.ContactCard.Views.Pages;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.TellusOperator.Culture.ContactCard;
using EldaNix.Windows.Forms.Rendering;
using Timer = System.Timers.Timer;

namespace EldaNix.Operator.ContactCard
{
    /// <summary>
    /// Serves as the shared factory through Instance, although the public constructor also allows
    /// separate instances, each with its own view and presenters.
    /// </summary>
    public class ContactCardFactory : IContactCardFactory
    {
        /// <summary>
        /// Backing field for Instance, filled on the first read of that property.
        /// </summary>
        private static ContactCardFactory _instance;

        /// <summary>
        /// Public mutable presence colors; None takes the system window color, the others are
        /// opaque RGB values.
        /// </summary>
        public static Color PresenceColorNone = SystemColors.Window;
        public static Color PresenceColorIdle = Color.FromArgb(00, 164, 00);
        public static Color PresenceColorAway = Color.FromArgb(255, 199, 18);
        public static Color PresenceColorBusy = Color.FromArgb(235, 28, 35);

        /// <summary>
        /// Timer tick period in milliseconds.
        /// </summary>
        private const int TimerInterval = 1000;
        /// <summary>
        /// Seconds between absence refreshes; ticks in between only compare times.
        /// </summary>
        private const int TimerFireInterval = 5;

        /// <summary>
        /// The one view that every presenter is built around; set in the constructor and never
        /// replaced.
        /// </summary>
        private readonly IContactCardView _contactCardView;
        private ContactCardPresenter _contactCardPresenter;
        private UserImagePresenter _userImagePresenter;
        private DetailsPresenter _itemPresenter;
        private PagePresenter _pagePresenter;
        private CalendarPresenter _calendarPresenter;
        private ResultPresenter _resultPresenter;

        private DialingManager _dialingManager;
        private MessageManager _messageManager;
        private CalendarManager _calendarManager;

        /// <summary>
        /// Both lists hold the same icons in the same order, so one index selects the matching icon
        /// in either theme.
        /// </summary>
        private ImageList _itemImagesDark;
        private ImageList _itemImagesLight;
        private Timer _absenceTimer;

        /// <summary>
        /// Next time, truncated to whole seconds, at which the timer handler refreshes absence
        /// state.
        /// </summary>
        private DateTime _nextFieringTime;

        private ComponentResourceManager _resources;

        private IUserSettings _userSettings;
        private IMachineSettingsEx _machineSettings;

        /// <summary>
        /// Creates the shared instance on the first read and returns that same object afterwards.
        /// </summary>
        public static ContactCardFactory Instance => _instance ?? (_instance = new ContactCardFactory());

        #region Ctor
        /// <summary>
        /// The view is created before any presenter, because the presenter properties read its
        /// sub-views when they first build.
        /// </summary>
        public ContactCardFactory()
        {
            _contactCardView = new ContactCardView();
            // OnLog writes through OperatorEngine, so the engine must be set before the view
            // raises Log.
            _contactCardView.Log += OnLog;
            SetupImageLists();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Creates the lists once and refills them on every call, so ItemImagesDark and
        /// ItemImagesLight keep returning the same objects.
        /// </summary>
        private void SetupImageLists()
        {
            if (_itemImagesDark == null)
            {
                _itemImagesDark = new ImageList { ImageSize = new Size(24, 24), ColorDepth = ColorDepth.Depth32Bit };
            }
            if (_itemImagesLight == null)
            {
                _itemImagesLight = new ImageList { ImageSize = new Size(24, 24), ColorDepth = ColorDepth.Depth32Bit };
            }

            // Clearing first keeps repeated calls from appending a second copy of every icon.
            _itemImagesLight.Images.Clear();
            _itemImagesDark.Images.Clear();

            // Icon order defines the image indexes: Optional1 through Optional5 are 0 to 4 and
            // Generic_Moon is 5. Inserting an entry shifts every later index, and the dark list
            // below must change in step.
            _itemImagesLight.Images.AddRange(new Image[]{
                Graphics.ItemImagesLight.Optional1_24x24,
                Graphics.ItemImagesLight.Optional2_24x24,
                Graphics.ItemImagesLight.Optional3_24x24,
                Graphics.ItemImagesLight.Optional4_24x24,
                Graphics.ItemImagesLight.Optional5_24x24,
                // Added icons ...
                Graphics.ItemImagesLight.Generic_Moon_24x24,
                Graphics.ItemImagesLight.Generic_Cloves_24x24,
                Graphics.ItemImagesLight.Generic_Heart_24x24,
                Graphics.ItemImagesLight.Generic_Spades_24x24,
                Graphics.ItemImagesLight.Generic_Diamond_24x24,
                Graphics.ItemImagesLight.Generic_Address_24x24,
                Graphics.ItemImagesLight.Generic_Assistant_24x24,
                Graphics.ItemImagesLight.Generic_AssistantPhone_24x24,
                Graphics.ItemImagesLight.Generic_Bed_24x24,
                Graphics.ItemImagesLight.Generic_BusinessCard_24x24,
                Graphics.ItemImagesLight.Generic_Calendar_24x24,
                Graphics.ItemImagesLight.Generic_DDINumber_24x24,
                Graphics.ItemImagesLight.Generic_Decide_24x24,
                Graphics.ItemImagesLight.Generic_DECT_24x24,
                Graphics.ItemImagesLight.Generic_Domain_24x24,
                Graphics.ItemImagesLight.Generic_Email_24x24,
                Graphics.ItemImagesLight.Generic_EndDate_24x24,
                Graphics.ItemImagesLight.Generic_Entity_24x24,
                Graphics.ItemImagesLight.Generic_Envelope_24x24,
                Graphics.ItemImagesLight.Generic_Fax_24x24,
                Graphics.ItemImagesLight.Generic_FunctionalUnit_24x24,
                Graphics.ItemImagesLight.Generic_Globe_24x24,
                Graphics.ItemImagesLight.Generic_Grade_24x24,
                Graphics.ItemImagesLight.Generic_Groups_24x24,
                Graphics.ItemImagesLight.Generic_Heart_24x24,
                Graphics.ItemImagesLight.Generic_Hospital_24x24,
                Graphics.ItemImagesLight.Generic_InDate_24x24,
                Graphics.ItemImagesLight.Generic_InTime_24x24,
                Graphics.ItemImagesLight.Generic_InternalPhone_24x24,
                Graphics.ItemImagesLight.Generic_Key_24x24,
                Graphics.ItemImagesLight.Generic_Location_24x24,
                Graphics.ItemImagesLight.Generic_LocationInBuilding_24x24,
                Graphics.ItemImagesLight.Generic_Organisation_24x24,
                Graphics.ItemImagesLight.Generic_OrganisationUnit_24x24,
                Graphics.ItemImagesLight.Generic_OutDate_24x24,
                Graphics.ItemImagesLight.Generic_OutTime_24x24,
                Graphics.ItemImagesLight.Generic_Pager_24x24,
                Graphics.ItemImagesLight.Generic_PersonalID_24x24,
                Graphics.ItemImagesLight.Generic_Photograph_24x24,
                Graphics.ItemImagesLight.Generic_Present_24x24,
                Graphics.ItemImagesLight.Generic_PrivatePhone_24x24,
                Graphics.ItemImagesLight.Generic_PublicPhone_24x24,
                Graphics.ItemImagesLight.Generic_Save_24x24,
                Graphics.ItemImagesLight.Generic_ShortNumber_24x24,
                Graphics.ItemImagesLight.Generic_SmartPhone_24x24,
                Graphics.ItemImagesLight.Generic_Specialist_24x24,
                Graphics.ItemImagesLight.Generic_Specialist2_24x24,
                Graphics.ItemImagesLight.Generic_Stairs_24x24,
                Graphics.ItemImagesLight.Generic_Title_24x24,
                Graphics.ItemImagesLight.Generic_TV_24x24,
                Graphics.ItemImagesLight.Generic_Hashtag_24x24
            });
            // The same icons, in the same order, from the dark resource set.
            _itemImagesDark.Images.AddRange(new Image[]{
                ItemImages.Optional1_24x24,
                ItemImages.Optional2_24x24,
                ItemImages.Optional3_24x24,
                ItemImages.Optional4_24x24,
                ItemImages.Optional5_24x24,
                // Added icons ...
                ItemImages.Generic_Moon_24x24,
                ItemImages.Generic_Cloves_24x24,
                ItemImages.Generic_Heart_24x24,
                ItemImages.Generic_Spades_24x24,
                ItemImages.Generic_Diamond_24x24,
                ItemImages.Generic_Address_24x24,
                ItemImages.Generic_Assistant_24x24,
                ItemImages.Generic_AssistantPhone_24x24,
                ItemImages.Generic_Bed_24x24,
                ItemImages.Generic_BusinessCard_24x24,
                ItemImages.Generic_Calendar_24x24,
                ItemImages.Generic_DDINumber_24x24,
                ItemImages.Generic_Decide_24x24,
                ItemImages.Generic_DECT_24x24,
                ItemImages.Generic_Domain_24x24,
                ItemImages.Generic_Email_24x24,
                ItemImages.Generic_EndDate_24x24,
                ItemImages.Generic_Entity_24x24,
                ItemImages.Generic_Envelope_24x24,
                ItemImages.Generic_Fax_24x24,
                ItemImages.Generic_FunctionalUnit_24x24,
                ItemImages.Generic_Globe_24x24,
                ItemImages.Generic_Grade_24x24,
                ItemImages.Generic_Groups_24x24,
                ItemImages.Generic_Heart_24x24,
                ItemImages.Generic_Hospital_24x24,
                ItemImages.Generic_InDate_24x24,
                ItemImages.Generic_InTime_24x24,
                ItemImages.Generic_InternalPhone_24x24,
                ItemImages.Generic_Key_24x24,
                ItemImages.Generic_Location_24x24,
                ItemImages.Generic_LocationInBuilding_24x24,
                ItemImages.Generic_Organisation_24x24,
                ItemImages.Generic_OrganisationUnit_24x24,
                ItemImages.Generic_OutDate_24x24,
                ItemImages.Generic_OutTime_24x24,
                ItemImages.Generic_Pager_24x24,
                ItemImages.Generic_PersonalID_24x24,
                ItemImages.Generic_Photograph_24x24,
                ItemImages.Generic_Present_24x24,
                ItemImages.Generic_PrivatePhone_24x24,
                ItemImages.Generic_PublicPhone_24x24,
                ItemImages.Generic_Save_24x24,
                ItemImages.Generic_ShortNumber_24x24,
                ItemImages.Generic_SmartPhone_24x24,
                ItemImages.Generic_Specialist_24x24,
                ItemImages.Generic_Specialist2_24x24,
                ItemImages.Generic_Stairs_24x24,
                ItemImages.Generic_Title_24x24,
                ItemImages.Generic_TV_24x24,
                ItemImages.Generic_Hashtag_24x24
            });
        }

        /// <summary>
        /// Creates the timer only once, so repeated starts do not attach a second Elapsed handler.
        /// </summary>
        private void SetupAbsenceTimer()
        {
            if (_absenceTimer == null)
            {
                // AutoReset keeps the timer firing every TimerInterval until it is stopped.
                _absenceTimer = new Timer { Interval = TimerInterval, AutoReset = true };
                _absenceTimer.Elapsed += OnAbsenceTimerElapsed;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, because the timer has no synchronizing object. Any
        /// exception is swallowed, so a failing refresh does not stop later ticks.
        /// </summary>
        private void OnAbsenceTimerElapsed(object sender, System.Timers.ElapsedEventArgs args)
        {
            try
            {
                // Dropping milliseconds lets the comparison work at whole-second resolution.
                var currTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                    DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                // With the next time at 10:00:05, ticks at :01 to :04 do nothing, and the tick at
                // :05 refreshes.
                if (currTime >= _nextFieringTime)
                {
                    PagePresenter.UpdateAbsenceState();
                    DetailsPresenter.UpdateAbsenceState();
                    CalendarPresenter.UpdateAbsenceState();
                    UserImagePresenter.UpdateAbsenceState();
                    // Adds five seconds to the scheduled time, not to the current time, so after
                    // missed ticks each later tick advances the schedule by one step until it
                    // passes the current time.
                    _nextFieringTime = _nextFieringTime.AddSeconds(TimerFireInterval);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// The first refresh comes five whole seconds after the start, not on the first tick.
        /// </summary>
        private void StartAbsenceTimer()
        {
            SetupAbsenceTimer();
            _nextFieringTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second)
                .AddSeconds(TimerFireInterval);
            _absenceTimer.Start();
        }

        /// <summary>
        /// The null-conditional covers the case where the timer has not been created yet.
        /// </summary>
        private void StopAbsenceTimer()
        {
            _absenceTimer?.Stop();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Lazily creates one resource manager for the ContactCard culture type and reuses it.
        /// </summary>
        public ComponentResourceManager Resources => _resources ??
                                                     (_resources =
                                                         new ComponentResourceManager(
                                                             typeof(EldaNix.TellusOperator.Culture.ContactCard.ContactCard)));

        /// <summary>
        /// The first read also creates the calendar, details, page, user-image and result
        /// presenters, because the list below reads each of their properties.
        /// </summary>
        public ContactCardPresenter ContactCardPresenter
        {
            get
            {
                return _contactCardPresenter ?? (_contactCardPresenter = new ContactCardPresenter(
                    _contactCardView,
                    new List<IDetailsPresenter>
                {
                    CalendarPresenter,
                    DetailsPresenter,
                    PagePresenter,
                    UserImagePresenter,
                    ResultPresenter
                }
                ));
            }
        }

        /// <summary>
        /// Wraps the view's user-image sub-view; created on first read.
        /// </summary>
        public UserImagePresenter UserImagePresenter =>
            _userImagePresenter ?? (_userImagePresenter = new UserImagePresenter(_contactCardView.UserImageView));

        /// <summary>
        /// SearchManager, OperatorEngine and both settings are copied in when this is created, so
        /// later changes to the first two do not reach an existing instance. The settings setters
        /// forward new values explicitly.
        /// </summary>
        public DetailsPresenter DetailsPresenter
        {
            get
            {
                return _itemPresenter ?? (_itemPresenter = new DetailsPresenter(
                    _contactCardView.ItemViewsContainers,
                    SearchManager,
                    CalendarPresenter,
                    OperatorEngine)
                {
                    MachineSettings = MachineSettings,
                    UserSettings = UserSettings
                });
            }
        }

        /// <summary>
        /// The calendar manager and machine settings it is given are whichever exist at first read.
        /// </summary>
        public CalendarPresenter CalendarPresenter =>
            _calendarPresenter ?? (_calendarPresenter =
                new CalendarPresenter(CalendarManager, _contactCardView.CalendarView, MachineSettings));

        public PagePresenter PagePresenter => _pagePresenter ?? (_pagePresenter =
                                               new PagePresenter(_contactCardView.PageViewContainer));

        /// <summary>
        /// Takes the settings, search manager and engine current at first read, like
        /// DetailsPresenter.
        /// </summary>
        public ResultPresenter ResultPresenter =>
            _resultPresenter ?? (_resultPresenter = new ResultPresenter(_contactCardView.ResultViewContainer,
                MachineSettings, UserSettings, SearchManager, OperatorEngine));

        /// <summary>
        /// Dialing works through the details and result presenters only; the instance is created on
        /// first read.
        /// </summary>
        public IDialingManager DialingManager
        {
            get
            {
                return _dialingManager ?? (_dialingManager = new DialingManager(
                    new List<IDetailsPresenter>
                    {
                        DetailsPresenter,
                        ResultPresenter
                    }, OperatorEngine
                ));
            }
        }

        /// <summary>
        /// Built in the same way as DialingManager, over the details and result presenters.
        /// </summary>
        public IMessageManager MessageManager
        {
            get
            {
                return _messageManager ?? (_messageManager = new MessageManager(
                    new List<IDetailsPresenter>
                    {
                        DetailsPresenter,
                        ResultPresenter
                    }, OperatorEngine
                ));
            }
        }

        /// <summary>
        /// Takes the machine settings present at first read; the MachineSettings setter later
        /// updates its presence host.
        /// </summary>
        public ICalendarManager CalendarManager =>
            _calendarManager ?? (_calendarManager = new CalendarManager(MachineSettings));

        /// <summary>
        /// Keeps the details, page, result and calendar presenters in step. Setting this creates
        /// any of them that do not exist yet.
        /// </summary>
        public IUserSettings UserSettings
        {
            get => _userSettings;
            set
            {
                _userSettings = value;
                DetailsPresenter.UserSettings = _userSettings;
                PagePresenter.UserSettings = _userSettings;
                ResultPresenter.UserSettings = _userSettings;
                CalendarPresenter.UserSettings = _userSettings;
            }
        }

        /// <summary>
        /// The field is assigned before the presenters are touched, so a presenter created here is
        /// built with the new value. A null value makes the last line throw after the presenters
        /// have been updated.
        /// </summary>
        public IMachineSettingsEx MachineSettings
        {
            get => _machineSettings;
            set
            {
                _machineSettings = value;
                DetailsPresenter.MachineSettings = _machineSettings;
                PagePresenter.MachineSettings = _machineSettings;
                ResultPresenter.MachineSettings = _machineSettings;
                CalendarPresenter.MachineSettings = _machineSettings;
                // The calendar manager copies only the presence service host, not the whole
                // settings object.
                CalendarManager.PresenceServiceHost = _machineSettings.PresenceServiceHost;
            }
        }

        /// <summary>
        /// Returns the list instance itself, so the icons refilled by SetupImageLists are visible
        /// through it.
        /// </summary>
        public ImageList ItemImagesDark => _itemImagesDark;
        public ImageList ItemImagesLight => _itemImagesLight;

        #endregion

        #region Public methods

        /// <summary>
        /// Must be set before Init, any logging, and the first creation of a presenter that
        /// receives it.
        /// </summary>
        public IOperatorEngine OperatorEngine { get; set; }

        public IUnifiedDirectorySearchAsync SearchManager { get; set; }

        /// <summary>
        /// Each Create method builds a fill-docked page, forwards its Log events, and adds it to
        /// PagePresenter in the order the methods are called.
        /// </summary>
        public void CreateAbsencePage(bool isDefault = false)
        {
            var page = new AbsencePageView
            {
                Dock = DockStyle.Fill,
                ToolBarButtonImage = Properties.Resources.Absences,
                ToolBarButtonImageInactive = Properties.Resources.AbsencesInactive,
                IsDefaultView = isDefault
            };
            page.Log += OnLog;
            PagePresenter.AddPage(page);
        }

        public void CreateOperatorInformationPage(bool isDefault = false)
        {
            var page = new OperatorInfoPageView
            {
                Dock = DockStyle.Fill,
                ToolBarButtonImage = Properties.Resources.OperatorInfoActive_32x32,
                ToolBarButtonImageInactive = Properties.Resources.OperatorInfoInActive_32x32,
                IsDefaultView = isDefault
            };
            page.Log += OnLog;
            // Reads OperatorEngine when the event fires, so the engine in use at that moment gets
            // the edit flag.
            page.EditMode += (sender, args) => OperatorEngine.EditMode = args.Value;
            
            PagePresenter.AddPage(page);
        }

        public void CreateMessagePage(bool isDefault = false)
        {
            var page = new MessagesPageView
            {
                Dock = DockStyle.Fill,
                ToolBarButtonImage = Properties.Resources.Messages,
                ToolBarButtonImageInactive = Properties.Resources.MessagesInactive,
                IsDefaultView = isDefault
            };
            page.Log += OnLog;
            PagePresenter.AddPage(page);
        }

        public void CreateKeywordPage(bool isDefault = false)
        {
            var page = new KeywordsPageView
            {
                Dock = DockStyle.Fill,
                ToolBarButtonImage = Properties.Resources.Keywords,
                ToolBarButtonImageInactive = Properties.Resources.KeywordsInactive,
                IsDefaultView = isDefault
            };
            page.Log += OnLog;
            PagePresenter.AddPage(page);
        }

        public void CreateCustomDataPage(bool isDefault = false)
        {
            var page = new CustomDataPageView
            {
                Dock = DockStyle.Fill,
                ToolBarButtonImage = Properties.Resources.CustomData,
                ToolBarButtonImageInactive = Properties.Resources.CustomDataInactive,
                IsDefaultView = isDefault
            };
            page.Log += OnLog;
            PagePresenter.AddPage(page);
        }

        public void CreateVisitPage(bool isDefault = false)
        {
        }

        /// <summary>
        /// Toolbar images are set only when applyImage is true. The background color is the active
        /// profile's color at creation time.
        /// </summary>
        public void CreateItemInformationPage(bool isDefault = false, bool applyImage = false)
        {
            var page = new ItemInformationPageView
            {
                Dock = DockStyle.Fill,
                ToolBarButtonImage = applyImage ? Properties.Resources.ItemInfo : null,
                ToolBarButtonImageInactive = applyImage ? Properties.Resources.ItemInfoInactive : null,
                IsDefaultView = isDefault,
                ToolBar = false,
                BackColor = ColorProfile.ActiveProfile.ContactCardItemBackColor
            };
            // Design mode is switched on for the page and details presenters together.
            page.SetDesignMode += (sender, args) =>
            {
                PagePresenter.IsDesignMode = true;
                DetailsPresenter.IsDesignMode = true;
            };
            // Saving happens while DetailsPresenter is still in design mode and before that mode
            // is turned off.
            page.Save += (sender, args) =>
            {
                PagePresenter.IsDesignMode = false;
                DetailsPresenter.SaveCurrentSetup();
                DetailsPresenter.IsDesignMode = false;
            };
            // Leaves design mode without saving the setup.
            page.Cancel += (sender, args) =>
            {
                PagePresenter.IsDesignMode = false;
                DetailsPresenter.IsDesignMode = false;
            };
            page.Log += OnLog;
            PagePresenter.AddPage(page);
            // Adds this page's item containers to the ones DetailsPresenter already holds, so item
            // details also show up on this page.
            DetailsPresenter.ItemContainerViews.AddRange(page.ItemViewsContainers);
        }

        /// <summary>
        /// Adds a caller-built page as it is; no Log handler or images are attached here.
        /// </summary>
        public void CreatePage(IPageView page)
        {
            PagePresenter.AddPage(page);
        }

        /// <summary>
        /// The ContactCardPresenter is cleared last, after the presenters it was built over.
        /// </summary>
        public void Clear()
        {
            UserImagePresenter.Clear();
            DetailsPresenter.Clear();
            CalendarPresenter.Clear();
            PagePresenter.Clear();
            ResultPresenter.Clear();
            ContactCardPresenter.Clear();
        }

        /// <summary>
        /// Asks the engine once whether it runs elevated and passes that flag to every presenter.
        /// </summary>
        public void Init()
        {
            var runningAsElevatedUser = OperatorEngine.IsRunningAsElevatedUser();

            UserImagePresenter.Init(runningAsElevatedUser);
            // Log is subscribed after Init, so messages raised during Init are not forwarded.
            // Calling Init again adds a second subscription, and each message is then logged
            // twice.
            UserImagePresenter.Log += OnLog;

            DetailsPresenter.Init(runningAsElevatedUser);
            DetailsPresenter.Log += OnLog;
            
            CalendarPresenter.Init(runningAsElevatedUser);
            CalendarPresenter.Log += OnLog;
            
            PagePresenter.Init(runningAsElevatedUser);
            PagePresenter.Log += OnLog;
            
            ResultPresenter.Init(runningAsElevatedUser);
            ResultPresenter.Log += OnLog;
            
            // The contact card presenter is initialized last, after the five presenters it holds.
            ContactCardPresenter.Init(runningAsElevatedUser);
            ContactCardPresenter.Log += OnLog;
        }

        /// <summary>
        /// Any exception is swallowed, including the one raised when the timer was never created.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (_absenceTimer.Enabled) _absenceTimer.Stop();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Every message goes to the engine log at Info level, whatever the sender.
        /// </summary>
        private void OnLog(object sender, GenericInfoEventArgs e)
        {
            OperatorEngine.WriteToLog(LogLevels.Info, e.Info);
        }

        /// <summary>
        /// The same Font object goes to every presenter, in the same order as Init.
        /// </summary>
        public void ApplyApplicationFont(Font font)
        {
            UserImagePresenter.ApplyApplicationFont(font);
            DetailsPresenter.ApplyApplicationFont(font);
            CalendarPresenter.ApplyApplicationFont(font);
            PagePresenter.ApplyApplicationFont(font);
            ResultPresenter.ApplyApplicationFont(font);
            ContactCardPresenter.ApplyApplicationFont(font);
        }
        #endregion
    }
}
