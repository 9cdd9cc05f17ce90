/*
 * Runs the host's settings dialog and implements the IOperatorEngine calls that remove search
 * types and hang action nodes under feature-set groups in the navigation tree. ShowSettingsDialog
 * builds the dialog from two built-in pages plus pages from feature sets and plugins. After OK it
 * routes each changed page by Uid to the machine settings, the user settings, a plugin or a
 * feature set, and collects the resulting documents through AddMachineSettings and
 * AddFeatureIndexSettings before SettingsHelper saves them. The fields machineSettings,
 * userSettings, _availableSearchTypes, featureSets and plugins are shared by every method here.
 * The LoadedFeatures.IsReadOnly flag switches saving and address-book lookup between plugins and
 * feature sets.
 */
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Branevo.Operator.Dialogs;
using EldaNix.Windows.Forms.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Operator.Interfaces.Storage;
using System.Drawing;
using EldaNix.Operator.Interfaces.Controls;

namespace EldaNix.Branevo.Operator
{
    public partial class MainForm : Form, IOperatorEngine
    {
        #region IOperatorEngine implementation
        /// <summary>
        /// Removes each requested search type from both _availableSearchTypes and the popup list,
        /// matching entries by SearchType. Returns false on null or empty input or on any
        /// exception, and true otherwise, including when the popup has no items. Whatever the
        /// outcome, the finally block recomputes the popup and search-bar state from what remains
        /// in _availableSearchTypes.
        /// </summary>
        public bool RemoveSearchTypes(KeyValueItem[] items)
        {
            try
            {
                if (items == null || items.Length == 0)
                {
                    // The finally block runs after this return and assigns Enabled again, so the
                    // popup ends up enabled whenever _availableSearchTypes is still non-empty.
                    searchTypePopup.Enabled = false;
                    return false;
                }
                if (searchTypePopup == null)
                    return false;

                ListView.ListViewItemCollection availableItems = searchTypePopup.Items;
                // With no entries in the popup there is nothing to remove, and this counts as
                // success.
                if (availableItems == null || !(availableItems.Count > 0))
                    return true;
                foreach (KeyValueItem item in items)
                {
                    foreach (ListViewItem lviteritem in availableItems)
                    {
                        // A null Tag casts to null and is handled by kvi?. on the next line; a Tag
                        // of another type throws here and the catch returns false.
                        KeyValueItem kvi = (KeyValueItem)lviteritem.Tag;

                        if (item.SearchType == kvi?.SearchType)
                        {
                            _availableSearchTypes.Remove(kvi);
                            searchTypePopup.Items.Remove(lviteritem);
                            // Stops scanning after the first match, because the popup collection
                            // was just modified and further enumeration over it is not valid. Only
                            // one entry is removed per requested type, even if duplicates exist.
                            break;
                        }
                    }
                }
                // If any requested item is flagged Initial, the first remaining list entry flagged
                // Initial is also dropped, from _availableSearchTypes only and not from the popup.
                var selecteditem = items.FirstOrDefault(p => p.Initial == true);
                if (selecteditem != null)
                {
                    var foundTag = _availableSearchTypes.FirstOrDefault(p => p.Initial == true);
                    if (foundTag != null)
                        _availableSearchTypes.Remove(foundTag);
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                bool hasSearchTypes = _availableSearchTypes.Any();

                // Chained assignment: all three properties receive hasSearchTypes, so an empty
                // list disables the popup and hides the add box and the pin button together.
                searchTypePopup.Enabled = txtSearch_Add.Visible = btnPinSearchbarSettings.Visible = hasSearchTypes;
            }
        }
        /// <summary>
        /// Looks for the first top-level navigation node tagged with a FeatureSetBase whose
        /// handler's SettingsDocumentName equals the sender's, adds newNode beneath it and returns
        /// true. If there is no such group, the node is still added at the root and the tree is
        /// shown, but false is returned. A false result therefore does not mean the node was
        /// dropped, except when an argument is null.
        /// </summary>
        public bool RegisterActionNode(IEldaNixBase sender, TreeNode newNode)
        {
            if (sender == null || newNode == null)
                return false;
            //
            WriteToLog(LogLevels.HighVerbose,
                "MainForm.FeatureSetEngine::RegisterActionNode() : Start");
            //
            for (int i = 0; i < navigationTree.Nodes.Count; i++)
            {
                if (navigationTree.Nodes[i].Tag == null)
                    continue;
                if (!(navigationTree.Nodes[i].Tag is FeatureSetBase))
                    continue;
                //
                FeatureSetBase cBase = (FeatureSetBase)navigationTree.Nodes[i].Tag;
                // Groups are matched by string equality of the settings document name, so two
                // handlers that share a name resolve to the first such group.
                if (cBase.BaseHandler.SettingsDocumentName != sender.SettingsDocumentName)
                    continue;
                //
                navigationTree.Nodes[i].Nodes.Add(newNode);

                WriteToLog(LogLevels.HighVerbose,
                    "MainForm.FeatureSetEngine::RegisterActionNode() : Adding to target " + sender.SettingsDocumentName);
                return true;
            }
            //
            SetTreeViewVisible(true);
            navigationTree.Nodes.Add(newNode);
            //
            WriteToLog(LogLevels.HighVerbose,
                "MainForm.FeatureSetEngine::RegisterActionNode() : End - NO Target Node Found");

            return false;
        }
        /// <summary>
        /// Mirrors RegisterActionNode: removes treeNode from the first group whose
        /// SettingsDocumentName matches and returns true. Only the children of matching groups are
        /// searched, so a node that RegisterActionNode placed at the root is not removed here. The
        /// tree's visibility always follows whether any top-level nodes remain.
        /// </summary>
        public bool RemoveActionNode(IEldaNixBase self, TreeNode treeNode)
        {
            if (self == null || treeNode == null)
                return false;

            for (int i = 0; i < navigationTree.Nodes.Count; i++)
            {
                if (navigationTree.Nodes[i].Tag == null)
                    continue;
                if (!(navigationTree.Nodes[i].Tag is FeatureSetBase))
                    continue;

                FeatureSetBase cBase = (FeatureSetBase)navigationTree.Nodes[i].Tag;
                if (cBase.BaseHandler.SettingsDocumentName != self.SettingsDocumentName)
                    continue;

                navigationTree.Nodes[i].Nodes.Remove(treeNode);
                //
                SetTreeViewVisible(navigationTree.Nodes.Count > 0);

                return true;
            }
            //
            SetTreeViewVisible(navigationTree.Nodes.Count > 0);
            return false;
        }
        #endregion

        #region Private Members
        #region Settings Handling

        /// <summary>
        /// When ignoreSettings is set and the read-only feature is absent, the save is skipped but
        /// still reported as success. In read-only mode the file is first pushed to the roaming
        /// profile of the first plugin implementing ITellusPAM. That result is only logged and its
        /// exceptions are swallowed, so the return value reflects only the local user-settings
        /// save.
        /// </summary>
        private bool SaveSettings(string file)
        {
            if (ignoreSettings && HasFeature(LoadedFeatures.IsReadOnly) == false)
            {
                WriteToLog(LogLevels.HighVerbose, "MainForm::SaveSettings() : Ignoring save request since the settings manager requested this");
                return true;
            }

            if (HasFeature(LoadedFeatures.IsReadOnly) == true)
            {
                PluginBase presencePAM = plugins.FirstOrDefault(p => p.Plugin is ITellusPAM);
                try
                {
                    if (presencePAM?.Plugin is ITellusPAM pam)
                    {
                        // save to PAM address book
                        if (pam.SaveToRoamingProfile(file))
                            WriteToLog(LogLevels.HighVerbose, "MainForm::SaveSettings() : Successfully saved to PAM");
                        else
                            WriteToLog(LogLevels.HighVerbose, "MainForm::SaveSettings() : Failed to save to PAM!!!");
                    }
                }
                catch
                {
                }
            }

            // Both paths that do not skip end here, parsing the file into documents and saving
            // them as user settings.
            return SettingsHelper.SaveUserSettings(SettingsHelper.DocumentsFromXML(file));
        }
        public void StartSettingsDialog()
        {
            ShowSettingsDialog(true);
        }
        private void ShowSettingsDialog(bool isStart = false)
        {
            // The value passed is true when the process is not running elevated.
            bool hasAdminPriv = !this.IsRunningAsElevatedUser();

            var settingsDlg = new EldaNix.Branevo.Operator.Dialogs.ApplicationSettingsDlg(
                hasAdminPriv,
                isStart);

            string machineName = Environment.MachineName;

            string userName = (string.IsNullOrEmpty(Environment.UserDomainName) == true) ?
                    Environment.UserName :
                    string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName);

            //
            var langSettingsDlg = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.Dialogs.SettingsDialog));
            var langMachineSettings = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.Dialogs.MachineSettings));
            var langUserSettings = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.Dialogs.UserSettings));
            var langContactCard = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.ContactCard.ContactCard));

            settingsDlg.StartPosition = FormStartPosition.Manual;
            // Places the dialog 50 pixels right and down from this form's client origin, converted
            // to screen coordinates.
            settingsDlg.Location = this.PointToScreen(new Point(50, 50));

            settingsDlg.CaptionDialog = langSettingsDlg.GetString("Text");
            // The format text falls back to a built-in English pattern when the resource is
            // missing; {0} receives the user name, or the machine name on the next line.
            settingsDlg.CaptionUserItems = string.Format(langSettingsDlg.GetString("General.NodeUser.Text") ?? "User - {0}", userName);
            settingsDlg.CaptionSystemItems = string.Format(langSettingsDlg.GetString("General.NodeSystem.Text") ?? "System - {0}", machineName);
            settingsDlg.ButtonOk.Text = langSettingsDlg.GetString("ButtonOk.Text");
            settingsDlg.ButtonCancel.Text = langSettingsDlg.GetString("ButtonCancel.Text");
            settingsDlg.ReadOnlyMessage = langSettingsDlg.GetString("ReadOnlyMessage.Text");
            settingsDlg.ValidateSettingsHandler += _dotNetBarManager_ValidateSettingsHandler;

            // The pages are handed the live machineSettings and userSettings objects; the edited
            // values are read back from the controls after the dialog closes.
            var machineSettingsControl = new EldaNix.Branevo.Operator.Settings.Controls.MachineSettingsControl(langMachineSettings, langContactCard)
            {
                MachineSettings = machineSettings
            };

            var userSettingsControl = new EldaNix.Branevo.Operator.Settings.Controls.UserSettingsControl(langUserSettings)
            {
                UserSettings = userSettings
            };

            // The Uids given here are the keys the post-dialog loop uses to recognise the two
            // built-in pages.
            SettingsControlInfo[] sci = new SettingsControlInfo[]
            {
                new SettingsControlInfo
                {
                    Control = machineSettingsControl,
                    Scope = SettingsScope.SystemWide,
                    Title = langSettingsDlg.GetString("General.MachineSettings.Text"),
                    Uid = EldaNix.Branevo.Operator.Settings.Controls.MachineSettingsControl.Uid
                },
                new SettingsControlInfo
                {
                    Control = userSettingsControl,
                    Scope = SettingsScope.User,
                    Title = langSettingsDlg.GetString("General.UserSettings.Text"),
                    Uid = EldaNix.Branevo.Operator.Settings.Controls.UserSettingsControl.Uid
                }
            };

            AddSettingsControls(sci, settingsDlg);

            foreach (var baseHandler in featureSets)
            {
                if (baseHandler.BaseHandler == null)
                    continue;

                AddSettingsControls(baseHandler.BaseHandler, settingsDlg);
            }
            // A plugin contributes pages only when it is installed, not disabled, and its
            // IsSettingsOnViewDisabled flag is true; any other combination skips it.
            foreach (var baseHandler in plugins)
            {
                if (baseHandler == null)
                    continue;
                if (baseHandler.UnInstalled == true ||
                   baseHandler.Disabled == true ||
                   baseHandler.IsSettingsOnViewDisabled == false)
                {
                    continue;
                }
                if (baseHandler.BaseHandler == null)
                    continue;

                AddSettingsControls(baseHandler.BaseHandler, settingsDlg);
            }

            // Nothing is applied unless the user pressed OK and the dialog reports at least one
            // changed page.
            if (settingsDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK ||
                settingsDlg.HasChanges == false ||
                settingsDlg.ControlsWithChanges == null ||
                settingsDlg.ControlsWithChanges.Count == 0)
            {
                return;
            }

            WriteToLog("SettingsDlg::Settings has changed...");

            // isRequirementMeet can turn false only through a feature set's ValidateSettings. Once
            // false, the loop stops and nothing at all is saved, even changes collected from
            // earlier pages. A failing plugin validation only skips that plugin's documents.
            bool isRequirementMeet = true;
            bool isMachineSettingsChanged = false;
            bool isUserSettingsChanged = false;

            foreach (var cInfo in settingsDlg.ControlsWithChanges)
            {
                if (isRequirementMeet == false)
                    break;
                if (cInfo.Control == null)
                    continue;
                //
                PluginBase plugin;
                FeatureSetBase featureSet;
                //
                if (cInfo.Uid == EldaNix.Branevo.Operator.Settings.Controls.MachineSettingsControl.Uid)
                {
                    WriteToLog("SettingsDlg::Machine settings changed...");
                    Audit(new AuditInfo
                    {
                        Context = "4059EE",
                        Type = AuditType.Update,
                        Info = "General system settings is updated",
                        IsSystemScope = true
                    });

                    // If the Uid matches but the control is of another type, execution falls
                    // through to the plugin and feature-set lookup below.
                    if (cInfo.Control is EldaNix.Branevo.Operator.Settings.Controls.MachineSettingsControl con)
                    {
                        machineSettings = (EldaNix.Branevo.Operator.Settings.MachineSettingsEx)con.MachineSettings;
                        //
                        ContactCardFactory.Instance.MachineSettings = machineSettings;

                        var documentForMachineSettings = EldaNix.Branevo.Operator.Settings.MachineSettingsEx.CreateSettingsDocument(machineSettings);
                        AddMachineSettings(documentForMachineSettings);
                        isMachineSettingsChanged = true;

                        // Relabels each available search type: a non-empty DisplayAs from the
                        // contact card item with the same SearchType wins. Otherwise the localized
                        // resource is used, for example the key
                        // "WellKnownSearchType.LdapDirectory" for an item whose SearchType is
                        // LdapDirectory.
                        if (_availableSearchTypes.Any() == true)
                        {
                            var langSearchTypes = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.ContactCard.ContactCard));

                            //update local visible list
                            foreach (KeyValueItem item in _availableSearchTypes)
                            {
                                var foundContactItem = machineSettings.ContactCardItems?
                                        .FirstOrDefault(p => p.SearchType == item.SearchType);
                                if (string.IsNullOrEmpty(foundContactItem?.DisplayAs) == false)
                                {
                                    item.Text = foundContactItem.DisplayAs;
                                }
                                else
                                {
                                    item.Text = langSearchTypes.GetString("WellKnownSearchType." + item.SearchType);
                                }
                            }
                            //
                            ReloadSearchTypesToUI();
                        }
                        //
                        if (SettingsHelper.CanWriteCallToAssociation() == true)
                            SettingsHelper.WriteApplicationURIAssociations(machineSettings.EnableCallTo, machineSettings.EnablePamTo);

                        continue;
                    }
                }
                //
                if (cInfo.Uid == EldaNix.Branevo.Operator.Settings.Controls.UserSettingsControl.Uid)
                {
                    if (cInfo.Control is EldaNix.Branevo.Operator.Settings.Controls.UserSettingsControl userControl)
                    {
                        WriteToLog("SettingsDlg::User settings changed...");
                        Audit(new AuditInfo
                        {
                            Context = "4059EE",
                            Type = AuditType.Update,
                            Info = "General user settings is updated"
                        });

                        EldaNix.Branevo.Operator.Settings.Controls.UserSettingsControl ucControl =
                            (EldaNix.Branevo.Operator.Settings.Controls.UserSettingsControl)userControl;

                        // Computed before SaveUserSettings runs, comparing the edited page's font
                        // size with the current userSettings field.
                        bool requiresReinitialization = ucControl.UserSettings.FontSize != userSettings.FontSize;

                        SaveUserSettings(ucControl.UserSettings, false);
                        isUserSettingsChanged = true;

                        // Auto-start and presence subscription are applied immediately from
                        // userSettings, whether or not they changed.
                        SettingsHelper.WriteAutoStartupApplicationEnabled(userSettings.AutoStart);
                        SetPresenceSubscription(userSettings.BlfEnabled);
                        if (requiresReinitialization == true)
                        {
                            // The rebuilt font keeps the active color profile's default family and
                            // uses the new size.
                            SetApplicationFont(new System.Drawing.Font(ColorProfile.ActiveProfile.DefaultFont.FontFamily, userSettings.FontSize));
                        }
                        continue;
                    }
                }
                // A changed page belongs to a plugin when its Uid equals the UniqueUUID of
                // an installed, enabled plugin. Otherwise it is looked up among the feature sets.
                plugin = plugins?.Where(p => p.UnInstalled == false && p.Disabled == false)?.Where(p => p.Plugin != null && p.Plugin.UniqueUUID == cInfo.Uid)?.FirstOrDefault();
                if (plugin != null)
                {
                    WriteToLog("SettingsDlg::Plugin '{0}' {1} settings changed...",
                       plugin.Plugin != null ? plugin.Plugin.Name : plugin.ToString(),
                       cInfo.Scope);


                    Audit(new AuditInfo
                    {
                        Context = plugin.Plugin.Name ?? plugin.ToString(),
                        Type = AuditType.Update,
                        Info = string.Format("{0} {1} settings is updated",
                           plugin.Plugin.Name ?? plugin.ToString(), cInfo.Scope)
                    });
                    //
                    plugin.BaseHandler.OnSettingsControlsChanged(new SettingsControlInfo[] { cInfo });
                    if (plugin.BaseHandler.ValidateSettings())
                    {
                        SettingsDocument document;
                        //
                        if (cInfo.Scope == SettingsScope.SystemWide)
                        {
                            // The false argument is passed through to the handler; a null document
                            // means there is nothing to store, and the change flag stays unset.
                            document = plugin.BaseHandler.OnRequestMachineSettings(false);
                            if (document != null)
                            {
                                AddMachineSettings(document);
                                isMachineSettingsChanged = true;
                            }
                        }
                        if (cInfo.Scope == SettingsScope.User)
                        {
                            document = plugin.BaseHandler.OnRequestUserSettings(false);
                            if (document != null)
                            {
                                AddFeatureIndexSettings(document);
                                isUserSettingsChanged = true;
                            }
                        }
                    }
                }
                else
                {
                    // Pages that match no built-in page and no plugin are looked up among feature
                    // sets with a handler by OperatorFeatureSet.UniqueUUID; a page with no owner
                    // is silently ignored.
                    featureSet = featureSets?.Where(p => p.BaseHandler != null)?.Where(p => p.OperatorFeatureSet?.UniqueUUID == cInfo.Uid)?.FirstOrDefault();
                    if (featureSet != null)
                    {
                        WriteToLog("SettingsDlg::Feature '{0}' {1} settings changed...",
                           featureSet.OperatorFeatureSet != null ? featureSet.OperatorFeatureSet.Name : featureSet.ToString(),
                           cInfo.Scope);

                        Audit(new AuditInfo
                        {
                            Context = "Settings",
                            Type = AuditType.Update,
                            Info = string.Format("{0} settings is updated",
                               featureSet.OperatorFeatureSet.Name ?? featureSet.ToString())
                        });

                        featureSet.BaseHandler.OnSettingsControlsChanged(new SettingsControlInfo[] { cInfo });
                        // This is the only place the loop's overall success flag is cleared, which
                        // ends the loop at the next iteration.
                        isRequirementMeet = featureSet.BaseHandler.ValidateSettings();
                        if (isRequirementMeet == true)
                        {
                            SettingsDocument document;

                            if (cInfo.Scope == SettingsScope.SystemWide)
                            {
                                document = featureSet.BaseHandler.OnRequestMachineSettings(false);
                                AddMachineSettings(document);
                                isMachineSettingsChanged = true;
                            }
                            if (cInfo.Scope == SettingsScope.User)
                            {
                                document = featureSet.BaseHandler.OnRequestUserSettings(false);
                                AddFeatureIndexSettings(document);
                                isUserSettingsChanged = true;
                            }
                            continue;
                        }
                    }
                }
            }

            // Collected documents are written only if every feature-set validation passed.
            if (isRequirementMeet == true)
            {
                // Machine settings are written to storage only when running elevated; the
                // notification method runs only if that save succeeds.
                if (isMachineSettingsChanged == true && this.IsRunningAsElevatedUser() == true)
                {
                    WriteToLog("SettingsDlg::Saving machine settings...");
                    if (SettingsHelper.SaveMachineSettings(machineSettingsDocuments, true) == true)
                        wm_Settings_SaveMachineSettings();
                }
                if (isUserSettingsChanged == true)
                {
                    WriteToLog("SettingsDlg::Saving user settings...");
                    // User documents are saved whenever any user-scope page changed, with the
                    // notification again called only on success.
                    if (SettingsHelper.SaveUserSettings(userSettingsDocuments) == true)
                        wm_Settings_SaveUserSettings();
                }
            }
        }
        /// <summary>
        /// Stores the font, then pushes it to the contact card factory and to every feature set and
        /// plugin handler. Entries without a BaseHandler are skipped, but disabled or uninstalled
        /// plugins are not filtered out.
        /// </summary>
        private void SetApplicationFont(System.Drawing.Font appFont)
        {
            ApplicationFont = appFont;
            WriteToLog("Application font set to {0}", ApplicationFont);
            //
            // update contact card font
            EldaNix.Operator.ContactCard.ContactCardFactory.Instance.ApplyApplicationFont(appFont);
            //
            foreach (FeatureSetBase baseHandler in featureSets)
            {
                baseHandler.BaseHandler?.OnApplicationFontChanged(ApplicationFont);
            }
            foreach (PluginBase baseHandler in plugins)
            {
                baseHandler.BaseHandler?.OnApplicationFontChanged(ApplicationFont);
            }
        }
        #endregion

        #region Search operations
        /// <summary>
        /// Asks the current address book for searchables of four fixed types: public contacts, LDAP
        /// directory, personal contacts and calls. Returns null when no address book is available.
        /// </summary>
        public List<ISearchable> GetSearchables()
        {
            //User entities
            var searchTypes = new List<WellKnownSearchType>();
            searchTypes.Add(WellKnownSearchType.PublicContacts);
            searchTypes.Add(WellKnownSearchType.LdapDirectory);
            searchTypes.Add(WellKnownSearchType.PersonalContacts);
            searchTypes.Add(WellKnownSearchType.Call);

            var addressBook = getAddressBook();
            if (addressBook == null)
                return null;

            return addressBook.GetSearchables(searchTypes);
        }
        /// <summary>
        /// In read-only mode the address book is the handler of the first enabled feature set
        /// implementing IMutableSearchableDirectory. Otherwise it is the Plugin object, not the
        /// handler, of the first enabled, installed plugin implementing that interface.
        /// </summary>
        private IMutableSearchableDirectory getAddressBook()
        {
            if (HasFeature(LoadedFeatures.IsReadOnly) == true)
            {
                var d = featureSets.FirstOrDefault(p => p.Enabled == true && p.BaseHandler is IMutableSearchableDirectory);
                //
                if (d != null)
                    return (IMutableSearchableDirectory)d.BaseHandler;

                return null;
            }
            var task = plugins.FirstOrDefault(p => p.Disabled == false && p.UnInstalled == false && p.Plugin is IMutableSearchableDirectory);
            if (task != null)
            {
                return (IMutableSearchableDirectory)task.Plugin;
            }

            return null;
        }
        /// <summary>
        /// Uses the same selection as getAddressBook but always returns the handler; for plugins
        /// this is the BaseHandler even though the match was tested on Plugin.
        /// </summary>
        private IEldaNixBase getAddressBookSettingsDocument()
        {
            if (HasFeature(LoadedFeatures.IsReadOnly) == true)
            {
                var d = featureSets.FirstOrDefault(p => p.Enabled == true && p.BaseHandler is IMutableSearchableDirectory);
                //
                if (d != null)
                    return d.BaseHandler;

                return null;
            }
            var task = plugins.FirstOrDefault(p => p.Disabled == false && p.UnInstalled == false && p.Plugin is IMutableSearchableDirectory);
            if (task != null)
            {
                return task.BaseHandler;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// The public entry point always writes machine settings to storage after replacing the
        /// items.
        /// </summary>
        public void SaveContactCardItems(List<IContactCardItem> items)
        {
            SaveContactCardItems(items, true);
        }
        private void SaveContactCardItems(List<IContactCardItem> items, bool saveToFile = false)
        {
            // A null list is ignored and the current items stay in place.
            if (items != null)
            {
                machineSettings.ContactCardItems = items;

                if (saveToFile == true)
                {
                    // The false argument differs from the true passed when the settings dialog
                    // saves machine settings.
                    SettingsHelper.SaveMachineSettings(machineSettingsDocuments, false);
                }
            }
        }
        /// <summary>
        /// Picks the first plugin implementing IPresenceHandler whatever its state. If that plugin
        /// is disabled or uninstalled, nothing is changed, even when a later plugin would also
        /// match.
        /// </summary>
        private void SetPresenceSubscription(bool enablePresence)
        {
            if (plugins == null)
                return;

            PluginBase task = null;

            task = plugins.FirstOrDefault(p => p.Plugin is IPresenceHandler);

            if (task == null)
                return;
            if (task.Disabled == true || task.UnInstalled == true)
                return;
            var presence = (IPresenceHandler)task.Plugin;
            presence.BLFEnabled = enablePresence;
        }
        #endregion
    }
}
