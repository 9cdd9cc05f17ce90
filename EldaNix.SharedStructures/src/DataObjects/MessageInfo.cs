/*
 * Summarises a message for listings. It holds the ID, subject, sent time, severity, status, source
 * type, sending user, a length and an optional other destination with a destination count. The
 * parameterless constructor chains into the eight-argument one with placeholders: -1 ID, empty
 * subject, DateTime.MinValue, Sent and Unknown. The ten-argument constructor chains into the
 * eight-argument one and then adds the destination pair. MessageDetails derives from this class,
 * and each of its constructors picks one of these two.
 */
using System;

using EldaNix.Types.Enums;
using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class MessageInfo
    {
        private long id;
        private string subject;
        private DateTime sentDateTime;
        private Severities severity;
        private MessageStatus status;
        private MessageTypes sentFrom;
        private long messageLength;
        /// <summary>
        /// Can be null. The parameterless constructor passes null, so code reading Sender must
        /// allow for it.
        /// </summary>
        private MessageUserInfo fromUser;
        private string otherDestination;
        private int destinationCount;

        /// <summary>
        /// Defaults to Sent status, unlike MessageRecipient, which defaults to Queued.
        /// </summary>
        public MessageInfo()
            : this(-1, "", DateTime.MinValue, Severities.Informational, MessageStatus.Sent, MessageTypes.Unknown, null, 0)
        { 
        }

        /// <summary>
        /// Leaves otherDestination null and destinationCount 0. Only the ten-argument overload sets
        /// them.
        /// </summary>
        public MessageInfo(long id, string subject, DateTime sentTime, Severities severity, MessageStatus status, 
                                              MessageTypes sentFrom, MessageUserInfo sentBy, long messageLength)
        {
            this.id = id;
            this.subject = subject;
            this.sentDateTime = sentTime;
            this.severity = severity;
            this.status = status;
            this.sentFrom = sentFrom;
            this.fromUser = sentBy;
            this.messageLength = messageLength;
        }

        /// <summary>
        /// Chaining through the eight-argument constructor keeps the shared field assignments in
        /// one place. Only the two extra fields are set here, after the chained constructor has
        /// run.
        /// </summary>
        public MessageInfo(long id, string subject, DateTime sentTime, Severities severity, MessageStatus status,
                                              MessageTypes sentFrom, MessageUserInfo sentBy, long messageLength, string otherDestination, int destinationCount)
            : this(id, subject, sentTime, severity, status, sentFrom, sentBy, messageLength)
        {
            this.otherDestination = otherDestination;
            this.destinationCount = destinationCount;
        }
        
        
        #region Property declarations

        public long ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public DateTime SentDateTime
        {
            get { return sentDateTime; }
            set { sentDateTime = value; }
        }

        public Severities Severity
        {
            get { return severity; }
            set { severity = value; }
        }

        public MessageStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        public MessageTypes SentFrom
        {
            set { sentFrom = value; }
            get { return sentFrom; }
        }

        public MessageUserInfo Sender
        {
            get { return fromUser; }
            set { fromUser = value; }
        }

        /// <summary>
        /// Stored exactly as passed. Nothing here derives it from the subject or from
        /// MessageDetails.Message.
        /// </summary>
        public long MessageLength
        {
            get { return messageLength; }
            set { messageLength = value; }
        }

        public string OtherDestination
        {
            set { otherDestination = value; }
            get { return otherDestination; }
        }

        public int DestinationCount
        {
            set { destinationCount = value; }
            get { return destinationCount; }
        }
        #endregion
    }
}
