// Stand-in for the telephony server's web services that 013 EldaNix.Integration.ICS.OT calls, on 127.0.0.1 over https
// (the certificate made by make-cert.sh) or http, with users held in memory from a JSON file (see users.json):
//   { "admin": {"loginName", "password"}, "timeToLive": <REST session seconds, 600 if left out>,
//     "users": [ { "loginName", "firstName", "lastName", "companyPhone", "companyEmail", "type": "STANDARD|MULTIMEDIA",
//                  "state": "FREE|BUSY", "devices": [ {"id","type","label","state": "IN_SERVICE|OUT_OF_SERVICE"} ],
//                  "presences": [ {"type": "im|note|phone|...", "value"} ], "routing": {RoutingState} } ] }
// REST (under /api/rest): GET root (server info and the CURRENT version), GET authenticate (the session url, to the
// holder of a current session cookie OTSESSION; Basic credentials of the file's admin get a new session cookie and a
// 302 back to the same url; anything else a 401 challenge, WWW-Authenticate: Basic),
// POST 1.0/sessions (session details and service urls), POST 1.0/sessions/keepalive, GET 1.0/logins,
// GET 1.0/users/{login}, GET 1.0/presence/user?loginName=, POST|DELETE 1.0/presence/connection,
// GET 1.0/devices?loginName=, GET 1.0/routing/state?loginName=, GET 1.0/telephony/state?loginName= (one active call
// while the user is BUSY), POST 1.0/subscriptions, DELETE 1.0/subscriptions/{id}, GET 1.0/notifications/{id} (the
// notification channel as 013's RestNotifier describes it: one ApiEvent JSON object per line on an open response);
// every 1.0 call without a current session cookie answers 401.
// SOAP 1.1 (POST /api/services/<service>, the envelopes 013's proxies send): IcsLocator getServicesLocation;
// IcsApiFramework login (the admin of the file), logout, restartSessionTimer, setSessionTimerValue; IcsContactProfile
// getContactProfile (every user is an ICM user, the contact id is the number asked for); IcsPresence getRichPresence,
// getTelephonicAvailability; IcsNotifier subscribe, unsubscribe, ping. A changed state is then posted to the
// subscriber's notificationUrl as onUserStateModified.
// Anything else answers 404; with "rest off" the REST root answers 404 too (the client's SOAP fallback), with
// "rest down" it lists no current version (the client reports an initialisation error), with "rest busy" the session
// open (POST 1.0/sessions) answers 503.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IcsServer
{
    public class Server
    {
        public const string Commands = "Commands: state <login> FREE|BUSY, device <login> IN_SERVICE|OUT_OF_SERVICE, " +
                                       "presence <login> <im value>, message <text>, rest on|off|down|busy";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Locator = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locator";
        private static readonly XNamespace Callback = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/telephonyHandlerSchema";
        private static readonly string[] PresenceStates = { "ONLINE", "OFFLINE", "BUSY", "AWAY", "BE_RIGHT_BACK", "OUT_TO_LUNCH", "DO_NOT_DISTURB", "IN_A_MEETING", "ON_THE_PHONE" };

        private readonly List<JObject> _users;
        private readonly JObject _admin;
        private readonly int _timeToLive;
        private readonly Dictionary<string, Subscription> _subscriptions = new Dictionary<string, Subscription>();
        private readonly HashSet<string> _sessions = new HashSet<string>();
        private HttpListener _listener;
        private string _host;
        private string _base;
        private int _nextId;
        private string _rest = "on";

        /// <summary>
        /// REST keep-alives and SOAP session timer restarts received.
        /// </summary>
        public int KeepAlives;

        private class Subscription
        {
            public List<string> Logins;
            public StreamWriter Channel;
            public int KeepAlive;
            /// <summary>
            /// A SOAP subscriber's callback address.
            /// </summary>
            public string CallbackUrl;
        }

        public Server(string dataFile)
        {
            var data = JObject.Parse(File.ReadAllText(dataFile));
            _users = data["users"].Children<JObject>().ToList();
            _admin = (JObject)data["admin"];
            _timeToLive = (int?)data["timeToLive"] ?? 600;
        }

        /// <summary>
        /// A free port on 127.0.0.1 to start on.
        /// </summary>
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Start(int port, bool https)
        {
            _host = $"http{(https ? "s" : string.Empty)}://127.0.0.1:{port}";
            _base = _host + "/api/rest";
            _listener = new HttpListener();
            _listener.Prefixes.Add(_host + "/");
            if (https)
            {
                // Mono's HttpListener serves https with the certificate and key it finds for the port under
                // ~/.mono/httplistener (in ApplicationData), read when it starts.
                var from = Path.GetDirectoryName(typeof(Server).Assembly.Location);
                var to = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
                Directory.CreateDirectory(to);
                foreach (var ext in new[] { ".cer", ".pvk" })
                {
                    var file = Path.Combine(from, "server" + ext);
                    if (!File.Exists(file)) throw new FileNotFoundException("No certificate: run stubs/IcsServer/make-cert.sh, then build.", file);
                    File.Copy(file, Path.Combine(to, port + ext), true);
                }
                try { _listener.Start(); }
                finally
                {
                    foreach (var ext in new[] { ".cer", ".pvk" }) File.Delete(Path.Combine(to, port + ext));
                }
            }
            else _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); }
                    catch { return; }
                    var _ = Task.Run(() => Handle(context));
                }
            });
        }

        public void Stop()
        {
            lock (_subscriptions)
            {
                foreach (var s in _subscriptions.Values) s.Channel?.Dispose();
                _subscriptions.Clear();
            }
            _listener.Close();
        }

        /// <summary>
        /// Runs one typed command and answers what it did.
        /// </summary>
        public string Command(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "rest")
            {
                _rest = words[1];
                return "rest " + _rest;
            }
            if (words.Length >= 2 && words[0] == "message")
            {
                Push(null, new JObject { ["eventName"] = "Message", ["text"] = line.Trim().Substring(8) });
                return "sent";
            }
            if (words.Length < 3) return Commands;
            var user = User(words[1]);
            if (user == null) return "no user " + words[1];
            var e = new JObject { ["loginName"] = words[1] };
            var called = 0;
            switch (words[0])
            {
                case "state":
                    user["state"] = words[2];
                    e["eventName"] = "OnUserStateModified";
                    e["state"] = words[2];
                    called = CallBack(words[1], words[2]);
                    break;
                case "device":
                    foreach (var d in user["devices"] ?? new JArray()) d["state"] = words[2];
                    e["eventName"] = "OnDeviceStateModified";
                    e["deviceStates"] = DeviceStates(user);
                    break;
                case "presence":
                    user["presences"] = new JArray { new JObject { ["type"] = "im", ["value"] = words[2] } };
                    e["eventName"] = "OnUserPresenceUpdated";
                    e["presences"] = user["presences"];
                    break;
                default:
                    return Commands;
            }
            return $"{Push(words[1], e) + called} subscription(s) notified";
        }

        private JObject User(string login)
        {
            return _users.FirstOrDefault(u => (string)u["loginName"] == login);
        }

        private JObject UserByNumber(string number)
        {
            return _users.FirstOrDefault(u => (string)u["companyPhone"] == number);
        }

        private static JArray DeviceStates(JObject user)
        {
            return new JArray((user["devices"] ?? new JArray()).Select(d => new JObject { ["deviceId"] = d["id"], ["state"] = d["state"] }));
        }

        private int Push(string login, JObject e)
        {
            var line = e.ToString(Formatting.None);
            var count = 0;
            lock (_subscriptions)
            {
                foreach (var s in _subscriptions.Values.Where(s => s.Channel != null && (login == null || s.Logins.Contains(login))))
                {
                    try
                    {
                        s.Channel.WriteLine(line);
                        s.Channel.Flush();
                        count++;
                    }
                    catch { s.Channel = null; }
                }
            }
            return count;
        }

        /// <summary>
        /// Posts onUserStateModified to every SOAP subscriber of the user; answers how many took it.
        /// </summary>
        private int CallBack(string login, string state)
        {
            List<string> urls;
            lock (_subscriptions)
                urls = _subscriptions.Values.Where(s => s.CallbackUrl != null && s.Logins.Contains(login)).Select(s => s.CallbackUrl).ToList();
            var count = 0;
            foreach (var url in urls)
            {
                var envelope = new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                    new XElement(Callback + "onUserStateModified", new XElement(Callback + "loginName", login), new XElement(Callback + "state", state))));
                try
                {
                    using (var client = new WebClient())
                    {
                        client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                        client.Headers["SOAPAction"] = "\"onUserStateModified\"";
                        client.UploadString(url, envelope.ToString(SaveOptions.DisableFormatting));
                    }
                    count++;
                }
                catch (Exception ex) { Console.Error.WriteLine("callback {0}: {1}", url, ex.Message); }
            }
            return count;
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var path = request.Url.AbsolutePath.TrimEnd('/');
                var login = request.QueryString["loginName"];
                var method = request.HttpMethod;
                object body = null;
                XElement reply = null;
                var status = 200;
                var restSession = request.Cookies["OTSESSION"]?.Value;
                lock (_sessions) if (!_sessions.Contains(restSession ?? "")) restSession = null;

                if (path.StartsWith("/api/services/") && method == "POST")
                {
                    reply = SoapCall(XDocument.Load(request.InputStream));
                    if (reply == null) status = 404;
                }
                else if (!path.StartsWith("/api/rest") || (_rest == "off" && path == "/api/rest")) status = 404;
                else if (path == "/api/rest")
                    body = new
                    {
                        serverInfo = new { haMode = false, productType = "OpenTouch", productName = "IcsServer stand-in", productVersion = new { major = "11", minor = "0" } },
                        versions = _rest == "down" ? new object[0] : new[] { new { id = "1.0", status = "CURRENT", internalUrl = _base + "/authenticate?version=1.0", publicUrl = _base + "/authenticate?version=1.0" } }
                    };
                else if (path == "/api/rest/authenticate" && restSession != null)
                    body = new { credential = restSession, publicUrl = _base + "/1.0/sessions", internalUrl = _base + "/1.0/sessions" };
                else if (path == "/api/rest/authenticate" && BasicLogin(request.Headers["Authorization"]))
                {
                    var session = Guid.NewGuid().ToString();
                    lock (_sessions) _sessions.Add(session);
                    response.SetCookie(new Cookie("OTSESSION", session, "/"));
                    response.RedirectLocation = request.Url.PathAndQuery;
                    status = 302;
                }
                else if (path == "/api/rest/authenticate" || restSession == null)
                {
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"IcsServer\"");
                    status = 401;
                }
                else if (path == "/api/rest/1.0/sessions" && method == "POST" && _rest == "busy") status = 503;
                else if (path == "/api/rest/1.0/sessions" && method == "POST")
                    body = new
                    {
                        timeToLive = _timeToLive,
                        publicBaseUrl = _base + "/1.0",
                        privateBaseUrl = _base + "/1.0",
                        services = new[] { "Logins:/logins", "Users:/users", "Presence:/presence", "Devices:/devices", "Routing:/routing", "State:/telephony/state", "Subscriptions:/subscriptions" }
                            .Select(s => s.Split(':')).Select(s => new { serviceName = s[0], serviceVersion = "1.0", relativeUrl = s[1] }),
                        capabilities = new string[0]
                    };
                else if (path == "/api/rest/1.0/sessions/keepalive")
                {
                    Interlocked.Increment(ref KeepAlives);
                    status = 204;
                }
                else if (path == "/api/rest/1.0/presence/connection") status = 204;
                else if (path == "/api/rest/1.0/logins")
                    body = new { loginNames = _users.Select(u => (string)u["loginName"]) };
                else if (path.StartsWith("/api/rest/1.0/users/") && User(path.Substring(20)) != null)
                    body = User(path.Substring(20));
                else if (path == "/api/rest/1.0/presence/user" && User(login) != null)
                    body = new { party = new { loginName = login }, presences = User(login)["presences"] ?? new JArray() };
                else if (path == "/api/rest/1.0/devices" && User(login) != null)
                    body = new { DeviceStates = DeviceStates(User(login)) };
                else if (path == "/api/rest/1.0/routing/state" && User(login) != null)
                    body = User(login)["routing"] ?? new JObject { ["presentationRoutes"] = new JArray(), ["forwardRoutes"] = new JArray(), ["overflowRoutes"] = new JArray() };
                else if (path == "/api/rest/1.0/telephony/state" && User(login) != null)
                    body = new
                    {
                        calls = (string)User(login)["state"] == "BUSY" ? new object[] { new { callRef = "1", callData = new { state = "ACTIVE" } } } : new object[0],
                        deviceCapabilities = new object[0]
                    };
                else if (path == "/api/rest/1.0/subscriptions" && method == "POST")
                    body = Subscribe(JObject.Parse(new StreamReader(request.InputStream).ReadToEnd()));
                else if (path.StartsWith("/api/rest/1.0/subscriptions/") && method == "DELETE")
                {
                    lock (_subscriptions)
                    {
                        if (_subscriptions.TryGetValue(path.Substring(28), out var s)) s.Channel?.Dispose();
                        _subscriptions.Remove(path.Substring(28));
                    }
                    status = 204;
                }
                else if (path.StartsWith("/api/rest/1.0/notifications/"))
                {
                    Listen(path.Substring(28), response);
                    return;
                }
                else status = 404;

                response.StatusCode = status;
                if (body != null || reply != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(reply != null
                        ? new XElement(Soap + "Envelope", new XElement(Soap + "Body", reply)).ToString(SaveOptions.DisableFormatting)
                        : JsonConvert.SerializeObject(body));
                    response.ContentType = reply != null ? "text/xml; charset=utf-8" : "application/json";
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                try { response.Abort(); } catch { }
            }
        }

        /// <summary>
        /// Answers one SOAP request (document/literal, bare): the response element is the operation's name plus
        /// "Response", in the request element's namespace, its fields in that namespace too.
        /// </summary>
        private XElement SoapCall(XDocument envelope)
        {
            var call = envelope.Root.Element(Soap + "Body").Elements().First();
            var ns = call.Name.Namespace;
            var operation = call.Name.LocalName.Replace("Request", string.Empty);
            string Value(XElement e, string name) => e.Elements().FirstOrDefault(x => x.Name.LocalName == name)?.Value;
            IEnumerable<string> Values(string name) => call.Elements().Where(x => x.Name.LocalName == name).Select(x => Value(x, "value") ?? x.Value);
            XElement Field(string name, params object[] content) => new XElement(ns + name, content);
            XElement Reply(params object[] content) => new XElement(ns + operation + "Response", content);
            var session = Value(call, "fwSessionId");
            bool known;
            lock (_sessions) known = session != null && _sessions.Contains(session);
            var numbers = Values(call.Elements().Any(x => x.Name.LocalName == "contact") ? "contact" : "contactId").ToList();
            var found = numbers.Select(n => new { Number = n, User = UserByNumber(n) }).Where(x => x.User != null).ToList();

            switch (operation)
            {
                case "getServicesLocation":
                    return Reply(Field("resultCode", "SUCCESS"), call.Descendants().Where(x => x.Name.LocalName == "tag").Select(tag => Field("location",
                        new XElement(Locator + "serviceName", tag.Value), new XElement(Locator + "privateUrl", _host + "/api/services/" + tag.Value),
                        new XElement(Locator + "publicUrl", _host + "/api/services/" + tag.Value))));
                case "login":
                    if (!Login(Value(call, "loginName"), Value(call, "password")))
                        return Reply(Field("resultCode", "ERROR_AUTHENTICATION_FAILED"), Field("comment", "wrong login or password"));
                    session = Guid.NewGuid().ToString();
                    lock (_sessions) _sessions.Add(session);
                    return Reply(Field("resultCode", "SUCCESS"), Field("fwSessionId", session));
                case "logout":
                case "restartSessionTimer":
                case "setSessionTimerValue":
                    if (operation == "logout") lock (_sessions) _sessions.Remove(session);
                    if (operation == "restartSessionTimer") Interlocked.Increment(ref KeepAlives);
                    return Reply(Field("resultCode", known ? "SUCCESS" : "ERROR_BAD_FRAMEWORK_SESSION_IDENTIFIER"));
            }
            if (!known) return Reply(Field("resultCode", "ERROR_BAD_FRAMEWORK_SESSION_IDENTIFIER"));
            switch (operation)
            {
                case "getContactProfile":
                    return Reply(Field("resultCode", "SUCCESS"),
                        Field("comment", string.Concat(numbers.Where(n => UserByNumber(n) == null).Select(n => $"('{n}', NOT_FOUND)"))),
                        found.Select(x => Field("profile", Field("contactId", x.Number), Field("loginName", (string)x.User["loginName"]), Field("firstName", (string)x.User["firstName"]),
                            Field("name", (string)x.User["lastName"]), Field("email", (string)x.User["companyEmail"]), Field("officePhone", (string)x.User["companyPhone"]), Field("userType", "ICM"))));
                case "getRichPresence":
                    return Reply(Field("resultCode", "SUCCESS"),
                        found.Select(x => Field("presence", Field("contactId", x.Number), Field("imPresence", ImPresence(x.User)))),
                        found.Select(x => Field("basicRoutingState", Field("contactId", x.Number), ForwardState(x.User, ns))),
                        found.Select(x => Field("telephonicAvailability", Field("contactId", x.Number), Field("telephonicAvailability", Availability(x.User)))));
                case "getTelephonicAvailability":
                    return Reply(Field("resultCode", "SUCCESS"),
                        found.Select(x => Field("telephonicAvailability", Field("contactId", x.Number), Field("telephonicAvailability", Availability(x.User)))));
                case "subscribe":
                    var id = Interlocked.Increment(ref _nextId).ToString();
                    lock (_subscriptions) _subscriptions[id] = new Subscription { Logins = Values("loginName").ToList(), CallbackUrl = Value(call, "notificationUrl") };
                    return Reply(Field("resultCode", "SUCCESS"), Field("subscriptionId", id));
                case "unsubscribe":
                case "ping":
                    bool subscribed;
                    lock (_subscriptions)
                        subscribed = operation == "ping" ? _subscriptions.ContainsKey(Value(call, "subscriptionId") ?? "") : _subscriptions.Remove(Value(call, "subscriptionId") ?? "");
                    return Reply(Field("resultCode", subscribed ? "SUCCESS" : "ERROR_INVALID_SUBSCRIPTION"));
            }
            return null;
        }

        /// <summary>
        /// True for the admin of the file (anyone when the file names none).
        /// </summary>
        private bool Login(string login, string password)
        {
            return _admin == null || (login == (string)_admin["loginName"] && password == (string)_admin["password"]);
        }

        /// <summary>
        /// True for an Authorization header "Basic base64(login:password)" that Login takes.
        /// </summary>
        private bool BasicLogin(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ")) return false;
            var pair = Encoding.ASCII.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(new[] { ':' }, 2);
            return pair.Length == 2 && Login(pair[0], pair[1]);
        }

        private static string Availability(JObject user)
        {
            return (string)user["state"] == "BUSY" ? "ON_THE_PHONE" : "FREE";
        }

        /// <summary>
        /// The user's first im presence as a PresenceState name ("free" is ONLINE).
        /// </summary>
        private static string ImPresence(JObject user)
        {
            var value = (string)(user["presences"] ?? new JArray()).FirstOrDefault(p => (string)p["type"] == "im")?["value"] ?? string.Empty;
            var state = value == "free" ? "ONLINE" : value.ToUpperInvariant().Replace('-', '_');
            return PresenceStates.Contains(state) ? state : "NONE";
        }

        /// <summary>
        /// The selected destination of the user's first forward route, as the SOAP forward state.
        /// </summary>
        private static XElement ForwardState(JObject user, XNamespace ns)
        {
            var selected = user.SelectTokens("routing.forwardRoutes[0].destinations[?(@.selected == true)]").FirstOrDefault();
            if (selected == null) return new XElement(ns + "forwardState", new XElement(ns + "type", "NO_FORWARD"));
            return new XElement(ns + "forwardState", new XElement(ns + "type", "IMMEDIATE"),
                new XElement(ns + "targetType", (string)selected["type"] == "VOICEMAIL" ? "VOICEMAIL" : "NUMBER"), new XElement(ns + "targetNumber", (string)selected["number"]));
        }

        private object Subscribe(JObject request)
        {
            var id = Interlocked.Increment(ref _nextId).ToString();
            var logins = request.SelectTokens("filter.selectors[*].ids[*]").Select(t => (string)t).ToList();
            lock (_subscriptions)
                _subscriptions[id] = new Subscription { Logins = logins, KeepAlive = Math.Max(1, (int?)request["keepalive"] ?? 30) };
            return new
            {
                mode = "CHUNK", format = "JSON", status = "ACCEPTED", subscriptionId = id,
                privatePollingUrl = _base + "/1.0/notifications/" + id, publicPollingUrl = _base + "/1.0/notifications/" + id
            };
        }

        /// <summary>
        /// Holds the channel open until the subscription ends, sending an empty line every keepalive.
        /// </summary>
        private void Listen(string id, HttpListenerResponse response)
        {
            Subscription s;
            lock (_subscriptions) _subscriptions.TryGetValue(id, out s);
            if (s == null)
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }

            response.ContentType = "application/json";
            response.SendChunked = true;
            var writer = new StreamWriter(response.OutputStream, new UTF8Encoding(false));
            lock (_subscriptions)
            {
                s.Channel = writer;
                writer.WriteLine();
                writer.Flush();
            }
            while (true)
            {
                Thread.Sleep(s.KeepAlive * 1000);
                lock (_subscriptions)
                {
                    if (s.Channel != writer) break;
                    try { writer.WriteLine(); writer.Flush(); }
                    catch { s.Channel = null; break; }
                }
            }
            try { response.Close(); } catch { }
        }
    }
}
