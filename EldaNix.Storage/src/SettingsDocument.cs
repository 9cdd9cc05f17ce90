/*
 * Holds named settings documents, each an array of name/value elements, and converts sets of them
 * to and from an XML text form. DocumentsToXMLString puts the output of DocumentToXMLString for
 * each usable document inside one EldaNixStorage root, and DocumentsFromXML parses such text back
 * into new documents. The string indexer finds or appends elements, so reading an unknown name
 * grows the array.
 */
using System;
using System.Linq;
using System.Text;
using System.Security;
using System.Xml.Linq;
using System.Collections.Generic;

namespace EldaNix.Storage
{
    public class SettingsDocument : IComparable<SettingsDocument>
    {
        private string _name = "";
        private SettingsElement[] _elements = null;
        private bool _useRoamingProfile = true;       

        /// <summary>
        /// Starts unnamed with no elements, so the XML writers skip it until Name and Elements are
        /// set.
        /// </summary>
        public SettingsDocument()
            : this(string.Empty, null, true)
        {

        }

        public SettingsDocument(string name, SettingsElement[] elements, bool useRoamingProfile)
        {
            _name = name;
            _elements = elements;
            _useRoamingProfile = useRoamingProfile;
        }

        public SettingsElement[] Elements
        {
            get { return _elements; }
            set { _elements = value; }
        }

