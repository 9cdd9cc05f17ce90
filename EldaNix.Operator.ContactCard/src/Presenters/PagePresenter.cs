/*
 * Keeps a set of page views keyed by Id inside a container, adds a toolbar button for each page
 * that has an image, and switches which page is shown. AddPage registers a page and its button. It
 * shows the page at once if the page is flagged as default. ShowPage is reached from AddPage, from
 * a button click and from Clear; it passes the admin flag to the page, shows it, swaps the button
 * images and raises PageActivated. The Apply methods find the first page of a given PageType and
 * push contact details into it. Both dictionaries are read and changed only while their own lock
 * is held.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using EldaNix.Operator.ContactCard.Controls;
using EldaNix.Operator.ContactCard.Enums;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.ContactCard.Presenters
{
  public class PagePresenter : IDetailsPresenter
  {
    #region constants

    private const int ButtonHeight = 40;
    private const int ButtonWidth = 40;

    #endregion constants

    #region fields

    private readonly IPageViewContainer _pageViewContainer;

    /// <summary>
    /// Pages keyed by Id; also used as the lock object for every access to the page set.
    /// </summary>
    private readonly Dictionary<string, IPageView> _pageViews;

    /// <summary>
    /// Buttons keyed by page Id; a later button for the same Id replaces the earlier one.
    /// </summary>
    private readonly Dictionary<string, PageButton> _pageButtons;

    private IPageView _activePage;

    /// <summary>
    /// Stays false until Init is called, so Init must run before ShowPage for pages to receive
    /// admin rights.
    /// </summary>
    private bool _isAdmin;

    #endregion fields

    #region construction

    public PagePresenter(IPageViewContainer pageViewContainer)
    {
      _pageViewContainer = pageViewContainer;

      _pageViews = new Dictionary<string, IPageView>(10);
      _pageButtons = new Dictionary<string, PageButton>(10);

      _activePage = null;

      UserIdentifiers = new List<string>();
    }

    #endregion construction

    #region events

    public event EventHandler<GenericInfoEventArgs> Log;
    public event EventHandler<PageViewEventArgs> PageActivated;

    #endregion events

    #region methods

    /// <summary>
    /// If a page's Id is already tracked, the page is not stored again. If it has an image, a new
    /// button is still created, added to the container, and replaces the old button entry.
    /// </summary>
    public void AddPage(IPageView page)
    {
      if (page == null) return;

      AddToPageTracker(page);

      // do we have one to add to the button container...
      if (page.ToolBarButtonImage != null)
      {
        var button = CreatePageButton(page);
        button.Click += OnPageButtonClick;

        AddToButtonTracker(page, button);

        // this is the UIContainer itself
        _pageViewContainer.AddButton(button);
      }

      // the container should only be visible once we have more than one page.
      if (PageCount > 1)
      {
        _pageViewContainer.VisibleToolbar = true;
      }

      // we want to show the page we think is the default one
      if (page.IsDefaultView)
      {
        SetDefault(page.Id);
        ShowPage(page);
      }
    }

    /// <summary>
    /// A null page falls back to the first page flagged as default; if none is flagged, nothing
    /// changes.
    /// </summary>
    public void ShowPage(IPageView page)
    {
      // no page was specified, maybe the searchtype has no associated view. we need to use the default one.
      if (page == null) page = GetDefaultPage();

      if (page == null) return;

      // sync admin rights
      page.HasAdminRights = _isAdmin;

      _activePage = page;

      _pageViewContainer.ShowPage(page);

      UpdateButtonStates(page);

      IsDefault = page.IsDefaultView;

      OnPageActivated(page);
    }

    public bool IsDefault { get; set; }

    public void SetDefault()
    {
      SetDefault(string.Empty);
    }

    /// <summary>
    /// An empty Id means the active page. An Id that is not tracked returns without touching any
    /// flag. With pages A and B, SetDefault("B") sets A to false and B to true.
    /// </summary>
    public void SetDefault(string pageId)
    {
      lock (_pageViews)
      {
        if (pageId == string.Empty) pageId = _activePage.Id;

        if (!_pageViews.ContainsKey(pageId)) return;

        foreach (var page in _pageViews)
        {
          page.Value.IsDefaultView = (page.Value.Id == pageId);
        }
      }
    }

    public IUserSettings UserSettings { get; set; }

    public void Init(bool hasAdminRights)
    {
      _isAdmin = hasAdminRights;
    }

    public void SearchInvoked()
    {
    }

    /// <summary>
    /// Each page is emptied and the default page is shown again; design mode is then switched off
    /// on all pages.
    /// </summary>
    public void Clear()
    {
      ClearPages();

      UserIdentifiers.Clear();

      IsDesignMode = false;
    }

    public void UpdateAbsenceState()
    {
    }

    public List<string> UserIdentifiers { get; set; }

    public IMachineSettingsEx MachineSettings { get; set; }
    public bool DialSelected()
    {
      return false;
    }

    public bool DialSelected(WellKnownSearchType phoneType)
    {
      return false;
    }

    public IResultItem GetSelectedResultItem()
    {
      return null;
    }

    public void ApplyPresence(IContactCardDetails details)
    {
    }

    /// <summary>
    /// Write-only; the value is copied onto every tracked page and not kept here.
    /// </summary>
    public bool IsDesignMode
    {
      set => ApplyDesignMode(value);
    }

    private void ApplyDesignMode(bool value)
    {
      lock (_pageViews)
      {
        foreach (var page in _pageViews)
        {
          page.Value.IsDesignMode = value;
        }
      }
    }

    private void AddToButtonTracker(IPageView page, PageButton button)
    {
      lock (_pageButtons)
      {
        if (_pageButtons.ContainsKey(page.Id)) _pageButtons[page.Id] = button;
        else _pageButtons.Add(page.Id, button);
      }
    }

    private void AddToPageTracker(IPageView page)
    {
      lock (_pageViews)
      {
        if (_pageViews.ContainsKey(page.Id)) return;

        _pageViews.Add(page.Id, page);
      }
    }

    private int PageCount
    {
      get
      {
        lock (_pageViews)
        {
          return _pageViews.Count;
        }
      }
    }

    /// <summary>
    /// With buttons for pages A and B and B active, A gets its inactive image and B its active
    /// image.
    /// </summary>
    private void UpdateButtonStates(IPageView activePage)
    {
      // it is okay not to decide on a page specifically. in that case we ignore this and wait until the caller activates one.
      if (activePage == null) return;

      // the currently active page needs to change the button image, all others need to use the normal 'inactive' icon.
      lock (_pageButtons)
      {
        foreach (var button in _pageButtons.Values)
        {
          var page = button.Page;
          button.Image = (page.Id == activePage.Id) ? page.ToolBarButtonImage : page.ToolBarButtonImageInactive;
        }
      }
    }

    private IPageView GetDefaultPage()
    {
      lock (_pageViews)
      {
        // exactly one should have this set to true, we only honor the first one we find anyway
        var kvp = _pageViews.FirstOrDefault(x => x.Value.IsDefaultView);

        return kvp.Value;
      }
    }

    /// <summary>
    /// If several pages share a type, the first one in dictionary order is returned; null if none.
    /// </summary>
    public IPageView GetPage(PageType type)
    {
      lock (_pageViews)
      {
        var kvp = _pageViews.FirstOrDefault(x => x.Value.PageType == type);
        return kvp.Value;
      }
    }

    /// <summary>
    /// Returns a copy, so callers can iterate it without holding the lock.
    /// </summary>
    public List<IPageView> GetPages()
    {
      lock (_pageViews)
      {
        return _pageViews.Values.ToList();
      }
    }

    private void ClearPages()
    {
      lock (_pageViews)
      {
        foreach (var pageView in _pageViews.Values)
        {
          pageView.Clear();
        }
      }

      // Runs after the lock is released. ShowPage then looks up the default page under the lock
      // again.
      ShowPage(GetDefaultPage());
    }

    private PageButton CreatePageButton(IPageView page)
    {
      return new PageButton
      {
        Image = page.ToolBarButtonImageInactive,
        Page = page
      };
    }

    private void OnPageButtonClick(object sender, EventArgs eventArgs)
    {
      // Ignores clicks from senders that are not page buttons.
      if (!(sender is PageButton pageButton))
      {
        return;
      }

      ShowPage(pageButton.Page);
    }

    private void OnPageActivated(IPageView page)
    {
      PageActivated?.Invoke(this, new PageViewEventArgs(page));
    }

    /// <summary>
    /// If no page of this type exists, or it does not implement the matching view interface, the
    /// details are ignored; the same holds for the other Apply methods.
    /// </summary>
    public void ApplyCustomData(IContactCardDetails details)
    {
      var page = GetPage(PageType.CustomData);

      if (page is ICustomDataPageView customData)
      {
        customData.Items = details.CustomData;
      }
    }

    public void ApplyKeywords(IContactCardDetails details)
    {
      var page = GetPage(PageType.Keywords);

      if (page is IKeywordsPageView keywords)
      {
        keywords.Items = details.Keywords;
      }
    }

    public void ApplyMessages(IContactCardDetails details)
    {
      var page = GetPage(PageType.Messages);

      if (page is IMessagePageView messages)
      {
        messages.Messages = details.Messages;
      }
    }

    public void ApplyOperatorInfo(IContactCardDetails details)
    {
      var page = GetPage(PageType.OperatorInfo);

      if (page is IOperatorInfoPageView operatorInfo)
      {
        operatorInfo.OperatorInformation = details.OperatorInformation;
      }
    }

    public void ApplyAbsenceList(IContactCardDetails details)
    {
      var page = GetPage(PageType.Absences);

      if (page is IAbsencePageView absenceList)
      {
        // The page is cleared first, so stale absences vanish even when the new list is empty.
        page.Clear();

        var items = new List<IItemView>();

        foreach (var item in details.AbsenceItems)
        {
          if (item.ListView != null)
          {
            items.Add(item.ListView);
          }
        }

        // Items is assigned only when at least one absence item has a list view; otherwise the
        // page is left cleared.
        if (items.Any())
        {
          absenceList.Items = items;
        }
      }
    }

    private void OnLog(string format, params object[] args)
    {
      // The class name is prepended to the format string, and the arguments are passed through
      // unchanged.
      Log?.Invoke(this, new GenericInfoEventArgs("PagePresenter: " + format, args));
    }
    #endregion methods

    public void TranslateUi()
    {
    }

    public void ApplyApplicationFont(Font font)
    {
    }
  }
}
