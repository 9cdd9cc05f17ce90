/*
 * Extends the base server record with query credentials, URL and domain, a callback host, port and
 * secure flag, and an AllowAnySubject switch; the defaults are -1 for ID and port.
 */
namespace EldaNix.SharedStructures.Calendar
{
	using System;

	using Types.Enums;

	[Serializable]
	public class CalendarServer : CalendarServerBase
	{
		public string InternalVersion;
		public string QueryUsername;
		public string QueryPassword;
		public string QueryURL;
		public string QueryDomain;
		public string CallbackHost;
		public int CallbackPort;
		public bool CallbackMustBeSecure;
		public bool AllowAnySubject;

		public	CalendarServer()
			: this(-1, "", CalendarType.Unknown, "", "", "", "", "", "", -1, false, false)
		{
		}

		/// <summary>
		/// Five adjacent strings run username, password, URL, domain, host, so positional calls
		/// must keep that order.
		/// </summary>
		public	CalendarServer(long id, string name, CalendarType type, string internalVersion, string qUsername, string qPassword, string qUrl, string qDomain, string cHost, int cPort, bool cSecured, bool allowAnySubject)
			: base(id, name, type)
		{
			this.InternalVersion = internalVersion;
			this.QueryDomain = qDomain;
			this.QueryPassword = qPassword;
			this.QueryUsername = qUsername;
			this.QueryURL = qUrl;
			this.CallbackHost = cHost;
			this.CallbackPort = cPort;
			this.CallbackMustBeSecure = cSecured;
			this.AllowAnySubject = allowAnySubject;
		}
	}
}
