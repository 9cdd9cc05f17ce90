/*
 * Extends CalendarUser with first, last and organisation names and a subscription's ID, watermark,
 * timestamp and status. Every constructor ends in the ten-argument one, which hands only ID, login
 * name and server to the base, so LoginPassword and TimeZoneName start empty. The seven-argument
 * form leaves the names empty; the nine-argument and parameterless forms set the status to
 * Unknown.
 */
using System;

using EldaNix.Types.Consts;
using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.Calendar
{
	[Serializable]
	public class CalendarUserDetails : CalendarUser
	{
		public string FirstName;
		public string LastName;
		public string OrganisationName;
		public string SubscriptionID;
		public string Watermark;
		public DateTime Timestamp;
		public CalendarSubscriptionStatusFlags SubscriptionStatus;

		public CalendarUserDetails()
			: this(-1, "", null, "", "", DateTime.MinValue, "", "", "")
		{
		}

		public CalendarUserDetails(long tellusID, string loginName, CalendarServerBase serverInfo, string subscriptionID, string watermark, DateTime timestamp, CalendarSubscriptionStatusFlags subscriptionStatus)
			: this(tellusID, loginName, serverInfo, subscriptionID, watermark, timestamp, "", "", "", subscriptionStatus)
		{
		}

		public CalendarUserDetails(long tellusID, string loginName, CalendarServerBase serverInfo, string subscriptionID, string watermark, DateTime timestamp, string firstName, string lastName, string orgName)
			: this(tellusID, loginName, serverInfo, subscriptionID, watermark, timestamp, firstName, lastName, orgName, CalendarSubscriptionStatusFlags.Unknown)
		{
		}

		/// <summary>
		/// The typed serverInfo parameter selects CalendarUser's server overload, so even a null
		/// server causes no ambiguity.
		/// </summary>
		public CalendarUserDetails(long tellusID, string loginName, CalendarServerBase serverInfo, string subscriptionID, string watermark, DateTime timestamp, string firstName, string lastName, string orgName, CalendarSubscriptionStatusFlags subscriptionStatus) : base(tellusID, loginName, serverInfo)
		{
			this.SubscriptionID = subscriptionID;
			this.Watermark = watermark;
			this.Timestamp = timestamp;
			this.FirstName = firstName;
			this.LastName = lastName;
			this.OrganisationName = orgName;
			this.SubscriptionStatus = subscriptionStatus;
		}
	}
}
