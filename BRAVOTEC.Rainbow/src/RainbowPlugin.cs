/*
 * Connects the operator console to the Rainbow service through one RainbowHandler and serves it as
 * a presence provider, a searchable directory and a messaging and invitation facade. Initialize
 * stores the form and engine. Machine settings then user settings are parsed, and receiving user
 * settings starts the handler on the form's thread. Handler events drive two paths. Presence
 * events are keyed per contact, cached and posted to the engine, and SnapshotDevice later replays
 * the cache. Search responses are converted into directory entries in a shared field and signalled
 * through an auto-reset event that Search blocks on. Changing credentials, proxy or selected
 * system restarts the connection.
 */
using BRAVOTEC.Rainbow.Controls;
using BRAVOTEC.Rainbow.Extensions;
using BRAVOTEC.Rainbow.Properties;
using BRAVOTEC.Rainbow.Translations;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventArgs;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Presence.Base;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Rainbow;
using EldaNix.Rainbow.Events;
using EldaNix.Rainbow.Interfaces;
using EldaNix.Rainbow.Models;
using EldaNix.Windows.Forms.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Enums = EldaNix.Rainbow.Enums;

namespace BRAVOTEC.Rainbow
{
    public class RainbowPlugin : IRainbowPlugin, IPresenceProvider, ISearchableDirectory
    {
        /// <summary>
        /// Set only by Initialize. DebugOutput tolerates it being unset, but the login-error and
        /// presence handlers and SnapshotDevice call it directly, so Initialize must run before the
        /// handler raises those events.
        /// </summary>
        private IOperatorEngine _operatorEngine;
        private RunningMode _runningMode;
        /// <summary>
        /// StartRainbow reads this to marshal onto the UI thread, so Initialize must have stored it
        /// before any user settings arrive.
        /// </summary>
        private Form _owingForm;
        /// <summary>
        /// Created once in the constructor and reused across restarts; StartRainbow calls Start on
        /// this same instance each time.
        /// </summary>
        private RainbowHandler _rainbowHandler;
        /// <summary>
        /// One settings object whose host, keys, credentials and proxy are overwritten on every
        /// StartRainbow.
        /// </summary>
        private IRainbowSettings _rainbowSettings;
        /// <summary>
        /// Replaced wholesale, either by parsing a saved document or by the instance taken from the
        /// user settings page.
        /// </summary>
        private IUserSettings _userSettings;
        private ISystemSettings _systemSettings;
        /// <summary>
        /// Written by the SearchResponse handler and by Search itself; each write replaces the
        /// whole instance rather than adding to it.
        /// </summary>
        private UnifiedDirectoryResult _searchResult;
        private ContactCardDetails _presenceDetails;
        /// <summary>
        /// Pairs one Search call with the SearchResponse event that answers it.
        /// </summary>
        private readonly AutoResetEvent _searchTrigger;
        /// <summary>
        /// Keyed by the string from GetContactIdentifier and locked on itself by every reader and
        /// writer.
        /// </summary>
        private readonly Dictionary<string, IRainbowPresence> _presenceCache;

        /// <summary>
        /// This value is also the settings document name and the Uid of both settings pages.
        /// </summary>
        public string UniqueUUID => "BEF88610-B710-4A76-B63C-D398E48DE77D";