        public bool UseRoamingProfile
        {
            get { return _useRoamingProfile; }
            set { _useRoamingProfile = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Getting an element is find-or-create: the first element whose Name equals elementName is
        /// returned, and otherwise a new element with an empty value is appended and returned, so
        /// the caller can set Value on it directly.
        /// </summary>
        public SettingsElement this[string elementName]
        {
            get
            {
                // A null or empty array is replaced by a one-slot array holding the new element.
                if (this._elements == null || _elements.Length == 0)
                {
                    this._elements = new SettingsElement[1];
                    this._elements[0] = new SettingsElement(elementName, "");
                    return this._elements[0];
                }
                foreach (SettingsElement element in _elements)
                {
                    if (element.Name == elementName)
                    {
                        return element;
                    }
                }
                // Grows by one slot; for example, three elements become four, with the new one at
                // index 3.
                Array.Resize<SettingsElement>(ref _elements, _elements.Length + 1);
                _elements[_elements.Length - 1] = new SettingsElement(elementName, "");
                return _elements[_elements.Length - 1];
            }
        }

        /// <summary>
        /// Unlike the indexer, this check never adds an element.
        /// </summary>
        public bool Contains(string elementName)
        {
            if (_elements == null || _elements.Length == 0)
            {
                return false;
            }
            return _elements.Any(e => e.Name == elementName);
        }

        /// <summary>
        /// Orders documents by name with string.CompareTo, which is culture-sensitive, so both
        /// other and its Name must be non-null.
        /// </summary>
        public int CompareTo(SettingsDocument other)
        {
            return this.Name.CompareTo(other.Name);
        }

        /// <summary>
        /// With addXMLHeader, an XML declaration line comes before the root element.
        /// </summary>
        public static string DocumentsToXMLString(SettingsDocument[] documents, bool addXMLHeader)
        {
            StringBuilder returnValue = new StringBuilder();
            if (addXMLHeader)
            {
                returnValue.AppendFormat("<?xml version=\"1.0\" ?>{0}", Environment.NewLine);
            }
            returnValue.AppendLine("<EldaNixStorage Version=\"4.0\">");
            // Tracks the names already written so that a repeated name is skipped: for documents
            // A, B, A only the first A is kept.
            var addedDocNames = new List<string>(documents.Length);
            foreach (SettingsDocument doc in documents)
            {
                // Null, nameless and element-less documents are skipped, as is any name already
                // written.
                if (doc == null || doc.Elements == null || doc.Elements.Length == 0 || string.IsNullOrEmpty(doc.Name) || addedDocNames.Contains(doc.Name))
                {
                    continue;
                }
                string docXML = DocumentToXMLString(doc);
                // The name is recorded only after its XML is produced, so a document that yields
                // no text does not block a later one with the same name.
                if (docXML.Length > 0)
                {
                    addedDocNames.Add(doc.Name);
                    returnValue.AppendLine(docXML.Trim());
                }
            }
            returnValue.AppendLine("</EldaNixStorage>");
            return returnValue.ToString();
        }

        /// <summary>
        /// Returns an empty string for a null, unnamed or element-less document, which
        /// DocumentsToXMLString treats as nothing to add.
        /// </summary>
        public static string DocumentToXMLString(SettingsDocument doc)
        {
            if (doc == null || doc.Elements == null || doc.Elements.Length == 0 || string.IsNullOrEmpty(doc.Name))
            {
                return "";
            }
            StringBuilder returnValue = new StringBuilder();
            // Only line breaks and tabs are removed from the name; quotes, ampersands and angle
            // brackets are written as XML entities.
            returnValue.AppendFormat("<SettingsDocument Name=\"{0}\">{1}", SecurityElement.Escape(doc.Name.Replace("\r\n", "").Replace("\n", "").Replace("\t", "")), Environment.NewLine);
            foreach (SettingsElement element in doc.Elements)
            {
                // Null or unnamed elements are left out of the output.
                if (element == null || string.IsNullOrEmpty(element.Name))
                {
                    continue;
                }
                // Only CR, LF and spaces at the ends of the name are trimmed; inner ones are kept
                // and the rest is escaped.
                returnValue.AppendLine("<Element Name=\"" + SecurityElement.Escape(element.Name.Trim(new char[] { '\r', '\n', ' ' })) + "\">");
                // The value goes inside CDATA; any "]]>" in it is split across two CDATA
                // sections so the text still parses.
                returnValue.AppendLine("<![CDATA[" + element.Value.Trim(new char[] { '\r', '\n', ' ' }).Replace("]]>", "]]]]><![CDATA[>") + "]]>");
                returnValue.AppendLine("</Element>");
            }
            returnValue.AppendLine("</SettingsDocument>");
            return returnValue.ToString();
        }

        /// <summary>
        /// Returns null if the text fails to parse or holds no named SettingsDocument children of
        /// its root; the root's own name is not checked.
        /// </summary>
        public static SettingsDocument[] DocumentsFromXML(string xmlData)
        {
            List<SettingsDocument> returnValue = new List<SettingsDocument>();
            XDocument xDocument = null;
            try
            {
                xDocument = XDocument.Parse(xmlData);
            }
            catch
            {
                // Any parse exception is swallowed and reported as null.
                return null;
            }
            if (xDocument == null || xDocument.Elements().Count() <= 0)
            {
                return null;
            }
            // Only direct children of the root named SettingsDocument with a non-empty Name
            // attribute become documents; others are ignored.
            foreach (var docElement in xDocument.Root.Elements("SettingsDocument").Where(c => c.Attribute("Name") != null && c.Attribute("Name").Value.Length > 0).ToArray())
            {
                var settingsDoc = new SettingsDocument();
                settingsDoc.Name = docElement.Attribute("Name").Value;
                // Reading an element's Value joins the text of all its CDATA sections, so a value
                // written as ]]]]><![CDATA[> reads back as ]]>, and names and values lose leading
                // and trailing CR, LF and spaces, matching the writer.
                List<SettingsElement> settingsElementList = new List<SettingsElement>();
                foreach (var element in docElement.Elements("Element").OrderBy(c => c.Name))
                {
                    settingsElementList.Add(new SettingsElement(
                        element.Attribute("Name").Value.Trim(new char[] { '\r', '\n', ' ' }),
                        element.Value.Trim(new char[] { '\r', '\n', ' ' })));
                }
                settingsDoc.Elements = settingsElementList.ToArray();
                returnValue.Add(settingsDoc);
            }
            // Input with no usable documents gives null rather than an empty array.
            return returnValue.Count > 0 ? returnValue.ToArray() : null;
        }
    }
}
