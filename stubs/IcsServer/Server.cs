// Stand-in for the telephony server's REST web services that 013 EldaNix.Integration.ICS.OT calls, over http on
// 127.0.0.1, with users held in memory from a JSON file (see users.json):
//   { "users": [ { "loginName", "firstName", "lastName", "companyPhone", "type": "STANDARD|MULTIMEDIA",
//                  "state": "FREE|BUSY", "devices": [ {"id","type","label","state": "IN_SERVICE|OUT_OF_SERVICE"} ],
//                  "presences": [ {"type": "im|note|phone|...", "value"} ], "routing": {RoutingState} } ] }
// Paths (under /api/rest): GET root (server info and the CURRENT version), GET authenticate (the session url),
// POST 1.0/sessions (session details and service urls), POST 1.0/sessions/keepalive, GET 1.0/logins,
// GET 1.0/users/{login}, GET 1.0/presence/user?loginName=, POST|DELETE 1.0/presence/connection,
// GET 1.0/devices?loginName=, GET 1.0/routing/state?loginName=, GET 1.0/telephony/state?loginName= (one active call
// while the user is BUSY), POST 1.0/subscriptions, DELETE 1.0/subscriptions/{id}, GET 1.0/notifications/{id} (the
// notification channel as 013's RestNotifier describes it: one ApiEvent JSON object per line on an open response).
// Anything else answers 404; with "rest off" the root answers 404 too (the client's SOAP fallback).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IcsServer
{
    public class Server
    {
        public const string Commands = "Commands: state <login> FREE|BUSY, device <login> IN_SERVICE|OUT_OF_SERVICE, " +
                                       "presence <login> <im value>, message <text>, rest on|off";

        private readonly List<JObject> _users;
        private readonly Dictionary<string, Subscription> _subscriptions = new Dictionary<string, Subscription>();
        private HttpListener _listener;
        private string _base;
        private int _nextId;
        private bool _restOff;

        private class Subscription
        {
            public List<string> Logins;
            public StreamWriter Channel;
            public int KeepAlive;
        }

        public Server(string dataFile)
        {
            _users = JObject.Parse(File.ReadAllText(dataFile))["users"].Children<JObject>().ToList();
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

        public void Start(int port)
        {
            _base = $"http://127.0.0.1:{port}/api/rest";
            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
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
                _restOff = words[1] == "off";
                return "rest " + (_restOff ? "off" : "on");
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
            switch (words[0])
            {
                case "state":
                    user["state"] = words[2];
                    e["eventName"] = "OnUserStateModified";
                    e["state"] = words[2];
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
            return $"{Push(words[1], e)} subscription(s) notified";
        }

        private JObject User(string login)
        {
            return _users.FirstOrDefault(u => (string)u["loginName"] == login);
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
                var status = 200;

                if (!path.StartsWith("/api/rest") || (_restOff && path == "/api/rest")) status = 404;
                else if (path == "/api/rest")
                    body = new
                    {
                        serverInfo = new { haMode = false, productType = "OpenTouch", productName = "IcsServer stand-in", productVersion = new { major = "11", minor = "0" } },
                        versions = new[] { new { id = "1.0", status = "CURRENT", internalUrl = _base + "/authenticate?version=1.0", publicUrl = _base + "/authenticate?version=1.0" } }
                    };
                else if (path == "/api/rest/authenticate")
                {
                    response.SetCookie(new Cookie("OTSESSION", "1", "/"));
                    body = new { credential = "stand-in", publicUrl = _base + "/1.0/sessions", internalUrl = _base + "/1.0/sessions" };
                }
                else if (path == "/api/rest/1.0/sessions" && method == "POST")
                    body = new
                    {
                        timeToLive = 600,
                        publicBaseUrl = _base + "/1.0",
                        privateBaseUrl = _base + "/1.0",
                        services = new[] { "Logins:/logins", "Users:/users", "Presence:/presence", "Devices:/devices", "Routing:/routing", "State:/telephony/state", "Subscriptions:/subscriptions" }
                            .Select(s => s.Split(':')).Select(s => new { serviceName = s[0], serviceVersion = "1.0", relativeUrl = s[1] }),
                        capabilities = new string[0]
                    };
                else if (path == "/api/rest/1.0/sessions/keepalive" || path == "/api/rest/1.0/presence/connection") status = 204;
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
                if (body != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
                    response.ContentType = "application/json";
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
