using System.Collections.Generic;

namespace EldaNix.Operator.Interfaces
{
	/// <summary>
	/// Base interface for info about an email/instant message. Used by the EventSink.RequestSendMessage Event to commit the operator settings concerning a message that has to be send
	/// </summary>
	public interface IMessageDetails
	{
		/// <summary>
		/// List of receipients for the message
		/// </summary>
		List<IMessageRecipient> Recipients
		{
			get;
			set;
		}

		/// <summary>
		/// The message subject. Not used for instant messages
		/// </summary>
		string Subject
		{
			get;
			set;
		}

		/// <summary>
		/// The message body (c# string, \n separated lines)
		/// </summary>
		string Body
		{
			// Lines are separated by "\n" only, and receivers convert the separators if they need
			// another form.
			get;
			set;
		}

		/// <summary>
		/// Set to true to mark the mail as IMPORTANT (first recipient style for ALL recipients!)
		/// </summary>
		bool Important
		{
			// Importance applies to the whole message, not to single recipients.
			get;
			set;
		}

		/// <summary>
		/// Clears the properties (but not the recipient list!) to be used again with a new object
		/// </summary>
		void Clear();
	}
}
