/*
 * Links one recipient user to a message ID and tracks a per-recipient delivery status. The
 * constructor replaces a null recipient with a new TellusSearchUserInfo, so a freshly built object
 * always has a Recipient. The parameterless form uses -1 for the message ID and Queued as the
 * status.
 */
using System;

using EldaNix.Types.Enums;
using EldaNix.SharedStructures.Utilities;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]
    public class MessageRecipient
    {
        #region Class variables

        private TellusSearchUserInfo pRecipient;
        private long lMessageID;
        private MessageStatus eMessageStatus;

        #endregion

        #region Constructors

        public MessageRecipient()
            : this(null, -1, MessageStatus.Queued)
        { }

        public MessageRecipient(TellusSearchUserInfo reciver, long messageID, MessageStatus status)
        {
            // This guarantee is what Message.RecipientIDs relies on when it reads Recipient.ID for
            // each entry. The Recipient setter below stores whatever it is given, including null.
            pRecipient = reciver == null ? new TellusSearchUserInfo() : reciver;
            lMessageID = messageID;
            eMessageStatus = status;
        }

        #endregion

        #region Accessors

        public TellusSearchUserInfo Recipient
        {
            set { pRecipient = value; }
            get { return pRecipient; }
        }

        public long MessageID
        {
            set { lMessageID = value; }
            get { return lMessageID; }
        }

        public MessageStatus MessageStatus
        {
            set { eMessageStatus = value; }
            get { return eMessageStatus; }
        }

        #endregion
    }
}
