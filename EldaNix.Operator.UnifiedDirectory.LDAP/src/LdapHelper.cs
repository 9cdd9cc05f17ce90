/*
 * Connects to a configured LDAP server through System.DirectoryServices.Protocols, runs
 * asynchronous directory searches and reads the server's root attributes and schema, reporting
 * results and errors through events instead of return values. BindToServer builds a connection for
 * the first configured host and binds it. The connection can be secured by LDAPS or StartTLS, with
 * a certificate check on dates, chain and host name. A successful bind sets _canHandleQuery, the
 * flag that gates searches and fetches. Searches are sent with partial-result notification, and
 * EndGetEntries wraps the entries and raises the partial, search or organisation event chosen by
 * flags carried in a RequestState. FetchLdapBase reads naming contexts, versions and vendor data,
 * then chains into a schema fetch, and handlers run on the request-callback and thread-pool
 * threads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Common;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory.LDAP.Interfaces;
using EldaNix.Operator.UnifiedDirectory.Search;

namespace EldaNix.Operator.UnifiedDirectory.LDAP {
    /// <summary>
    /// Helper class for LDAP operations
    /// </summary>
    public class LdapHelper {
        #region enums
        public enum SearchType {
            None,
            Name,
            Number,
            UserId,
            Other,
            Combo
        }
        #endregion

        #region constants
        /// <summary>
        /// LDAP status codes for busy, unavailable, unwilling to perform and server down.
        /// BindToServer wraps any bind failure in an LdapException carrying LdapUnavailable, so
        /// handlers see one code for an unreachable server.
        /// </summary>
        public const int LdapBusy = 51;
        public const int LdapUnavailable = 52;
        public const int LdapUnwillingToPerform = 53;
        public const int LdapServerDown = 81;

        /// <summary>
        /// Root attribute names are kept in upper case because EndFetchLdob upper-cases each
        /// returned attribute name before matching it against these, so the server's casing does
        /// not matter.
        /// </summary>
        private const string NamingContextsAttribute = "NAMINGCONTEXTS";
        private const string DomainAttribute = "DOMAIN";
        private const string SubschemaSubentryAttribute = "SUBSCHEMASUBENTRY";
        private const string ServerNameAttribute = "SERVERNAME";
        private const string VendorNameAttribute = "VENDORNAME";
        private const string VendorVersionAttribute = "VENDORVERSION";
        private const string SupportedLdapVersionAttribute = "SUPPORTEDLDAPVERSION";
        private const string SupportedSaslMechanismsAttribute = "SUPPORTEDSASLMECHANISMS";
        /// <summary>
        /// Wildcard used when no object class is given, so the filter matches entries of every
        /// class.
        /// </summary>
        private const string AnyObjectClass = "*";
        /// <summary>
        /// Age in seconds, counted from a successful StartTLS, past which BeginGetEntries rebuilds
        /// and rebinds the connection before searching.
        /// </summary>
        private const int TlsSessionSeconds = 120;
        #endregion

        #region inline classes

        /// <summary>
        /// Async state passed with each search. As BeginGetEntries builds it and EndGetEntries
        /// reads it back, Request holds the boolean user-search flag and IsUserSearch holds the
        /// expanded-search flag. The GUID returned by ToString only labels the request.
        /// </summary>
        class RequestState {
            object _request; //an ldaprequest
            bool _isUserSearch;
            string _id;

            public object Request {
                get { return _request; }
                set { _request = value; }
            }
            public bool IsUserSearch {
                get { return _isUserSearch; }
                set { _isUserSearch = value; }
            }
            public RequestState() { }
            public RequestState(object request, bool isUserSearch) {
                _id = Guid.NewGuid().ToString();
                Request = request;
                IsUserSearch = isUserSearch;
            }
            public override string ToString() {
                return _id;
            }
        }

        /// <summary>
        /// Vendor data collected by EndFetchLdob from the root entry. Both properties start empty
        /// rather than null, so ToString can test them directly.
        /// </summary>
        public class LdapVendorInfo {
            public string Name { get; set; }
            public string Version { get; set; }

            public LdapVendorInfo() {
                Name = string.Empty;
                Version = string.Empty;
            }

            /// <summary>
            /// Joins whichever parts are present: Name "Dir" with Version "7.1" gives "Dir::7.1",
            /// Name alone gives "Dir", Version alone gives "7.1", and neither gives an empty
            /// string.
            /// </summary>
            public override string ToString() {
                if (!string.IsNullOrEmpty(Name)) {
                    return string.IsNullOrEmpty(Version)
                        ? Name
                        : string.Format("{0}::{1}", Name, Version);
                }
                return string.IsNullOrEmpty(Version) ? string.Empty : Version;
            }
        }
        #endregion

        #region delegates
        /// <summary>
        /// The list can be null, because BeginGetSearchableEntries raises the search-complete event
        /// with null when no filter can be built from the input.
        /// </summary>
        public delegate void LdapResultHandler(object sender, List<SearchResultEntryWrapper> e);

        public delegate void LdapResultStringHandler(object sender, string[] e);

        public delegate void LdapExceptionHandler(object sender, Exception e);

        public delegate void LdapConnectHandler(object sender, bool e);

        public delegate void LdapMessageHandler(object sender, string e);

        public delegate void LdapObjectClassHandler(
            object sender,
            Dictionary<string, LdapObjectClass> e);

        public delegate void LdapVendorHandler(object sender, LdapVendorInfo e);

        #endregion

        #region events

        public event LdapResultHandler OnLdapSearchComplete;
        /// <summary>
        /// Raised from EndGetEntries while a search is still running, once per notification that
        /// yields at least one entry; completion arrives later through the search or organisation
        /// event.
        /// </summary>
        public event LdapResultHandler OnLdapSearchPartialResults;
        /// <summary>
        /// Receives the results of searches started with isUserSearch false, such as
        /// BeginGetEntriesForOrganisationTree.
        /// </summary>
        public event LdapResultHandler OnLdapSearchOrganisationComplete;
        public event LdapExceptionHandler OnLdapException;
        public event LdapConnectHandler OnConnected;
        public event LdapResultStringHandler OnLdapGetNamingContextsComplete;
        public event LdapMessageHandler OnLdapMessage;
        public event LdapObjectClassHandler OnLdapFetchSchemaComplete;
        /// <summary>
        /// Carries the reason VerifyServerCertificate rejected a certificate: a date out of range,
        /// a chain that could not be built, or a host name mismatch.
        /// </summary>
        public event LdapMessageHandler OnLdapInvalidCert;
        public event LdapVendorHandler OnLdapVendorInfo;
        /// <summary>
        /// Raised only after a successful bind started by BindToServerAsync.
        /// BeginGetSearchableEntries falls back to that bind when the connection cannot take
        /// queries, so subscribers are where a dropped search gets sent again.
        /// </summary>
        public event EventHandler OnBoundToServer;

        #endregion

        #region private variables

        private LdapSettings _ldapSettings;
        private LdapConnection _ldapConnection;
        /// <summary>
        /// _namingContexts, _ldapVersions and _saslMechanisms are replaced with fresh lists by
        /// ClearLdapProperties at the start of each FetchLdap, then filled by EndFetchLdob.
        /// </summary>
        private List<string> _namingContexts;
        private List<int> _ldapVersions;
        private List<string> _saslMechanisms;
        /// <summary>
        /// Schema object classes keyed by name. FetchSchema clears it before each request and
        /// EndFetchSchema fills it, keeping the first class seen for a duplicate name. The same
        /// instance is handed to OnLdapFetchSchemaComplete subscribers.
        /// </summary>
        private readonly Dictionary<string, LdapObjectClass> _objectClass;
        /// <summary>
        /// True once StartTLS has succeeded on the current connection. TrueResetLdapConnection
        /// clears it, so a rebuilt connection starts TLS again.
        /// </summary>
        private bool _tls;
        /// <summary>
        /// Holds the time StartTLS succeeded; BeginGetEntries measures the session age from it.
        /// </summary>
        private DateTime _tlsExpiration;
        /// <summary>
        /// Handle of the most recent search only. Base and schema fetches do not store theirs, so
        /// AbortAsync cannot cancel them.
        /// </summary>
        private IAsyncResult _currentRequest;
        #endregion

        #region public accessors
        /// <summary>
        /// Assigning settings drops the connection, so the next BeginGetEntries or BindToServer
        /// builds one from the new values.
        /// </summary>
        public LdapSettings Settings {
            set {
                _ldapConnection = null;
                _ldapSettings = value;
            }
            get { return _ldapSettings; }
        }
        public LdapUserSettings UserSettings { get; set; }
        /// <summary>
        /// Taken as milliseconds when TrueResetLdapConnection builds a connection; a change takes
        /// effect only on the next rebuild.
        /// </summary>
        public int ConnectionTimeout { get; set; }
        #endregion

        #region constructors

        public LdapHelper()
            : this(LdapSettings.CreateDefaultSettings(),
                LdapUserSettings.CreateDefaultSettings()) {
        }

        /// <summary>
        /// Leaves the connection null, so the first search or bind creates it from these settings.
        /// </summary>
        public LdapHelper(LdapSettings ldapSettings, LdapUserSettings userSettings) {
            UserSettings = userSettings;
            ConnectionTimeout = 5000; //5 second default connection timeout
            _ldapSettings = ldapSettings;
            _namingContexts = new List<string>();
            _ldapVersions = new List<int>();
            _saslMechanisms = new List<string>();
            _objectClass = new Dictionary<string, LdapObjectClass>();
            _tls = false; //renegotiates for each request
        }

        #endregion

        #region public functions

        /// <summary>
        /// Abort current activity
        /// </summary>
        public void AbortAsync() {
            // The handle is read now and passed to the worker, so a search started after this call
            // is not the one aborted. With no search sent yet, the worker gets null and returns.
            TraceMessage("Aborting request..");
            ThreadPool.QueueUserWorkItem(Abort, _currentRequest);
        }

        private void Abort(object o) {
            // Abort runs on the thread pool, on the request that was current when it was asked
            // for. A request that has already completed may throw, and that is only traced.
            if (o == null)
                return;
            try {
                //abort only applies to ASYNC calls!
                _ldapConnection.Abort((IAsyncResult)o);
            }
            catch (Exception ex) {
                TraceMessage("Abort()::Can't abort request: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Searches the directory for entries matching the searchables
        /// </summary>
        /// <param name="objectClass">object class to query, all when empty</param>
        /// <param name="baseDn">base dn for the query</param>
        /// <param name="searchFor">parsed search input</param>
        /// <param name="searchables">searchable attributes</param>
        /// <param name="timeLimit">time limit for the query</param>
        /// <param name="sizeLimit">max results to return</param>
        public void BeginGetSearchableEntries(
            string objectClass,
            string baseDn,
            List<SearchParserResult> searchFor,
            List<ILdapSearchable> searchables,
            TimeSpan timeLimit,
            int sizeLimit) {
            // An empty filter proceeds only when every parsed input is unique, which is also true
            // for an empty list. Otherwise search-complete is raised with null and nothing is
            // sent.
            string searchFilter = LdapSearchable.FormatSearchFilter(searchables, searchFor);

            //no filter could be built: dont search
            if (string.IsNullOrEmpty(searchFilter) && !searchFor.All((x) => x.IsUnique)) {
                if (OnLdapSearchComplete != null)
                    OnLdapSearchComplete(this, null);
                return;
            }
            //determine what type of ldap object to query
            objectClass = string.IsNullOrEmpty(objectClass) ? AnyObjectClass : objectClass;
            // The object class is always included. With objectClass "person" and a built filter
            // "(sn=Smith)" the request filter becomes "(&(objectClass=person)(sn=Smith))"; with no
            // built filter it is just objectClass=person.
            if (!string.IsNullOrEmpty(searchFilter)) {
                searchFilter = string.Format("(&(objectClass={0}){1})", objectClass, searchFilter);
            }
            else {
                searchFilter = string.Format("objectClass={0}", objectClass);
            }
            //begin the search
            if (_canHandleQuery) {
                // Only the searchables' display attributes are requested, and both flags are true,
                // so results go to the search-complete event as expanded entries. When the
                // connection cannot take queries nothing is sent: an async rebind starts and
                // OnBoundToServer signals when to resend.
                string[] atts = LdapSearchable.GetAttributesForDisplay(searchables);
                BeginGetEntries(baseDn, searchFilter, SearchScope.Subtree, atts, timeLimit,
                    sizeLimit,
                    true, true);
            }
            else //rebind
                BindToServerAsync();
        }

        public void BeginGetEntriesForOrganisationTree(
            string distinguishedName,
            TimeSpan timeLimit,
            int sizeLimit) {
            // Lists the direct children of the given DN, leaving out entries of the configured
            // object class. All attributes are returned, and results go to the organisation event.
            // When _canHandleQuery is false nothing is sent and no event is raised.
            string searchFormat = string.Format("(&(objectClass=*)(!(objectClass={0})))",
                _ldapSettings.LdapObjectClassFilter);
            if (_canHandleQuery)
                BeginGetEntries(distinguishedName, searchFormat,
                    SearchScope.OneLevel, null, timeLimit,
                    sizeLimit, false, false);
        }

        /// <summary>
        /// Trims the input, then requires every character to be numeric. An empty or all-space
        /// string passes because All is true for no characters, and a null argument throws on Trim.
        /// </summary>
        public static bool IsPhoneNumber(string data) {
            data = data.Trim();
            return data.All((c) => Char.IsNumber(c));
        }

        /// <summary>
        /// Search the LDAP for base of attributes such as vendor, dn's available to query, namingcontexts, ldapversions, etc.
        /// </summary>
        /// <param name="namingContextsOnly">only use naming contexts</param>
        public void FetchLdapBase(bool namingContextsOnly = false) {
            // Nothing is sent unless a bind has succeeded, since FetchLdap checks _canHandleQuery.
            // Results arrive through the naming-context, vendor and schema events.
            FetchLdap(namingContextsOnly);
        }

        /// <summary>
        /// Executes an ldap search on server
        /// </summary>
        /// <param name="distinguishedName">the base dn for ldap query</param>
        /// <param name="searchFilter">filter to apply to ldap query</param>
        /// <param name="searchScope">scope of ldap query - base, one-level, subtree.</param>
        /// <param name="returnedAttributes">LDAP attributes that will be returned from ldap server.  Omitting attributes will return all.</param>
        /// <param name="timeLimit">time limit for the query</param>
        /// <param name="sizeLimit">max results to return</param>
        /// <param name="isUserSearch">results go to the search complete event rather than the organisation event</param>
        /// <param name="isExpandedSearch">results are wrapped as detailed user entries</param>
        public void BeginGetEntries(string distinguishedName,
            string searchFilter,
            SearchScope searchScope,
            string[] returnedAttributes,
            TimeSpan timeLimit,
            int sizeLimit,
            bool isUserSearch,
            bool isExpandedSearch) {
            //make request
            var searchRequest = new SearchRequest();
            searchRequest.DistinguishedName = distinguishedName;
            searchRequest.Filter = searchFilter;
            searchRequest.Scope = searchScope;
            // The time and size limits travel with the request. A non-success response that still
            // carries entries is delivered by EndGetEntries.
            searchRequest.TimeLimit = timeLimit ;
            searchRequest.SizeLimit = sizeLimit;
            // With no attributes listed the request carries an empty list, which asks the server
            // for all user attributes.
            if (returnedAttributes != null && returnedAttributes.Length > 0)
                searchRequest.Attributes.AddRange(returnedAttributes);
            //begin request
            try {

                // A missing connection is created and bound first. If that fails the search is
                // dropped here, and any error report is left to BindToServer.
                if (_ldapConnection == null) {
                    if (!BindToServer())
                        return;
                }
                else if(_tls) { 
                    //check ttl for reneg
                    if (DateTime.Now.Subtract(_tlsExpiration).TotalSeconds > TlsSessionSeconds) {
                        // Reached when more than TlsSessionSeconds have passed since StartTLS. For
                        // example, a search 121 seconds after TLS started rebuilds the connection,
                        // restarts TLS and resets the session time before searching.
                        TraceMessage("Tls session expiry, rebinding...");
                        BindToServer(true);//renegotiate connection/tls

                    }
                }

                TraceMessage("BeginGetEntries()::Searching for: {0} @ {1}/{2}",
                    searchFilter,
                    string.IsNullOrEmpty(distinguishedName) == true
                        ? "ROOT"
                        : distinguishedName,
                    _ldapSettings.LdapServer);
 
                //output atts for debug
                foreach (string s in searchRequest.Attributes)
                    TraceMessage("BeginGetEntries()::Requested attribute:{0}", s);
                // With partial notification, EndGetEntries runs for each batch with IsCompleted
                // false and once more at the end. The handle is kept for AbortAsync, and both
                // routing flags ride in RequestState.
                _currentRequest = _ldapConnection.BeginSendRequest(searchRequest,
                    PartialResultProcessing.ReturnPartialResultsAndNotifyCallback,
                    EndGetEntries,
                    new RequestState(isUserSearch, isExpandedSearch));

            }
            catch (Exception ex) {
                // Send or bind errors end here and are reported through OnLdapException; no
                // completion event follows.
                TraceMessage("BeginGetEntries()::Error:{0}", ex);
                if (OnLdapException != null)
                    OnLdapException(this, ex);
            }
        }

        private string GetFirstServer() {
            // Several servers may be configured, separated by comma, semicolon or pipe. The cached
            // ActiveHost wins when it equals one of them after trimming, so "dc1;dc2" with
            // ActiveHost "dc2" gives dc2. Otherwise the first entry is used untrimmed, or an empty
            // string when there is none.
            var seps = new char[] { ',', ';', '|' };
            var hosts = _ldapSettings.LdapServer.Split(seps, StringSplitOptions.RemoveEmptyEntries);
            if (!string.IsNullOrEmpty(UserSettings.ActiveHost)) {
                //if cached server is same as configured servers, return previous IP
                bool match = hosts.Any(a => a.Trim().Equals(UserSettings.ActiveHost));
                if (match) return UserSettings.ActiveHost;
            }

            var host = hosts.FirstOrDefault();
            if (host == null) host = string.Empty;
            return host;
        }

        /// <summary>
        /// Reinit
        /// </summary>
        public void ResetLdapConnection() {
            // Builds a new unbound connection and clears TLS state; binding happens on the next
            // BindToServer.
            TrueResetLdapConnection();
        }
        /// <summary>
        /// re / initialize an ldap connection
        /// </summary>
        private void TrueResetLdapConnection() {
            // The new connection has not started TLS, so BindToServer must run StartTLS again for
            // it.
            _tls = false;
            {
                //not bound
                _ldapConnection =
                    new LdapConnection(ResolveIdentifierFromSettings(GetFirstServer(), _ldapSettings.EncryptionType == LdapSettings.LdapEncryption.Ldaps)) { AuthType = _ldapSettings.AuthenticationType };
                {
                    // Only the first configured host is used, and ResolveIdentifierFromSettings
                    // adds the port; the auth type comes from settings.
                    LdapSessionOptions so = _ldapConnection.SessionOptions;
                    //force at least version 3
                    so.ProtocolVersion = 3;
                    _ldapConnection.AutoBind = false;//Auto bind causes issues when changing back to tls connection.
                    _ldapConnection.Timeout = new TimeSpan(0, 0, 0, 0, ConnectionTimeout);
                    // Anonymous binds send no credential; every other auth type uses the
                    // configured credentials.
                    if (_ldapConnection.AuthType != AuthType.Anonymous) {
                        _ldapConnection.Credential = _ldapSettings.Credentials;
                    }
                    // For LDAPS and StartTLS the certificate callback is installed.
                    // SecureSocketLayer is on only for LDAPS, so the Tls setting starts as a plain
                    // connection that StartTls upgrades later.
                    if (_ldapSettings.EncryptionType != LdapSettings.LdapEncryption.None) {
                        //calls back on each request when not bound

                        _ldapConnection.SessionOptions.VerifyServerCertificate =
                            VerifyServerCertificate;
                        _ldapConnection.SessionOptions.SecureSocketLayer = _ldapSettings.EncryptionType ==
                                                                           LdapSettings.LdapEncryption.Ldaps;
                        // Kerberos connections also ask for signing and sealing of the traffic.
                        if (_ldapSettings.AuthenticationType == AuthType.Kerberos) {
                            _ldapConnection.SessionOptions.Signing = true;
                            _ldapConnection.SessionOptions.Sealing = true;
                        }

                    }
                }
            }
        }

        private bool StartTls() {
            try {
                LdapSessionOptions so = _ldapConnection.SessionOptions;
                DirectoryControlCollection controls = null;
                // Upgrades the open connection with no extra controls. Each failure type is traced
                // and reported through OnLdapException, and returning false makes BindToServer
                // give up without binding.
                so.StartTransportLayerSecurity(controls);
                TraceMessage("TLS started successfully.");
                return true;
            }
            catch(TlsOperationException ex) {
                TraceMessage("Failed starting TLS (TlsOperationException).");
                OnLdapException?.Invoke(this, ex);
              
                return false;
            }
            catch(LdapException ex) {
                TraceMessage("Failed starting TLS (LdapException).");
                OnLdapException?.Invoke(this, ex);
                return false;
            }
            catch(Exception ex) {
                TraceMessage("Failed starting TLS.");
                OnLdapException?.Invoke(this, ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the bind on the thread pool so the caller is not blocked. Success is announced by
        /// OnBoundToServer, and failure only through the exception event raised inside
        /// BindToServer.
        /// </summary>
        public void BindToServerAsync(bool initializeConnection = false) {
            ThreadPool.QueueUserWorkItem(TryBindToServer, initializeConnection);
        }

        /// <summary>
        /// Thread-pool entry for BindToServerAsync; the boxed flag asks for a rebuilt connection
        /// before binding.
        /// </summary>
        private void TryBindToServer(object init) {
            bool reInit = (bool)init;
            bool ok = BindToServer(reInit);
            if (ok == false) return;
            if (OnBoundToServer != null) OnBoundToServer(this, EventArgs.Empty);//use this event to resend last ldap request
        }

        /// <summary>
        /// True only from a successful Bind until the next BindToServer starts or a search fails
        /// with 04DC. Searches and the base and schema fetches check it before sending.
        /// </summary>
        private bool _canHandleQuery;

        private bool BindToServer(bool reInit = false) {

            // Cleared first, so any early return or exception leaves the helper refusing queries.
            _canHandleQuery = false;
   
            // Missing settings or an empty server string return false without raising any event.
            if (_ldapSettings == null || string.IsNullOrEmpty(_ldapSettings.LdapServer)) return false;//no settings found, dont query
            if (_ldapConnection == null || reInit) TrueResetLdapConnection(); //close and reopen connection
            try {
                //Step 2: do tls, if required, or bind
                if (_ldapConnection != null) {
                    // For the Tls setting, StartTLS runs once per connection. After it succeeds,
                    // later calls on the same connection go straight to the plain Bind. Passing
                    // reInit rebuilds the connection, which clears _tls and repeats StartTLS.
                    if (_ldapSettings.EncryptionType == LdapSettings.LdapEncryption.Tls) {
                        //Begin TLS works, but it has issues with Bind.  
                        //It's supposed to inherit the AuthenticationType of the ldap connection object, but it doesnt, it follows either the AuthenticationType set in windows registry or one time only on logon
                        //so, when binding with tls, one has to change registry mashine key -  LdapClientIntegrity from 2 to 0 if using negotiate auth, or from 1 to 0 if using kerberos as there is a known issue with kerberos
                        //only over tls
                        //use reInit to call bind after startTLS (possible bug in BindToServer where it cant bind with tls when connection has previously bound)
                        if (!_tls) {
                            //Desc from microsoft: "A session cannot be bound because it is currently using TLS/SSL. Terminate TLS/SSL with StartTransportLayerSecurityResponse->Stop before performing Bind operations.
                            if (StartTls() == true) {//happens only once, a boolean value where it returns TRUE if TLS was successfully started on this LDAP connection. If this value is false, StartTLS failed and the LDAP connection type is either StandardTcp or LDAPS.
                                _tls = true;
                                // Records when TLS started, for the session-age check in
                                // BeginGetEntries.
                                _tlsExpiration = DateTime.Now;
                                _ldapConnection.Bind();//on startTLS, bind isnt called, force it here
                                _canHandleQuery = true;
                                return true;
                            }
                            else {
                                return false;
                            }
                        }
                    }
                    _ldapConnection.Bind();
                    _canHandleQuery = true;
                    return true;


                }
                return false;
            }
            catch (Exception ex) {
                // The original exception is kept as the inner exception of the LdapException
                // raised to handlers.
                TraceMessage("BindToServer()::Error:{0}", ex);
                if (OnLdapException != null)
                    OnLdapException(this,
                        new LdapException(LdapUnavailable, ex.Message,
                            ex)); //report the server as unavailable
                return false;
            }
        }

        private LdapDirectoryIdentifier ResolveIdentifierFromSettings(string servers, bool secureSocketLayer) {
            // Handles one host with an optional port. "dc1:3268" gives host dc1 on port 3268,
            // while "dc1" or "dc1:abc" gives 636 for LDAPS and 389 otherwise. Only the first
            // comma-separated entry is kept, and an address with more than one colon is passed
            // whole with the default port.
            string[] addresses = servers.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (addresses.Length > 0)
                servers = addresses[0];
            string[] split = servers.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int port;
            if(split.Length == 2) {
                if (!int.TryParse(split[1], out port))
                    port = secureSocketLayer == true ? 636 : 389;
                servers = split[0];
            }
            else
                port = secureSocketLayer == true ? 636 : 389;
            var identifier = new LdapDirectoryIdentifier(servers, port);
            // The identifier's servers, port, FQDN flag and connectionless flag are written to the
            // trace for diagnosis.
            foreach(var server in identifier.Servers)
                System.Diagnostics.Trace.WriteLine("LdapDirectoryIdentifier:Server:" + server);
            System.Diagnostics.Trace.WriteLine("LdapDirectoryIdentifier:PortNumber:" + identifier.PortNumber.ToString());
            System.Diagnostics.Trace.WriteLine("LdapDirectoryIdentifier:FQDN:" + identifier.FullyQualifiedDnsHostName.ToString());
            System.Diagnostics.Trace.WriteLine("LdapDirectoryIdentifier:UDP:" + identifier.Connectionless.ToString());
            return identifier;
        }


        #endregion

        #region private functions

        /// <summary>
        /// Called by the LDAP stack during the handshake for LDAPS or StartTLS, and returning false
        /// rejects the server. Checks run in order: validity dates, chain building, then host name.
        /// Each rejection raises OnLdapInvalidCert with the reason.
        /// </summary>
        private bool VerifyServerCertificate(LdapConnection conn,
            X509Certificate cert) {
            System.Diagnostics.Trace.WriteLine(string.Format("VerifyServerCertificate()::Conn:{0}, Cert:{1}", conn, cert.Subject));
            string eff = cert.GetEffectiveDateString();
            string exp = cert.GetExpirationDateString();
            string issuer = cert.Issuer;
            string subject = cert.Subject;
            var sb = new StringBuilder("--- Begin Cert Details ---" + Environment.NewLine);
            sb.AppendFormat("EffectiveDate:{0}{1}", eff, Environment.NewLine);
            sb.AppendFormat("ExpirationDate:{0}{1}", exp, Environment.NewLine);
            sb.AppendFormat("Subject:{0}{1}", subject, Environment.NewLine);
            sb.AppendFormat("Issuer:{0}{1}", issuer, Environment.NewLine);
            sb.AppendLine("--- End Cert Details ---");
            TraceMessage(sb.ToString());
            // The date checks run only when both the effective and expiration strings parse; if
            // either fails, checking moves on to the chain. A certificate that becomes effective
            // tomorrow, or expired yesterday, is rejected.
            DateTime date = DateTime.Now;
            var effective = date;
            //String to Datetime conversion
            if (DateTime.TryParse(eff, out effective)) {
                //check effective date of cert
                var expiry = date.AddDays(1);
                if (DateTime.TryParse(exp, out expiry)) {
                    //check expiry date of cert
                    if (effective.CompareTo(date) > 0) {
                        if (OnLdapInvalidCert != null)
                            OnLdapInvalidCert(this,
                                string.Format(
                                    "Invalid Cert, effective date starts at {0}",
                                    effective));
                        return false;
                    }
                    if (expiry.CompareTo(date) < 0) {
                        if (OnLdapInvalidCert != null)
                            OnLdapInvalidCert(this,
                                string.Format(
                                    "Invalid Cert, expiration date was {0}",
                                    expiry));
                        return false;
                    }
                }
            }
            //the certificate must chain to a trusted root authority
            var chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            var cert2 = new X509Certificate2(cert);
            // Build returns false for any chain problem, and the certificate is then rejected.
            if (!chain.Build(cert2)) {
                if (OnLdapInvalidCert != null)
                    OnLdapInvalidCert(this, "Invalid Cert, certificate chain could not be verified");
                return false;
            }
            //the certificate must be issued for the server being contacted
            var identifier = conn.Directory as LdapDirectoryIdentifier;
            // The host compared is the first server of the connection's identifier, the name the
            // connection was made to. An empty host never matches.
            string host = identifier != null && identifier.Servers != null && identifier.Servers.Length > 0
                ? identifier.Servers[0]
                : string.Empty;
            if (!CertificateMatchesHost(cert2, host)) {
                if (OnLdapInvalidCert != null)
                    OnLdapInvalidCert(this, string.Format("Invalid Cert, certificate name does not match server {0}", host));
                return false;
            }
            return true;
        }

        private static bool CertificateMatchesHost(X509Certificate2 cert, string host) {
            // A trailing dot is dropped, so "dc1.example.com." compares as "dc1.example.com".
            host = (host ?? string.Empty).Trim().TrimEnd('.');
            if (host.Length == 0) return false;
            System.Net.IPAddress ip;
            // hostIp is set only for a literal address. Then only address entries can match, and
            // DNS entries are never compared with it.
            byte[] hostIp = System.Net.IPAddress.TryParse(host, out ip) ? ip.GetAddressBytes() : null;
            bool hasDnsNames = false;
            foreach (X509Extension ext in cert.Extensions) {
                if (ext.Oid == null || ext.Oid.Value != "2.5.29.17") continue;
                byte[] d = ext.RawData;
                // The extension must start with a SEQUENCE tag (0x30). A malformed or truncated
                // extension rejects the certificate outright instead of falling back to the
                // subject name.
                if (d == null || d.Length < 2 || d[0] != 0x30) return false;
                int i = 1;
                int total = ReadDerLength(d, ref i);
                if (total < 0) return false;
                // Walking stops at the end of the sequence or of the data, whichever comes first.
                int end = Math.Min(i + total, d.Length);
                while (i < end) {
                    byte tag = d[i++];
                    int len = ReadDerLength(d, ref i);
                    if (len < 0 || i + len > d.Length) return false;
                    if (tag == 0x82) {
                        hasDnsNames = true;
                        if (hostIp == null && HostNameMatches(Encoding.ASCII.GetString(d, i, len), host)) return true;
                    }
                    else if (tag == 0x87 && hostIp != null && len == hostIp.Length) {
                        if (d.Skip(i).Take(len).SequenceEqual(hostIp)) return true;
                    }
                    // Each entry's content is skipped by its length, so name types other than DNS
                    // and address are passed over without a match.
                    i += len;
                }
            }
            // A certificate with any DNS entry in the extension but none matching is rejected
            // without the subject-name fallback.
            if (hasDnsNames) return false;
            return HostNameMatches(cert.GetNameInfo(X509NameType.SimpleName, false), host);
        }

        /// <summary>
        /// Reads a DER length at i and moves i past it. In short form the byte 0x45 means 69. In
        /// long form 0x82 0x01 0x2C means two length bytes, giving 0x012C = 300. Zero or more than
        /// three length bytes, or running off the data, return -1.
        /// </summary>
        private static int ReadDerLength(byte[] d, ref int i) {
            if (i >= d.Length) return -1;
            int b = d[i++];
            if (b < 0x80) return b;
            int n = b & 0x7f;
            if (n == 0 || n > 3 || i + n > d.Length) return -1;
            int len = 0;
            while (n-- > 0) len = (len << 8) | d[i++];
            return len;
        }

        /// <summary>
        /// Matches exactly, ignoring case, or through a leading "*." wildcard that covers one
        /// label. "*.example.com" matches "ldap.example.com" because both tails are ".example.com".
        /// It does not match "a.b.example.com", whose tail after the first dot is ".b.example.com".
        /// </summary>
        private static bool HostNameMatches(string pattern, string host) {
            if (string.IsNullOrEmpty(pattern)) return false;
            pattern = pattern.Trim().TrimEnd('.');
            if (string.Equals(pattern, host, StringComparison.OrdinalIgnoreCase)) return true;
            if (!pattern.StartsWith("*.")) return false;
            // dot > 0 keeps a host with no dot, or one that starts with a dot, from matching a
            // wildcard.
            int dot = host.IndexOf('.');
            return dot > 0 && string.Equals(pattern.Substring(1), host.Substring(dot), StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// callback for getting namingcontexts, dns, ldap versions, etc.
        /// </summary>
        /// <param name="a"></param>
        private void EndFetchLdob(IAsyncResult a) {
            // Callback for FetchLdap's root-entry request; it returns early unless the request has
            // completed.
            if (a.IsCompleted == false)
                return;
            try {
                var response = (SearchResponse)_ldapConnection.EndSendRequest(a);
                var entries = response?.Entries;
                if (entries != null) {
                    string subschemasubentry = string.Empty;
                    var info = new LdapVendorInfo();
                    for (int i = 0; i < entries.Count; i++) {
                        SearchResultEntry entry = entries[i];
                        IDictionaryEnumerator attribs = entry.Attributes.GetEnumerator();
                        while (attribs.MoveNext()) {
                            var dar = (DirectoryAttribute)attribs.Value;
                            foreach (object item in dar) {
                                //binary values returned from the server are decoded with the default encoding
                                var bytes = item as byte[];
                                // Only byte-array values are decoded, using the default encoding.
                                // Any other value becomes empty and is skipped by the next check.
                                string val = bytes != null ? Encoding.Default.GetString(bytes) : string.Empty;
                                TraceMessage("{0} > {1}", dar.Name, val);
                                if (string.IsNullOrEmpty(val)) continue;
                                // ServerName and VendorName both fill Name, so the last one read
                                // wins.
                                switch (dar.Name.ToUpper()) {
                                    case ServerNameAttribute:
                                    case VendorNameAttribute:
                                        info.Name = val;
                                        break;
                                    case VendorVersionAttribute:
                                        info.Version = val;
                                        break;
                                    case SubschemaSubentryAttribute:
                                        subschemasubentry = val;
                                        break;
                                    case NamingContextsAttribute:
                                    case DomainAttribute:
                                        _namingContexts.Add(val);
                                        break;
                                    case SupportedLdapVersionAttribute:
                                        // A version value that is not an integer throws here. The
                                        // outer catch only traces it, and none of the events below
                                        // are raised for this fetch.
                                        _ldapVersions.Add(Convert.ToInt32(val));
                                        break;
                                    case SupportedSaslMechanismsAttribute:
                                        _saslMechanisms.Add(val);
                                        break;
                                }
                            }
                        }
                    }
                    // The naming-contexts event is raised whenever a response arrives, even with
                    // an empty array. Vendor info is raised only when a name was found, so a
                    // version alone is not reported.
                    if (OnLdapGetNamingContextsComplete != null)
                        OnLdapGetNamingContextsComplete(this, _namingContexts.ToArray());
                    if (!string.IsNullOrEmpty(info.Name))
                        OnLdapVendorInfo?.Invoke(this, info);
                    // Chains into the schema fetch at the DN named by the subschema attribute;
                    // without that attribute no schema is read.
                    if (!string.IsNullOrEmpty(subschemasubentry))
                        FetchSchema(subschemasubentry);
                }
            }
            catch (Exception ex) {
                TraceMessage(ex.ToString());
            }
        }

        private void EndFetchSchema(IAsyncResult a) {
            
            if (a.IsCompleted == false) return;
            try {
                var response = (SearchResponse)_ldapConnection.EndSendRequest(a);
                var entries = response?.Entries;
                if (entries != null) {
                    for (int i = 0; i < entries.Count; i++) {
                        SearchResultEntry entry = entries[i];
                        IDictionaryEnumerator attribs = entry.Attributes.GetEnumerator();
                        while (attribs.MoveNext()) {
                            var dar = (DirectoryAttribute)attribs.Value;
                            for (int j = 0; j < dar.Count; j++) {
                                string data = dar[j].ToString();
                                // Only values containing NAME are parsed as object class
                                // definitions, and the first definition for a name is kept.
                                // Inheritance is resolved across the whole set before the event,
                                // which is raised only when at least one class was read.
                                if (!data.Contains("NAME")) continue;
                                var ldapObjectClass = new LdapObjectClass(data);
                                if (_objectClass.ContainsKey(ldapObjectClass.Name) == false)
                                    _objectClass.Add(ldapObjectClass.Name, ldapObjectClass);
                            }
                        }
                    }
                    TraceMessage("FetchSchema() retrieved {0} objectclasses...",
                        _objectClass.Count);
                    if (_objectClass.Count > 0) {
                        LdapObjectClass.TraverseInheritance(_objectClass);
                        OnLdapFetchSchemaComplete?.Invoke(this, _objectClass);
                    }
                }
            }
            catch (Exception ex) {
                // Failures are traced and reported through OnLdapException, and no schema event is
                // raised.
                TraceMessage("FetchSchema()::Error:{0}", ex);
                if (OnLdapException != null)
                    OnLdapException(this, ex);
                TraceMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Callback for every search sent by BeginGetEntries, run for each partial batch and once
        /// at completion. Partial batches go to OnLdapSearchPartialResults. The final response goes
        /// to the search or organisation event according to the user-search flag, and the expanded
        /// flag is passed to each wrapper.
        /// </summary>
        private void EndGetEntries(IAsyncResult a) {
            bool isUserSearch = false;
            bool isDetailedUserSearch = false;
            // Without a RequestState both flags stay false, so results are routed to the
            // organisation event.
            if (a.AsyncState is RequestState) {
                var rs = (RequestState)a.AsyncState;
                isDetailedUserSearch = rs.IsUserSearch;
                if (rs.Request is bool)
                    isUserSearch = (bool)rs.Request;
            }
            TraceMessage("EndGetEntries()::IsUserSearch:{0}, IsDetailedUserSearch:{1}",
                isUserSearch,
                isDetailedUserSearch);
            var wrappedList = new List<SearchResultEntryWrapper>();
            // The attribute name of the UserImage searchable, or an empty string when none is
            // configured, is passed to every wrapper.
            ILdapSearchable s = _ldapSettings.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.UserImage);
            string attribName = s != null ? s.LdapAttributeName : string.Empty;
            if (a.IsCompleted == false) {
                PartialResultsCollection partialResults = null;
                TraceMessage("EndGetEntries()::Getting partial results...");
                //Get as many results as we can before timeout
                try {
                    partialResults = _ldapConnection.GetPartialResults(a);
                }
                catch (Exception ex) {
                    TraceMessage("EndGetEntries()::Error getting partial results::{0}",
                        ex.Message);
                    if (OnLdapException != null)
                        OnLdapException(this, ex);
                }
                // When fetching the partial results failed, nothing more is raised for this batch;
                // an empty batch also raises nothing.
                if (partialResults == null) return;
                    foreach (object o in partialResults)
                        if (o is SearchResultEntry)
                            wrappedList.Add(new SearchResultEntryWrapper((SearchResultEntry)o, attribName, isDetailedUserSearch));
                if (wrappedList.Count <= 0) return;
                    OnLdapSearchPartialResults?.Invoke(this, wrappedList);
                    return;
            }
            try {
                // On completion every returned entry is wrapped, and the list is raised even when
                // empty.
                var response = (SearchResponse)_ldapConnection.EndSendRequest(a);
                wrappedList.AddRange(response.Entries.Cast<SearchResultEntry>().Select(x => new SearchResultEntryWrapper(x, attribName, isDetailedUserSearch)));
                if (isUserSearch)
                    OnLdapSearchComplete?.Invoke(this, wrappedList);
                else
                    OnLdapSearchOrganisationComplete?.Invoke(this, wrappedList);
            }
            catch (DirectoryOperationException ex) {
                // A failed operation whose response is a search response still delivers its
                // entries like a success. Only when it carries none is the error reported.
                if (ex.Response != null && ex.Response is SearchResponse) {
                    var response = (SearchResponse)ex.Response;
                    foreach (SearchResultEntry en in response.Entries)
                        wrappedList.Add(new SearchResultEntryWrapper(en, attribName,
                            isDetailedUserSearch));
                    if (wrappedList.Count > 0) {
                        if (isUserSearch) {
                            OnLdapSearchComplete?.Invoke(this, wrappedList);
                        }
                        else {
                            OnLdapSearchOrganisationComplete?.Invoke(this, wrappedList);
                        }
                    }
                    else {
                        //server error 04DC: connection can no longer handle queries until rebound
                        if (ex.Response.ErrorMessage.Contains("04DC")) {
                            // Clearing the flag makes the next BeginGetSearchableEntries start an
                            // async rebind instead of searching.
                            _canHandleQuery = false;
                        }
                        TraceMessage("EndGetEntries()::[No entries]: {0}", ex);
                        if (OnLdapException != null)
                            OnLdapException(this, ex);
                    }
                }
                else {
                    TraceMessage("EndGetEntries()::[DirectoryOperationException]: {0}", ex);
                    if (OnLdapException != null)
                        OnLdapException(this, ex);
                }
            }
            catch (Exception ex) {
                TraceMessage("EndGetEntries():: {0}", ex);
                if (OnLdapException != null)
                    OnLdapException(this, ex);
            }
        }

        /// <summary>
        /// Fresh lists for each base fetch, so repeated fetches do not pile up naming contexts,
        /// versions or mechanisms.
        /// </summary>
        private void ClearLdapProperties() {
            _namingContexts = new List<string>();
            _ldapVersions = new List<int>();
            _saslMechanisms = new List<string>();
        }

        private void FetchLdap(bool namingContextsOnly) {
            // Base scope with no base DN reads the server's root entry. The attributes named below
            // are operational ones that are returned only when asked for by name.
            var request = new SearchRequest { Filter = "(ObjectClass=*)", Scope = SearchScope.Base };
            request.Attributes.Clear();//keep clearing attributes before re-adding them
            //get naming context first
            int addResult = request.Attributes.Add("namingcontexts");
            //now add rest
            if (namingContextsOnly == false) {
                //The following attributes are operational attributes for contacting a Lightweight Directory Access Protocol (LDAP) server and providing base DNs for LDAP queries. 
                //Clients can request all the following server attributes in an LDAPv3 search operation, or name attributes directly for retrieval. 
                request.Attributes.Add("subschemasubentry");
                request.Attributes.Add("supportedldapversion");
                request.Attributes.Add("supportedsaslmechanisms");
                //vendor attributes
                request.Attributes.Add("servername");
                request.Attributes.Add("vendorname");
                request.Attributes.Add("vendorversion");
            }
            // The lists are emptied before the _canHandleQuery check, so a fetch skipped on an
            // unbound connection still leaves them empty.
            ClearLdapProperties();
            try {
                if (_canHandleQuery == false)
                    return;
                TraceMessage("Fetching ldap base objects...");
                    if (_ldapConnection == null)
                        TrueResetLdapConnection();
                    // No partial results are asked for, so EndFetchLdob receives the whole root
                    // entry at once; the handle is not kept in _currentRequest.
                    _ldapConnection.BeginSendRequest(request, PartialResultProcessing.NoPartialResultSupport, EndFetchLdob, null);
            }
            catch (Exception ex) {
                TraceMessage(ex.ToString());
            }
        }

        private void FetchSchema(string distinguishedName) {
            // Cleared before the guard, so a skipped fetch leaves no object classes from an
            // earlier one.
            _objectClass.Clear();
            var request = new SearchRequest { Filter = "(ObjectClass=*)", Scope = SearchScope.Base, DistinguishedName = distinguishedName};
            request.Attributes.Add("objectclasses");
            TraceMessage("Fetching Ldap schema for {0}", distinguishedName);
            try {
                if (_canHandleQuery == false)
                    return;
                if (_ldapConnection == null)
                    TrueResetLdapConnection();
                _ldapConnection.BeginSendRequest(request, PartialResultProcessing.NoPartialResultSupport, EndFetchSchema, null);
            }
            catch (Exception ex) {
                TraceMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Formats only when values are given, so text containing braces, such as an exception
        /// dump, can be passed alone. Messages go to OnLdapMessage when it has subscribers, and to
        /// the trace output otherwise.
        /// </summary>
        private void TraceMessage(string text, params object[] vals) {
            string m = text;
            if (vals.Length > 0)
                m = string.Format(text, vals);
            if (OnLdapMessage != null)
                OnLdapMessage(this, m);
            else
                System.Diagnostics.Trace.WriteLine("LdapHelper::" + m);
        }

        /// <summary>
        /// This allows characters such as ü to be given a one byte value that can be returned as a single character in ldap
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string NormalizeAccentedString(string input) {
            // Null and empty input both give an empty string.
            if (string.IsNullOrEmpty(input))
                return string.Empty;
            try {
                // Round-trips the text through ISO-8859-8 bytes decoded with the default encoding.
                // Characters the first encoding cannot hold are replaced by its fallback, so the
                // result depends on the default encoding where it runs. If the encoding cannot be
                // obtained, the input is returned unchanged.
                byte[] enc = Encoding.GetEncoding("ISO-8859-8").GetBytes(input);
                return Encoding.Default.GetString(enc);
            }
            catch {
                return input;
            }
        }

        /// <summary>
        /// Very crude Distinguished name validation -- there is currently no support for DN's with commas in them or escapedhex codes
        /// http://msdn.microsoft.com/en-us/library/aa366099(VS.85).aspx
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static bool IsDistinguishedName(string content) {
            // Every comma-separated part must contain an equals sign, so
            // "CN=Manager,CN=Users,DC=corp" passes and "Smith, John" fails. Empty parts are
            // dropped, so "CN=a,,DC=b" passes.
            if (string.IsNullOrEmpty(content)) return false;
            string[] parts = content.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            return parts.All((x) => x.Contains("="));
        }

        /// <summary>
        /// Extract active directory's friendlyname
        /// </summary>
        /// <param name="content">CN=Manager,CN=Users,DC=corp,DC=example,DC=com</param>
        /// <param name="baseDn"></param>
        /// <param name="friendlyName"></param>
        /// <returns></returns>
        public static bool TryParseDistinguishedName(string content, out string baseDn, out string friendlyName) {
            // Only the first RDN is examined, and it must split into exactly two parts on '='. For
            // "CN=Manager,CN=Users,DC=corp", baseDn is the whole string and friendlyName is
            // "Manager". "CN=" gives the whole string as friendlyName, and "CN=a=b" fails.
            baseDn = string.Empty;
            friendlyName = string.Empty;
            if (string.IsNullOrEmpty(content)) return false;
            string[] dns = content.Split(",".ToCharArray(), StringSplitOptions.None);
            if (dns.Length > 0) {
                string[] cn = dns[0].Split("=".ToCharArray(), StringSplitOptions.None);
                if (cn.Length == 2) {
                    baseDn = content;
                    friendlyName = !string.IsNullOrEmpty(cn[1]) ? cn[1].Trim() : baseDn;
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
