/*
 * Turns one LDAP search result entry into plain strings and an optional user picture. The
 * constructor sets empty defaults and stores the image attribute name, then calls FlattenEntry
 * when an entry is given. FlattenEntry derives the three name properties from the entry's DN and
 * decodes each attribute value into Attributes. Values whose leading bytes match JPEG, PNG or BMP
 * are stored as empty strings. If such a value belongs to UserImageAttribute, its bytes are also
 * kept in UserImageRaw and UserImage.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;





namespace EldaNix.Operator.UnifiedDirectory.LDAP
{
	public class SearchResultEntryWrapper
	{
		private enum ImageType
		{
			None,
			JPEG,
			PNG,
			BMP,
			GIF
		}

		public string Name
		{
			get;
			set;
		}

		public string FriendlyName
		{
			get;
			set;
		}

		public string DistinguishedName
		{
			get;
			set;
		}

		public string UserImageAttribute
		{
			get;
			set;
		}

		public SearchResultEntry Entry
		{
			get;
			set;
		}

		public System.Drawing.Image UserImage
		{
			get;
			set;
		}

		public byte[] UserImageRaw
		{
			get;
			set;
		}

		public Dictionary<string, List<string>> Attributes
		{
			get;
			set;
		}

		public bool IsDetailedUserResponse
		{
			get;
			set;
		}

		public SearchResultEntryWrapper() : this(null, string.Empty, false)
		{
		}

		public SearchResultEntryWrapper(SearchResultEntry entry, string imageAttribute, bool isDetailedUserResponse)
		{
			Entry = entry;
			Name = string.Empty;
			FriendlyName = string.Empty;
			DistinguishedName = string.Empty;
			UserImageAttribute = imageAttribute;
			UserImage = null;
			UserImageRaw = new byte[0];
			Attributes = new Dictionary<string, List<string>>();
			IsDetailedUserResponse = isDetailedUserResponse;
			// With no entry, as from the parameterless constructor, every property keeps the empty
			// default set above.
			if (entry == null)
			{
				return;
			}
			FlattenEntry();
		}

		public override string ToString()
		{
			return DistinguishedName;
		}

		/// <summary>
		/// If decoding fails, the exception is swallowed and UserImage keeps its earlier value,
		/// while UserImageRaw already holds the bytes.
		/// </summary>
		private void CreateUserImage(byte[] rawImage)
		{
			MemoryStream memoryStream = null;
			try
			{
				memoryStream = new MemoryStream(rawImage);
				UserImage = Image.FromStream(memoryStream);
				// The image keeps reading from this stream, so it stays open with the image.
				memoryStream = null;
			}
			catch
			{
			}
			finally
			{
				if (memoryStream != null)
				{
					memoryStream.Close();
				}
			}
		}

		private string GetFriendlyName(string dn)
		{
			// Splits only on commas not escaped by a backslash, so "CN=Sales\, East,OU=Groups"
			// gives "CN=Sales\, East" and "OU=Groups".
			string[] array = Array.FindAll(Regex.Split(dn, @"(?<!\\),"), s => s.Length != 0);
			string[] array2 = array.Length switch
			{
				0 => null, 
				_ => array[0].Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries), 
			};
			// Takes the text after the first '=' of the first part and unescapes commas, giving
			// "Sales, East"; without a usable value it returns that part, or the whole DN if
			// nothing was split.
			return (array2 == null || array2.Length <= 1) ? (array.Length == 0 ? dn : array[0]) : array2[1].Replace("\\,", ",");
		}

		private ImageType GuessImageFormat(byte[] data)
		{
			// Each signature check needs at least two bytes, and the BMP check needs fourteen.
			if (data.Length != 0 && data.Length > 1)
			{
				if (data[0] == byte.MaxValue && data[1] == 216)
				{
					return ImageType.JPEG;
				}
				if (data.Length >= 14 && data[0] == 66 && data[1] == 77 && data[6] == 0 && data[7] == 0 && data[8] == 0 && data[9] == 0)
				{
					return ImageType.BMP;
				}
				if (data.Length > 8 && data[0] == 137 && data[1] == 80 && data[2] == 78 && data[3] == 71 && data[4] == 13 && data[5] == 10 && data[6] == 26 && data[7] == 10)
				{
					return ImageType.PNG;
				}
			}
			return ImageType.None;
		}

		private void FlattenEntry()
		{
			// Lower-cases and strips all spaces, so "CN=Front Desk, OU=Staff" becomes
			// "cn=frontdesk,ou=staff".
			Name = Entry.DistinguishedName.ToLower().Trim().Replace(" ", string.Empty);
			DistinguishedName = Entry.DistinguishedName;
			FriendlyName = GetFriendlyName(DistinguishedName);
			System.Collections.IDictionaryEnumerator attributesEnumerator = Entry.Attributes.GetEnumerator();
			while (attributesEnumerator.MoveNext())
			{
				DirectoryAttribute directoryAttribute = (DirectoryAttribute)attributesEnumerator.Value;
				string key = directoryAttribute.Name;
				System.Collections.IEnumerator enumerator = directoryAttribute.GetEnumerator();
				while (enumerator.MoveNext())
				{
					byte[] data = (byte[])enumerator.Current;
					string value = string.Empty;
					ImageType imageType = GuessImageFormat(data);
					switch (imageType)
					{
					case ImageType.PNG:
					case ImageType.JPEG:
					case ImageType.BMP:
						// The match ignores case, and when several image values match, the last
						// one wins.
						if (!string.IsNullOrEmpty(UserImageAttribute) && key.Equals(UserImageAttribute, StringComparison.CurrentCultureIgnoreCase))
						{
							UserImageRaw = data;
							CreateUserImage(data);
						}
						break;
					default:
						value = System.Text.Encoding.UTF8.GetString(data);
						break;
					}
					// Image values still add an empty entry, so each key's list keeps one slot per
					// value in server order.
					if (!Attributes.ContainsKey(key))
					{
						Attributes.Add(key, new List<string>(new string[1]
						{
							value
						}));
					}
					else
					{
						Attributes[key].Add(value);
					}
				}
			}
		}
	}
}
