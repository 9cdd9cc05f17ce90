/*
 * Loads the stored personal directory and returns it as a sorted list of directory items. LoadXml
 * reads the whole data stream as text, parses it directly when it looks like XML, and otherwise
 * tries AES decryption and then DES with the provider's Key. ParseXml maps each Entry element to a
 * PersonalDirectoryEntry. At each stage a failure gives an empty document or an empty list instead
 * of an exception. GetHash separately reads back the integer that the writer stores in the hash
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Cryptography;

using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;


namespace EldaNix.Operator.PersonalDirectory.Storage
{
	public class PersonalDirectoryReader : IPersonalDirectoryReader
	{
		private readonly IStreamProvider _streamProvider;

		public PersonalDirectoryReader(IStreamProvider streamProvider)
		{
			_streamProvider = streamProvider;
		}

		public List<IUnifiedDirectoryResultItem> Read()
		{
			var xdoc = LoadXml();
			return ParseXml(xdoc);
		}

        /// <summary>
        /// Returns the hash stream's text parsed as an Int32, so "-42" gives -42, while a missing
        /// stream, "abc", empty text or a read error all give 0.
        /// </summary>
        public int GetHash() 
        {
            Stream s = _streamProvider.HashStream();

            if (s != null) 
            {
                try
                {
                    string fromStream = null;
                    using (StreamReader reader = new StreamReader(s))
                    {
                        fromStream = reader.ReadToEnd();
                    }

                    int hash; 
                    if (Int32.TryParse(fromStream, out hash))
                    {
                        return hash;
                    }
                }
                catch {}       
            }

            return 0;
        }

		private XDocument LoadXml()
		{
			XDocument doc = new XDocument();
			// The data stream is opened with write access; a null provider or a null stream gives
			// an empty document.
			Stream s = _streamProvider?.OpenFileStream(true);

			if (s == null)
				return doc;

			string fileData;
			using (var reader = new StreamReader(s))
				fileData = reader.ReadToEnd();

			// Whitespace-only content gives a document with no root, which ParseXml turns into an
			// empty list.
			if (string.IsNullOrWhiteSpace(fileData))
				return new XDocument();

			// Detect if encrypted or not
			if (fileData.StartsWith("<?xml", StringComparison.InvariantCultureIgnoreCase) || fileData.StartsWith("<Pers", StringComparison.InvariantCultureIgnoreCase))
			{
				// The prefix test ignores case, so "<?XML" also counts as plain XML; a parse error
				// leaves the empty document.
				try
				{
					doc = XDocument.Parse(fileData);
				}
				catch { }
			}
			else
			{
				try
				{
					// DES is tried only when AES returns null or empty text; if AES throws, the
					// catch skips DES and the document stays empty.
					var xmlData = fileData.AesDecrypt();
					if (string.IsNullOrEmpty(xmlData))
						xmlData = fileData.DESDecrypt(_streamProvider.Key);
					if (!string.IsNullOrWhiteSpace(xmlData))
						doc = XDocument.Parse(xmlData);
				}
				catch { }
			}

			_streamProvider?.Close();
			return doc;
		}

		/// <summary>
		/// Any parse error, including a missing root element, drops the
		/// whole list and returns it empty.
		/// </summary>
		private List<IUnifiedDirectoryResultItem> ParseXml(XDocument doc)
		{
			try
			{
				if (doc == null)
					return new List<IUnifiedDirectoryResultItem>();

				// Entries are sorted by Lastname, then Firstname, then PhoneNumber, and a missing
				// attribute sorts as an empty string, so an entry without Lastname comes before
				// "Berg".
				return new List<IUnifiedDirectoryResultItem>(
					doc.Element("PersonalDirectory")
					   .Elements("Entry")
					   .OrderBy(x => x.Attribute("Lastname")?.Value ?? string.Empty)
					   .ThenBy(x => x.Attribute("Firstname")?.Value ?? string.Empty)
					   .ThenBy(x => x.Attribute("PhoneNumber")?.Value ?? string.Empty)
					   .Select(x =>
						{
							var entry = new PersonalDirectoryEntry();
							// Each entry gets four searchables in a fixed order, with an empty
							// string for any missing attribute.
							entry.Searchables = new List<ISearchable>
							{
								new Searchable { SearchType = WellKnownSearchType.Cn, Result = new SearchableResult { Data = x.Attribute("CommonName") != null ? x.Attribute("CommonName").Value : string.Empty } },
								new Searchable { SearchType = WellKnownSearchType.Firstname, Result = new SearchableResult { Data = x.Attribute("Firstname") != null ? x.Attribute("Firstname").Value : string.Empty } },
								new Searchable { SearchType = WellKnownSearchType.Lastname, Result = new SearchableResult { Data = x.Attribute("Lastname") != null ? x.Attribute("Lastname").Value : string.Empty } },
								new Searchable { SearchType = WellKnownSearchType.PhoneNumber, Result = new SearchableResult { Data = x.Attribute("PhoneNumber") != null ? x.Attribute("PhoneNumber").Value : string.Empty } }
							};

							// Even an empty PhoneNumber attribute yields a Home phone with an
							// empty number; only a missing attribute gives NullPhone.
							entry.PhoneNumber = x.Attribute("PhoneNumber") != null ?
								new UnifiedDirectoryPhone(PhoneType.Home, x.Attribute("PhoneNumber").Value) : UnifiedDirectoryPhone.NullPhone;
							// The Type name is matched ignoring case; a missing or unknown name
							// gives PersonalDirectory.
							UnifiedDirectoryType type;
							entry.Type = x.Attribute("Type") != null && Enum.TryParse(x.Attribute("Type").Value, true, out type) ? type : UnifiedDirectoryType.PersonalDirectory;
							entry.Notes = x.Attribute("Notes")?.Value ?? string.Empty;

							return entry;
						}).ToArray());
			}
			catch {}
			return new List<IUnifiedDirectoryResultItem>();
		}
	}
}
