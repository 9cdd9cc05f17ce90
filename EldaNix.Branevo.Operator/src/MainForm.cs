/*
 * Connects the operator engine interface to the main window: it forwards statistics, presence, and
 * Rainbow messaging calls to loaded plugins, shows popup alerts, and manages the search bar's
 * autocomplete data and search fields. Plugin calls go through the shared plugins list, and each
 * plugin's own failures are caught so the form keeps running. Public members that touch controls
 * first check InvokeRequired and re-invoke themselves through Invoke so that control work runs on
 * the form's thread. The search bar methods share _autoCompleteSearchSources, searchTextboxStrip,
 * _availableSearchTypes and userSettings, and SaveCurrentSearchFieldSetup copies the strip's
 * layout into the user settings and the roaming profile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Common;
using EldaNix.Diagnostics;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Objects;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectoryExtension;
using EldaNix.Presence.Base.Model;
using EldaNix.SharedStructures;
using EldaNix.SystemInfo;
using EldaNix.Branevo.Operator.Controls;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Extensions;

namespace EldaNix.Branevo.Operator
{
    public partial class MainForm : Form, IOperatorEngine
    {
        /// <summary>
        /// Gives the statistics object to at most one collector: the first enabled, installed
        /// IStatisticsCollector whose dependencies are satisfied. If that collector throws, the
        /// error is logged and the loop moves on to the next candidate.
        /// </summary>
        public void AddStatistics(Statistics stats)
        {
            // Without the third-party extensions feature, no plugin is asked for statistics.
            if (!HasFeature(LoadedFeatures.ThirdPartyExtensionsInstalled)) return;

            foreach (PluginBase plugin in plugins.Where(p => !p.Disabled && !p.UnInstalled))
            {
                if (plugin.Plugin is IStatisticsCollector p)
                {
                    try
                    {
                        if (IsDependenciesOK(p.Dependencies))
                        {
                            // The return after a successful collection means later collectors
                            // never see this statistics object.
                            p.CollectStatistics(stats);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs a fixed message first, then the full exception text as a second
                        // entry.
                        this.WriteToLog(LogLevels.LOGLEVEL_ERROR, "Error adding stats");
                        this.WriteToLog(LogLevels.LOGLEVEL_ERROR, "{0}", ex);
                    }
                }
            }
        }

        #region Presence

        /// <summary>
        /// Applies one presence update to the Unified Directory contact card and then to every
        /// enabled, installed IPresenceHandler. Unlike GetPresenceData, this notifies all handlers.
        /// A handler that throws is skipped silently, so the others are still notified.
        /// </summary>
        public void PostPresenceData(StatusData statusData)
        {
            //Apply new status also for Unified Directory
            ContactCardDetails cardDetail = new ContactCardDetails
            {
                Identifiers = new List<string>() {statusData.Identifier},
                Presence = statusData
            };

            // If the UI culture no longer matches the stored currentCulture (compared by English
            // name), both the formatting culture and the UI culture are reset before the directory
            // update runs.
            if (!CultureInfo.CurrentUICulture.EnglishName.Equals(currentCulture.EnglishName))
            {
                CultureInfo.CurrentCulture = currentCulture;
                CultureInfo.CurrentUICulture = currentCulture;
            }

            UnifiedDirectoryFactory.Instance.ContactCard.ApplyUserPresence(cardDetail);

            //Notify all IPresenceHandler implementors about Presence changes.
            foreach (var presencePlugin in plugins.Where(plugin => plugin.Plugin is IPresenceHandler))
            {
                if (presencePlugin.Disabled == false && presencePlugin.UnInstalled == false)
                {
                    try
                    {
                        IPresenceHandler t = (IPresenceHandler)presencePlugin.Plugin;
                        if (IsDependenciesOK(t.Dependencies))
                        {
                            // Each handler gets the single update wrapped in a one-element array.
                            t.OnPresenceData(new StatusData[] { statusData});
                        }
                    }
                    catch
                    {
                        // Just continue if something goes wrong.
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first non-null list produced by an enabled, installed presence handler,
        /// trying them in list order. Returns null when there are no handlers, when all are
        /// disabled, or when every handler returns null or throws. Example: if handler A is
        /// disabled, B returns null and C returns a list, C's list is returned and later handlers
        /// are not asked.
        /// </summary>
        public List<StatusData> GetPresenceData(List<string> identifiers)
        {
            List<PluginBase> presenceHandlers = plugins.FindAll(x => x.Plugin is IPresenceHandler);
            if (presenceHandlers.Count == 0) return null;

            foreach (PluginBase plugin in presenceHandlers)
            {
                if (plugin.Disabled == false && plugin.UnInstalled == false)
                {
                    try
                    {
                        List<StatusData> presencePlugins = ((IPresenceHandler)plugin.Plugin).GetPresenceData(identifiers);
                        if (presencePlugins != null)
                        {
                            return presencePlugins;
                        }
                    }
                    catch
                    {
                        // Just continue if something goes wrong.
                    }
                }
            }

            return null;
        }
        #endregion

        #region External Chat Methods

        public void SendMessageToActiveUser(CallStateSnapshot callInfo)
        {
            if (!HasFeature(LoadedFeatures.ExternalChatInstalled))
            {
                return;
            }
        }

        public void SendMessageToActiveUser()
        {
            if (!HasFeature(LoadedFeatures.ExternalChatInstalled))
            {
                return;
            }
        }
        #endregion

        #region Rainbow Methods

        /// <summary>
        /// Each Rainbow member looks up the first plugin whose object implements IRainbowPlugin;
        /// the Disabled and UnInstalled flags are not read here. With no such plugin, this method
        /// reports false; otherwise it reports the plugin's Online state.
        /// </summary>
        public bool HasRainbowIntegration()
        {
            PluginBase Rainbow = plugins.FirstOrDefault(l => l.Plugin is IRainbowPlugin);
            return Rainbow?.Plugin is IRainbowPlugin ? ((IRainbowPlugin)Rainbow.Plugin).Online : false;
        }

        /// <summary>
        /// When no Rainbow plugin is found, nothing is sent and the callback is never invoked;
        /// otherwise the optional callback is passed through unchanged.
        /// </summary>
        public void SendRainbowMessage(string id, string message, RainbowMessagePriority priority, System.Action<MessageCallBack> messageCallBack = null)
        {
            PluginBase Rainbow = plugins.FirstOrDefault(l => l.Plugin is IRainbowPlugin);
            if (Rainbow?.Plugin is IRainbowPlugin)
            {
                ((IRainbowPlugin)Rainbow.Plugin).SendMessage(id, message, priority, messageCallBack);
            }
        }

        /// <summary>
        /// False when no Rainbow plugin is present; otherwise the plugin decides for the given
        /// email.
        /// </summary>
        public bool CanSendUrgentMessageToContact(string email)
        {
            PluginBase Rainbow = plugins.FirstOrDefault(l => l.Plugin is IRainbowPlugin);
            return Rainbow?.Plugin is IRainbowPlugin ? ((IRainbowPlugin)Rainbow.Plugin).CanSendUrgentMessageToContact(email) : false;
        }

        /// <summary>
        /// Does nothing when no Rainbow plugin is present.
        /// </summary>
        public void InviteRainbowUser(string email)
        {
            PluginBase Rainbow = plugins.FirstOrDefault(l => l.Plugin is IRainbowPlugin);
            if (Rainbow?.Plugin is IRainbowPlugin)
            {
                ((IRainbowPlugin)Rainbow.Plugin).InviteUser(email);
            }
        }

        /// <summary>
        /// False when no Rainbow plugin is present; otherwise the plugin checks its roster for the
        /// email.
        /// </summary>
        public bool HasContactInRainbowRoster(string email)
        {
            PluginBase Rainbow = plugins.FirstOrDefault(l => l.Plugin is IRainbowPlugin);
            return Rainbow?.Plugin is IRainbowPlugin ? ((IRainbowPlugin)Rainbow.Plugin).ContainsContact(email) : false;
        }
        
        /// <summary>
        /// Returns an empty list rather than null when no Rainbow plugin is present, so callers can
        /// enumerate the result directly.
        /// </summary>
        public List<string> GetAvailableRainbowInvitees(List<string> invitees)
        {
            PluginBase Rainbow = plugins.FirstOrDefault(l => l.Plugin is IRainbowPlugin);
            return Rainbow?.Plugin is IRainbowPlugin ? ((IRainbowPlugin)Rainbow.Plugin).GetAvailableInvitees(invitees) : new List<string>();
        }

        /// <summary>
        /// False when no Rainbow plugin is present; otherwise the plugin reports whether the email
        /// has an invitation.
        /// </summary>
        public bool HasRainbowPendingInvite(string email)
        {
            PluginBase Rainbow = plugins.FirstOrDefault(l => l.Plugin is IRainbowPlugin);
            return Rainbow?.Plugin is IRainbowPlugin ? ((IRainbowPlugin)Rainbow.Plugin).IsInvited(email) : false;
        }

        #endregion

        #region Alerts

        /// <summary>
        /// Builds and shows a popup styled with the active color profile's call alert colors,
        /// placed in the bottom-right corner of the primary screen's working area. A null info is
        /// ignored. Because Count is read directly, info.Actions must not be null.
        /// </summary>
        public void ShowPopupAlert(PopupAlertInfo info)
        {
            if (info == null) return;
            Rectangle popArea = Screen.PrimaryScreen.WorkingArea;
            EldaNix.Windows.Forms.PopupAlert popup = new EldaNix.Windows.Forms.PopupAlert
            {
                BackColor = EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile.CallAlertBackColor1,
                BackColor2 = EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile.CallAlertBackColor2,
                BorderColor = EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile.CallAlertBorderColor,
                ForeColor = EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile.CallAlertForeColor,
                AutoCloseTimeOut = info.HideDelay,
                Title = info.Title,
                Message = info.Message,
                Tag = info
            };
            // The default click handler closes and disposes the popup.
            popup.OnClicked += onPopupClickedHandler;

            if (info.Actions.Count > 0)
            {
                foreach (PopupAlertAction info1 in info.Actions)
                {
                    // An action with no callback gets no button.
                    if (info1?.Callback == null) continue;
                    EldaNix.Windows.Forms.PopupAlertAction action = new EldaNix.Windows.Forms.PopupAlertAction(info1.Text, info1.Image, OnActionClickedHandler)
                    {
                        Tag = info1
                    };
                    popup.AddAction(action);
                }
            }

            // Example: with a working area whose right edge is 1920 and bottom is 1040, a 300x100
            // popup is placed at (1620, 940).
            popup.Location = new Point(popArea.Right - popup.Width, popArea.Bottom - popup.Height);
            popup.Show(false);

            //Return focus to parent window. Popup Alert re-set the focus to window.
            if (Form.ActiveForm != null && Form.ActiveForm != this)
            {
                Form.ActiveForm.Focus();
            }

            // The icon is assigned after the popup is already shown.
            if (info.Icon != null) popup.PopupIcon = info.Icon;
            if (info.OnControlClickedCallback == null) return;
            // The caller's click callback is added alongside the default close handler; it is not
            // a replacement for it.
            popup.OnClicked += info.OnControlClickedCallback;
        }

        /// <summary>
        /// Handles a click on a popup action button. The button's Tag holds the PopupAlertAction it
        /// was built from, and that object is passed to the callback as the sender. Afterwards the
        /// popup that owns the button is closed and disposed, and the reference to it is cleared.
        /// </summary>
        private void OnActionClickedHandler(object sender, EventArgs e)
        {
            if (!(sender is EldaNix.Windows.Forms.PopupAlertAction action)) return;
            if (!(action.Tag is PopupAlertAction)) return;

            PopupAlertAction alert = (PopupAlertAction)action.Tag;
            alert.Callback?.Invoke(alert, e);
            action.Owner?.Close();
            action.Owner?.Dispose();
            action.Owner = null;
        }

        /// <summary>
        /// Default click handler for popups. Any exception from closing or disposing is logged
        /// instead of rethrown.
        /// </summary>
        private void onPopupClickedHandler(object sender, EventArgs e)
        {
            if (!(sender is EldaNix.Windows.Forms.PopupAlert popup)) return;
            try
            {
                popup.Close();
                popup.Dispose();
            }
            catch (Exception exc)
            {
                WriteToLog(exc.ToString());
            }
        }
        #endregion

        #region Misc
        public void PostLoadingMessage(string message)
        {
        }
        #endregion

        #region AutoCompleteHelper
        /// <summary>
        /// Null or empty input is ignored. Calls from other threads are re-invoked on the form's
        /// thread before the search sources are touched.
        /// </summary>
        public void RegisterAutoCompleteData(SearchAutoCompleteSource[] autocompleteSource)
        {
            if (autocompleteSource == null || autocompleteSource.Length == 0) return;

            if (InvokeRequired)
            {
                this.Invoke(new Action<SearchAutoCompleteSource[]>(RegisterAutoCompleteData), new object[] { autocompleteSource });
                return;
            }

            AddRangeAutoCompleteData(new List<SearchAutoCompleteSource>(autocompleteSource));
        }

        /// <summary>
        /// Replaces the registered sources instead of adding to them: the list is cleared first, so
        /// each call discards entries from earlier registrations. Only the first search textbox
        /// receives the suggestion list, built from the new range.
        /// </summary>
        private void AddRangeAutoCompleteData(List<SearchAutoCompleteSource> range)
        {
            _autoCompleteSearchSources.Clear();
            _autoCompleteSearchSources.AddRange(range);

            // With no textboxes, the source list is still updated, but no textbox gets
            // suggestions.
            if (this.searchTextboxStrip.Textboxes.Count <= 0) return;

            //Set combobox AutoComplete Mode & Source for the first one.. and fill it with the different values..
            ((TextBox)this.searchTextboxStrip.Textboxes[0]).AutoCompleteMode = AutoCompleteMode.Suggest;
            ((TextBox)this.searchTextboxStrip.Textboxes[0]).AutoCompleteSource = AutoCompleteSource.CustomSource;
            AutoCompleteSourceEx autoCompleteSources = new AutoCompleteSourceEx();
            autoCompleteSources.AddRange(range.ToArray());
            ((TextBox)this.searchTextboxStrip.Textboxes[0]).AutoCompleteCustomSource = autoCompleteSources;
        }

        /// <summary>
        /// Null or empty input is ignored. Calls from other threads are marshalled through the
        /// form's Invoke, after checking InvokeRequired on searchTypePopup.
        /// </summary>
        public void UnRegisterAutoCompleteData(SearchAutoCompleteSource[] autocompleteSource)
        {
            if (autocompleteSource == null || autocompleteSource.Length == 0) return;

            if (this.searchTypePopup.InvokeRequired)
            {
                this.Invoke(new Action<SearchAutoCompleteSource[]>(UnRegisterAutoCompleteData), new object[] { autocompleteSource });
                return;
            }

            RemoveRangeAutoCompleteData(new List<SearchAutoCompleteSource>(autocompleteSource));
        }

        /// <summary>
        /// For each source to remove, finds the first registered entry with the same Owner,
        /// CustomData and Text, and notes its text for removal from the first textbox's
        /// suggestions. Example: removing a source with Text "Smith" that matches a registered
        /// entry removes "Smith" from the suggestion list.
        /// </summary>
        private void RemoveRangeAutoCompleteData(List<SearchAutoCompleteSource> range)
        {
            // With no textboxes, nothing is removed, not even from _autoCompleteSearchSources.
            if (this.searchTextboxStrip.Textboxes.Count <= 0) return;

            List<string> markedForDeletion = new List<string>();
            foreach (SearchAutoCompleteSource source in range)
            {
                foreach (SearchAutoCompleteSource values in _autoCompleteSearchSources)
                {
                    // Matching uses == on the three members; Owner and CustomData compare as
                    // references unless their types overload the operator.
                    if (values.Owner == source.Owner && values.CustomData == source.CustomData &&
                        values.Text == source.Text)
                    {
                        markedForDeletion.Add(values.Text);
                        break;
                    }
                }

                // Removal from the source list uses List.Contains and List.Remove, which rely on
                // Equals rather than the three-member comparison above.
                if (_autoCompleteSearchSources.Contains(source)) _autoCompleteSearchSources.Remove(source);
            }

            foreach (string s1 in markedForDeletion) ((TextBox)this.searchTextboxStrip.Textboxes[0]).AutoCompleteCustomSource.Remove(s1);
        }
        #endregion

        #region Searchfield Helper
        /// <summary>
        /// Uses the default setup: show the search type popup, focus the new field, and leave it
        /// unlocked.
        /// </summary>
        public void AddNewSearchField()
        {
            if (InvokeRequired)
            {
                this.Invoke(new Action(AddNewSearchField));
                return;
            }

            AddNewSearchField(true, true, false);
        }

        /// <summary>
        /// Appends a search textbox preset to the alphabetically first search type that is not the
        /// split symbol. If there is no such type, the textbox starts empty with no value. Example:
        /// if the types are "Phone", "Name" and "Department", the new field gets "Department".
        /// </summary>
        public void AddNewSearchField(bool showPopup, bool grabFocus, bool locked)
        {
            if (InvokeRequired)
            {
                this.Invoke(new Action<bool, bool, bool>(AddNewSearchField), new object[] { showPopup, grabFocus, locked });
                return;
            }

            WriteToLog(LogLevels.LOGLEVEL_DEBUG_VERBOSE, "AddNewSearchField()::shopPopup:{0}, grabFocus:{1}, locked:{2}", showPopup, grabFocus, locked);

            KeyValueItem searchType = _availableSearchTypes.OrderBy(x => x.Text).FirstOrDefault(x => x.SearchType != WellKnownSearchType.SearchBarSplitSymbol);
            if (searchType != null)
            {
                this.searchTextboxStrip.AddTextbox(searchType, searchType.Text, locked);
            }
            else
            {
                this.searchTextboxStrip.AddTextbox(null, "", locked);
            }

            //Ok, lets focus on the latest one
            if (grabFocus)
            {
                // The new textbox is the last one in the strip, so the strip's last index selects
                // it.
                this.searchTextboxStrip.ActiveTextboxIndex = searchTextboxStrip.Textboxes.Count - 1;
            }

            if ((this.searchTypePopup != null) && (showPopup))
            {
                // The type popup is anchored to the add button when that button is visible,
                // otherwise to the active textbox.
                if (txtSearch_Add.Visible)
                {
                    searchTypePopup.Show(txtSearch_Add);
                }
                else
                {
                    this.searchTypePopup.Show(this.searchTextboxStrip.ActiveTextbox);
                }
            }

            // Adding a field marks the layout as unpinned (Tag false). SaveCurrentSearchFieldSetup
            // sets it back to pinned.
            if ((this.btnPinSearchbarSettings != null) && this.btnPinSearchbarSettings.Visible)
            {
                btnPinSearchbarSettings.Image = GetThemeImage("SearchBar.Unpinned", "");
                btnPinSearchbarSettings.Tag = false;
            }
        }

        public void RemoveActiveSearchField()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(RemoveActiveSearchField));
                return;
            }

            // Does nothing if the strip is missing or empty.
            if (this.searchTextboxStrip == null || this.searchTextboxStrip.Textboxes.Count < 1) return;

            this.searchTextboxStrip.RemoveTextbox(this.searchTextboxStrip.ActiveTextbox);
        }

        public void RemoveLastSearchField()
        {
            this.searchTextboxStrip.RemoveLastTextbox();
        }

        /// <summary>
        /// Saves the layout and also persists it to the roaming profile.
        /// </summary>
        public void SaveCurrentSearchFieldSetup() => SaveCurrentSearchFieldSetup(true);

        /// <summary>
        /// Rebuilds DefaultSearchTypes from the current strip. Slot 0 always stores the phone
        /// number search type, whatever the first textbox holds. Later textboxes contribute their
        /// own values, except split symbols. Example: textboxes [Phone, Name, split, Department]
        /// are saved as [PhoneNumberSearch, Name, Department]. When saveSettings is true, the
        /// result is written to the roaming profile.
        /// </summary>
        public void SaveCurrentSearchFieldSetup(bool saveSettings)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SaveCurrentSearchFieldSetup), new object[] { saveSettings });
                return;
            }

            EldaNix.Windows.Forms.MultiTextboxStrip<KeyValueItem> searchField = searchTextboxStrip;
            // The defaults are cleared only after this check, so an empty strip leaves the stored
            // defaults unchanged.
            if (searchField == null || searchTextboxStrip.Textboxes.Count < 1) return;

            //Remove the active values and fill it with the current available values
            userSettings.DefaultSearchTypes.Clear();

            for (int i = 0; i < searchTextboxStrip.Textboxes.Count; i++)
            {
                if (i == 0)
                {
                    // If no phone number search type is available, slot 0 adds nothing to the
                    // defaults.
                    KeyValueItem searchType = _availableSearchTypes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PhoneNumberSearch);
                    if (searchType != null)
                    {
                        this.WriteToLog(LogLevels.LOGLEVEL_DEBUG_VERBOSE, "SaveCurrentSearchFieldSetup({0})::Adding -Fixed- {1} [{2}] to default values...", saveSettings, searchType.SearchType, searchType.Text);
                        userSettings.DefaultSearchTypes.Add(searchType);
                    }
                }
                else
                {
                    EldaNix.Windows.Forms.SearchBox<KeyValueItem> searchbox = searchTextboxStrip.Textboxes[i];
                    if (searchbox.Value.SearchType != WellKnownSearchType.SearchBarSplitSymbol)
                    {
                        this.WriteToLog(LogLevels.LOGLEVEL_DEBUG_VERBOSE, "SaveCurrentSearchFieldSetup({0})::Adding {1} [{2}] to default values...", saveSettings, searchbox.Value.SearchType, searchbox.Value.Text);
                        userSettings.DefaultSearchTypes.Add(searchbox.Value);
                    }
                }
            }

            if (saveSettings)
            {
                this.WriteToLog("SaveCurrentSearchFieldSetup()::Saving to roaming profile...");
                // Serializes the whole userSettings object, so any other pending settings changes
                // are saved along with the search types.
                SaveToRoamingProfile(UserSettings.CreateSettingsDocument(userSettings));
            }

            // Saving always marks the layout as pinned, whether or not it was persisted.
            btnPinSearchbarSettings.Image = GetThemeImage("SearchBar.Pinned", "");
            btnPinSearchbarSettings.Tag = true;

        }

        #endregion
    }
}
