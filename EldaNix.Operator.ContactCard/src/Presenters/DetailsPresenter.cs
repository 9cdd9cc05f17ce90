/*
 * Lays out a contact's details in a set of column containers and keeps later presence and absence
 * updates in step with that layout. ApplyContactCardDetails caches a clone of the incoming
 * details, pairs its items into panel views by column and row, and then signals a manual-reset
 * event. ApplyPresence and the thread-pool absence worker wait on that event before they search
 * the created views, so updates that arrive from asynchronous searches find their target views.
 * The cached details feed dialling and result-item export, while Clear, a new search or a click on
 * an item resets the event. A design mode swaps the views for row selectors whose choices
 * SaveCurrentSetup writes back into the machine settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Views;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.TellusOperator.Culture.ContactCard;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Presenters
{
    /// <summary>
    /// This presenter takes care for adding the information / items to the user interface
    /// </summary>
    public class DetailsPresenter : IDetailsPresenter
    {
        /// <summary>
        /// Number of selector rows each column gets in design mode. SetupItemSelectors always
        /// creates exactly this many, however many items are configured.
        /// </summary>
        private const int MaxItemsPerColumn = 6;
        private readonly List<IAbsenceListItem> _absenceItems;
        /// <summary>
        /// Unsignalled while the containers are rebuilt and set once ApplyContactCardDetails has
        /// filled them. Presence and absence updates block on it with a timeout. Because it is
        /// manual-reset, it stays set for every waiter until the next Reset.
        /// </summary>
        private readonly ManualResetEvent _informationItemsAddedTrigger;
        /// <summary>
        /// Flat list of the items from the latest applied details, used to find the calendar email.
        /// Access is guarded by locking the list itself.
        /// </summary>
        private readonly List<IContactCardItem> _informationItems;
        /// <summary>
        /// Column containers that the details are laid out in. Each container's ColumnIndex is
        /// matched against an item's DetailsPosition.Column. The methods here lock this list before
        /// they walk it.
        /// </summary>
        public readonly List<IItemViewContainer> ItemContainerViews;
        private readonly IUnifiedDirectorySearchAsync _searchManager;
        private readonly CalendarPresenter _calendarPresenter;
        private readonly IOperatorEngine _operatorEngine;
        private readonly ComponentResourceManager _resources;
        /// <summary>
        /// Clone of the last applied details, read by the dial and result-item methods. It is
        /// replaced rather than changed in place, so readers lock whichever instance they find at
        /// that moment.
        /// </summary>
        private IContactCardDetails _cachedDetails;
        /// <summary>
        /// Most recently opened message dialog, kept so that a theme change can recolour it.
        /// </summary>
        private SendMessageDialog _sendMessageDialog;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="itemContainerViews">list w/ item container viewss</param>
        /// <param name="searchManager">instance to the UD search manager</param>
        /// <param name="calendarPresenter">instance to the Unified Directory Calendar Information</param>
        /// <param name="operatorEngine">Instance to the operator engine</param>
        public DetailsPresenter(List<IItemViewContainer> itemContainerViews, IUnifiedDirectorySearchAsync searchManager, 
            CalendarPresenter calendarPresenter, IOperatorEngine operatorEngine)
        {
            ItemContainerViews = itemContainerViews;
            _searchManager = searchManager;
            _calendarPresenter = calendarPresenter;
            _operatorEngine = operatorEngine;
            _absenceItems = new List<IAbsenceListItem>();
            _informationItems = new List<IContactCardItem>();
            // Starts unsignalled, so a presence or absence update that comes before the first
            // details waits for its full timeout.
            _informationItemsAddedTrigger = new ManualResetEvent(false);
            _cachedDetails = new ContactCardDetails();
            // Source of the localized texts for the menus, dialogs and buttons, looked up by
            // resource key.
            _resources = new ComponentResourceManager(typeof (EldaNix.TellusOperator.Culture.ContactCard.ContactCard));
            UserIdentifiers = new List<string>();
        }

        /// <summary>
        /// User settings for several things
        /// </summary>
        public IUserSettings UserSettings { get; set; }

        /// <summary>
        /// Event for logging
        /// </summary>
        public event EventHandler<GenericInfoEventArgs> Log;

        /// <summary>
        /// Event when an item is clicked
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemClicked;

        /// <summary>
        /// Property for accessing the user identifiers list
        /// </summary>
        public List<string> UserIdentifiers { get; set; }

        /// <summary>
        /// Property which can be used by the container to set or retrieve settings
        /// saved in the machine settings.
        /// </summary>
        public IMachineSettingsEx MachineSettings { get; set; }

        /// <summary>
        /// Method to initialize the details presenter. This method is used
        /// to initialize the details presenter with certain security
        /// states, so only allowed items are retrieved.
        /// </summary>
        /// <param name="hasAdminRights">indication the logged on user is an administrator</param>
        public void Init(bool hasAdminRights)
        {
            // On every theme change, the last opened message dialog, if there is one, is
            // recoloured with the active colour profile.
            _operatorEngine.OnCurrentThemeChanged += (sender, args) =>
            {
                _sendMessageDialog?.ColorProfileChanged(ColorProfile.ActiveProfile);
            };
        }

        /// <summary>
        /// Invoked to reset the information items
        /// </summary>
        public void SearchInvoked()
        {
            // Unsignals the trigger when a click starts a new search. Presence updates for the
            // next contact then wait until that contact's items are added, instead of landing on
            // the old views.
            _informationItemsAddedTrigger.Reset();
        }

        /// <summary>
        /// Method to clear the results in the user interface
        /// </summary>
        public void Clear()
        {
            // Empties the views, the absence and information lists, the identifiers and the cache.
            // It then unsignals the trigger, so waiters block until the next details are applied.
            ClearContainers();
            ClearAbsenceList();
            ClearContactCardItems();
            UserIdentifiers.Clear();
            ClearCache();
            _informationItemsAddedTrigger.Reset();
        }

        /// <summary>
        /// Set to true for desiging the user interface / setup within the
        /// Visual Studio Designer
        /// </summary>
        public bool IsDesignMode
        {
            // Write-only. True replaces the views with selectors; false clears them and runs the
            // contact search again.
            set => ApplyDesignMode(value);
        }

        private void ApplyDesignMode(bool value)
        {
            if (value) SetupDesignMode();
            else CancelDesignMode();
        }

        /// <summary>
        /// Method to update the absence list if changes are required
        /// because of a possible change in the information present.
        /// </summary>
        public void UpdateAbsenceState()
        {
            // Only the first absence view found across all containers is checked against the
            // currently active absence.
            var absenceViews = GetItemViewsByType(ContactCardInformationType.Absence);
            if (absenceViews == null || absenceViews.Count == 0) return;
            var absenceView = absenceViews.FirstOrDefault();
            if (absenceView == null) return;
            var currentAbsence = GetActiveAbsenceItem();
            // No absence covers the current time, so the view is removed from the container whose
            // column matches the view's item.
            if (currentAbsence == null)
            {
                // remove the item and exit
                var container = GetItemContainers().FirstOrDefault(x => x.ColumnIndex == absenceView.ItemA.DetailsPosition.Column);
                container?.RemoveItem(absenceView.Name);
                return;
            }
            // A matching absence id means the view already shows the active period, so nothing
            // changes.
            if (currentAbsence.AbsenceId == absenceView.ItemA.Id) return; // exit the current one is still active now

            // reset the view
            var detailsView = currentAbsence.DetailView;
            if (detailsView?.ItemA == null) return;
            // Another absence is now active. Its item is assigned to the existing view so the view
            // reloads in place, instead of a second absence view being inserted.
            absenceView.ItemA = detailsView.ItemA; // applying the item will reload the item view
        }

        /// <summary>
        /// Invokes a dial operation for the current selected item. Only applicable for details
        /// with known items (phones).
        /// </summary>
        /// <returns>true if the dial operation is successful.</returns>
        public bool DialSelected()
        {
            // Picks the first item of type Phone, Mobile, Phone2 or CallHandling that has an
            // identifier, and dials it. It returns false when no such item exists.
            if (_cachedDetails == null)
            {
                // never did a search
                return false;
            }
            bool returnValue = false;
            IContactCardItem foulo;
            lock (_cachedDetails)
            {
                // The cached list is sorted in place by SearchType, so the pick depends on enum
                // order. Among the four phone types, the one with the lowest enum value wins
                // whenever several have identifiers.
                _cachedDetails.ContactCardItems.Sort(OrderBySearchType);
                foulo = _cachedDetails?.ContactCardItems.FirstOrDefault(x => !string.IsNullOrEmpty(x.Identifier) && 
                    (x.SearchType==WellKnownSearchType.Phone || x.SearchType == WellKnownSearchType.Mobile || x.SearchType == WellKnownSearchType.Phone2 || x.SearchType == WellKnownSearchType.CallHandling));
            }
            if (!string.IsNullOrEmpty(foulo?.Identifier))
            {
                // An identifier can hold several numbers on separate lines. Splitting on CR and LF
                // with empty entries removed turns "123\r\n456" into ["123","456"], and only "123"
                // is dialled.
                var numbers = foulo.Identifier.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // The engine reports success through the out parameter. returnValue stays false
                // when no phone item with an identifier was found.
                _operatorEngine.ExternalMakeCall(numbers.FirstOrDefault() ?? string.Empty, true, out returnValue, true);
            }
            return returnValue;
        }

        /// <summary>
        /// Invokes a dial operation for the current selected item. Only applicable for details
        /// with known items (phones).
        /// </summary>
        /// <param name="phoneType">type of phone to call</param>
        /// <returns>true if the dial operation is successful.</returns>
        public bool DialSelected(WellKnownSearchType phoneType)
        {
            // Unlike the overload without arguments, this one does not sort. It takes the first
            // item of exactly the requested type and places the call while the cache lock is held.
            lock (_cachedDetails)
            {
                var foulo = _cachedDetails?.ContactCardItems.FirstOrDefault(x => !string.IsNullOrEmpty(x.Identifier) && x.SearchType==phoneType);
                bool returnValue = false;
                if (!string.IsNullOrEmpty(foulo?.Identifier))
                {
                    var numbers = foulo.Identifier.Split(Environment.NewLine.ToCharArray(),
                        StringSplitOptions.RemoveEmptyEntries);
                    _operatorEngine.ExternalMakeCall(numbers.FirstOrDefault() ?? string.Empty, true, out returnValue, true);
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Gets the selected result item from the list
        /// </summary>
        /// <returns>IResultItem</returns>
        public IResultItem GetSelectedResultItem()
        {
            if (_cachedDetails == null) return null;
            // Builds a result item from the cache. It adds one attribute for every item whose
            // SearchType is not None, using Subject as the text and an empty string when Subject
            // is null.
            var rv = new ResultItem();
            lock (_cachedDetails)
            {
                rv.Directory = _cachedDetails.DirectoryType;
                if (_cachedDetails.ContactCardItemsDefined)
                {
                    foreach (var rawItem in _cachedDetails.ContactCardItems)
                    {
                        if (rawItem.SearchType == WellKnownSearchType.None)
                            continue;
                        // A SipUri item also becomes the unique id for the cached directory type.
                        // If several exist, the last one wins because the dictionary entry is
                        // overwritten.
                        if (rawItem.SearchType == WellKnownSearchType.SipUri)
                            rv.UniqueIds[rv.Directory] = rawItem.Subject;
                        rv.Attributes.Add(new ResultAttribute{SearchType = rawItem.SearchType, Text = rawItem.Subject ?? string.Empty});
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Method is used to add/setup the presence information
        /// on the current active selection.
        /// </summary>
        /// <param name="details">contact card details</param>
        public void ApplyPresence(IContactCardDetails details)
        {
            // Returns at once when the details carry no presence. Otherwise it waits up to one
            // second for the items to be added. A timeout is only logged, so presence is then
            // applied to whatever views already exist, possibly none.
            if (!details.PresenceDefined) return;
            // we wait for all items to be created first before
            // we can apply the presence information, due to asynchronous loading
            if (!_informationItemsAddedTrigger.WaitOne(1000))
                OnLog("ApplyPresence: trigger timeout...");
            // The presence identifier is compared case-insensitively with each view's ItemA
            // identifier. An identifier held only in a panel's ItemB is never matched.
            var putativeSipUri = details.Presence.Identifier;
            if (string.IsNullOrEmpty(putativeSipUri))
            {
                return;
            }
            OnLog("ApplyPresence: Applying presence for {0}: {1}/{2}", putativeSipUri, 
                details.Presence?.Status?.TelStatus.ToString() ?? "NULL",
                details.Presence?.Status?.DataStatus.ToString() ?? "NULL");
            var containers = GetItemContainers();
            bool any = false;
            foreach (var container in containers)
            {
                // apply / adjust the presence
                try
                {
                    var items = container.GetItems();
                    if (items == null) continue;
                    // Any exception while reading one container is swallowed by the empty catch
                    // below, so the remaining containers are still updated.
                    var matchItems = items.Where(x => x.ItemA != null && x.ItemA.Identifier.Equals(putativeSipUri, StringComparison.InvariantCultureIgnoreCase)).ToList();
                    if (matchItems.Any())
                    {
                        foreach(var item in matchItems)
                            item.ApplyPresence(details.Presence);
                    }
                } catch {}
            }
        }

        /// <summary>
        /// Returns null, meaning no menu, in three cases: the email is empty, the engine reports no
        /// integration, or an invite is pending for someone not in the roster. A roster contact
        /// gets a send-message entry and anyone else gets an invite entry. The email goes into Tag
        /// for the click handler.
        /// </summary>
        private ContextMenuStripEx CreateContextMenu(string email)
        {
            if (string.IsNullOrEmpty(email)) return null;
            if (!_operatorEngine.HasRainbowIntegration()) return null;
            var isInRoster = _operatorEngine.HasContactInRainbowRoster(email);
            var hasPendingInvite = _operatorEngine.HasRainbowPendingInvite(email);
            if (!isInRoster && hasPendingInvite) return null;
            var rv = new ContextMenuStripEx {Tag = email};
            rv.ItemClicked += OnContextMenuClicked;
            if (isInRoster)
            {
                var sendMessageMenuItem = new ToolStripMenuItem(_resources.GetString("ContextMenu.SendMessage")) {Name = "SendMessage"};
                rv.Items.Add(sendMessageMenuItem);
            }
            else
            {
                var inviteMenuItem = new ToolStripMenuItem(_resources.GetString("ContextMenu.Invite")) {Name = "Invite"};
                rv.Items.Add(inviteMenuItem);
            }
            return rv.Items.Count > 0 ? rv : null;
        }

        /// <summary>
        /// Dispatches on the Name given to the menu entry in CreateContextMenu and reads the
        /// address back from the menu's Tag. An empty Tag ends the handler.
        /// </summary>
        private void OnContextMenuClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var control = (ContextMenuStrip) sender;
            var email = control.Tag?.ToString() ?? string.Empty;
            if (string.IsNullOrEmpty(email)) return;
            if (e.ClickedItem.Name == "SendMessage")
            {
                var uSettings = _operatorEngine.ReadUserSettings();
                // Both dialogs open at the screen position of the menu's top-left corner.
                var point = ((Control) sender).PointToScreen(Point.Empty);
                // retrieve the templates
                var templates = new List<string>();
                foreach (IMessageTemplate item in uSettings.MessageTemplates)
                {
                    templates.Add(item.Name);
                }

                var message = string.Empty;
                // When a default template is stored, the dialog opens with that template's body
                // passed through the message manager together with the active call. A default name
                // that matches no template gives an empty message.
                if (!string.IsNullOrEmpty(uSettings.DefaultTemplate))
                {
                    message = uSettings.MessageTemplates
                                        ?.FirstOrDefault(x => x.Name == uSettings.DefaultTemplate)?.Body ??
                                    string.Empty;
                    var activeCall = _operatorEngine.GetActiveCall();
                    message = ContactCardFactory.Instance.MessageManager.GetMessage(activeCall, message);
                }
                // The dialog is kept in the field so theme changes can reach it. The local copy is
                // what the handlers below capture.
                var dialog = _sendMessageDialog = new SendMessageDialog(_resources, templates, uSettings.DefaultTemplate)
                {
                    StartPosition = FormStartPosition.Manual,
                    Location = point,
                    Text = email,
                    Message = message,
                    Templates = _resources.GetString("Templates"),
                    Send = _resources.GetString("Button.Send"),
                    Cancel = _resources.GetString("Button.Cancel"),
                    PrioStandard = _resources.GetString("MessagePriority.Standard"),
                    PrioInformation = _resources.GetString("MessagePriority.Information"),
                    PrioImportant = _resources.GetString("MessagePriority.Important"),
                    PrioHigh = _resources.GetString("MessagePriority.Urgent"),
                    SupportsUrgentPriority = _operatorEngine.CanSendUrgentMessageToContact(email)
                };
                // Choosing a template replaces the message text and stores that template as the
                // new default. Choosing none clears both. The user settings are saved on every
                // change.
                _sendMessageDialog.Template += (s, args) =>
                {
                    if (string.IsNullOrEmpty(args.Template))
                    {
                        dialog.Message = string.Empty;
                        uSettings.DefaultTemplate = string.Empty;
                    }
                    else
                    {
                        var activeCall = _operatorEngine.GetActiveCall();
                        var body = uSettings.MessageTemplates
                                            ?.FirstOrDefault(x => x.Name.Equals(args.Template))
                                            ?.Body ?? string.Empty;
                        dialog.Message = ContactCardFactory.Instance.MessageManager.GetMessage(activeCall, body);
                        uSettings.DefaultTemplate = args.Template;
                    }
                    _operatorEngine.SaveUserSettings(uSettings);
                };
                // Empty text sends nothing. The dialog closes only when the engine's callback
                // reports success; otherwise it stays open and shows the callback's message.
                _sendMessageDialog.SendMessage += (s, args) =>
                {
                    // The dialog's priority value is cast directly to the engine's priority enum,
                    // so the two numberings must agree.
                    var priority = (RainbowMessagePriority) dialog.Priority;
                    var messageText = dialog.Message;
                    if (string.IsNullOrEmpty(messageText)) return;
                    if (!string.IsNullOrEmpty(email))
                    {
                        _operatorEngine.SendRainbowMessage(email, messageText, priority, callBack =>
                        {
                            if (callBack.Success)
                            {
                                dialog.Close();
                            }
                            else
                            {
                                dialog.ShowErrorMessage(callBack.Message);
                            }
                        });
                    }
                };
                _sendMessageDialog.CancelOperation += (s, args) => dialog.Close();
                // Shown modeless, so the handler returns while the dialog stays open and its
                // handlers keep working.
                _sendMessageDialog.Show();
            }
            else if (e.ClickedItem.Name == "Invite")
            {
                // The invite dialog is modal and is disposed when the block ends. The invite is
                // sent only when the dialog closes with OK.
                using (var dlg = new InviteDialog())
                {
                    dlg.Caption = _resources.GetString("InviteDlg.Caption");
                    dlg.StartPosition = FormStartPosition.Manual;
                    dlg.Location = ((Control)sender).PointToScreen(Point.Empty);
                    dlg.Invitees = new List<string> { email };
                    dlg.ButtonOkText = _resources.GetString("Button.OK");
                    dlg.ButtonCancelText = _resources.GetString("Button.Cancel");
                    dlg.Logo = Properties.Resources.Rainbow_70x70;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        _operatorEngine.InviteRainbowUser(email);
                    }
                }
            }
        }

        /// <summary>
        /// Clears everything, including the cache. It then fills every container with
        /// MaxItemsPerColumn selectors, each offered every configured item flagged for display in
        /// details. MachineSettings must be set before this runs.
        /// </summary>
        private void SetupDesignMode()
        {
            Clear();
            var items = MachineSettings.ContactCardItems;
            if (items == null) return;
            var containerViews = GetItemContainers();
            foreach (var containerView in containerViews)
            {
                containerView.AddItems(SetupItemSelectors(containerView.ColumnIndex, items.FindAll(x => x.IsDisplayedInDetails)));
            }
        }

        /// <summary>
        /// First marks every configured item as unplaced at column -1, row -1, view 0. Each
        /// container's selectors then place the items they show, and the whole list is saved. Items
        /// that no selector picks keep the -1 position and their previous IsDisplayedInDetails
        /// flag.
        /// </summary>
        public void SaveCurrentSetup()
        {
            var containerViews = GetItemContainers();
            // reset the machine settings
            foreach (var item in MachineSettings.ContactCardItems)
            {
                item.DetailsPosition = new ContactCardItemPosition(-1, -1, 0);
            }
            foreach (var containerView in containerViews)
            {
                var selectors = containerView.GetSelectors();
                if (selectors == null) continue;
                UpdateSearchableMapping(selectors);
            }
            _operatorEngine.SaveContactCardItems(MachineSettings.ContactCardItems);
        }

        /// <summary>
        /// Each selector row holds up to two items: SearchType goes to view 0 and SearchTypeB to
        /// view 1. For example, a selector at column 1, row 2 with Phone and Mobile gives Phone
        /// (1,2,0) and Mobile (1,2,1). Only the first configured item of each type is updated, and
        /// a later selector with the same type overwrites the earlier position.
        /// </summary>
        private void UpdateSearchableMapping(List<IItemSelector> selectors)
        {
            foreach (var selector in selectors)
            {
                var first = MachineSettings.ContactCardItems.FirstOrDefault(x => x.SearchType == selector.SearchType);
                if (first != null)
                {
                    first.DetailsPosition.Column = selector.ColumnIndex;
                    first.DetailsPosition.Row = selector.RowIndex;
                    first.DetailsPosition.View = 0;
                    first.IsDisplayedInDetails = true;
                }
                var second = MachineSettings.ContactCardItems.FirstOrDefault(x => x.SearchType == selector.SearchTypeB);
                if (second != null)
                {
                    second.DetailsPosition.Column = selector.ColumnIndex;
                    second.DetailsPosition.Row = selector.RowIndex;
                    second.DetailsPosition.View = 1;
                    second.IsDisplayedInDetails = true;
                }
            }
        }

        /// <summary>
        /// Leaves design mode by clearing the selectors. If the cache still holds a SipUri, it
        /// searches the directory for it; otherwise it asks the search manager to repeat its last
        /// search.
        /// </summary>
        private void CancelDesignMode()
        {
            Clear();
            if (_cachedDetails == null) return;
            string sipUri;
            lock (_cachedDetails)
            {
                sipUri = _cachedDetails?.ContactCardItems?.FirstOrDefault(x => x.SearchType == WellKnownSearchType.SipUri)?.Identifier;
            }

            if (!string.IsNullOrEmpty(sipUri))
            {
                _searchManager.Search(new UnifiedDirectorySearchQuery(sipUri, UnifiedSearchType.InDirectory,
                    WellKnownSearchType.SipUri));
            }
            else
            {
                // try a 'repeat'
                _searchManager.Repeat();
            }
        }

        /// <summary>
        /// Creates one selector for each row from 0 to 5 in the given column. All of them share the
        /// same item list.
        /// </summary>
        private List<IItemSelector> SetupItemSelectors(int columnIndex, List<IContactCardItem> items)
        {
            var rv = new List<IItemSelector>(MaxItemsPerColumn);
            for (var rowIndex = 0; rowIndex < MaxItemsPerColumn; rowIndex++)
            {
                rv.Add(CreateItemSelector(columnIndex, rowIndex, items));
            }
            return rv;
        }

        private IItemSelector CreateItemSelector(int columnIndex, int rowIndex, List<IContactCardItem> items)
        {
            return new ItemSelector
            {
                Resources = _resources,
                RowIndex = rowIndex,
                ColumnIndex = columnIndex,
                Items = items
            };
        }

        /// <summary>
        /// Method to setup the information coming from the external data sources to
        /// be applied to the user interface.
        /// </summary>
        /// <param name="details">contact card details</param>
        public void ApplyContactCardDetails(IContactCardDetails details)
        {
            // The whole application runs inside a try. Any exception is logged and not rethrown,
            // so a failure partway leaves the containers partly filled.
            try
            {
                if (details == null) return;
                // Unsignalled before rebuilding, so presence or absence updates that arrive
                // meanwhile wait until the containers are filled.
                _informationItemsAddedTrigger.Reset();
                OnLog("ApplyContactCardDetails: BEGIN Applying items for {0}",
                    details.Identifiers?.FirstOrDefault() ?? "NULL");
                // Replaces the flat information list. The containers themselves are not cleared
                // here, so the views are added to whatever the containers already hold.
                ClearContactCardItems();
                AddContactCardItems(details.ContactCardItems);
                if (_cachedDetails == null) _cachedDetails = new ContactCardDetails();
                // The cache gets a clone, so later changes to the incoming details object do not
                // reach dialling or export.
                lock (_cachedDetails)
                {
                    _cachedDetails = (IContactCardDetails) details.Clone();
                }

                // Apply the keywords (different actions)
                if (details.KeywordsDefined)
                {
                    // Clicking a keyword unsignals the trigger and forwards the click, so the next
                    // search's presence waits for that search's items.
                    foreach (var keyword in details.Keywords)
                    {
                        keyword.Clicked += (sender, args) =>
                        {
                            SearchInvoked();
                            ItemClicked?.Invoke(sender, args);
                        };
                    }
                }
                // Custom data clicks are wired the same way as keywords.
                if (details.CustomDataDefined)
                {
                    foreach (var customData in details.CustomData)
                    {
                        customData.Clicked += (sender, args) =>
                        {
                            SearchInvoked();
                            ItemClicked?.Invoke(sender, args);
                        };
                    }
                }

                var containers = GetItemContainers();
                var email = details.ContactCardItems.FirstOrDefault(x => x.SearchType == WellKnownSearchType.Email)?.Identifier ?? string.Empty;
                if (!string.IsNullOrEmpty(email))
                {
                    // Each container gets its own menu instance. All of them carry the same email
                    // address in Tag. A menu makes its window on the thread that builds it (under
                    // Mono), so they are built on the form's thread; containers not shown yet have no
                    // handle to marshal through.
                    var form = containers.Cast<Control>().FirstOrDefault()?.FindForm();
                    Action setMenus = () => containers.ForEach(x=> x.ContextActionMenu = CreateContextMenu(email));
                    if (form != null && form.InvokeRequired) form.Invoke(setMenus); else setMenus();
                }
                foreach (var container in containers)
                {
                    // Items are picked per container by column. An item with no position, or with
                    // a column that has no container, is not shown.
                    var matchItems = details.ContactCardItems.FindAll(x => x.DetailsPosition != null && x.DetailsPosition.Column==container.ColumnIndex);
                    if (matchItems.Count == 0) continue; // no further processing required
                    // Items are sorted by row before pairing, so the panels are created top to
                    // bottom.
                    matchItems.Sort(OrderByDisplayOrder);
                    var resultItems = ToItemViews(matchItems);
                    // add the item events
                    foreach (var item in resultItems)
                    {
                        item.Clicked += (sender, args) =>
                        {
                            SearchInvoked();
                            ItemClicked?.Invoke(sender, args);
                        };
                    }
                    container.AddItems(resultItems);
                }
                // Signalled after every container has received its views, which releases a waiting
                // ApplyPresence or absence worker. If an exception occurs before this line, the
                // event stays unsignalled and those waiters run into their timeouts.
                _informationItemsAddedTrigger.Set();

                // send request for calendar items
                if (!_operatorEngine.HasFeature(LoadedFeatures.OutlookCalendar))
                {
                    // Calendar items are requested only when the calendar feature is not loaded, a
                    // presence service host is configured, and the Email item's Subject contains
                    // '@'.
                    if (!string.IsNullOrEmpty(MachineSettings?.PresenceServiceHost))
                    {
                        var calendarEmail = GetInformationItems().FirstOrDefault(x => x.SearchType == WellKnownSearchType.Email)?.Subject;
                        if (!string.IsNullOrEmpty(calendarEmail) && calendarEmail.Contains("@"))
                        {
                            OnLog("Requesting calendar items for {0}", calendarEmail);
                            _calendarPresenter.RequestCalendarItems(calendarEmail);
                        }
                    }
                }
                OnLog("ApplyContactCardDetails: END Applying items for {0}",
                    details.Identifiers?.FirstOrDefault() ?? "NULL");
            }
            catch (Exception e)
            {
                OnLog(e.ToString());
            }
        }

        /// <summary>
        /// Method to apply the absence list to the details interface.
        /// </summary>
        /// <param name="details">details which may contain an absence list</param>
        public void ApplyAbsenceList(IContactCardDetails details)
        {
            // The work is queued on the thread pool because the worker blocks for up to 1.5
            // seconds on the trigger, which would otherwise stall the caller.
            ThreadPool.QueueUserWorkItem(ApplyAbsenceListAsync, details);
        }

        /// <summary>
        /// Asynchronous method because the details informations become available
        /// after the initial set (asynchronous search).
        /// </summary>
        /// <param name="o">IContactCardDetails object</param>
        private void ApplyAbsenceListAsync(object o)
        {
            // Unlike ApplyPresence, a timeout here abandons the update: the absence list is left
            // as it was and no view is inserted.
            var details = (IContactCardDetails) o;
            // we wait for all items to be created first before
            // we can apply the absence information, due to asynchronous loading
            if (!_informationItemsAddedTrigger.WaitOne(1500))
            {
                OnLog("ApplyPresence: trigger timeout...");
                return;
            }
            // Replaces the stored absences with the new ones. A null or empty list simply clears
            // them.
            AddAbsenceList(details.AbsenceItems);
            // now apply at the active absence item
            var activeItem = GetActiveAbsenceItem();
            if (activeItem != null)
            {
                UpdateAbsenceItemView(activeItem);
            }
        }

        /// <summary>
        /// Finds where to insert the absence view by combining it with the container's current
        /// views, sorting by row, and taking the index of the first absence view. For example,
        /// existing rows 0, 1 and 3 plus an absence at row 2 sort to 0, 1, 2, 3, so the index is 2.
        /// </summary>
        private void UpdateAbsenceItemView(IAbsenceListItem activeItem)
        {
            var itemView = activeItem.DetailView;
            if (itemView?.ItemA == null) return;
            var container =
                GetItemContainers().FirstOrDefault(x => x.ColumnIndex == itemView.ItemA.DetailsPosition.Column);
            if (container != null)
            {
                var items = new List<IItemView> { itemView };
                var existing = container.GetItems();
                if (existing.Any())
                {
                    items.AddRange(existing);
                }

                items.Sort(OrderByDisplayOrder);
                var insertPosition =
                    items.FindIndex(x => x.ItemA?.InformationType == ContactCardInformationType.Absence);
                OnLog("Inserting absence item '{0}' at position {1}", itemView.ItemA.Subject, insertPosition);
                container.AddItem(itemView, insertPosition);
            }
        }

        /// <summary>
        /// List.Sort is not stable, so items that share a row may come out in either order. Pairing
        /// in ToItemViews depends on View rather than on this order.
        /// </summary>
        private int OrderByDisplayOrder(IContactCardItem a, IContactCardItem b)
        {
            return a.DetailsPosition.Row.CompareTo(b.DetailsPosition.Row);
        }

        /// <summary>
        /// Compares the enum values, which decides which phone type DialSelected prefers.
        /// </summary>
        private int OrderBySearchType(IContactCardItem a, IContactCardItem b)
        {
            return a.SearchType.CompareTo(b.SearchType);
        }

        /// <summary>
        /// Views without an ItemA sort after views that have one. Two views without an ItemA
        /// compare as equal.
        /// </summary>
        private int OrderByDisplayOrder(IItemView a, IItemView b)
        {
            if (a?.ItemA!=null)
            {
                if (b?.ItemA != null) return a.ItemA.DetailsPosition.Row.CompareTo(b.ItemA.DetailsPosition.Row);
                return -1;
            }
            if (b?.ItemA == null) return 0;
            return 1;
        }

        /// <summary>
        /// Pairs items into panels by row, with view 0 going to ItemA and view 1 to ItemB. For
        /// example, Phone at row 0 view 0, Mobile at row 0 view 1 and Email at row 1 view 0 give
        /// two panels: (Phone, Mobile) and (Email, empty). A second view-0 item on row 0 gets its
        /// own panel. Items whose View is neither 0 nor 1 are dropped.
        /// </summary>
        private List<IItemView> ToItemViews(List<IContactCardItem> itemInfos)
        {
            var panels = new List<ItemPanelView>(itemInfos.Count);
            foreach (var item in itemInfos)
            {
                // A panel counts as being on this row if either of its two slots holds an item
                // from that row.
                var existing =
                    panels.Where(x => x.ItemA?.DetailsPosition.Row == item.DetailsPosition.Row ||
                                      x.ItemB?.DetailsPosition.Row == item.DetailsPosition.Row).ToList();
                if (!existing.Any())
                {
                    if (item.DetailsPosition.View == 0)
                    {
                        panels.Add(new ItemPanelView {ItemA = item});
                    }
                    else if (item.DetailsPosition.View == 1)
                    {
                        panels.Add(new ItemPanelView {ItemB = item});
                    }
                }
                else
                {
                    if (item.DetailsPosition.View == 0)
                    {
                        var first = existing.FirstOrDefault(x => x.ItemA == null);
                        if (first != null)
                        {
                            first.ItemA = item;
                        }
                        else
                        {
                            panels.Add(new ItemPanelView {ItemA = item});
                        }
                    }
                    else if (item.DetailsPosition.View == 1)
                    {
                        var first = existing.FirstOrDefault(x => x.ItemB == null);
                        if (first != null)
                        {
                            first.ItemB = item;
                        }
                        else
                        {
                            panels.Add(new ItemPanelView {ItemB = item});
                        }
                    }
                }
            }
            return panels.Cast<IItemView>().ToList();
        }

        /// <summary>
        /// Returns the shared list itself, not a copy.
        /// </summary>
        private List<IItemViewContainer> GetItemContainers()
        {
            lock (ItemContainerViews)
            {
                return ItemContainerViews;
            }
        }

        /// <summary>
        /// Collects, in container order, every view whose ItemA has the requested information type.
        /// </summary>
        private List<IItemView> GetItemViewsByType(ContactCardInformationType type)
        {
            var rv = new List<IItemView>();
            lock (ItemContainerViews)
            {
                foreach (var container in ItemContainerViews)
                {
                    rv.AddRange(container.GetItems().FindAll(x => x.ItemA?.InformationType == type));
                }
            }
            return rv;
        }

        private void ClearContainers()
        {
            lock (ItemContainerViews)
            {
                foreach (var itemContainerView in ItemContainerViews)
                {
                    itemContainerView.Clear();
                }
            }
        }

        /// <summary>
        /// Replaces the cache with an empty details object instead of null, so the later null
        /// checks still find an object to lock.
        /// </summary>
        private void ClearCache()
        {
            if (_cachedDetails == null) return;
            lock (_cachedDetails)
            {
                _cachedDetails = new ContactCardDetails();
            }
        }

        private void AddAbsenceList(List<IAbsenceListItem> items)
        {
            lock (_absenceItems)
            {
                _absenceItems.Clear();
                if(items!=null && items.Count>0) _absenceItems.AddRange(items);
            }
        }

        private void ClearAbsenceList()
        {
            lock (_absenceItems)
            {
                _absenceItems.Clear();
            }
        }

        /// <summary>
        /// Returns the current active absence item or NULL if no
        /// absence item is to be shown.
        /// </summary>
        /// <returns>IAbsenceListItem</returns>
        private IAbsenceListItem GetActiveAbsenceItem()
        {
            // An absence is active when the current local time falls between its start and end,
            // both ends included. The first such absence in list order wins. An entry without a
            // view or item gives a null comparison, which is false, so it is skipped.
            lock (_absenceItems)
            {
                var now = DateTime.Now;
                return _absenceItems.FirstOrDefault(x => x.DetailView?.ItemA?.StartTime.CompareTo(now) <= 0 &&
                                                         x.DetailView?.ItemA?.EndTime.CompareTo(now) >= 0);
            }
        }

        /// <summary>
        /// Returns the shared list itself, not a copy.
        /// </summary>
        private List<IContactCardItem> GetInformationItems()
        {
            lock (_informationItems)
            {
                return _informationItems;
            }
        }

        private void AddContactCardItems(List<IContactCardItem> items)
        {
            lock (_informationItems)
            {
                _informationItems.AddRange(items);
            }
        }

        private void AddInformationItem(IContactCardItem item)
        {
            lock (_informationItems)
            {
                _informationItems.Add(item);
            }
        }

        private void ClearContactCardItems()
        {
            lock (_informationItems)
            {
                _informationItems.Clear();
            }
        }

        /// <summary>
        /// Logs an event
        /// </summary>
        /// <param name="format">format</param>
        /// <param name="args">format args</param>
        private void OnLog(string format, params object[] args)
        {
            // Prefixes the class name to the format string. The arguments are passed on in the
            // event args without being formatted here.
            Log?.Invoke(this, new GenericInfoEventArgs("DetailsPresenter: " + format, args));
        }

        public void TranslateUi()
        {
        }

        public void ApplyApplicationFont(Font font)
        {
        }
    }
}
