/*
 * Front object of the contact card: it wires the shared ContactCardFactory singleton to the
 * engine, settings and search manager, then forwards page creation and translation to it. Clicks
 * on detail items are turned into dialing, opening a link, a new directory search or sending a
 * message. Results are applied on thread-pool threads. Search results go through QueueLatest,
 * which serialises them under _applyLock and drops any that were queued before the last Clear.
 * Presence, mood phrase and picture updates are queued directly, with no generation check or lock.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Enums;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Views;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Presence.Base.Model;

namespace EldaNix.Operator.ContactCard
{
  /// <summary>
  /// ContactCard Implementation
  /// </summary>
  public class ContactCard : IContactCard
  {
    #region Member Variables
    /// <summary>
    /// The factory is a process-wide singleton, so each new ContactCard overwrites its engine and
    /// settings and adds another pair of event subscriptions.
    /// </summary>
    private readonly IContactCardFactory _factory;
    // Results are shown one at a time, and only those of the latest search: Clear (before each
    // result and on Esc) makes results still queued stale.
    private readonly object _applyLock = new object();
    /// <summary>
    /// Bumped by Clear; each queued result remembers the value it was queued under and is applied
    /// only if that still matches.
    /// </summary>
    private int _generation;
    #endregion

    /// <summary>
    /// PageActivated
    /// </summary>
    public event EventHandler<PageViewEventArgs> PageActivated;

    /// <summary>
    /// OnPageActivated
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnPageActivated(object sender, PageViewEventArgs e)
    {
      PageActivated?.Invoke(sender, e);
    }

    /// <summary>
    /// constructor
    /// </summary>
    public ContactCard(
      IOperatorEngine operatorEngine,
      IMachineSettingsEx machineSettings,
      IUserSettings userSettings,
      UnifiedDirectory.IUnifiedDirectorySearchAsync searchManager
    )
    {
      _factory = ContactCardFactory.Instance;
      _factory.OperatorEngine = operatorEngine;
      _factory.SearchManager = searchManager;
      _factory.UserSettings = userSettings;
      _factory.MachineSettings = machineSettings;
      // Subscriptions come before Init, so events raised during initialisation already reach this
      // object.
      _factory.PagePresenter.PageActivated += OnPageActivated;
      _factory.DetailsPresenter.ItemClicked += OnItemClicked;

      View = (ContactCardView) _factory.ContactCardPresenter.View;
      // Fixed when the card is built: any non-empty presence host enables presence and calendar
      // support, though the setter can change it later.
      PresenceSupport = !string.IsNullOrEmpty(_factory.MachineSettings?.PresenceServiceHost);

      _factory.Init();
    }

    /// <summary>
    /// OnItemClicked
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnItemClicked(object sender, ItemEventArgs e)
    {
      // Empty data ends the click for every action, including SendMessage, which does not use the
      // data itself.
      if (string.IsNullOrEmpty(e.Data)) return;
      switch (e.Action)
      {
        case ItemInformationAction.Dial:
          _factory.DialingManager.Dial(e.Data);
          break;
        case ItemInformationAction.Search:
          // An Unknown search type ends the click before anything is searched or opened.
          if (e.SearchType == WellKnownSearchType.Unknown) return;
          // Both http and https links (case ignored) are opened with Process.Start instead of
          // being searched.
          if (e.Data.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
          {
            Process.Start(e.Data);
          }
          else
          {
            // Builds a general query with one field taken from the clicked item, e.g. type
            // PhoneOffice with query 1001.
            var query = new UnifiedDirectorySearchQuery(
              UnifiedSearchType.General,
              new System.Collections.Generic.List<UnifiedDirectoryQueryInfo>
            {
              new UnifiedDirectoryQueryInfo
              {
                FieldType = e.SearchType,
                Query = e.Data
              }
            });

            _factory.SearchManager.Search(query);
          }
          break;
        case ItemInformationAction.SendMessage:
          // A right-click passes true and any other button passes false.
          _factory.MessageManager.SendMessage(e.Button == MouseButtons.Right);
          break;
      }
    }

    /// <summary>
    /// TranslateUi
    /// </summary>
    public void TranslateUi()
    {
      _factory.ContactCardPresenter.TranslateUi();
      _factory.CalendarPresenter.TranslateUi();
      _factory.DetailsPresenter.TranslateUi();
      _factory.PagePresenter.TranslateUi();
      _factory.ResultPresenter.TranslateUi();
      _factory.UserImagePresenter.TranslateUi();
    }

    /// <summary>
    /// View
    /// </summary>
    public ContactCardView View { get; }

    /// <summary>
    /// PresenceSupport
    /// </summary>
    public bool PresenceSupport { get; set; }
    
    /// <summary>
    /// clear
    /// </summary>
    public void Clear()
    {
      // Incremented before the factory clears, so results queued before this call fail the
      // generation check. Interlocked keeps the increment atomic against thread-pool readers.
      Interlocked.Increment(ref _generation);
      _factory.Clear();
    }

    /// <summary>
    /// SetDefaultPage
    /// </summary>
    public void SetDefaultPage()
    {
      _factory.PagePresenter.SetDefault();
    }

    /// <summary>
    /// apply result
    /// </summary>
    /// <param name="details"></param>
    public void ApplyResult(IContactCardDetails details)
    {
      QueueLatest(ApplyResultAsync, details);
    }

    /// <summary>
    /// apply result
    /// </summary>
    /// <param name="details"></param>
    public void ApplyResult(UnifiedDirectoryDetails details)
    {
      // Converted once; the same object goes to the queued result and to the presence update, so
      // both see the same instance.
      var cardDetails = ToContactCardDetails(details);
      ApplyResult(cardDetails);
      // Presence is also pushed by a separate work item that skips the generation check, so it
      // still runs if Clear follows quickly.
      if (cardDetails.PresenceDefined)
      {
        ApplyUserPresence(cardDetails);
      }
    }

    /// <summary>
    /// ToContactCardDetails
    /// </summary>
    /// <param name="details"></param>
    /// <returns></returns>
    private IContactCardDetails ToContactCardDetails(UnifiedDirectoryDetails details)
    {
      return ContactCardDetails.ToContactCardDetails(details, _factory.MachineSettings, _factory.UserSettings);
    }

    /// <summary>
    /// IsPhoneNumber
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static bool IsPhoneNumber(string value)
    {
      // Accepts any Unicode numeric character and returns true for an empty string: "0123" is
      // true, "+49 30" is false.
      return value.All(char.IsNumber);
    }
    
    /// <summary>
    /// apply user presence
    /// </summary>
    /// <param name="details"></param>
    public void ApplyUserPresence(IContactCardDetails details)
    {
      // Queued without QueueLatest, so this update ignores Clear and is not serialised with result
      // application.
      ThreadPool.QueueUserWorkItem(ApplyUserPresenceAsync, details);
    }

    /// <summary>
    /// ApplyMoodPhrase
    /// </summary>
    /// <param name="details"></param>
    public void ApplyMoodPhrase(IContactCardDetails details)
    {
      ThreadPool.QueueUserWorkItem(ApplyMoodPhraseAsync, details);
    }

    /// <summary>
    /// apply user picture
    /// </summary>
    /// <param name="details"></param>
    public void ApplyUserImage(IContactCardDetails details)
    {
      ThreadPool.QueueUserWorkItem(ApplyUserImageAsync, details);
    }

    /// <summary>
    /// apply results
    /// </summary>
    /// <param name="results"></param>
    public void ApplyResults(IResultSet results)
    {
      QueueLatest(ApplyResultsAsync, results);
    }

    /// <summary>
    /// create operator information page
    /// </summary>
    /// <param name="isDefault"></param>
    public void CreateOperatorInformationPage(bool isDefault = false)
    {
      _factory.CreateOperatorInformationPage(isDefault);
    }

    /// <summary>
    /// CreateCustomDataPage
    /// </summary>
    /// <param name="isDefault"></param>
    public void CreateCustomDataPage(bool isDefault = false)
    {
      _factory.CreateCustomDataPage(isDefault);
    }

    /// <summary>
    /// CreateAbsencePage
    /// </summary>
    /// <param name="isDefault"></param>
    public void CreateAbsencePage(bool isDefault = false)
    {
      _factory.CreateAbsencePage(isDefault);
    }

    /// <summary>
    /// CreateMessagePage
    /// </summary>
    /// <param name="isDefault"></param>
    public void CreateMessagePage(bool isDefault = false)
    {
      _factory.CreateMessagePage(isDefault);
    }

    /// <summary>
    /// CreateKeywordPage
    /// </summary>
    /// <param name="isDefault"></param>
    public void CreateKeywordPage(bool isDefault = false)
    {
      _factory.CreateKeywordPage(isDefault);
    }

    /// <summary>
    /// CreateVisitPage
    /// </summary>
    /// <param name="isDefault"></param>
    public void CreateVisitPage(bool isDefault = false)
    {
      _factory.CreateVisitPage(isDefault);
    }

    /// <summary>
    /// CreateItemInformationPage
    /// </summary>
    /// <param name="isDefault"></param>
    /// <param name="applyImage"></param>
    public void CreateItemInformationPage(bool isDefault = false, bool applyImage = false)
    {
      _factory.CreateItemInformationPage(isDefault, applyImage);
    }

    /// <summary>
    /// Create Page
    /// </summary>
    /// <param name="page"></param>
    public void CreatePage(IPageView page)
    {
      _factory.CreatePage(page);
    }

    /// <summary>
    /// apply user presence async
    /// </summary>
    /// <param name="state"></param>
    private void ApplyUserPresenceAsync(object state)
    {
      var details = (IContactCardDetails) state;

      _factory.UserImagePresenter.ApplyPresence(details);
      _factory.DetailsPresenter.ApplyPresence(details);
      _factory.ResultPresenter.ApplyPresence(details);
    }

    /// <summary>
    /// ApplyMoodPhraseAsync
    /// </summary>
    /// <param name="state"></param>
    private void ApplyMoodPhraseAsync(object state)
    {
      var details = (IContactCardDetails)state;
      _factory.UserImagePresenter.ApplyMoodPhrase(details);
    }

    /// <summary>
    /// apply user image async
    /// </summary>
    /// <param name="state"></param>
    private void ApplyUserImageAsync(object state)
    {
      var details = (IContactCardDetails) state;
      _factory.UserImagePresenter.ApplyPicture(details);
    }


    /// <summary>
    /// Captures the generation at queue time; the worker holds _applyLock so applies run one at a
    /// time, then checks it again. Example: results queued at generation 3, then Clear makes it 4,
    /// so the worker skips them.
    /// </summary>
    private void QueueLatest(WaitCallback apply, object state)
    {
      var generation = _generation;
      ThreadPool.QueueUserWorkItem(s =>
      {
        lock (_applyLock)
        {
          if (generation == _generation) apply(s);
        }
      }, state);
    }

    /// <summary>
    /// apply results async
    /// </summary>
    /// <param name="state"></param>
    private void ApplyResultsAsync(object state)
    {
      var results = (IResultSet) state;
      // Switches the card to the results list before the list is filled.
      _factory.ContactCardPresenter.DetailsView = false;
      _factory.ResultPresenter.ApplyResults(results);
    }

    /// <summary>
    /// apply result async
    /// </summary>
    /// <param name="state"></param>
    private void ApplyResultAsync(object state)
    {
      var details = (IContactCardDetails)state;
      // A null details object is ignored; nothing else on the card changes.
      if (details == null) return;

      // The calendar tab follows presence support on every applied result.
      _factory.ContactCardPresenter.CalendarSupport = PresenceSupport;
      _factory.ContactCardPresenter.UserIdentifiers = details.Identifiers;

      if (PresenceSupport)
      {
        _factory.CalendarPresenter.PreRenderCalendar();
      }

      // Each section is pushed only when its Defined flag was set by the matching property setter,
      // so sections left at their defaults keep whatever the card showed before.
      if (details.ContactCardItemsDefined)
      {
        _factory.ContactCardPresenter.DetailsView = true;
        _factory.DetailsPresenter.ApplyContactCardDetails(details);
      }

      if (details.AbsenceItemsDefined)
      {
        _factory.ContactCardPresenter.ApplyAbsenceList(details);
      }

      if (details.CustomDataDefined)
      {
        _factory.PagePresenter.ApplyCustomData(details);
      }

      if (details.KeywordsDefined)
      {
        _factory.PagePresenter.ApplyKeywords(details);
      }

      if (details.MessagesDefined)
      {
        _factory.PagePresenter.ApplyMessages(details);
      }

      if (details.OperatorInformationDefined)
      {
        _factory.PagePresenter.ApplyOperatorInfo(details);
      }

      // Presence carried in the details wins; otherwise the engine is asked by identifier.
      if (details.PresenceDefined)
      {
        _factory.UserImagePresenter.ApplyPresence(details);
        _factory.DetailsPresenter.ApplyPresence(details);
        _factory.CalendarPresenter.ApplyPresence(details);
      }
      else
      {
        var results = _factory.OperatorEngine.GetPresenceData(details.Identifiers);
        if (results != null && results.Any())
        {
          // Marks the shared details object, so later users of it see presence as present.
          details.PresenceDefined = true;

          foreach (var data in results)
          {
            // Each entry is applied in turn, so the presenters and details.Presence end up holding
            // the last one. With two entries, the second overwrites the first.
            details.Presence = data;
            _factory.UserImagePresenter.ApplyPresence(details);
            _factory.DetailsPresenter.ApplyPresence(details);
            _factory.CalendarPresenter.ApplyPresence(details);
          }
        }
      }

      // Focus goes back to the search control after every applied result.
      _factory.OperatorEngine.SearchControlHasFocus = true;
    }
  }
}
