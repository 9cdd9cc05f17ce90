using EldaNix.Rainbow.Events;
using EldaNix.Rainbow.Interfaces;
using EldaNix.Rainbow.Models;
using Rainbow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Sdk = Rainbow.Model;

namespace EldaNix.Rainbow
{
    /// <summary>
    /// Wraps one Rainbow SDK session: signs in with the given settings, hands on roster, conversations,
    /// favourites, presence, messages and search results as EldaNix.Rainbow models, and sends messages and
    /// invitations. Events come from worker threads.
    /// </summary>
    public class RainbowHandler
    {
        /// <summary>
        /// Guards _session, _loggedIn, the swap of _contacts and all of _presences; events are
        /// raised outside it.
        /// </summary>
        private readonly object _sync = new object();
        private readonly Dictionary<string, IRainbowPresence> _presences = new Dictionary<string, IRainbowPresence>();
        /// <summary>
        /// Replaced as a whole, never changed in place, so readers take the current reference
        /// without the lock and still get a complete list.
        /// </summary>
        private List<Sdk.Contact> _contacts = new List<Sdk.Contact>();
        private Session _session;
        private bool _loggedIn;

        public event EventHandler<RainbowOutputEventArgs> LoginError;
        public event EventHandler<RainbowOutputEventArgs> Log;
        public event EventHandler<RainbowReadyEventArgs> Ready;
        public event EventHandler<RainbowPresenceEventArgs> Presence;
        public event EventHandler<RainbowMessageEventArgs> Message;
        /// <summary>A contact typing in a conversation; the SDK session used here sends no such notice.</summary>
        public event EventHandler<RainbowUserTypingEventArgs> UserTyping;
        public event EventHandler<RainbowContactsEventArgs> Contacts;
        public event EventHandler<RainbowConversationsEventArgs> Conversations;
        public event EventHandler<RainbowFavoritesEventArgs> Favorites;
        public event EventHandler<RainbowSearchResponseEventArgs> SearchResponse;

        /// <summary>
        /// nlogConfigPath names the SDK's log configuration; the SDK session used here logs nothing of its
        /// own, the handler's lines go out through the Log event.
        /// </summary>
        public RainbowHandler(string nlogConfigPath)
        {
        }

        public bool IsLoggedIn => _loggedIn;

        /// <summary>
        /// Signs in in the background (a running session is stopped first). Success raises Ready, then
        /// Contacts, Conversations, Favorites and a Presence per contact; failure raises LoginError.
        /// </summary>
        public void Start(IRainbowSettings settings)
        {
            // Stopping first detaches the old session's handlers and raises its Ready(false)
            // before the new session starts.
            Stop();
            Session session = new Session(settings.Host, settings.ApplicationId, settings.ApplicationKey);
            // Handlers are attached before login starts, so notices arriving during login are not
            // lost.
            session.PresenceChanged += OnPresenceChanged;
            session.MessageReceived += OnMessageReceived;
            lock (_sync)
            {
                _session = session;
            }
            // Settings are read now, so changing the settings object later does not affect the
            // login in flight.
            string user = settings.Credentials?.UserName;
            string password = settings.Credentials?.Password;
            string proxyUrl = settings.ProxyUrl;
            NetworkCredential proxyCredentials = settings.ProxyCredentials;
            Task.Run(() => Login(session, user, password, proxyUrl, proxyCredentials));
        }

        public void Stop()
        {
            Session session;
            bool wasLoggedIn;
            lock (_sync)
            {
                session = _session;
                wasLoggedIn = _loggedIn;
                _session = null;
                _loggedIn = false;
                _contacts = new List<Sdk.Contact>();
                _presences.Clear();
            }
            if (session == null)
            {
                return;
            }
            session.PresenceChanged -= OnPresenceChanged;
            session.MessageReceived -= OnMessageReceived;
            session.Logout();
            // Only a completed login is announced as ended; a login still running finds itself
            // replaced and logs out without events.
            if (wasLoggedIn)
            {
                Ready?.Invoke(this, new RainbowReadyEventArgs(false, "Logged out"));
            }
        }

