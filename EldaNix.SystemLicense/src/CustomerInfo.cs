/*
 * Builds customer records from the XML attributes WID, CID and Name, returning an all-empty record
 * when WID is missing or empty.
 */
using System;
using System.Xml.Linq;
using EldaNix.Common;
using System.Security.Cryptography;

namespace EldaNix.SystemLicense
{
	public class CustomerInfo
	{
		public string ID
		{
			get;
			set;
		}

		public string CustomerId
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}

		#region Constructors

		public CustomerInfo()
			: this(String.Empty, String.Empty, String.Empty)
		{
		}

		public CustomerInfo(string id, string name, string customerId)
		{
			this.ID = id;
			this.Name = name;
			this.CustomerId = customerId;
		}

		#endregion Constructors

		public static CustomerInfo Parse(ref XElement e)
		{
			string id = e.Attribute("WID")?.Value ?? String.Empty;
			// Without a WID, CID and Name are ignored and the default constructor's empty strings
			// are returned.
			if (String.IsNullOrEmpty(id))
				return new CustomerInfo();
			string customerId = e.Attribute("CID")?.Value ?? String.Empty;
			// Name is HTML-decoded only when present and non-empty; otherwise it stays empty.
			string name = String.IsNullOrEmpty(e.Attribute("Name")?.Value) ? String.Empty : Utilities.HtmlDecode(e.Attribute("Name")?.Value ?? String.Empty);
			return new CustomerInfo(id, name, customerId);
		}
	}
}
