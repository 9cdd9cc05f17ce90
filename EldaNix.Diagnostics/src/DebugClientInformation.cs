using System;
using System.Xml.Serialization;
using System.Text;


namespace EldaNix.Diagnostics
{
	/// <summary>
	/// Summary description for DebugClientInformation.
	/// </summary>
    [Serializable]
    [XmlRootAttribute("DebugClientInformation", IsNullable = false)]
    public class DebugClientInformation
    {
        /// <summary>
        /// These fields are not serialized directly. The public properties below carry their values
        /// into the XML.
        /// </summary>
        [XmlIgnore()]
        private DebugCommand[] clientDebugCommands;
        [XmlIgnore()]
        private string clientName;
        [XmlIgnore()]
        private string clientAlias;
        [XmlIgnore()]
        private string clientVersion;

        /// <summary>
        /// The arrays and strings are stored as given, so the caller and this object share the same
        /// command array.
        /// </summary>
        public DebugClientInformation(string name, string alias, string version, DebugCommand[] commands)
        {
            this.clientName = name;
            this.clientAlias = alias;
            this.clientVersion = version;
            this.clientDebugCommands = commands;
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. The command list starts out null.
        /// </summary>
        public DebugClientInformation() : this(String.Empty, String.Empty, String.Empty, null)
        { }

        /// <summary>
        /// Property to hold the list of debug commands to be serialized.
        /// </summary>
        [XmlArray("ClientDbgArr", IsNullable = true)]
        public DebugCommand[] ClientDbgArr
        {
            get { return clientDebugCommands; }
            set { clientDebugCommands = value; }
        }

        /// <summary>
        /// Property to hold the Client Name of the Debug Client.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public Byte[] ClientName
        {
            // The name is sent as bytes in the default code page, so the reader must decode it
            // with the same encoding to get the same text. Both directions throw if the value is
            // null.
            get { return System.Text.Encoding.Default.GetBytes(clientName); }
            set { clientName = System.Text.Encoding.Default.GetString(value); }
        }

        /// <summary>
        /// Property to hold the Client Alias for the Debug Client.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public string ClientAlias
        {
            get { return clientAlias; }
            set { clientAlias = value; }
        }

        /// <summary>
        /// Property to hold the version of the debug client.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public string ClientVersion
        {
            get { return clientVersion; }
            set { clientVersion = value; }
        }
    }
}