        /// <summary>
        /// Searches in the background and raises SearchResponse once: the hits, or an empty response when
        /// the search fails or takes longer than timeout (ms).
        /// </summary>
        public void Search(Enums.SearchType searchType, Enums.SearchFilter searchFilter, string value, int maxResults, int timeout)
        {
            // Session and contacts are taken at call time; a Stop or Start meanwhile does not
            // change this search.
            Session session = _session;
            List<Sdk.Contact> contacts = _contacts;
            Task.Run(() =>
            {
                IRainbowContactSearchResponse response = new RainbowContactSearchResponse();
                try
                {
                    // Run as its own task so Wait can give up; a search that overruns keeps going
                    // and its result is dropped.
                    Task<Sdk.SearchContactsResult> search = Task.Run(() => session.Search(ToSearchField(searchType), ToSearchMatch(searchFilter), value, maxResults));
                    // timeout is in milliseconds; -1 waits without limit, other negatives throw
                    // and end in the catch with an empty response.
                    if (search.Wait(timeout))
                    {
                        response = Converter.Convert(search.Result, contacts);
                        lock (_sync)
                        {
                            // Only RainbowContact instances can take a presence; other entries are
                            // left as they are.
                            foreach (RainbowContact contact in response.Contacts.OfType<RainbowContact>())
                            {
                                contact.Presence = contact.Id != null && _presences.TryGetValue(contact.Id, out IRainbowPresence presence) ? presence : null;
                            }
                        }
                    }
                    else
                    {
                        OnLog($"Search for '{value}' timed out after {timeout} ms");
                    }
                }
                catch (Exception ex)
                {
                    OnLog($"Search for '{value}' failed: {ex.GetBaseException().Message}");
                }
                // Reached on every path, so listeners always get exactly one response per call.
                SearchResponse?.Invoke(this, new RainbowSearchResponseEventArgs(response));
            });
        }

