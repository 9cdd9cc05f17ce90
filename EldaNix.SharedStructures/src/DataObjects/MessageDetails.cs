/*
 * Extends MessageInfo with the message text and optional audio attachment data: format, length and
 * URL, all stored as strings. Each constructor passes the summary fields to a matching MessageInfo
 * constructor and sets only the extra fields itself. The parameterless constructor fills
 * placeholders: -1 ID, empty strings, DateTime.MinValue, Sent status, Unknown source, no sender
 * and length 0.
 */
using System;

using EldaNix.Types.Enums;
using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class MessageDetails:MessageInfo

    {
        #region Class variables

        private string message;
        private string audioFileFormat;
        private string audioFileLength;
        private string audioUrl;

        #endregion

        #region Constructors

        /// <summary>
        /// Uses the shortest constructor, so the audio fields and the base's other-destination
        /// fields stay null or zero.
        /// </summary>
        public MessageDetails()
            : this(-1, "", "", DateTime.MinValue, Severities.Informational, MessageStatus.Sent, MessageTypes.Unknown, null, 0)
        {

        }

        /// <summary>
        /// Text-only form. Audio fields are left null, and the base's otherDestination and
        /// destinationCount stay null and 0.
        /// </summary>
        public MessageDetails(long id, string subject, string message, DateTime sentTime, Severities severity, MessageStatus status, 
                        MessageTypes sentFrom, MessageUserInfo sentBy, long messageLength)
            : base(id, subject, sentTime, severity, status, sentFrom, sentBy, messageLength)
        {
            this.message = message;
        }

        /// <summary>
        /// Used when the message went to a destination besides users. The extra pair is forwarded
        /// to the ten-argument MessageInfo constructor.
        /// </summary>
        public MessageDetails(long id, string subject, string message, DateTime sentTime, Severities severity, MessageStatus status,
                        MessageTypes sentFrom, MessageUserInfo sentBy, long messageLength, string otherDestination, int destinationCount)
            : base(id, subject, sentTime, severity, status, sentFrom, 
            sentBy, messageLength, otherDestination, destinationCount)
        {
            this.message = message;
        }

        /// <summary>
        /// The audio form goes through the eight-argument base constructor, so otherDestination
        /// stays null and destinationCount stays 0. A message built this way cannot carry both
        /// audio and an other-destination in one call; set the properties afterwards if both are
        /// needed.
        /// </summary>
        public MessageDetails(long id, string subject, string message, DateTime sentTime, Severities severity, MessageStatus status,
                        MessageTypes sentFrom, MessageUserInfo sentBy, string audioFormat, string audioLength,
                        string audioURL, long messageLenght)
            : base(id, subject, sentTime, severity, status, sentFrom, sentBy, messageLenght)
        {
            this.message = message;
            audioFileFormat = audioFormat;
            audioFileLength = audioLength;
            audioUrl = audioURL;
        }
        #endregion

        #region Accessors

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public string AudioFileFormat
        {
            get { return audioFileFormat; }
            set { audioFileFormat = value; }
        }

        public string AudioFileLength
        {
            get { return audioFileLength; }
            set { audioFileLength = value; }
        }

        public string AudioUrl
        {
            get { return audioUrl; }
            set { audioUrl = value; }
        }
        
        #endregion

    }
}
