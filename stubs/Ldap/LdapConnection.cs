// Stand-in for System.DirectoryServices.Protocols.LdapConnection (Mono's own throws NotImplementedException),
// as the LDAP plugin (029) uses it: bind, asynchronous search with partial results, abort, StartTLS/LDAPS. It
// hands on to Novell.Directory.Ldap (shipped with Mono). As in .NET: an unreachable server is LdapException 81,
// a client-side timeout (Timeout) LdapException 85, a result code other than success a DirectoryOperationException
// carrying the response; with ReturnPartialResultsAndNotifyCallback the callback runs for each entry as it
// arrives (IsCompleted false, entries taken with GetPartialResults) and once at the end.
using System.Collections;
using System.Linq;
using System.Net;
using System.Threading;
using Nldap = Novell.Directory.Ldap;

namespace System.DirectoryServices.Protocols
{
    public class LdapConnection
    {
        private const int ServerDown = 81;
        private const int NovellConnectError = 91;
        private readonly LdapDirectoryIdentifier identifier;
        private readonly object sync = new object();
        private Nldap.LdapConnection connection;

        public LdapConnection(LdapDirectoryIdentifier identifier)
        {
            this.identifier = identifier;
            SessionOptions = new LdapSessionOptions(this);
        }

        public AuthType AuthType { get; set; } = AuthType.Negotiate;
        /// <summary>
        /// Never read in this stub: a search goes out on whatever bind the connection has, unlike
        /// .NET, which binds before the first request when this is true.
        /// </summary>
        public bool AutoBind { get; set; } = true;
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);
        public NetworkCredential Credential { private get; set; }
        public LdapSessionOptions SessionOptions { get; }
        public LdapDirectoryIdentifier Directory => identifier;

        public void Bind()
        {
            Run(() =>
            {
                // Only Anonymous is told apart here; every other AuthType is a simple bind with
                // name and password, and a missing credential binds anonymously, where .NET would
                // use the process's default credentials.
                var anonymous = AuthType == AuthType.Anonymous || Credential == null;
                Connect().Bind(SessionOptions.ProtocolVersion, anonymous ? null : Credential.UserName, anonymous ? null : Credential.Password);
            });
        }

        internal void StartTls()
        {
            try
            {
                Run(() => Connect().startTLS());
            }
            catch (LdapException e)
            {
                throw new TlsOperationException(null, e.Message);
            }
        }

        public IAsyncResult BeginSendRequest(DirectoryRequest request, PartialResultProcessing partialMode, AsyncCallback callback, object state)
        {
            // Only searches are handled: another request type throws InvalidCastException here,
            // while .NET sends it.
            var search = (SearchRequest)request;
            var result = new SearchAsyncResult(state);
            ThreadPool.QueueUserWorkItem(_ => RunSearch(search, partialMode, callback, result));
            return result;
        }

        public DirectoryResponse EndSendRequest(IAsyncResult asyncResult)
        {
            var result = (SearchAsyncResult)asyncResult;
            result.AsyncWaitHandle.WaitOne();
            if (result.Error != null)
                throw result.Error;
            return result.Response;
        }

        public PartialResultsCollection GetPartialResults(IAsyncResult asyncResult)
        {
            return new PartialResultsCollection(((SearchAsyncResult)asyncResult).TakeEntries());
        }

        public void Abort(IAsyncResult asyncResult)
        {
            var result = (SearchAsyncResult)asyncResult;
            result.Aborted = true;
            if (result.Queue != null)
                connection?.Abandon(result.Queue);
        }

        private Nldap.LdapConnection Connect()
        {
            lock (sync)
            {
                if (connection != null && connection.Connected)
                    return connection;
                var c = new Nldap.LdapConnection { SecureSocketLayer = SessionOptions.SecureSocketLayer };
                var verify = SessionOptions.VerifyServerCertificate;
                if (verify != null)
                    c.UserDefinedServerCertValidationDelegate += (certificate, errors) => verify(this, certificate);
                c.Connect(identifier.Servers[0], identifier.PortNumber);
                return connection = c;
            }
        }

