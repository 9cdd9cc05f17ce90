/*
 * Holds a user's ID, first and last name, time zone index, an active phone and a phone list, each
 * behind a read-write property. The parameterless form gives ID -1, empty names, index 85 and null
 * phones.
 */
using System;
using System.Collections.Generic;


namespace EldaNix.SharedStructures.DataObjects.Mobile
{
	/// <summary>
	/// Summary description for MobileUser.
	/// </summary>
	[Serializable]
	public class MobileUser
	{
		#region Variables

		private	long			lID;
		private	PhoneInfo		pActivePhone;
		private	List<PhoneInfo>	arrPhones;
		private	string			strFirstName	, strLastName;
		/// <summary>
		/// Always overwritten by the constructors; 85 matches the index that TellusExportUserInfo's
		/// parameterless constructor uses.
		/// </summary>
		private int				iTimeZoneIndex	= 85;

		#endregion

		public MobileUser()
		:this(-1, "", "", 85, null, null)
		{
		}

		public	MobileUser(long id, string fname, string lname, int timeZoneIndex, PhoneInfo active, List<PhoneInfo> allPhones)
		{
			lID = id;
			strFirstName = fname;
			strLastName = lname;
			iTimeZoneIndex = timeZoneIndex;
			// The active phone is kept apart from the list, and nothing checks that it is one of
			// the list's items.
			pActivePhone = active;
			arrPhones = allPhones;
		}
	
		#region Public Properties

		public long UserID
		{
			get {return lID;}
			set {lID = value;}
		}

		public PhoneInfo ActivePhone
		{
			get{return pActivePhone;}
			set{pActivePhone = value;}
		}

		public List<PhoneInfo> Phones
		{
			get
			{
				return arrPhones;
			}
			set
			{
				arrPhones = value;
			}
		}

		public int TimeZoneIndex
		{
			get
			{
				return iTimeZoneIndex;
			}
			set
			{
				iTimeZoneIndex = value;
			}
		}

		public string LastName
		{
			get{return strLastName;}
			set{strLastName = value;}
		}

		public string FirstName
		{
			get{return strFirstName;}
			set{strFirstName = value;}
		}

		#endregion
	}
}
