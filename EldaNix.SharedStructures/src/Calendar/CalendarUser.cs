/*
 * Holds a user's ID, calendar login, password, time zone name and server. Every constructor ends
 * in the five-argument one, which fills omitted values with empty strings or a null server.
 */
namespace EldaNix.SharedStructures.Calendar
{
	using System;

	using EldaNix.Types.Consts;

	[Serializable]
	public class CalendarUser
	{
		/// <summary>
		/// Always overwritten by the constructors.
		/// </summary>
		public long TellusID = -1;
		public string LoginName;
		public string LoginPassword;
		public string TimeZoneName;
		public CalendarServerBase ServerInfo;

		public CalendarUser()
			:this(-1, string.Empty, string.Empty)
		{
		}

		public CalendarUser(long tellusID, string loginName)
			:this(tellusID, loginName, string.Empty, string.Empty)
		{
		}

		public CalendarUser(long tellusID, string loginName, string loginPwd)
			:this(tellusID, loginName, loginPwd, string.Empty)
		{
		}

		public CalendarUser(long tellusID, string loginName, string loginPwd, string tzName)
			:this(tellusID, loginName, loginPwd, tzName, null)
		{
		}

		/// <summary>
		/// A bare null as third argument of a three-argument call matches both this overload and
		/// the password overload, so it needs a cast.
		/// </summary>
		public CalendarUser(long tellusID, string loginName, CalendarServerBase serverInfo)
			:this(tellusID, loginName, string.Empty, serverInfo)
		{
		}

		public CalendarUser(long tellusID, string loginName, string loginPwd, CalendarServerBase serverInfo) : this(tellusID, loginName, loginPwd, string.Empty, serverInfo)
		{
		}

		public CalendarUser(long tellusID, string loginName, string loginPwd, string tzName, CalendarServerBase serverInfo)
		{
			TellusID = tellusID;
			LoginName = loginName;
			LoginPassword = loginPwd;
			TimeZoneName = tzName;
			ServerInfo = serverInfo;
		}
	}
}