        public bool RequireLicenseFromLicenseEngine => false;
        public string Name => "Rainbow";
        public string Description => "BRAVOTEC Rainbow plugin";
        public Image ImageSmall => Resources.Rainbow_18x18;
        public Image ImageLarge => Resources.Rainbow_32x32;
        public Uri ExternalURL => new Uri("https://www.openrainbow.com");
        /// <summary>
        /// Reports the version of the assembly that contains this class.
        /// </summary>
        public string Version => (System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
        public LoadedFeatures Feature => LoadedFeatures.Advanced;
        public Dependency[] Dependencies { get; }
        public int LoadPriority => 20;
        public string SettingsDocumentName => UniqueUUID;
        public List<ShortcutAction> KeyboardActions { get; set; }
        public string[] SupportedCultures { get; }

        public IPage DefaultPage { get; }
        public int Priority { get; }
        public bool SearchByFirstnameFirst { get; set; }
        public bool SearchEnabled { get; set; }

        /// <summary>
        /// Reports false while the handler is missing or not logged in.
        /// </summary>
        public bool Online => _rainbowHandler?.IsLoggedIn ?? false;

        /// <summary>
        /// Supplies the localised "Tags" label that is registered with the engine as a search type.
        /// </summary>
        private readonly ComponentResourceManager _generalResources;

        /// <summary>
        /// Builds default settings and the handler before the engine exists; no connection starts
        /// here because no user has been configured yet.
        /// </summary>
        public RainbowPlugin()
        {
            _userSettings = new UserSettings();
            _systemSettings = new SystemSettings();
            // Starts unsignalled, so the first Search has to wait for a real response.
            _searchTrigger = new AutoResetEvent(false);
            _searchResult = new UnifiedDirectoryResult();
            _presenceCache = new Dictionary<string, IRainbowPresence>();
            _generalResources = new ComponentResourceManager(typeof(General));
            // The handler's events are wired here, before Initialize supplies the engine, which is
            // why DebugOutput checks the engine for null.
            SetupRainbowHandler();
        }

        /// <summary>
        /// Must run on the owning form's thread, so calls from other threads are marshalled with
        /// Invoke; without a configured user nothing is started.
        /// </summary>
        private void StartRainbow()
        {
            if (_owingForm.InvokeRequired)
            {
                // Invoke is synchronous and re-enters this method on the UI thread, where the else
                // branch then runs.
                _owingForm.Invoke(new Action(StartRainbow));
            }
            else if (!string.IsNullOrEmpty(_userSettings.User))
            {
                // SelectedSystem must be set by this point, since its host and application keys
                // are read without a null check.
                _rainbowSettings.Host = _systemSettings.SelectedSystem.Host;
                _rainbowSettings.ApplicationId = _systemSettings.SelectedSystem.ApplicationId;
                _rainbowSettings.ApplicationKey = _systemSettings.SelectedSystem.ApplicationKey;
                // Connection settings are copied from the selected system and user settings at
                // each start, so changed settings take effect only through a restart.
                _rainbowSettings.Credentials = new System.Net.NetworkCredential(_userSettings.User, _userSettings.Password);

                _rainbowSettings.ProxyUrl = _systemSettings.ProxyUrl;
                // Proxy credentials are built even when no proxy user is configured, so the
                // handler always receives a credential object.
                _rainbowSettings.ProxyCredentials = new System.Net.NetworkCredential(_systemSettings.ProxyUser, _systemSettings.ProxyPassword);

                DebugOutput("Starting rainbow handler for {0} in system {1}", _userSettings.User, _systemSettings.SelectedSystem.Host);
                // A restart is just another Start call on the same handler with the refreshed
                // settings.
                _rainbowHandler.Start(_rainbowSettings);
            }
        }

        private void UpdatePresenceCache(string identifier, IRainbowPresence presence)
        {
            lock (_presenceCache)
            {
                // The indexer overwrites an existing key, so the newest presence for an identifier
                // always replaces the older one.
                _presenceCache[identifier] = presence;
            }
        }

        private IRainbowPresence GetPresenceFromCache(string identifier)
        {
            lock (_presenceCache)
            {
                // A miss returns null, which SnapshotDevice treats as nothing to report for that
                // device.
                return _presenceCache.TryGetValue(identifier, out IRainbowPresence presence) ? presence : null;
            }
        }

        private void ClearPresenceCache()
        {
            lock (_presenceCache)
            {
                // Called from Unload so no presence survives a reload.
                _presenceCache.Clear();
            }
        }

        /// <summary>
        /// Builds one directory entry per non-terminated contact; a null or empty response gives an
        /// empty result.
        /// </summary>
        private UnifiedDirectoryResult ToUnifiedDirectoryResult(IRainbowContactSearchResponse response)
        {
            // A new result is built on every call, so the instance already handed to a caller is
            // never changed afterwards.
            UnifiedDirectoryResult result = new UnifiedDirectoryResult();
            // When the response is not null, its Contacts must not be null either, because Any is
            // called on it directly.
            if (response != null && response.Contacts.Any())
            {
                foreach (IRainbowContact contact in response.Contacts)
                {
                    if (contact.IsTerminated)
                    {
                        continue;
                    }
                    // The contact id is the directory identifier under the Rainbow type; the
                    // searchables list starts empty and is filled in below.
                    UnifiedDirectoryDetails item = new UnifiedDirectoryDetails
                    {
                        Searchables = new List<ISearchable>(),
                        Type = UnifiedDirectoryType.Rainbow,
                        Identifiers = new Dictionary<UnifiedDirectoryType, string>
                        {
                            {UnifiedDirectoryType.Rainbow,contact.Id}
                        }
                    };

                    if (contact.Presence != null)
                    {
                        // ConvertPresence returns null when the contact has no professional email,
                        // which leaves the item without presence.
                        item.Presence = ConvertPresence(contact.Presence);
                    }

                    // Each phone contributes from zero to two entries, depending on its device
                    // type and on which number forms are present.
                    foreach (IRainbowPhoneNumberInfo phone in contact.PhoneNumbers)
                    {
                        List<Searchable> phones = ConvertPhone(phone);
                        if (phones.Any())
                        {
                            item.Searchables.AddRange(phones);
                        }
                    }

                    // The id is also exposed as UniversalId, which is the field that Search maps
                    // to a prefix search.
                    if (!string.IsNullOrEmpty(contact.Id))
                    {
                        item.Searchables.Add(new Searchable
                        {
                            SearchType = WellKnownSearchType.UniversalId,
                            Result = new SearchableResult
                            {
                                Data = contact.Id
                            }
                        });
                    }

                    if (!string.IsNullOrEmpty(contact.FirstName))
                    {
                        item.Searchables.Add(new Searchable
                        {
                            SearchType = WellKnownSearchType.Firstname,
                            Result = new SearchableResult
                            {
                                Data = contact.FirstName
                            }
                        });
                    }

                    if (!string.IsNullOrEmpty(contact.LastName))
                    {
                        item.Searchables.Add(new Searchable
                        {
                            SearchType = WellKnownSearchType.Lastname,
                            Result = new SearchableResult
                            {
                                Data = contact.LastName
                            }
                        });
                    }

                    if (!string.IsNullOrEmpty(contact.CompanyName))
                    {
                        item.Searchables.Add(new Searchable
                        {
                            SearchType = WellKnownSearchType.CompanyName,
                            Result = new SearchableResult
                            {
                                Data = contact.CompanyName
                            }
                        });
                    }

                    // Only the first five tags are mapped, onto Tag1 to Tag5; later tags are
                    // dropped.
                    if (contact.Tags != null && contact.Tags.Any())
                    {
                        // The loop visits every tag, but the switch only assigns a type for
                        // indexes 0 to 4; with seven tags, the last two stay Unknown and are
                        // skipped.
                        for (int i = 0; i < contact.Tags.Count; i++)
                        {
                            string tag = contact.Tags[i];
                            WellKnownSearchType tagType = WellKnownSearchType.Unknown;
                            switch (i)
                            {
                                case 0: tagType = WellKnownSearchType.Tag1; break;
                                case 1: tagType = WellKnownSearchType.Tag2; break;
                                case 2: tagType = WellKnownSearchType.Tag3; break;
                                case 3: tagType = WellKnownSearchType.Tag4; break;
                                case 4: tagType = WellKnownSearchType.Tag5; break;
                            }

                            if (tagType != WellKnownSearchType.Unknown)
                            {
                                item.Searchables.Add(new Searchable()
                                {
                                    SearchType = tagType,
                                    Result = new SearchableResult()
                                    {
                                        Data = tag
                                    }
                                });
                            }
                        }
                    }

                    // Each configured mapping adds a searchable even when the attribute name is
                    // not recognised, in which case its data stays unset.
                    if (_systemSettings.AttributeMappings != null)
                    {
                        foreach (KeyValuePair<WellKnownSearchType, string> mapping in _systemSettings.AttributeMappings)
                        {
                            Searchable searchable = new Searchable
                            {
                                SearchType = mapping.Key,
                                Result = new SearchableResult()
                            };

                            // Mapping values are matched case-sensitively against "Title",
                            // "JobTitle" and "NickName" only.
                            switch (mapping.Value)
                            {
                                case "Title":
                                    searchable.Result.Data = contact.Title;
                                    break;
                                case "JobTitle":
                                    searchable.Result.Data = contact.JobTitle;
                                    break;
                                case "NickName":
                                    searchable.Result.Data = contact.NickName;
                                    break;
                                default:
                                    break;
                            }

                            // The searchable is added even when its data came out null, so a later
                            // DisplayName or JobTitle check still sees the mapped type.
                            item.Searchables.Add(searchable);
                        }
                    }

                    // A display name is added only when no mapping already supplied one; the
                    // fallback is "LastName FirstName", for example "Smith John".
                    if (item.Searchables.All(x => x.SearchType != WellKnownSearchType.DisplayName))
                    {
                        if (!string.IsNullOrEmpty(contact.DisplayName))
                        {
                            item.Searchables.Add(new Searchable
                            {
                                SearchType = WellKnownSearchType.DisplayName,
                                Result = new SearchableResult
                                {
                                    Data = contact.DisplayName
                                }
                            });
                        }
                        else
                        {
                            // This combined name keeps its surrounding spaces when one part is
                            // missing, while the fallback below trims them.
                            string combinedName = $"{contact.LastName ?? string.Empty} {contact.FirstName ?? string.Empty}";
                            // With both names missing, combinedName is a single space and trims to
                            // empty, so no display name is added; LastName "Smith" alone stores
                            // "Smith " with its trailing space.
                            if (!string.IsNullOrEmpty(combinedName.Trim()))
                            {
                                item.Searchables.Add(new Searchable
                                {
                                    SearchType = WellKnownSearchType.DisplayName,
                                    Result = new SearchableResult
                                    {
                                        Data = combinedName
                                    }
                                });
                            }
                        }
                    }
                    else
                    {
                        // A mapped display name with empty data is replaced by the trimmed
                        // "LastName FirstName".
                        var displayName = item.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.DisplayName);
                        if (displayName != null)
                        {
                            // For example, mapping DisplayName to "NickName" on a contact without
                            // a nickname, named John Smith, yields "Smith John".
                            if (string.IsNullOrEmpty(displayName.Result?.Data))
                            {
                                displayName.Result = new SearchableResult
                                {
                                    Data = $"{contact.LastName ?? string.Empty} {contact.FirstName ?? string.Empty}".Trim()
                                };
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(contact.JobTitle))
                    {
                        // A job title from an attribute mapping takes precedence, so this one is
                        // added only when no mapping produced one.
                        if (item.Searchables.All(x => x.SearchType != WellKnownSearchType.JobTitle))
                        {
                            item.Searchables.Add(new Searchable
                            {
                                SearchType = WellKnownSearchType.JobTitle,
                                Result = new SearchableResult
                                {
                                    Data = contact.JobTitle
                                }
                            });
                        }
                    }

                    // Emails must not be null. Only the first professional address becomes the
                    // Email searchable, and other types are ignored.
                    if (contact.Emails.Any(x => x.Type == Enums.ContactType.Professional))
                    {
                        string mail = contact.Emails.FirstOrDefault(x => x.Type == Enums.ContactType.Professional)?.Email;
                        if (!string.IsNullOrEmpty(mail))
                        {
                            item.Searchables.Add(new Searchable
                            {
                                SearchType = WellKnownSearchType.Email,
                                Result = new SearchableResult
                                {
                                    Data = mail
                                }
                            });
                        }
                    }

                    // The avatar is carried in BinaryResult rather than Data, so
                    // DumpUnifiedDirectoryResult does not log it.
                    if (contact.Avatar != null && contact.Avatar.Length > 0)
                    {
                        item.Searchables.Add(new Searchable
                        {
                            SearchType = WellKnownSearchType.AvatarBinary,
                            BinaryResult = contact.Avatar
                        });
                    }

                    // Every item is written to the debug log before it is added to the result.
                    DumpUnifiedDirectoryResult(item);
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Only desk, personal mobile and professional mobile numbers are converted; other device
        /// types give an empty list.
        /// </summary>
        private List<Searchable> ConvertPhone(IRainbowPhoneNumberInfo phone)
        {
            List<Searchable> searchables = new List<Searchable>();
            // Desk and personal numbers are added without checking for an empty number, unlike the
            // professional mobile branch.
            switch (phone.DeviceType)
            {
                case Enums.DeviceType.Desk:
                    searchables.Add(new Searchable
                    {
                        SearchType = WellKnownSearchType.BusinessPhone,
                        Result = new SearchableResult()
                        {
                            Data = phone.Number,
                            Displayed = phone.Number
                        }
                    });
                    break;
                case Enums.DeviceType.MobilePersonal:
                    searchables.Add(new Searchable()
                        {
                            SearchType = WellKnownSearchType.MobilePhonePrivate,
                            Result = new SearchableResult()
                            {
                                Data = phone.Number,
                                Displayed = phone.Number
                            }
                        }
                    );
                    break;
                case Enums.DeviceType.MobileProfessional:
                    // For a professional mobile the short number is preferred over the full
                    // number, and an E.164 form beginning with "+" is added as an extra entry.
                    if (!string.IsNullOrEmpty(phone.ShortNumber))
                    {
                        searchables.Add(new Searchable()
                        {
                            SearchType = WellKnownSearchType.MobilePhoneBusiness,
                            Result = new SearchableResult()
                            {
                                Data = phone.ShortNumber,
                                Displayed = phone.ShortNumber
                            }
                        });
                    }
                    else if (!string.IsNullOrEmpty(phone.Number))
                    {
                        searchables.Add(new Searchable()
                        {
                            SearchType = WellKnownSearchType.MobilePhoneBusiness,
                            Result = new SearchableResult()
                            {
                                Data = phone.Number,
                                Displayed = phone.Number
                            }
                        });
                    }
                    // The E.164 form is added alongside the short or full number. For example,
                    // short "1234" and E.164 "+15550100" give two entries, the second stored as
                    // MobilePhonePrivateE164.
                    if (!string.IsNullOrEmpty(phone.NumberE164) && phone.NumberE164.StartsWith("+"))
                    {
                        searchables.Add(new Searchable()
                        {
                            SearchType = WellKnownSearchType.MobilePhonePrivateE164,
                            Result = new SearchableResult()
                            {
                                Data = phone.NumberE164,
                                Displayed = phone.NumberE164
                            }
                        });
                    }
                    break;
            }
            return searchables;
        }

        /// <summary>
        /// Result-list presence is keyed by the first professional email only, unlike live updates
        /// which use GetContactIdentifier; returns null when no professional email exists.
        /// </summary>
        private StatusData ConvertPresence(IRainbowPresence presence)
        {
            // let just for now use professional email as identifier since this is the only key we have to be able to look this up in Rainbow
            string identifier = presence.Contact.Emails.FirstOrDefault(x => x.Type == Enums.ContactType.Professional)?.Email;

            // A contact without a professional email cannot be matched in the result list, so no
            // status is produced.
            if (string.IsNullOrEmpty(identifier))
            {
                return null;
            }

            // No CalendarStatus is set here, so result-list presence carries no calendar end time,
            // unlike live updates and snapshots.
            return new StatusData(identifier, new StatusInfo
            {
                DeviceType = StatusType.ThirdPartyWithPresence,
                DataStatus = ConvertPresence(presence.PresenceLevel),
                TelStatus = ConvertPresence(presence.PhonePresence),
                Where = ConvertPresenceDetails(presence.PresenceDetails)
            });
        }

        private void SetupRainbowHandler()
        {
            _rainbowSettings = new RainbowSettings();

            // The handler is given the path of an NLog.config file in the application's startup
            // folder.
            _rainbowHandler = new RainbowHandler(Path.Combine(Application.StartupPath, "NLog.config"));
            // Login errors are shown to the operator, while the remaining events are only logged.
            _rainbowHandler.LoginError += (sender, args) => { _operatorEngine.ShowMessageNotification(this, $"Rainbow: {args.Output}"); };
            // Readiness is only logged; it changes no state, and Online reads IsLoggedIn instead.
            _rainbowHandler.Ready += (sender, args) =>
            {
                if (args.IsReady)
                {
                    DebugOutput("Ready");
                }
                else
                {
                    DebugOutput("Not ready: {0}", args.Details);
                }
            };
            _rainbowHandler.Presence += (sender, args) =>
            {
                // The contact of every presence event is dereferenced here, so the handler must
                // always supply one.
                DebugOutput("Presence: {0}::{1}:{2}:{3}:{4}:{5}", args.Presence.Contact.DisplayName, args.Presence.Resource, args.Presence.Date, args.Presence.PresenceLevel, args.Presence.PresenceDetails, args.Presence.PhonePresence);

                // A calendar entry whose Until date is DateTime.MinValue is treated as unset and
                // not logged.
                if (args.Presence.PresenceCalendar != null && args.Presence.PresenceCalendar.Until.Date > DateTime.MinValue.Date)
                {
                    DebugOutput("Presence Calendar: {0}::{1} => {2}", args.Presence.Contact.DisplayName, args.Presence.PresenceCalendar.PresenceDetails, args.Presence.PresenceCalendar.Until);
                }

                string identifier = GetContactIdentifier(args.Presence.Contact);

                // Presence with no usable identifier is neither cached nor posted to the console.
                if (string.IsNullOrEmpty(identifier))
                {
                    return;
                }

                // Caching happens before posting so a later SnapshotDevice call can replay the
                // same state for a device the console asks about.
                UpdatePresenceCache(identifier, args.Presence);

                // The posted status includes the calendar end time, which the result-list presence
                // built by ConvertPresence lacks.
                _operatorEngine.PostPresenceData(new StatusBLFData
                {
                    Identifier = identifier,
                    Status = new StatusInfo
                    {
                        DeviceType = StatusType.ThirdPartyWithPresence,
                        TelStatus = ConvertPresence(args.Presence.PhonePresence),
                        DataStatus = ConvertPresence(args.Presence.PresenceLevel),
                        CalendarStatus = ConvertCalendarPresence(args.Presence.PresenceCalendar),
                        Where = ConvertPresenceDetails(args.Presence.PresenceDetails)
                    }
                });
            };
            // Messages, typing notices and the contact, conversation and favorite lists are only
            // logged here.
            _rainbowHandler.Message += (sender, args) => { DebugOutput("Message: {0}::'{1}'", args.Message.Contact.DisplayName, args.Message.Content); };
            _rainbowHandler.UserTyping += (sender, args) => { DebugOutput("UserTyping:{0} ({1}), typing: {2}", args.UserTyping.Contact.DisplayName, args.UserTyping.Conversation.Name, args.UserTyping.IsTyping); };
            _rainbowHandler.Contacts += (sender, args) => { DebugOutput("Contacts:{0}", args.Contacts.Count); };
            _rainbowHandler.Conversations += (sender, args) => { DebugOutput("Conversations:{0}", args.Conversations.Count); };
            _rainbowHandler.Favorites += (sender, args) => { DebugOutput("Favorites:{0}", args.Favorites.Count); };
            _rainbowHandler.SearchResponse += (sender, args) =>
            {
                // Only a non-empty response replaces the shared result; the trigger is set in
                // every case so a waiting Search call wakes up either way.
                if (args.Response.Contacts.Any())
                {
                    // The conversion runs inside the event handler, so the shared field is
                    // replaced with a fully built result.
                    _searchResult = ToUnifiedDirectoryResult(args.Response);
                }
                // The trigger is an auto-reset event, so one Set releases at most one waiting
                // Search and then resets itself.
                _searchTrigger.Set();
            };
            // Handler log lines go to the engine's debug log with the "Rainbow: " prefix added by
            // DebugOutput.
            _rainbowHandler.Log += (sender, args) => { DebugOutput(args.Output); };
        }

        /// <summary>
        /// Picks the key used for presence updates and cache lookups: the only professional email,
        /// else the first professional email that is not the login email, else the login email when
        /// there are no professional emails.
        /// </summary>
        private string GetContactIdentifier(IRainbowContact contact)
        {
            // LoginEmail is returned unchanged when there are no professional addresses, so it may
            // be empty, which makes the presence handler drop the update.
            string loginEmail = contact.LoginEmail;
            List<IRainbowEmailInfo> professionalEmailAdresses = contact.Emails
                .Where(x => x.Type == Enums.ContactType.Professional)
                .ToList();

            if (professionalEmailAdresses.Any())
            {
                // A single professional address is returned even when it equals the login email.
                if (professionalEmailAdresses.Count == 1)
                {
                    return professionalEmailAdresses[0].Email;
                }

                // The login email is skipped only once; with two professional addresses where the
                // first matches the login, the second is returned.
                bool loginEmailFound = false;
                foreach (var emailAdress in professionalEmailAdresses)
                {
                    // The match ignores case. For [a@x (login), b@x] the loop skips a@x and
                    // returns b@x; for [b@x, a@x] it returns b@x straight away.
                    if (!loginEmailFound && emailAdress.Email.Equals(loginEmail, StringComparison.InvariantCultureIgnoreCase))
                    {
                        loginEmailFound = true;
                    }
                    else
                    {
                        return emailAdress.Email;
                    }
                }
            }
            else
            {
                return contact.LoginEmail;
            }

            // Reached only when every professional address equals the login email; the empty
            // result makes the presence handler drop the update.
            return string.Empty;
        }

        /// <summary>
        /// Only a calendar state of Dnd that ends in the future produces an end time; every other
        /// case yields an empty CalendarStatus.
        /// </summary>
        private CalendarStatus ConvertCalendarPresence(IRainbowPresenceCalendar calendarPresence)
        {
            // Until is compared with local DateTime.Now. For example, Dnd until one hour from now
            // gives Ends set to that time, while Dnd until one hour ago gives an empty status.
            if (calendarPresence == null || calendarPresence.PresenceLevel != Enums.PresenceLevel.Dnd
                || calendarPresence.Until <= DateTime.Now)
            {
                return new CalendarStatus();
            }

            return new CalendarStatus
            {
                Ends = calendarPresence.Until
            };
        }

        /// <summary>
        /// Maps the service presence level onto the console status model; any level not listed
        /// becomes Undefined.
        /// </summary>
        private DataStatus ConvertPresence(Enums.PresenceLevel presenceLevel)
        {
            // The mapping is not name for name: Away maps to DND, DoNotDisturb to Off and Dnd to
            // Meeting, so a change here alters what the console displays for each state.
            switch (presenceLevel)
            {
                case Enums.PresenceLevel.Away:
                    return DataStatus.DND;
                case Enums.PresenceLevel.Busy:
                    return DataStatus.Busy;
                case Enums.PresenceLevel.DoNotDisturb:
                    return DataStatus.Off;
                case Enums.PresenceLevel.Dnd:
                    return DataStatus.Meeting;
                case Enums.PresenceLevel.Invisible:
                    return DataStatus.Disabled;
                case Enums.PresenceLevel.Offline:
                    return DataStatus.LoggedOff;
                case Enums.PresenceLevel.Online:
                    return DataStatus.Available;
                default: return DataStatus.Undefined;
            }
        }

        /// <summary>
        /// Overload for presence details; only the busy, invisible, away and restricted offline
        /// details are mapped, everything else is Undefined.
        /// </summary>
        private DataStatus ConvertPresence(Enums.PresenceDetails presence)
        {
            switch (presence)
            {
                case Enums.PresenceDetails.BusyPhone:
                case Enums.PresenceDetails.BusyMeeting:
                case Enums.PresenceDetails.BusyDoNotDisturb:
                case Enums.PresenceDetails.BusyOther:
                {
                    return DataStatus.Busy;
                }

                case Enums.PresenceDetails.Invisible:
                {
                    return DataStatus.Offline;
                }

                case Enums.PresenceDetails.Away:
                case Enums.PresenceDetails.OfflineRestrictVC:
                {
                    return DataStatus.DND;
                }

                default:
                {
                    return DataStatus.Undefined;
                }
            }
        }

        /// <summary>
        /// Telephony and meeting both count as in a call; any other phone presence is Undefined.
        /// </summary>
        private TelStatus ConvertPresence(Enums.PhonePresence presence)
        {
            // OnMobilephone maps separately to OnMobile, so a mobile call is not shown as InCall.
            switch (presence)
            {
                case Enums.PhonePresence.OnTelephony:
                case Enums.PhonePresence.InMeeting:
                {
                    return TelStatus.InCall;
                }

                case Enums.PhonePresence.OnMobilephone:
                {
                    return TelStatus.OnMobile;
                }

                default:
                {
                    return TelStatus.Undefined;
                }
            }
        }

        /// <summary>
        /// The Undefined detail becomes an empty location string; every other detail is shown by
        /// its enum name.
        /// </summary>
        private string ConvertPresenceDetails(Enums.PresenceDetails presenceDetails)
        {
            // For example, BusyMeeting is shown as the text "BusyMeeting".
            return presenceDetails == Enums.PresenceDetails.Undefined ? string.Empty : presenceDetails.ToString();
        }

        /// <summary>
        /// Only searchables with non-empty text data are logged, one line each between separator
        /// lines.
        /// </summary>
        private void DumpUnifiedDirectoryResult(UnifiedDirectoryDetails item)
        {
            DebugOutput("----------- UnifiedDirectoryDetails ----------");
            DebugOutput("Source : {0}", item.Type);

            foreach (var searchable in item.Searchables)
            {
                if (!string.IsNullOrEmpty(searchable.Result?.Data))
                {
                    DebugOutput("{0}: {1}", searchable.SearchType, searchable.Result.Data);
                }
            }

            DebugOutput("---------------------------------------------------");
        }

        private void DebugOutput(string format, params object[] args)
        {
            // Prefixes every message with "Rainbow: " and passes the arguments through; before
            // Initialize the message is dropped.
            _operatorEngine?.WriteToLog(LogLevels.Debug, $"Rainbow: {format}", args);
        }

        private ICollection<SettingsControlInfo> SetupSettingsControl()
        {
            // Both pages share the plugin's UUID and the "Rainbow" title and are distinguished by
            // scope. Each control receives the current settings object, which
            // OnSettingsControlsChanged later reads back.
            return new List<SettingsControlInfo>
            {
                new SettingsControlInfo
                {
                    Control = new UserSettingsControl {Settings = _userSettings},
                    Scope = SettingsScope.User,
                    Uid = UniqueUUID,
                    Title = "Rainbow"
                },
                new SettingsControlInfo
                {
                    Control = new SystemSettingsControl {Settings = _systemSettings},
                    Scope = SettingsScope.System,
                    Uid = UniqueUUID,
                    Title = "Rainbow"
                }
            };
        }

        #region IRainbow/ThirdParty/IPlugin Handlers

        public void OnApplicationFinishedLoading()
        {
            return;
        }

        public void OnApplicationCultureChanged(System.Globalization.CultureInfo newCulture)
        {
            // Re-registers the "Tags" label in the new culture, again under Tag1 only, as
            // Initialize does.
            _operatorEngine.RegisterSearchTypes(new KeyValueItem(_generalResources.GetString("Tags"), WellKnownSearchType.Tag1));
        }

        public void OnApplicationFontChanged(Font font)
        {
            return;
        }

        public void OnNetworkConnectivityChanged(IOperatorEngine engine, NetworkConnectivityChangedArgs args)
        {
            return;
        }

        public void OnNetworkAddressChanged(IOperatorEngine engine, EventArgs e)
        {
            return;
        }

        /// <summary>
        /// Stops the connection and drops cached presence so stale states are not replayed after
        /// reload.
        /// </summary>
        public bool Unload()
        {
            // Stop is skipped when there is no handler; the cache is cleared in either case.
            _rainbowHandler?.Stop();
            ClearPresenceCache();
            return true;
        }

        public bool GetSettingsControls(out IEnumerable<SettingsControlInfo> settingsControls)
        {
            // A new pair of controls is built on each request, bound to the settings held at that
            // moment.
            settingsControls = SetupSettingsControl();
            return true;
        }

        /// <summary>
        /// A changed user name or password, or a system change in proxy or selected system,
        /// restarts the connection once after all pages are processed.
        /// </summary>
        public void OnSettingsControlsChanged(IEnumerable<SettingsControlInfo> settingsControls)
        {
            // The flag collects results across all pages, so a change found on either page
            // restarts the connection once.
            bool restart = false;
            foreach (SettingsControlInfo c in settingsControls)
            {
                if (c.Control is UserSettingsControl userSettings)
                {
                    IUserSettings settings = userSettings.Settings;
                    // Throws if the new user name or password is null.
                    if (!settings.User.Equals(_userSettings.User) || !settings.Password.Equals(_userSettings.Password))
                    {
                        // A new login clears any login-error notification left on screen from the
                        // previous credentials.
                        _operatorEngine.HideMessageNotification(this);
                        _userSettings = settings;
                        restart = true;
                    }
                    else
                    {
                        // Even with unchanged credentials the new object is adopted, so other user
                        // options take effect without a restart.
                        _userSettings = settings;
                    }
                }

                if (c.Control is SystemSettingsControl systemSettings)
                {
                    ISystemSettings settings = systemSettings.Settings;
                    // The incoming settings are compared with the current ones before the current
                    // ones are replaced, so the comparison sees the old values.
                    restart = SystemSettingsRequiresRestart(settings, _systemSettings) || restart;
                    _systemSettings = settings;
                }
            }

            if (restart)
            {
                // StartRainbow runs after the loop, so it reads the settings from both pages.
                StartRainbow();
            }
        }

        private bool SystemSettingsRequiresRestart(ISystemSettings systemSettings1, ISystemSettings systemSettings2)
        {
            // The != comparison is ordinal and case-sensitive, and null differs from empty, so a
            // proxy URL going from null to "" also triggers a restart.
            if (systemSettings1.ProxyUrl != systemSettings2.ProxyUrl)
            {
                return true;
            }

            if (systemSettings1.ProxyUser != systemSettings2.ProxyUser)
            {
                return true;
            }

            if (systemSettings1.ProxyPassword != systemSettings2.ProxyPassword)
            {
                return true;
            }

            // Systems are compared by Id only, so edits to host or keys of the same system do not
            // trigger a restart.
            if (!(systemSettings1.SelectedSystem.Id == systemSettings2.SelectedSystem.Id))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// User settings drive the connection start, so machine settings are expected to have
        /// arrived first.
        /// </summary>
        public void OnReceiveUserSettings(SettingsDocument savedSettings)
        {
            _userSettings = UserSettings.Parse(savedSettings);
            // SearchEnabled mirrors the option here, while Search itself checks IncludeInSearch on
            // the current user settings.
            SearchEnabled = _userSettings.IncludeInSearch;
            StartRainbow();
        }

        public void OnReceiveMachineSettings(SettingsDocument savedSettings)
        {
            // Machine settings are only stored; they reach the connection when StartRainbow next
            // copies them, for example on the user settings that follow.
            _systemSettings = SystemSettings.Parse(savedSettings);
        }

        public List<SettingsDocument> OnReceiveSettingsForMigration(List<SettingsDocument> machineSettings, List<SettingsDocument> userSettings)
        {
            // Migration passes the user documents through unchanged and returns none of the
            // machine documents.
            return userSettings;
        }

        public SettingsDocument OnRequestUserSettings(bool isClosing)
        {
            // Both documents are saved under the plugin UUID, so loading finds them under the same
            // name.
            return UserSettings.CreateSettingsDocument(SettingsDocumentName, _userSettings);
        }

        public SettingsDocument OnRequestMachineSettings(bool isClosing)
        {
            return SystemSettings.CreateSettingsDocument(SettingsDocumentName, _systemSettings);
        }

        public bool ValidateSettings()
        {
            // Only the presence of user settings is checked, not their content.
            return _userSettings != null;
        }

        #region Keyboard actions

        public bool OnShortcutActionTriggered(object sender, string callbackID)
        {
            // No shortcut actions are handled; this and the keyboard schema members below report
            // false, do nothing or return null.
            return false;
        }

        public bool OnMessageNotificationClicked()
        {
            return false;
        }

        public bool SaveKeyboardSchemaToFile(string targetPath)
        {
            return false;
        }

        public bool LoadKeyboardSchemaFromFile(string targetPath)
        {
            return false;
        }

        public bool RestoreDefaultKeyboardSchema()
        {
            return false;
        }

        public void KeyboardSchemaChanged()
        {
        }

        public ShortcutAction[] GetTranslatedShortcuts()
        {
            return null;
        }

        #endregion
        public bool OnActionNodeActivated(TreeNode activatedNode)
        {
            return false;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Must run before any event that logs or posts presence, since those use the engine stored
        /// here.
        /// </summary>
        public bool Initialize(RunningMode runningMode, Form owningForm, IOperatorEngine operatorEngine)
        {
            _runningMode = runningMode;
            _owingForm = owningForm;
            _operatorEngine = operatorEngine;
            // Registers the localised "Tags" label as a search type tied to Tag1, which Search
            // maps to a prefix search on the service.
            _operatorEngine.RegisterSearchTypes(new KeyValueItem[] { new KeyValueItem(_generalResources.GetString("Tags"), WellKnownSearchType.Tag1)});
            return true;
        }

        public void Dispose()
        {
        }

        #endregion

        #region IRainbowPlugin interface

        public void SendMessage(string identifier, string message, RainbowMessagePriority priority, Action<MessageCallBack> messageCallBack = null)
        {
            // Each message is sent with a default-constructed geolocation. The handler's callback
            // is copied into a MessageCallBack only when the caller supplied one.
            _rainbowHandler.SendMessage(identifier, new RainbowGeolocation(), message, priority, callback =>
            {
                messageCallBack?.Invoke(new MessageCallBack
                {
                    Message = callback.Message,
                    Success = callback.Success
                });
            });
        }

        #region Universal Invitation related

        public bool ContainsContact(string email)
        {
            // These invitation members forward straight to the handler with no login check of
            // their own.
            return _rainbowHandler.ContainsContact(email);
        }

        public bool IsInvited(string email)
        {
            return _rainbowHandler.IsInvited(email);
        }

        public bool CanSendUrgentMessageToContact(string email)
        {
            return _rainbowHandler.CanSendUrgentMessageToContact(email);
        }

        public List<string> GetAvailableInvitees(List<string> invitees)
        {
            return _rainbowHandler.GetAvailableInvitees(invitees);
        }

        public void InviteUser(string email)
        {
            _rainbowHandler.InviteUser(email);
        }

        #endregion

        #endregion

        #region IPresenceProvider interface

        public UnifiedDirectoryType DirectoryType => UnifiedDirectoryType.Rainbow;

        public UnifiedDirectoryResult Search(UnifiedDirectorySearchQuery query)
        {
            // Clearing first means a response that arrives with no contacts, which does not
            // replace the field, is still reported as empty instead of returning the previous
            // search.
            _searchResult = new UnifiedDirectoryResult();
            // When not logged in, the cleared field stays untouched and the method falls through
            // to an empty result.
            if (_rainbowHandler.IsLoggedIn)
            {
                if (!_userSettings.IncludeInSearch)
                {
                    DebugOutput("Search ignored, not included in search");
                    return new UnifiedDirectoryResult();
                }

                // Only a single-field, non-combo, non-presence query is forwarded to the service;
                // anything else returns an empty result.
                if (query.Type != UnifiedSearchType.Presence && !query.IsComboSearch)
                {
                    if (query.QueryInfos.Count == 1)
                    {
                        // Count is exactly 1 here, so this picks the single query field.
                        UnifiedDirectoryQueryInfo queryInfo = query.QueryInfos.FirstOrDefault();
                        string value = queryInfo?.Query ?? string.Empty;
                        Enums.SearchFilter searchFilter = Enums.SearchFilter.SearchFilterPartial;
                        // The first searchable of the query acts as an optional override of the
                        // search type and filter.
                        ISearchable filter = query.Searchables?.FirstOrDefault();

                        // An empty query text sends nothing to the service and returns an empty
                        // result.
                        if (queryInfo != null && !string.IsNullOrEmpty(value))
                        {
                            Enums.SearchType searchType;
                            // The field type picks the service search type and default filter; a
                            // numeric free-text value, for example "4711", uses an exact match,
                            // and other text uses a partial match.
                            switch (queryInfo.FieldType)
                            {
                                case WellKnownSearchType.CompanyName:
                                case WellKnownSearchType.CompanyDepartmentName:
                                    searchType = Enums.SearchType.SearchTypeCompanyContact;
                                    break;
                                case WellKnownSearchType.JobTitle:
                                    searchType = Enums.SearchType.SearchTypeRoom;
                                    break;
                                // UniversalId and the five tags force a prefix filter, which an
                                // explicit searchable filter below can still change.
                                case WellKnownSearchType.UniversalId:
                                    searchType = Enums.SearchType.SearchTypeBubble;
                                    searchFilter = Enums.SearchFilter.SearchFilterPrefix;
                                    break;
                                case WellKnownSearchType.Tag1:
                                case WellKnownSearchType.Tag2:
                                case WellKnownSearchType.Tag3:
                                case WellKnownSearchType.Tag4:
                                case WellKnownSearchType.Tag5:
                                    searchType = Enums.SearchType.SearchTypeChannel;
                                    searchFilter = Enums.SearchFilter.SearchFilterPrefix;
                                    break;
                                default:
                                    if (value.IsNumeric())
                                    {
                                        searchType = Enums.SearchType.SearchTypeBot;
                                        searchFilter = Enums.SearchFilter.SearchFilterExact;
                                    }
                                    else
                                    {
                                        searchType = Enums.SearchType.SearchTypeDevice;
                                        searchFilter = Enums.SearchFilter.SearchFilterPartial;
                                    }
                                    break;
                            }

                            // An explicit searchable filter overrides the type chosen from the
                            // field, and its partial filter is mapped to the tokenized filter, not
                            // to partial.
                            if (filter != null)
                            {
                                switch (filter.SearchType)
                                {
                                    case WellKnownSearchType.JobTitle:
                                        searchType = Enums.SearchType.SearchTypeRoom;
                                        break;
                                    case WellKnownSearchType.CompanyName:
                                    case WellKnownSearchType.CompanyDepartmentName:
                                        searchType = Enums.SearchType.SearchTypeCompanyContact;
                                        break;
                                }

                                // Filters not listed keep the earlier choice. For example, field
                                // Lastname with text "Meyer" and a Partial filter on Lastname
                                // gives SearchTypeDevice from the default case and
                                // SearchFilterTokenized from here.
                                switch (filter.Filter)
                                {
                                    case SearchFilter.SearchFilterPartial:
                                        searchFilter = Enums.SearchFilter.SearchFilterTokenized;
                                        break;
                                    case SearchFilter.SearchFilterExact:
                                        searchFilter = Enums.SearchFilter.SearchFilterExact;
                                        break;
                                    case SearchFilter.SearchFilterPrefix:
                                        searchFilter = Enums.SearchFilter.SearchFilterPrefix;
                                        break;
                                }
                            }

                            // The chosen text, filter and type are logged before each remote
                            // search.
                            DebugOutput("Searching for '{0}' [{1} {2}]", value, searchFilter, searchType);

                            _presenceDetails = null;
                            // A zero or negative query timeout falls back to 3000 ms, used both
                            // for the remote search and the local wait, and at most 20 results are
                            // requested.
                            _searchTrigger.Reset();
                            _rainbowHandler.Search(searchType, searchFilter, value, 20, query.Timeout > 0 ? query.Timeout : 3000);
                            // Blocks the calling thread until the SearchResponse handler sets the
                            // trigger or the timeout expires; an empty response leaves the cleared
                            // result empty, so the caller gets a fresh empty result rather than
                            // stale data.
                            if (_searchTrigger.WaitOne(query.Timeout > 0 ? query.Timeout : 3000) && _searchResult.Any())
                            {
                                // The instance returned is the one the SearchResponse handler
                                // assigned, not a copy.
                                return _searchResult;
                            }
                        }
                    }
                }
            }
            else
            {
                DebugOutput("Search ignored, not logged in");
            }

            // Every path that does not return a non-empty response ends here with a new empty
            // result.
            return new UnifiedDirectoryResult();
        }

        /// <summary>
        /// Monitoring requests are ignored, because presence arrives through handler events rather
        /// than per-device subscriptions.
        /// </summary>
        public void OnStartMonitor(StatusData[] deviceInfo)
        {
        }

        public void OnStopMonitor(StatusData[] deviceInfo)
        {
        }

        public void OnSetDeviceState(StatusData deviceInfo, DeviceActions action, bool resetState, string extraInfo)
        {
        }

        /// <summary>
        /// Reports Unknown as the supported device type and no device information list.
        /// </summary>
        public StatusType SupportedDeviceTypes => StatusType.Unknown;

        public List<DeviceInfo> DeviceInformation => null;

        /// <summary>
        /// Posts cached presence for each requested device that has an entry; devices without one
        /// get nothing, and a null or empty array is ignored.
        /// </summary>
        public void SnapshotDevice(StatusData[] devices)
        {
            // Results are collected first and posted only after the lock is released, so engine
            // calls never run while the cache is locked.
            List<StatusData> statusDatas = new List<StatusData>();
            if (devices == null || !devices.Any())
            {
                return;
            }
            // The outer lock is re-entered by GetPresenceFromCache on the same thread, which
            // Monitor allows, keeping the whole batch consistent.
            lock (_presenceCache)
            {
                foreach (StatusData device in devices)
                {
                    // Devices are looked up by the identifier the console supplies, which must
                    // equal the key GetContactIdentifier produced for the cache to hit.
                    IRainbowPresence rainbowPresence = GetPresenceFromCache(device.Identifier);
                    if (rainbowPresence != null)
                    {
                        statusDatas.Add(new StatusData
                        {
                            Identifier = device.Identifier,
                            Status = new StatusInfo
                            {
                                DeviceType = StatusType.ThirdPartyWithPresence,
                                TelStatus = ConvertPresence(rainbowPresence.PhonePresence),
                                DataStatus = ConvertPresence(rainbowPresence.PresenceLevel),
                                CalendarStatus = ConvertCalendarPresence(rainbowPresence.PresenceCalendar),
                                Where = ConvertPresenceDetails(rainbowPresence.PresenceDetails)
                            }
                        });
                    }
                }
            }

            if (statusDatas.Any())
            {
                foreach (var statusData in statusDatas)
                {
                    // Each cached status is posted separately, in the order the devices were
                    // requested.
                    _operatorEngine.PostPresenceData(statusData);
                }
            }
        }

        #endregion
    }
}
