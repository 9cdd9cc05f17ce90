/*
 * Shows directory search results in a result view container and acts on what the user picks there.
 * The constructor connects the container's events to handlers here. Choosing an item with unique
 * ids starts a directory search for its details, and choosing one without ids dials it. A
 * selection change only records the item under a lock. Message and invite requests open dialogs
 * that pass their outcome to the operator engine. Results, presence, column, template and font
 * changes are written into user settings, a presence cache or the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.TellusOperator.Culture.ContactCard;
using EldaNix.Windows.Forms.Dialogs;

namespace EldaNix.Operator.ContactCard.Presenters
{
    using System.ComponentModel;
    using System.Timers;
    
    /// <summary>
    /// Holds a selected item and a presence cache that the UI thread and the System.Timers thread
    /// pool can both reach, so each has its own lock.
    /// </summary>
    public class ResultPresenter : IDetailsPresenter
    {
        /// <summary>
        /// Delay in milliseconds before the one-shot details timer raises Elapsed.
        /// </summary>
        private const int AutoGetDetailsTimeout = 500;

        #region Members

        private readonly IResultViewContainer _resultViewContainer;
        
        private readonly IUnifiedDirectorySearchAsync _searchManager;

        private readonly IOperatorEngine _operatorEngine;

        /// <summary>
        /// Guards only _selectedItem; the presence cache locks on the dictionary itself.
        /// </summary>
        private readonly object _locker;

        /// <summary>
        /// Maps each identifier of a contact to that contact's latest details, so one details
        /// object can sit under several keys. The capacity of 5000 only presizes the table and is
        /// not a limit.
        /// </summary>
        private readonly Dictionary<string, IContactCardDetails> _presenceCache;

        /// <summary>
        /// Supplies the localised captions, button texts and priority names for both dialogs from
        /// the resources of the ContactCard culture type.
        /// </summary>
        private readonly ComponentResourceManager _resources;

        #endregion
        
        private IResultItem _selectedItem;

        /// <summary>
        /// One-shot timer built by SetupGetDetailsTimer. Its Elapsed handler runs GetUserDetails on
        /// a thread-pool thread, not on the UI thread.
        /// </summary>
        private Timer _timerGetDetails;

        private IUserSettings _userSettings;

        private SendMessageDialog _sendMessageDialog;

        public event EventHandler<GenericInfoEventArgs> Log;

        public ResultPresenter(IResultViewContainer resultViewContainer,
                               IMachineSettingsEx machineSettings,
                               IUserSettings userSettings,
                               IUnifiedDirectorySearchAsync searchManager,
                               IOperatorEngine operatorEngine)
        {
            // This goes through the property before _resultViewContainer is stored, so the
            // setter's null check skips the column push here; the push happens below once the
            // container exists.
            UserSettings = userSettings;

            MachineSettings = machineSettings;
            _locker = new object();
           
            _searchManager = searchManager;

            _operatorEngine = operatorEngine;
            
            _presenceCache = new Dictionary<string, IContactCardDetails>(5000);

            _resultViewContainer = resultViewContainer;

            _resultViewContainer.OperatorEngine = operatorEngine;

            // ToArray().ToList() gives the view a new list object, so adding or removing columns
            // in the view leaves the settings' list as it is until ResultColumnsChanged writes a
            // list back.
            _resultViewContainer.ResultColumns = UserSettings.ResultColumns.ToArray().ToList();
            
            _resultViewContainer.SelectedItemChanged += ResultViewContainerOnSelectedItemChanged;

            _resultViewContainer.ItemSelected += ResultViewContainerOnItemSelected;

            _resultViewContainer.Log += ResultViewContainerOnLog;

            _resultViewContainer.ResultColumnsChanged += ResultViewContainerOnResultColumnsChanged;

            _resultViewContainer.RainbowMessage += OnRainbowMessage;

            _resultViewContainer.RainbowInvite += OnRainbowInvite;

            _resources = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.ContactCard.ContactCard));

            UserIdentifiers = new List<string>();

            // Creates the details timer without starting it.
            SetupGetDetailsTimer();
        }

        /// <summary>
        /// Shows a modal invite dialog at the top-left corner of the control that raised the event,
        /// with e.Info as the only invitee. InviteRainbowUser is called only when the dialog
        /// returns OK. The sender must be a Control, or the cast throws.
        /// </summary>
        private void OnRainbowInvite(object sender, GenericInfoEventArgs e)
        {
            using (var dialog = new InviteDialog())
            {
                dialog.Caption = _resources.GetString("InviteDlg.Caption");
                dialog.StartPosition = FormStartPosition.Manual;
                dialog.Location = ((Control)sender).PointToScreen(Point.Empty);
                dialog.Invitees = new List<string>() { e.Info };
                dialog.ButtonOkText = _resources.GetString("Button.OK");
                dialog.ButtonCancelText = _resources.GetString("Button.Cancel");
                dialog.Logo = Properties.Resources.Rainbow_70x70;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _operatorEngine.InviteRainbowUser(e.Info);
                }
            }
        }

        /// <summary>
        /// Opens a message dialog for the address in e.Info. The template names come from user
        /// settings freshly read from the engine. When a default template is set, its body and the
        /// active call go to the message manager to prefill the text. A default name with no
        /// matching template gives an empty body.
        /// </summary>
        private void OnRainbowMessage(object sender, GenericInfoEventArgs e)
        {
            var location = ((Control) sender).PointToScreen(Point.Empty);
            var email = e.Info;

            var userSettings = _operatorEngine.ReadUserSettings();

            var items = new List<string>();

            foreach (IMessageTemplate x in userSettings.MessageTemplates)
            {
                items.Add(x.Name);
            }

            var message = string.Empty;

            if (!string.IsNullOrEmpty(userSettings.DefaultTemplate))
            {
                var text = userSettings.MessageTemplates.FirstOrDefault(x => x.Name == userSettings.DefaultTemplate)?.Body ?? string.Empty;

                var callInfo =_operatorEngine.GetActiveCall();

                message = ContactCardFactory.Instance.MessageManager.GetMessage(callInfo, text);
            }

            // The dialog is modeless and kept in a field so theme changes in Init can recolour it.
            // Opening a second one replaces the reference; the handlers below act on their own
            // dialog through a local copy.
            _sendMessageDialog = new SendMessageDialog(_resources, items, userSettings.DefaultTemplate)
            {
                StartPosition = FormStartPosition.Manual,
                Location = location,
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

            var dialog = _sendMessageDialog;

            // Picking a template refills the message and makes that template the new default, and
            // an empty pick clears both. These are the settings read when the dialog opened, not
            // the presenter's UserSettings, and they are saved after either branch, so the next
            // dialog opens with the last pick.
            _sendMessageDialog.Template += delegate (object s, SendMessageDialog.TemplateEventArgs args)
            {
                if (string.IsNullOrEmpty(args.Template))
                {
                    dialog.Message = string.Empty;
                    userSettings.DefaultTemplate = string.Empty;
                }
                else
                {
                    var callInfo = _operatorEngine.GetActiveCall();

                    var text = userSettings.MessageTemplates.FirstOrDefault(x =>
                            x.Name.Equals(args.Template))
                        ?.Body ?? string.Empty;

                    dialog.Message = ContactCardFactory.Instance.MessageManager.GetMessage(callInfo, text);

                    userSettings.DefaultTemplate = args.Template;
                }

                _operatorEngine.SaveUserSettings(userSettings);
            };

            _sendMessageDialog.SendMessage += delegate (object s, EventArgs args)
            {
                // The dialog's Priority is cast straight to RainbowMessagePriority, so its values
                // must line up with that enum.
                var priority = (RainbowMessagePriority)dialog.Priority;
                var messageText = dialog.Message;

                if (string.IsNullOrEmpty(messageText))
                {
                }
                else
                {
                    // A send goes out only when both the text and the address are non-empty. The
                    // callback closes the dialog on success and otherwise shows the callback's
                    // message in it, so the text stays for another try.
                    if (!string.IsNullOrEmpty(email))
                    {
                        _operatorEngine.SendRainbowMessage(email, messageText, priority, (callBack) =>
                        {
                            if (callBack.Success)
                                (dialog as Form)?.Close();
                            else
                                dialog?.ShowErrorMessage(callBack.Message);
                        });
                    }
                }
            };

            _sendMessageDialog.CancelOperation += delegate (object s, EventArgs args)
            {
                (dialog as Form)?.Close();
            };

            // Show returns at once. The dialog stays open until a handler above closes it or the
            // user does.
            _sendMessageDialog.Show();
        }

        /// <summary>
        /// Logs each column's search type and width, then stores the view's column list in the
        /// settings and saves them.
        /// </summary>
        private void ResultViewContainerOnResultColumnsChanged(object sender, ResultColumnEventArgs e)
        {
            foreach (var item in e.ResultColumns)
            {
                OnLog("ResultViewContainerOnResultColumnsChanged: {0} - {1}", item.SearchType, item.Width);
            }

            UserSettings.ResultColumns = e.ResultColumns;

            _operatorEngine.SaveUserSettings(UserSettings);
        }

        /// <summary>
        /// The null check makes repeated calls create and subscribe one timer only. AutoReset false
        /// makes each Start produce a single Elapsed.
        /// </summary>
        private void SetupGetDetailsTimer()
        {
            if (_timerGetDetails == null)
            {
                _timerGetDetails = new Timer
                {
                    Interval = AutoGetDetailsTimeout,
                    AutoReset = false
                };
                
                _timerGetDetails.Elapsed += delegate (object sender, ElapsedEventArgs args) { 
                    GetUserDetails();
                };
            }
        }

        /// <summary>
        /// Stores the details under each of its identifiers and overwrites any older entry, so a
        /// lookup by any identifier returns the newest details. Details with no identifiers change
        /// nothing.
        /// </summary>
        private void UpdatePresenceCache(IContactCardDetails details)
        {
            lock (_presenceCache)
            {
                foreach (var identifier in details.Identifiers)
                {
                    if (_presenceCache.ContainsKey(identifier))
                    {
                        _presenceCache[identifier] = details;
                    }
                    else
                    {
                        _presenceCache.Add(identifier, details);
                    }
                }       
            }
        }

        private void ClearPresenceCache()
        {
            lock (_presenceCache)
            {
                _presenceCache.Clear();
            }
        }

        /// <summary>
        /// Returns null for an identifier that is not in the cache.
        /// </summary>
        private IContactCardDetails GetCachedPresence(string identifier)
        {
            lock (_presenceCache)
            {
                return _presenceCache.ContainsKey(identifier) ? _presenceCache[identifier] : null;
            }
        }

        private void StartGetDetailsTimer()
        {
            _timerGetDetails?.Start();
        }

        private void StopGetDetailsTimer()
        {
            _timerGetDetails?.Stop();
        }

        /// <summary>
        /// Reads the selected item under the lock and, if it has unique ids, hands a query for them
        /// to the search manager. Nothing is returned and the method does not wait for results.
        /// </summary>
        private void GetUserDetails()
        {
            var item = GetSelectedItem();

            if (!item.UniqueIds.Any())
            {
                return;
            }
            
            var query = new UnifiedDirectorySearchQuery(item.UniqueIds);

            _searchManager.Search(query);
        }

        /// <summary>
        /// An item with unique ids clears the shared contact card, is stored, and gets a details
        /// search at once. An item without ids is stored and then dialled using DialSelected's
        /// order of phone types.
        /// </summary>
        private void ResultViewContainerOnItemSelected(object sender, ResultItemEventArgs e)
        {
            if (e.Item.UniqueIds.Any())
            {
                ContactCardFactory.Instance.Clear();
                
                UpdateSelectedItem(e.Item);

                GetUserDetails();
            }
            else
            {
                UpdateSelectedItem(e.Item);
                
                DialSelected();
            }
        }

        private void ResultViewContainerOnSelectedItemChanged(object sender, ResultItemEventArgs e)
        {
            // Stopping the timer first keeps a pending lookup from running for the item that was
            // selected before.
            StopGetDetailsTimer();
            
            // A null item leaves the last selection in place rather than clearing it.
            if (e.Item != null)
            {
                UpdateSelectedItem(e.Item);
            }
        }

        private void UpdateSelectedItem(IResultItem item)
        {
            lock (_locker)
            {
                _selectedItem = item;
            }
        }

        private void ClearSelectedItem()
        {
            lock (_locker)
            {
                _selectedItem = null;
            }
        }

        /// <summary>
        /// Copies the reference under the lock and returns it outside the lock, so the caller gets
        /// one consistent value, which is null after Clear.
        /// </summary>
        private IResultItem GetSelectedItem()
        {
            IResultItem item;

            lock (_locker)
            {
                item = _selectedItem;
            }

            return item;
        }

        /// <summary>
        /// Makes three passes over the result set. It renames headers that have a matching card
        /// item with a non-empty DisplayAs, adds a hidden column 50 wide for each non-system search
        /// type the user has no column for yet, and hands the set and the card items to the view.
        /// Example: headers Mobile and a new custom type, with one card item showing Mobile as
        /// "Cell", give a header "Cell" and one new hidden column, followed by a single save.
        /// </summary>
        public void ApplyResults(IResultSet results)
        {
            var cardItems = MachineSettings.ContactCardItems;
            
            if (cardItems != null && cardItems.Count > 0)
            {
                foreach (var header in results.Headers)
                {
                    var cardItem = cardItems.FirstOrDefault(x => x.SearchType == header.SearchType);

                    if (!string.IsNullOrEmpty(cardItem?.DisplayAs))
                    {
                        header.Text = cardItem.DisplayAs;
                    }
                }
            }
            
            var refresh = false;

            foreach (var resultAttribute in results.Headers)
            {
                if (resultAttribute.SearchType.IsSystemSearchType())
                {
                    continue;
                }
                
                if (UserSettings.ResultColumns.Any(x => x.SearchType == resultAttribute.SearchType))
                {
                    continue;
                }
                
                UserSettings.ResultColumns.Add(new ResultColumn
                {
                    SearchType = resultAttribute.SearchType,
                    Width = 50,
                    Visible = false
                });

                refresh = true;
            }
            
            // The view and the saved settings change only when a column was added, so later result
            // sets with known types cause no saves. Here the view gets the settings' own list, not
            // a copy as in the constructor and the setter.
            if (refresh)
            {
                _resultViewContainer.ResultColumns = UserSettings.ResultColumns;
                _operatorEngine.SaveUserSettings(UserSettings);
            }

            try
            {
                _resultViewContainer.ApplyResults(results, cardItems);
            }
            catch { }
        }
        
        /// <summary>
        /// Assigning new settings also pushes a copy of their result columns to the view once the
        /// view exists, so the value must not be null at that point.
        /// </summary>
        public IUserSettings UserSettings
        {
            get => _userSettings;
            set
            {
                _userSettings = value;

                if (_resultViewContainer != null)
                {
                    _resultViewContainer.ResultColumns = _userSettings.ResultColumns.ToArray().ToList();
                }
            }
        }

        /// <summary>
        /// The theme handler recolours only the dialog that _sendMessageDialog refers to at that
        /// moment, which is the message dialog opened last, if any.
        /// </summary>
        public void Init(bool hasAdminRights)
        {
            _resultViewContainer.HasAdminRights = hasAdminRights;

            _operatorEngine.OnCurrentThemeChanged += delegate (object sender, EventArgs args)
            {
                _sendMessageDialog?.ColorProfileChanged(EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile);
            };
        }

        public void SearchInvoked()
        {
        }

        /// <summary>
        /// Resets the view, the selected item and the identifier list. The presence cache keeps its
        /// entries.
        /// </summary>
        public void Clear()
        {
            _resultViewContainer.Clear();

            ClearSelectedItem();
            
            UserIdentifiers.Clear();
        }

        public bool HasResults => _resultViewContainer.HasResults;


        public void ApplyAbsenceList(IContactCardDetails details)
        {
        }

        public void UpdateAbsenceState()
        {
        }

        public List<string> UserIdentifiers { get; set; }

        public IMachineSettingsEx MachineSettings { get; set; }
      
        /// <summary>
        /// Dials the number GetPhoneNumber picks for the selected item. Returns false when nothing
        /// is selected or no number is found, and otherwise returns what the engine reports through
        /// assigned. Only SipProfiles entries are dialled as internal, and every other directory is
        /// marked external.
        /// </summary>
        public bool DialSelected()
        {
            var item = GetSelectedItem();

            if (item == null)
            {
                return false;
            }

            var assigned = false;

            var destination = GetPhoneNumber(item);

            if (string.IsNullOrEmpty(destination))
            {
                return false;
            }
            
            var isExternal = item.Directory != UnifiedDirectoryType.SipProfiles;

            _operatorEngine.ExternalMakeCall(destination, isExternal, out assigned, false);
            
            return assigned;
        }

        /// <summary>
        /// Works like the parameterless overload but takes the number only from the attribute of
        /// the given type, with no fallback.
        /// </summary>
        public bool DialSelected(WellKnownSearchType phoneType)
        {
            var item = GetSelectedItem();

            if (item == null)
            {
                return false;
            }

            var assigned = false;

            var destination = GetPhoneNumber(item, phoneType);

            if (string.IsNullOrEmpty(destination))
            {
                return false;
            }

            var isExternal = item.Directory != UnifiedDirectoryType.SipProfiles;

            _operatorEngine.ExternalMakeCall(destination, isExternal, out assigned, false);
            
            return assigned;
        }

        /// <summary>
        /// Each type is checked through its first matching attribute only, so an empty first Mobile
        /// attribute moves on to RainbowAlias even if a later Mobile attribute has text. Example:
        /// an item with an empty Mobile and a Telephone of 1234 returns 1234.
        /// </summary>
        private string GetPhoneNumber(IResultItem item)
        {
            // Mobile phone as 1st priority.
            var attribute = item.Attributes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.Mobile);

            if (!string.IsNullOrEmpty(attribute?.Text))
                return attribute.Text;

            // Rainbow alias as 2nd - we trust it not to be a mobile number.
            attribute =
                item.Attributes.FirstOrDefault(x =>
                    x.SearchType == WellKnownSearchType.RainbowAlias);

            if (!string.IsNullOrEmpty(attribute?.Text))
                return attribute.Text;

            // Numero unique as 3rd priority.
            attribute =
                item.Attributes.FirstOrDefault(x =>
                    x.SearchType == WellKnownSearchType.NumeroUnique);

            if (!string.IsNullOrEmpty(attribute?.Text))
                return attribute.Text;

            // Telephone - which user defines by himself - at 4th and last place,
            // because it is usually a desk phone and desk phones failover to my mobile,
            // when I am not in office - the desk becomes busy = failure.
            attribute =
                item.Attributes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.Telephone);

            if (!string.IsNullOrEmpty(attribute?.Text))
                return attribute.Text;

            return string.Empty;
        }

        /// <summary>
        /// Takes the first attribute of that type. A missing attribute or a null text gives an
        /// empty string.
        /// </summary>
        private string GetPhoneNumber(IResultItem item, WellKnownSearchType phoneType) 
            => item.Attributes.FirstOrDefault(x => x.SearchType == phoneType)?.Text ?? string.Empty;

        public IResultItem GetSelectedResultItem() => GetSelectedItem();

        /// <summary>
        /// Details without defined presence are dropped before they touch the cache or the view.
        /// </summary>
        public void ApplyPresence(IContactCardDetails details)
        {
            if (!details.PresenceDefined)
                return;

            try
            {
                UpdatePresenceCache(details);

                _resultViewContainer.ApplyPresence(details);
            }
            catch { }
        }

        /// <summary>
        /// Forwards the view's log entries unchanged, with the view as sender.
        /// </summary>
        private void ResultViewContainerOnLog(object sender, GenericInfoEventArgs e)
        {
            Log?.Invoke(sender, e);
        }

        /// <summary>
        /// The prefix is added to the format string, not to a formatted result, so the placeholders
        /// in format still line up with args.
        /// </summary>
        private void OnLog(string format, params object[] args)
        {
            Log?.Invoke(this, new GenericInfoEventArgs(@"ResultPresenter: " + format, args));
        }    

        public bool SetFocus() => _resultViewContainer.SetFocus();

        public void TranslateUi()
        {
            _resultViewContainer?.TranslateUi();
        }

        /// <summary>
        /// Stores the size cut to an int, so 9.75 becomes 9. The settings are not saved here.
        /// </summary>
        public void ApplyApplicationFont(Font font)
        {
            UserSettings.FontSize = (int)font.Size;

            _resultViewContainer.ApplicationFont = font;
        }
    }
}
