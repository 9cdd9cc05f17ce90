// Stand-in for the Rainbow SDK's cloud session: sign-in, roster, presence, directory search, messages and
// invitations, as 022 EldaNix.Rainbow's RainbowHandler calls them. The "cloud" is a local JSON file whose path
// is the host setting (005: system "Custom", Host). A user the file lacks, or a wrong password, cannot log in.
// The file is read again every half second: a presence edited there reaches the session's PresenceChanged, a
// message added there for the logged-in user its MessageReceived. Sent messages and invitations are written
// back into the file. Format (keys in any case; only "users" is required):
//   { "users": [ { "id", "loginEmail", "password", "firstName", "lastName", "displayName", "companyId",
//                  "companyName", "jobTitle", "emails": [{"email","type"}], "phoneNumbers": [{"number",
//                  "deviceType"}], "tags": [], "roster": [loginEmail...], "presence": {"presenceLevel",
//                  "presenceDetails", "presencePhoneState", "until"}, "conversations": [], "favorites": [] } ],
//     "directory": [ {"id","firstName","lastName","eMail","companyName","jobTitle","workPhoneNumbers":[]} ],
//     "messages": [ {"id","date","from","to","content","priority"} ],
//     "invitations": [ {"from","to","date"} ] }
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Rainbow.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace Rainbow
{
    public class Session
    {
        private const int PollInterval = 500;
        private static readonly JsonSerializer Writer = new JsonSerializer
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        private readonly object _sync = new object();
        private readonly Dictionary<string, string> _presenceTexts = new Dictionary<string, string>();
        private CloudFile _data;
        private string _text;
        private string _login;
        private int _messagesSeen;
        private Timer _timer;

        /// <summary>The stand-in cloud does not check the application id and key.</summary>
        public Session(string host, string applicationId, string applicationKey)
        {
            Host = host;
        }

        public string Host { get; }

        /// <summary>Kept for the caller; a local file is reached without it.</summary>
        public IWebProxy Proxy { get; set; }

        public bool IsConnected => _login != null;

        public Contact CurrentUser
        {
            get { lock (_sync) return _login == null ? null : FindUser(_login); }
        }

        public event EventHandler<PresenceChangedEventArgs> PresenceChanged;
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public void Login(string login, string password)
        {
            lock (_sync)
            {
                if (!File.Exists(Host))
                {
                    throw new IOException($"Host '{Host}' cannot be reached");
                }
                _text = File.ReadAllText(Host);
                _data = Load(_text);
                CloudUser user = FindUser(login);
                if (user == null || (user.Password ?? string.Empty) != (password ?? string.Empty))
                {
                    throw new UnauthorizedAccessException($"Login of '{login}' refused: unknown user or wrong password");
                }
                _login = user.LoginEmail;
                foreach (CloudUser contact in Roster())
                {
                    _presenceTexts[contact.Id] = JsonConvert.SerializeObject(contact.Presence);
                }
                _messagesSeen = _data.Messages.Count;
                _timer = new Timer(_ => Poll(), null, PollInterval, PollInterval);
            }
        }

        public void Logout()
        {
            lock (_sync)
            {
                _timer?.Dispose();
                _timer = null;
                _login = null;
                _presenceTexts.Clear();
            }
        }

        /// <summary>The users in the logged-in user's roster.</summary>
        public List<Contact> GetContacts()
        {
            lock (_sync) return Roster().Cast<Contact>().ToList();
        }

        public List<Conversation> GetConversations()
        {
            lock (_sync) return FindUser(_login)?.Conversations ?? new List<Conversation>();
        }

        public List<Favorite> GetFavorites()
        {
            lock (_sync) return FindUser(_login)?.Favorites ?? new List<Favorite>();
        }

        public Presence GetPresence(string contactId)
        {
            lock (_sync) return _data?.Users.FirstOrDefault(x => x.Id == contactId)?.Presence;
        }

        /// <summary>Emails the logged-in user has sent invitations to.</summary>
        public List<string> GetInvitations()
        {
            lock (_sync)
            {
                return _login == null ? new List<string>() : _data.Invitations
                    .Where(x => string.Equals(x.From, _login, StringComparison.OrdinalIgnoreCase)).Select(x => x.To).ToList();
            }
        }

        /// <summary>
        /// Searches users and directory entries. field: "name", "number", "company", "jobTitle", "id" or
        /// "tags"; match: "partial", "exact", "prefix" or "tokens" (every word of the value is found).
        /// </summary>
        public SearchContactsResult Search(string field, string match, string value, int maxResults)
        {
            lock (_sync)
            {
                RequireLogin();
                return new SearchContactsResult
                {
                    ContactsList = _data.Users.Where(x => Fields(x, field).Any(t => Matches(t, value, match)))
                        .Take(maxResults).Cast<Contact>().ToList(),
                    DirectoryContactsList = _data.Directory.Where(x => Fields(x, field).Any(t => Matches(t, value, match)))
                        .Take(maxResults).ToList()
                };
            }
        }

        public void SendMessage(string contactId, string content, string priority, Geolocation geolocation)
        {
            lock (_sync)
            {
                RequireLogin();
                CloudUser to = _data.Users.FirstOrDefault(x => x.Id == contactId)
                    ?? throw new ArgumentException($"Unknown contact '{contactId}'");
                CloudMessage message = new CloudMessage
                {
                    Id = Guid.NewGuid().ToString(),
                    Date = DateTime.Now,
                    From = _login,
                    To = to.LoginEmail,
                    Content = content,
                    Priority = priority,
                    Geolocation = geolocation != null && (geolocation.Latitude != 0 || geolocation.Longitude != 0) ? geolocation : null
                };
                Append("messages", message);
                _data.Messages.Add(message);
                _messagesSeen++;
            }
        }

        public void Invite(string email)
        {
            lock (_sync)
            {
                RequireLogin();
                CloudInvitation invitation = new CloudInvitation { From = _login, To = email, Date = DateTime.Now };
                Append("invitations", invitation);
                _data.Invitations.Add(invitation);
            }
        }

        private void RequireLogin()
        {
            if (_login == null)
            {
                throw new InvalidOperationException("Not logged in");
            }
        }

        private static CloudFile Load(string text)
        {
            CloudFile data = JsonConvert.DeserializeObject<CloudFile>(text) ?? throw new InvalidDataException("Empty stand-in file");
            data.Users = data.Users ?? new List<CloudUser>();
            data.Directory = data.Directory ?? new List<DirectoryContact>();
            data.Messages = data.Messages ?? new List<CloudMessage>();
            data.Invitations = data.Invitations ?? new List<CloudInvitation>();
            foreach (CloudUser user in data.Users)
            {
                user.Id = user.Id ?? user.LoginEmail;
                if (user.Presence != null)
                {
                    user.Presence.Jid = user.LoginEmail;
                }
            }
            return data;
        }

        /// <summary>Adds an entry to a list of the file, keeping the rest of the file as it is.</summary>
        private void Append(string list, object entry)
        {
            JObject root = JObject.Parse(File.ReadAllText(Host));
            if (!(root.GetValue(list, StringComparison.OrdinalIgnoreCase) is JArray array))
            {
                root[list] = array = new JArray();
            }
            array.Add(JObject.FromObject(entry, Writer));
            File.WriteAllText(Host, root.ToString());
        }

        private CloudUser FindUser(string login)
        {
            return _data?.Users.FirstOrDefault(x => string.Equals(x.LoginEmail, login, StringComparison.OrdinalIgnoreCase));
        }

        private IEnumerable<CloudUser> Roster()
        {
            List<string> roster = FindUser(_login)?.Roster ?? new List<string>();
            return _data.Users.Where(x => roster.Contains(x.LoginEmail, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>Reads the file again when its text changed and reports changed presence and new messages.</summary>
        private void Poll()
        {
            List<Action> raise = new List<Action>();
            lock (_sync)
            {
                string text;
                CloudFile data;
                try
                {
                    text = File.ReadAllText(Host);
                    if (_login == null || text == _text)
                    {
                        return;
                    }
                    data = Load(text);
                }
                catch (Exception)
                {
                    // Missing or half-written: read again at the next tick.
                    return;
                }
                _text = text;
                _data = data;
                foreach (CloudUser contact in Roster())
                {
                    string presence = JsonConvert.SerializeObject(contact.Presence);
                    if (contact.Presence != null && (!_presenceTexts.TryGetValue(contact.Id, out string old) || old != presence))
                    {
                        Presence p = contact.Presence;
                        p.Date = DateTime.Now;
                        var args = new PresenceChangedEventArgs(contact, p, new Dictionary<string, Presence> { { p.Resource ?? string.Empty, p } });
                        raise.Add(() => PresenceChanged?.Invoke(this, args));
                    }
                    _presenceTexts[contact.Id] = presence;
                }
                foreach (CloudMessage m in data.Messages.Skip(_messagesSeen)
                    .Where(x => string.Equals(x.To, _login, StringComparison.OrdinalIgnoreCase)))
                {
                    var args = new MessageReceivedEventArgs(
                        new Message { Id = m.Id, Date = m.Date, FromJid = m.From, ToJid = m.To, Content = m.Content },
                        FindUser(m.From));
                    raise.Add(() => MessageReceived?.Invoke(this, args));
                }
                _messagesSeen = data.Messages.Count;
            }
            raise.ForEach(x => x());
        }

        private static IEnumerable<string> Fields(Contact c, string field)
        {
            switch (field)
            {
                case "name": return new[] { c.DisplayName, c.FirstName, c.LastName, $"{c.FirstName} {c.LastName}", $"{c.LastName} {c.FirstName}" };
                case "number": return (c.PhoneNumbers ?? new List<PhoneNumber>()).SelectMany(x => new[] { x.Number, x.NumberE164, x.ShortNumber, x.InternalNumber });
                case "company": return new[] { c.CompanyName };
                case "jobTitle": return new[] { c.JobTitle };
                case "id": return new[] { c.Id };
                case "tags": return c.Tags ?? new List<string>();
                default: return new string[0];
            }
        }

        private static IEnumerable<string> Fields(DirectoryContact d, string field)
        {
            switch (field)
            {
                case "name": return new[] { d.FirstName, d.LastName, $"{d.FirstName} {d.LastName}", $"{d.LastName} {d.FirstName}" };
                case "number": return new[] { d.WorkPhoneNumbers, d.MobilePhoneNumbers, d.OtherPhoneNumbers }.Where(x => x != null).SelectMany(x => x);
                case "company": return new[] { d.CompanyName, d.Department };
                case "jobTitle": return new[] { d.JobTitle };
                case "id": return new[] { d.Id };
                case "tags": return d.Tags ?? new List<string>();
                default: return new string[0];
            }
        }

        private static bool Matches(string text, string value, string match)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(value))
            {
                return false;
            }
            switch (match)
            {
                case "exact": return string.Equals(text, value, StringComparison.OrdinalIgnoreCase);
                case "prefix": return text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
                case "tokens": return value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).All(x => text.IndexOf(x, StringComparison.OrdinalIgnoreCase) >= 0);
                default: return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        internal class CloudFile
        {
            public List<CloudUser> Users { get; set; }
            public List<DirectoryContact> Directory { get; set; }
            public List<CloudMessage> Messages { get; set; }
            public List<CloudInvitation> Invitations { get; set; }
        }

        internal class CloudUser : Contact
        {
            public string Password { get; set; }
            public List<string> Roster { get; set; }
            public Presence Presence { get; set; }
            public List<Conversation> Conversations { get; set; }
            public List<Favorite> Favorites { get; set; }
        }

        internal class CloudMessage
        {
            public string Id { get; set; }
            public DateTime Date { get; set; }
            public string From { get; set; }
            public string To { get; set; }
            public string Content { get; set; }
            public string Priority { get; set; }
            public Geolocation Geolocation { get; set; }
        }

        internal class CloudInvitation
        {
            public string From { get; set; }
            public string To { get; set; }
            public DateTime Date { get; set; }
        }
    }

    public class PresenceChangedEventArgs : EventArgs
    {
        public PresenceChangedEventArgs(Contact contact, Presence presence, Dictionary<string, Presence> presences)
        {
            Contact = contact;
            Presence = presence;
            Presences = presences;
        }

        public Contact Contact { get; }
        public Presence Presence { get; }
        /// <summary>The contact's presence per resource.</summary>
        public Dictionary<string, Presence> Presences { get; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(Message message, Contact contact)
        {
            Message = message;
            Contact = contact;
        }

        public Message Message { get; }
        /// <summary>The sender.</summary>
        public Contact Contact { get; }
    }
}
