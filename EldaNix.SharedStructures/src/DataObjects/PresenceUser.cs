/*
 * Holds a user's account data together with the user's node and number translator, built either
 * from constructor arguments or from one database row. FromDataRow reads the user columns itself
 * and hands the same row to NumberTranslator.FromDataRow and NodeInfo.FromDataRow, so the row must
 * carry the node and translator columns as well. Timezone data are kept as an index plus a display
 * name, with GMTString as the named default.
 */
using System;
using System.Data;

using EldaNix.Common;

using EldaNix.SharedStructures.Utilities;
using EldaNix.SharedStructures.DataObjects;

namespace EldaNix.SharedStructures.DataObjects
{
	public class PresenceUser
	{
		#region Constructors

		/// <summary>
		/// All constructors end in the full one, so a default user has IDs and timezone index -1,
		/// empty strings, and no node or translator.
		/// </summary>
		public PresenceUser() :
			this( -1, -1, "", "", "", "", "", null, null, -1, "", "" )
		{
		}

		
		public PresenceUser( long uid, long orgID, string username,
			string email, string language, string firstName,
			string lastName, NodeInfo nodeInfo, NumberTranslator translator,
			int timezoneIndex, string timezoneName, string settingsXML )
		{
			this.userID					= uid;
			this.organisationID			= orgID;
			this.username				= username;
			this.email					= email;
			this.language				= language;
			this.firstName				= firstName;
			this.lastName				= lastName;
			this.nodeInfo				= nodeInfo;
			this.translator				= translator;
			this.timezoneIndex			= timezoneIndex;
			this.timezoneName			= timezoneName;
			this.applicationSettingsXML	= settingsXML;
		}

		#endregion


		#region Methods

		/// <summary>
		/// UserID, TimeZoneIndex and OrganisationID are read through the indexer and converted
		/// directly, so they must be present and not null. The text columns go through
		/// DataHelper.SafeGetValueFromRow.
		/// </summary>
		public static PresenceUser FromDataRow( DataRow row )
		{
			PresenceUser	info		= new PresenceUser();

			string sID					= DataHelper.SafeGetValueFromRow( row, "ID" );
			if( sID.Length <= 0 )
				sID						= DataHelper.SafeGetValueFromRow( row, "OperatorID" );

			NumberTranslator translator	= NumberTranslator.FromDataRow( row );
			// Shares the row with NodeInfo.FromDataRow, which tries ID before NodeID, so if the
			// row has an ID column the node takes its ID from that column too.
			NodeInfo ninfo				= NodeInfo.FromDataRow( row );

			info.userID					= Convert.ToInt64( row[ "UserID" ] );
			info.timezoneIndex			= Convert.ToInt32( row[ "TimeZoneIndex" ] );
			info.organisationID			= Convert.ToInt64( row[ "OrganisationID" ] );
			info.firstName				= DataHelper.SafeGetValueFromRow( row, "FirstName" );
			// The last name comes from the SurName column and the user name from LoginName.
			info.lastName				= DataHelper.SafeGetValueFromRow( row, "SurName" );
			info.username				= DataHelper.SafeGetValueFromRow( row, "LoginName" );
			info.email					= DataHelper.SafeGetValueFromRow( row, "EMail" );
			info.language				= DataHelper.SafeGetValueFromRow( row, "Language" );
			info.timezoneName			= DataHelper.SafeGetValueFromRow( row, "TimeZoneName" );
			info.applicationSettingsXML	= DataHelper.SafeGetValueFromRow( row, "AppSettings" );
			info.nodeInfo				= ninfo;
			info.translator				= translator;

			return info;
		}

		#endregion


		#region Properties

		public long UserID
		{
			get { return userID; } 
			set { userID = value; }
		}

		public long OrganisationID
		{
			get { return organisationID; }
			set { organisationID = value; }
		}

		public string Username
		{
			get { return username; }
			set { username = value; }
		}
		
		public string Email
		{
			get { return email; }
			set { email = value; }
		}
		
		public string Language
		{
			get { return language; }
			set { language = value; }
		}
		
		public string FirstName
		{
			get { return firstName; }
			set { firstName = value; }
		}
		
		public string LastName
		{
			get { return lastName; }
			set { lastName = value; }
		}
		
		public NodeInfo NodeInfo
		{
			get { return nodeInfo; }
			set { nodeInfo = value; }
		}

		public NumberTranslator Translator
		{
			get { return translator; }
			set { translator = value; }
		}

		public int TimezoneIndex
		{
			get { return timezoneIndex; }
			set { timezoneIndex = value; }
		}

		public string TimezoneName
		{
			get { return timezoneName; }
			set { timezoneName = value; }
		}

		public string ApplicationSettingsXML
		{
			get { return applicationSettingsXML; }
			set { applicationSettingsXML = value; }
		}

		/// <summary>
		/// Timezone name used as the initial value of timezoneName; it pairs with the index 85 set
		/// beside it.
		/// </summary>
		public static readonly string GMTString = "(GMT) Greenwich Mean Time : Dublin, Edinburgh, Lisbon, London";

		#endregion


		#region Members

		private long		userID				= -1;
		private long		organisationID		= -1;
		private string		username			= "";
		private string		email				= "";
		private string		language			= "";
		private string		firstName			= "";
		private string		lastName			= "";
		private int			timezoneIndex		= 85;
		private string		timezoneName		= GMTString;
		private NodeInfo	nodeInfo			= null;
		private NumberTranslator translator		= null;
		private string		applicationSettingsXML = "";

		#endregion
	}
}
