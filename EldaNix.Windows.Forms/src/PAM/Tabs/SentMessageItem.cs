/*
 * Holds one sent message's importance, status, subject, text, send time and delivery targets as
 * plain settable properties; the two shorter constructors chain into the full one, so unset values
 * default to Normal importance, Read status and web-client delivery only.
 */
using System;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
	public class SentMessageItem
	{
		public enum Importance {Low, Normal, High};
		public enum Status {New, Read};

		public Object Tag = null;
		internal DataGridViewRow Row = null;

		private Importance importance;
		private Status status;
		private string subject;
		private string message;
		private DateTime sentAt;
		private bool targetWebClient;
		private bool targetSMS;
		private bool targetEmail;
		private string fullName;

		/// <summary>
		/// Uses an empty subject and message and DateTime.MinValue as the send time, so a default
		/// item has no real timestamp.
		/// </summary>
		public SentMessageItem () 
			: this (Importance.Normal, Status.Read, "", "", DateTime.MinValue, true, false, false)
		{
		}

		public SentMessageItem (string subject, string message, DateTime sentAt) 
			: this (Importance.Normal, Status.Read, subject, message, sentAt, true, false, false)
		{
		}

		public SentMessageItem(Importance importance, Status status, string subject, string message, DateTime sentAt, bool targetWeb, bool targetSMS, bool targetEmail)
		{
			this.importance=importance;
			this.status=status;
			this.subject=subject;
			this.message=message;
			this.sentAt=sentAt;
			this.targetWebClient=targetWeb;
			this.targetSMS=targetSMS;
			this.targetEmail=targetEmail;
			// FullName is not a constructor parameter, so every constructor starts it empty; it
			// can only be set through the FullName property.
			this.fullName="";
		}

		public Importance ImportanceFlag
		{
			get {return importance;}
			set {importance=value;}
		}

		public Status StatusFlag  
		{
			get {return status;}
			set {status=value;}
		}

		public string FullName
		{
			get {return fullName;}
			set {fullName=value;}
		}

		public string Subject
		{
			get {return subject;}
			set {subject = value;}
		}

		public string Message 
		{
			get {return message;}
			set {message=value;}
		}
		
		public DateTime SentAt  
		{
			get { return sentAt;}
			set {sentAt=value;}
		}

		/// <summary>
		/// The three target flags are independent, so any combination, including none or all, can
		/// be set.
		/// </summary>
		public bool TargetWebClient  
		{
			get{return targetWebClient;}
			set {targetWebClient = value;}
		}

		public bool TargetSMS  
		{
			get{return targetSMS;}
			set {targetSMS = value;}
		}

		public bool TargetEmail  
		{
			get{return targetEmail;}
			set {targetEmail = value;}
		}
	}
}
