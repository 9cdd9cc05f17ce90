/*
 * Holds one message as a serializable data object. It carries the title, body, send time,
 * severity, sending user ID, source and destination types, an external destination string, a
 * status and a list of recipients. The parameterless constructor chains into the full one with
 * placeholder values: -1 IDs, empty strings, DateTime.MinValue, Informational severity and Unknown
 * types. The full constructor replaces a null recipient list with an empty one. Properties are
 * plain wrappers over the fields, and RecipientIDs is computed from the recipient list on every
 * read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class Message
    {
        #region Class variables

        private long lID;
        private string strTitle;
        private string strMessage;
        private DateTime dtSendTime;
        private Severities eSeverity;
        private long lSendingUserID;
        private MessageTypes eMessageSource;
        private MessageTypes eDestination;
        /// <summary>
        /// No constructor assigns the status, so it keeps the enum's zero value until MessageStatus
        /// is set.
        /// </summary>
        private MessageStatus eStatus;
        private string strExternalDestination;
        /// <summary>
        /// Starts non-null through either constructor, because a null argument is replaced with a
        /// new empty list.
        /// </summary>
        private List<MessageRecipient> pRecipients;

        #endregion

        #region Constructors

        public Message()
            : this(-1, 
            "", 
            "", 
            DateTime.MinValue, 
            Severities.Informational, 
            -1, 
            MessageTypes.Unknown, 
            MessageTypes.Unknown, 
            "",
            null)
        { }

        public Message(long id, string title, string message, DateTime sendTime, Severities severity, long sendingUserID,
            MessageTypes messageSource, MessageTypes destination, string externalDestination, List<MessageRecipient> recipients)
        {
            lID = id;
            strTitle = title;
            strMessage = message;
            dtSendTime = sendTime;
            eSeverity = severity;
            lSendingUserID = sendingUserID;
            eMessageSource = messageSource;
            eDestination = destination;
            strExternalDestination = externalDestination;
            // Replacing null here lets RecipientIDs and callers read Count without a null check on
            // a freshly built message. A list that is passed in is stored by reference, not
            // copied.
            pRecipients = recipients == null ? new List<MessageRecipient>() : recipients;
        }

        #endregion

        #region Accessors

        public long ID
        {
            set { lID = value; }
            get { return lID; }
        }

        public string Title
        {
            set { strTitle = value; }
            get { return strTitle; }
        }

        public string MessageBody
        {
            set { strMessage = value; }
            get { return strMessage; }
        }

        public DateTime SendTime
        {
            set { dtSendTime = value; }
            get { return dtSendTime; }
        }

        public Severities Severity
        {
            set { eSeverity = value; }
            get { return eSeverity; }
        }

        public long SendingUserID
        {
            set { lSendingUserID = value; }
            get { return lSendingUserID; }
        }

        public MessageTypes MessageSource
        {
            set { eMessageSource = value; }
            get { return eMessageSource; }
        }

        public MessageTypes Destination
        {
            set { eDestination = value; }
            get { return eDestination; }
        }

        public string ExternalDestination
        {
            set { strExternalDestination = value; }
            get { return strExternalDestination; }
        }

        public List<MessageRecipient> Recipients
        {
            set { pRecipients = value; }
            get { return pRecipients; }
        }

        public MessageStatus MessageStatus
        {
            set { eStatus = value; }
            get { return eStatus; }
        }

        /// <summary>
        /// XmlIgnore keeps this derived array out of XML output, since it has no setter and can be
        /// rebuilt from Recipients.
        /// </summary>
        [XmlIgnore]
        public Int64[] RecipientIDs
        {
            get
            {
                // Builds a new array on each read, in list order; for example, recipients whose
                // IDs are 7 and 9 give [7, 9]. An empty list gives an empty array.
                long[] arrRet = new long[pRecipients.Count];
                for (int x = 0; x < pRecipients.Count; x++)
                {
                    arrRet[x] = pRecipients[x].Recipient.ID;
                }
                return arrRet;
            }
        }
        #endregion
    }
}
