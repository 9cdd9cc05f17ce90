// Stand-in for System.DirectoryServices.Protocols (Mono's own throws NotImplementedException): the requests,
// responses, entries, attributes, options and exceptions that the LDAP plugin (029) uses, shaped as the .NET
// Framework's. The connection itself, which hands on to Novell.Directory.Ldap, is in LdapConnection.cs.
using System.Collections;
using System.Collections.Specialized;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace System.DirectoryServices.Protocols
{
    public enum AuthType { Anonymous = 0, Basic = 1, Negotiate = 2, Ntlm = 3, Digest = 4, Sicily = 5, Dpa = 6, Msn = 7, External = 8, Kerberos = 9 }

    public enum SearchScope { Base = 0, OneLevel = 1, Subtree = 2 }

    public enum PartialResultProcessing { NoPartialResultSupport = 0, ReturnPartialResults = 1, ReturnPartialResultsAndNotifyCallback = 2 }

    // The LDAP result code (RFC 4511); codes without a name here print as their number.
    public enum ResultCode { Success = 0 }

    public delegate bool VerifyServerCertificateCallback(LdapConnection connection, X509Certificate certificate);

    public class LdapDirectoryIdentifier
    {
        public LdapDirectoryIdentifier(string server, int portNumber)
        {
            Servers = new[] { server };
            PortNumber = portNumber;
            // True here, whereas the .NET constructor with a server and a port leaves it false.
            FullyQualifiedDnsHostName = true;
        }

        public string[] Servers { get; }
        public int PortNumber { get; }
        public bool FullyQualifiedDnsHostName { get; }
        public bool Connectionless { get; }
    }

    public class LdapSessionOptions
    {
        private readonly LdapConnection connection;

        internal LdapSessionOptions(LdapConnection connection)
        {
            this.connection = connection;
        }

        public int ProtocolVersion { get; set; } = 3;
        public bool SecureSocketLayer { get; set; }
        /// <summary>
        /// Signing and Sealing are only stored in this stub; .NET applies them to the connection.
        /// </summary>
        public bool Signing { get; set; }
        public bool Sealing { get; set; }
        public VerifyServerCertificateCallback VerifyServerCertificate { get; set; }

        public void StartTransportLayerSecurity(DirectoryControlCollection controls)
        {
            // The controls are ignored here; .NET sends them with the StartTLS request.
            connection.StartTls();
        }
    }

    public class DirectoryControlCollection : CollectionBase { }

    public abstract class DirectoryRequest { }

    public class SearchRequest : DirectoryRequest
    {
        public string DistinguishedName { get; set; }
        public object Filter { get; set; }
        public SearchScope Scope { get; set; } = SearchScope.Subtree;
        public StringCollection Attributes { get; } = new StringCollection();
        public int SizeLimit { get; set; }
        public TimeSpan TimeLimit { get; set; }
    }

    public abstract class DirectoryResponse
    {
        public string ErrorMessage { get; internal set; }
        public ResultCode ResultCode { get; internal set; }
    }

    public class SearchResponse : DirectoryResponse
    {
        public SearchResultEntryCollection Entries { get; internal set; }
    }

    public class SearchResultEntryCollection : ReadOnlyCollectionBase
    {
        internal SearchResultEntryCollection(ICollection entries)
        {
            InnerList.AddRange(entries);
        }

        public SearchResultEntry this[int index] => (SearchResultEntry)InnerList[index];
    }

    public class PartialResultsCollection : ReadOnlyCollectionBase
    {
        internal PartialResultsCollection(ICollection results)
        {
            InnerList.AddRange(results);
        }
    }

    public class SearchResultEntry
    {
        internal SearchResultEntry(string dn)
        {
            DistinguishedName = dn;
        }

        public string DistinguishedName { get; }
        public SearchResultAttributeCollection Attributes { get; } = new SearchResultAttributeCollection();
    }

    // Keyed by the lower-cased attribute name; enumerating gives DictionaryEntry values of DirectoryAttribute.
    public class SearchResultAttributeCollection : DictionaryBase
    {
        internal void Add(DirectoryAttribute attribute)
        {
            Dictionary.Add(attribute.Name.ToLowerInvariant(), attribute);
        }
    }

    // Holds the values as the server sent them (byte[]): enumerating gives those, the indexer gives a string
    // where the value is valid UTF-8, else the bytes.
    public class DirectoryAttribute : CollectionBase
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false, true);

        internal DirectoryAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public object this[int index]
        {
            get
            {
                var bytes = (byte[])InnerList[index];
                try
                {
                    return Utf8.GetString(bytes);
                }
                catch (ArgumentException)
                {
                    return bytes;
                }
            }
        }

        internal void Add(byte[] value)
        {
            InnerList.Add(value);
        }
    }

    public class DirectoryException : Exception
    {
        public DirectoryException(string message, Exception inner) : base(message, inner) { }
    }

    public class LdapException : DirectoryException
    {
        public LdapException(int errorCode, string message, Exception inner) : base(message, inner)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    public class DirectoryOperationException : DirectoryException
    {
        public DirectoryOperationException(DirectoryResponse response, string message) : base(message, null)
        {
            Response = response;
        }

        public DirectoryResponse Response { get; }
    }

    public class TlsOperationException : DirectoryOperationException
    {
        public TlsOperationException(DirectoryResponse response, string message) : base(response, message) { }
    }
}