        /// <summary>
        /// Sends a message to the contact with the given email; the priority's name (e.g. of
        /// EldaNix.Operator.Interfaces.Enums.RainbowMessagePriority) goes with it. The callback gets the outcome.
        /// </summary>
        public void SendMessage(string identifier, IRainbowGeolocation geolocation, string message, Enum priority, Action<RainbowMessageResult> callback)
        {
            // Runs on the caller's thread; the callback follows the log line on that same thread.
            RainbowMessageResult result = new RainbowMessageResult();
            Session session = _session;
            Sdk.Contact contact = FindContact(identifier);
            try
            {
                if (!IsLoggedIn)
                {
                    result.Message = "Not logged in";
                }
                else if (contact == null)
                {
                    result.Message = $"{identifier} is not a contact";
                }
                else
                {
                    // The priority goes as its enum name; a null priority sends none.
                    session.SendMessage(contact.Id, message, priority?.ToString(), geolocation == null ? null : Converter.Convert(geolocation));
                    result.Success = true;
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            OnLog($"Message to {identifier} ({priority}): {(result.Success ? "sent" : result.Message)}");
            callback?.Invoke(result);
        }

        /// <summary>True when a roster contact has this login or email address.</summary>
        public bool ContainsContact(string email)
        {
            return FindContact(email) != null;
        }

        public bool IsInvited(string email)
        {
            Session session = _session;
            // IsLoggedIn is checked first so the session is not used while logged out; matching
            // ignores case.
            return IsLoggedIn && session.GetInvitations().Contains(email, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>Urgent messages go to roster contacts of the signed-in user's own company.</summary>
        public bool CanSendUrgentMessageToContact(string email)
        {
            Sdk.Contact contact = FindContact(email);
            string companyId = _session?.CurrentUser?.CompanyId;
            // A signed-in user with no company id may send no urgent messages.
            return contact != null && !string.IsNullOrEmpty(companyId) && contact.CompanyId == companyId;
        }

        /// <summary>The given emails that are neither roster contacts nor invited yet.</summary>
        public List<string> GetAvailableInvitees(List<string> invitees)
        {
            // A null list counts as empty; order and duplicates are kept, and each address fetches
            // the invitation list again.
            return (invitees ?? new List<string>()).Where(x => !ContainsContact(x) && !IsInvited(x)).ToList();
        }

        public void InviteUser(string email)
        {
            Session session = _session;
            try
            {
                // When logged out nothing is sent; failures only reach the Log event.
                if (IsLoggedIn)
                {
                    session.Invite(email);
                    OnLog($"Invited {email}");
                }
            }
            catch (Exception ex)
            {
                OnLog($"Invitation of {email} failed: {ex.Message}");
            }
        }

        private void Login(Session session, string user, string password, string proxyUrl, NetworkCredential proxyCredentials)
        {
            List<Sdk.Contact> contacts;
            try
            {
                OnLog($"Login of {user} at {session.Host}");
                if (!string.IsNullOrEmpty(proxyUrl))
                {
                    // The proxy is set before Login so the sign-in goes through it.
                    session.Proxy = new WebProxy(proxyUrl) { Credentials = proxyCredentials };
                }
                session.Login(user, password);
                contacts = session.GetContacts();
            }
            catch (Exception ex)
            {
                // On failure the session stays current but not logged in; a later Stop still logs
                // it out.
                OnLog($"Login of {user} failed: {ex.Message}");
                LoginError?.Invoke(this, new RainbowOutputEventArgs(ex.Message));
                return;
            }
            lock (_sync)
            {
                if (session != _session)
                {
                    // Stopped or restarted meanwhile.
                    session.Logout();
                    return;
                }
                _contacts = contacts;
                _loggedIn = true;
            }
            // Raised after the lock is left; Ready comes before the lists, so listeners know the
            // session is up when data arrives.
            Ready?.Invoke(this, new RainbowReadyEventArgs(true, string.Empty));
            Contacts?.Invoke(this, new RainbowContactsEventArgs(Converter.Convert(contacts)));
            Conversations?.Invoke(this, new RainbowConversationsEventArgs(Converter.Convert(session.GetConversations())));
            Favorites?.Invoke(this, new RainbowFavoritesEventArgs(Converter.Convert(session.GetFavorites())));
            foreach (Sdk.Contact contact in contacts)
            {
                Sdk.Presence presence = session.GetPresence(contact.Id);
                // Contacts with no presence yet get no Presence event.
                if (presence != null)
                {
                    RaisePresence(contact.Id, Converter.Convert(presence, Converter.Convert(contact)));
                }
            }
        }

        private void OnPresenceChanged(object sender, PresenceChangedEventArgs e)
        {
            RaisePresence(e.Contact.Id, Converter.Convert(e.Presence, e.Presences, e.Contact));
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            Message?.Invoke(this, new RainbowMessageEventArgs(Converter.Convert(e.Message, e.Contact)));
        }

        private void RaisePresence(string contactId, IRainbowPresence presence)
        {
            lock (_sync)
            {
                // Kept so later searches can attach the latest presence; a newer one for the same
                // Id replaces the older.
                _presences[contactId] = presence;
            }
            Presence?.Invoke(this, new RainbowPresenceEventArgs(presence));
        }

        private Sdk.Contact FindContact(string email)
        {
            // The first contact whose LoginEmail or any Emails entry matches, ignoring case, wins.
            return _contacts.FirstOrDefault(x => string.Equals(x.LoginEmail, email, StringComparison.OrdinalIgnoreCase)
                || (x.Emails != null && x.Emails.Any(y => string.Equals(y.Email, email, StringComparison.OrdinalIgnoreCase))));
        }

        private void OnLog(string output)
        {
            Log?.Invoke(this, new RainbowOutputEventArgs(output));
        }

        /// <summary>What each search type looks in (see Enums.SearchType).</summary>
        private static string ToSearchField(Enums.SearchType searchType)
        {
            switch (searchType)
            {
                case Enums.SearchType.SearchTypeBot: return "number";
                case Enums.SearchType.SearchTypeCompanyContact: return "company";
                case Enums.SearchType.SearchTypeRoom: return "jobTitle";
                case Enums.SearchType.SearchTypeBubble: return "id";
                case Enums.SearchType.SearchTypeChannel: return "tags";
                // Types not listed search by name.
                default: return "name";
            }
        }

        private static string ToSearchMatch(Enums.SearchFilter searchFilter)
        {
            switch (searchFilter)
            {
                case Enums.SearchFilter.SearchFilterExact: return "exact";
                case Enums.SearchFilter.SearchFilterPrefix: return "prefix";
                case Enums.SearchFilter.SearchFilterTokenized: return "tokens";
                // Filters not listed match partially.
                default: return "partial";
            }
        }
    }
}
