/*
 * Defines the event payloads for messaging. Adding or removing a recipient carries one recipient
 * and a Cancel flag. Sending carries subject, body, recipients and delivery settings, with
 * defaults filled in by the constructor. Clearing carries only a Cancel flag. AddRecipientArg
 * derives from RemoveRecipientArg, so it inherits both the recipient field and Cancel.
 */
using System;

namespace EldaNix.Windows.Forms.PAM.Messaging
{
    /// <summary>
    /// Recipient is a public field set once by the constructor; it can be null, since
    /// RemoveRecipientArg's parameterless constructor passes null.
    /// </summary>
    public abstract class SendMessageEventArg : EventArgs
    {
        public ListInfoBase Recipient;

        public SendMessageEventArg(ListInfoBase r)
        {
            Recipient = r;
        }
    }

    public class RemoveRecipientArg : SendMessageEventArg
    {
        public bool Cancel;

        /// <summary>
        /// Chains to this(null), so Recipient starts null and Cancel false.
        /// </summary>
        public RemoveRecipientArg()
            : this(null)
        {
        }

        public RemoveRecipientArg(ListInfoBase r)
            : base(r)
        {
            Cancel = false;
        }
    }

    /// <summary>
    /// Because this derives from RemoveRecipientArg, any type test for RemoveRecipientArg also
    /// matches an AddRecipientArg.
    /// </summary>
    public class AddRecipientArg : RemoveRecipientArg
    {
        public AddRecipientArg(ListInfoBase r)
            : base(r)
        {
            Cancel = false;
        }
    }

    public class SendMessageArg : EventArgs
    {
        public string Subject;
        public string Message;
        public ListInfoBase[] Recipients;
        public MessageType MessageType;
        public MessageType TellusMessageTargets;
        public MessageSeverity MessageSeverity;
        public string ExternalDestination;

        public bool AutoClearSender;
        public bool CloseHostingForm;

        /// <summary>
        /// Gives an empty subject and message, null Recipients and AutoClearSender false; the other
        /// fields get the main constructor's defaults.
        /// </summary>
        public SendMessageArg()
            : this("","",null,false)
        {
        }

        public SendMessageArg(string subject, string message, ListInfoBase[] recipients, bool autoClearSender)
        {
            Subject = subject;
            Message = message;
            Recipients = recipients;
            AutoClearSender = autoClearSender;
            // Defaults not taken from parameters: close the hosting form, no external destination,
            // TellusMessage for both type fields, and Medium severity.
            CloseHostingForm = true;
            ExternalDestination = "";
            MessageType = MessageType.TellusMessage;
            MessageSeverity = MessageSeverity.Medium;
            this.TellusMessageTargets = MessageType.TellusMessage;
        }
    }

    public class ClearMessageArg : EventArgs
    {
        public bool Cancel = false;

        public ClearMessageArg()
        {
            Cancel = false;
        }
    }
}