        // Runs a Novell call, turning its exceptions into this API's LdapException (a failed connect is 81).
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Nldap.LdapException e)
            {
                throw new LdapException(e.ResultCode == NovellConnectError ? ServerDown : e.ResultCode, e.Message, e);
            }
            catch (Exception e) when (!(e is DirectoryException))
            {
                throw new LdapException(ServerDown, e.Message, e);
            }
        }

        private void RunSearch(SearchRequest request, PartialResultProcessing partialMode, AsyncCallback callback, SearchAsyncResult result)
        {
            var notify = partialMode == PartialResultProcessing.ReturnPartialResultsAndNotifyCallback;
            try
            {
                Run(() =>
                {
                    var constraints = new Nldap.LdapSearchConstraints
                    {
                        TimeLimit = (int)Timeout.TotalMilliseconds,
                        ServerTimeLimit = (int)request.TimeLimit.TotalSeconds,
                        MaxResults = request.SizeLimit
                    };
                    var attributes = request.Attributes.Count > 0 ? request.Attributes.Cast<string>().ToArray() : null;
                    result.Queue = Connect().Search(request.DistinguishedName ?? string.Empty, (int)request.Scope,
                        request.Filter?.ToString(), attributes, false, (Nldap.LdapSearchQueue)null, constraints);
                    while (!result.Aborted)
                    {
                        var message = result.Queue.getResponse();
                        if (message is Nldap.LdapSearchResult found)
                        {
                            result.AddEntry(ToEntry(found.Entry));
                            if (notify && !result.Aborted)
                                callback?.Invoke(result);
                        }
                        else if (message is Nldap.LdapResponse done)
                        {
                            var response = new SearchResponse
                            {
                                ResultCode = (ResultCode)done.ResultCode,
                                ErrorMessage = done.ErrorMessage ?? string.Empty,
                                Entries = new SearchResultEntryCollection(result.TakeEntries())
                            };
                            result.Response = response;
                            if (done.ResultCode != 0)
                                result.Error = new DirectoryOperationException(response,
                                    $"{Nldap.LdapException.resultCodeToString(done.ResultCode)} ({done.ResultCode}) {done.ErrorMessage}".Trim());
                            break;
                        }
                    }
                });
            }
            catch (Exception e)
            {
                result.Error = e;
            }
            result.Complete();
            if (!result.Aborted)
                callback?.Invoke(result);
        }

        private static SearchResultEntry ToEntry(Nldap.LdapEntry found)
        {
            var entry = new SearchResultEntry(found.DN);
            foreach (Nldap.LdapAttribute attribute in found.getAttributeSet())
            {
                var directoryAttribute = new DirectoryAttribute(attribute.Name);
                foreach (var value in attribute.ByteValueArray)
                {
                    var bytes = new byte[value.Length];
                    Buffer.BlockCopy(value, 0, bytes, 0, value.Length);
                    directoryAttribute.Add(bytes);
                }
                entry.Attributes.Add(directoryAttribute);
            }
            return entry;
        }

        private class SearchAsyncResult : IAsyncResult
        {
            private readonly ManualResetEvent done = new ManualResetEvent(false);
            private readonly ArrayList entries = new ArrayList();

            public SearchAsyncResult(object state)
            {
                AsyncState = state;
            }

            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle => done;
            public bool CompletedSynchronously => false;
            public bool IsCompleted { get; private set; }
            public bool Aborted { get; set; }
            public Nldap.LdapSearchQueue Queue { get; set; }
            public SearchResponse Response { get; set; }
            public Exception Error { get; set; }

            public void AddEntry(SearchResultEntry entry)
            {
                lock (entries)
                    entries.Add(entry);
            }

            public ArrayList TakeEntries()
            {
                lock (entries)
                {
                    var taken = new ArrayList(entries);
                    entries.Clear();
                    return taken;
                }
            }

            public void Complete()
            {
                IsCompleted = true;
                done.Set();
            }
        }
    }
}
