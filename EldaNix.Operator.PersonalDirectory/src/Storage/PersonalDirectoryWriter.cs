/*
 * Saves directory items as a PersonalDirectory XML document, AES-encrypted unless encrypt is
 * false, then stores entries.GetHashCode() as text in the hash stream for the reader's GetHash.
 * The provider's streams are closed whether or not saving succeeds.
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
	public class PersonalDirectoryWriter : IPersonalDirectoryWriter
	{
		private readonly IStreamProvider _streamProvider;

		public PersonalDirectoryWriter(IStreamProvider streamProvider)
		{
			_streamProvider = streamProvider;
		}

		public void Write(IEnumerable<IUnifiedDirectoryResultItem> entries, bool encrypt = true)
		{
			// The save stream truncates the file, and the first using block disposes it.
			var stream = _streamProvider.SaveFileStream();
            var hashStream = _streamProvider.HashStream();
			var saved = false;
			try
			{
				using (StreamWriter writer = new StreamWriter(stream))
				{
					Write(entries, writer, encrypt);
				}
				saved = true;

                // Truncating first matters: writing "42" over "123456789" would otherwise read
                // back as "423456789".
                hashStream.SetLength(0);
                using (StreamWriter writer = new StreamWriter(hashStream))
                {
                    Write(entries.GetHashCode(), writer);
                }
			}
			catch
			{
				// A failed write of the entries reaches the caller. The hash file only marks changes,
				// and a path without ".xml" names the open data file itself, so it may be missing.
				if (!saved)
					throw;
			}
			finally
			{
				_streamProvider.Close();
			}
		}

        private void Write(int hash, StreamWriter writer) 
        {
            writer.Write(hash);
        }

		private void Write(IEnumerable<IUnifiedDirectoryResultItem> entries, StreamWriter writer, bool encrypt = true)
		{
			var document =
				 new XElement("PersonalDirectory");

			var doc = new XDocument(document);

			foreach (var entry in entries)
			{
				var e = new XElement("Entry");
				if (entry.Searchables == null)
				{
					document.Add(e);
					continue;
				}

				foreach (var searchable in entry.Searchables)
				{
					// Only these four search types become attributes. Cn is rebuilt by
					// ToCommonName, and a repeated type overwrites the earlier value.
					switch (searchable.SearchType)
					{
						case WellKnownSearchType.Cn:
							e.SetAttributeValue("CommonName", ToCommonName(entry));
							break;
						case WellKnownSearchType.Firstname:
							e.SetAttributeValue("Firstname", searchable.Result.Data);
							break;
						case WellKnownSearchType.Lastname:
							e.SetAttributeValue("Lastname", searchable.Result.Data);
							break;
						case WellKnownSearchType.PhoneNumber:
							e.SetAttributeValue("PhoneNumber", searchable.Result.Data);
							break;
					}
				}
				// A null value removes the attribute, and the reader treats a missing Notes as
				// empty.
				e.SetAttributeValue("Notes", entry.Notes);
				e.SetAttributeValue("Version", 1);

				document.Add(e);
			}

			var xmlData = doc.ToString();
			// XDocument.ToString omits the XML declaration, so unencrypted output starts with
			// "<PersonalDirectory" and matches the reader's "<Pers" check.
			writer.Write(encrypt ? xmlData.AesEncrypt() : xmlData);
		}


		/// <summary>
		/// Uses the Cn data when it is non-empty, otherwise "Lastname Firstname", for example "Berg
		/// Ann". With only Firstname "Ann", joining null and "Ann" gives " Ann", which trims to
		/// "Ann", and with neither name the result is empty.
		/// </summary>
		private static string ToCommonName(IUnifiedDirectoryResultItem entry)
		{
			var data = entry.Searchables?.FirstOrDefault(x => x.SearchType == WellKnownSearchType.Cn)?.Result.Data;
			if (!string.IsNullOrEmpty(data))
				return data;

			var lastname = entry.Searchables?.FirstOrDefault(x => x.SearchType == WellKnownSearchType.Lastname)?.Result.Data;
			var firstname = entry.Searchables?.FirstOrDefault(x => x.SearchType == WellKnownSearchType.Firstname)?.Result.Data;

			if (!string.IsNullOrEmpty(lastname))
			{
				data = lastname;
			}                                

			if (!string.IsNullOrEmpty(firstname))
			{
				data = string.Join(" ", data, firstname);
			}

			return data?.Trim() ?? string.Empty;
		}
	}
}
