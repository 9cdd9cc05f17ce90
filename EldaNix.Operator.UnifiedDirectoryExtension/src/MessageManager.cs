/*
 * Builds a mailto URI whose subject and body come from a message template filled with call and
 * recipient data. The public overloads pick a template and choose the call part, and the private
 * formatter encodes the text and substitutes the macros. The recipient names are kept in fields
 * between those steps, so a call must store them before the private formatter reads them.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Text;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;


namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    public class MessageManager
    {
        public const string MESSAGE_MACRO_NUMBER = "{NUMBER}";
        public const string MESSAGE_MACRO_NAME = "{NAME}";
        public const string MESSAGE_MACRO_USER = "{USER}";
        public const string MESSAGE_MACRO_RCPTFN = "{RCPTFN}";
        public const string MESSAGE_MACRO_RCPTLN = "{RCPTLN}";

        private IUserSettings _userSettings;

        private string _recipientFirstName;
        private string _recipientLastName;

        public MessageManager(IUserSettings userSettings)
        {
            _userSettings = userSettings;
        }

        /// <summary>
        /// Uses the first template marked IsDefault; when none is marked, the template is null and
        /// the result is the bare address.
        /// </summary>
        public string FormatMessage(CallStateSnapshot callState, string emailAddress, string firstName, string lastName)
        {
            if (_userSettings.MessageTemplates is null || _userSettings.MessageTemplates.Count == 0)
            {
                return FormatMessage(callState, emailAddress, firstName, lastName, null);
            }
            else
            {
                var template = _userSettings.MessageTemplates.FirstOrDefault(x => x.IsDefault);
            
                return FormatMessage(callState, emailAddress, firstName, lastName, template);
            }
        }
        
        public string FormatMessage(CallStateSnapshot callState, string emailAddress, string firstName, string lastName, IMessageTemplate template)
        {
            _recipientFirstName = firstName;
            _recipientLastName = lastName;

            // Without a template the plain address is returned, with no mailto scheme.
            if (template is null)
                return emailAddress;
            
            var subject = template.Subject;
            var body = template.Body;

            // The A part takes precedence over the B part; if the snapshot has neither, subject
            // and body go out unchanged, with neither encoding nor macro substitution.
            if (callState != null)
            {
                if (callState.APart != null)
                {
                    subject = FormatMessage(callState.APart, subject);
                    body = FormatMessage(callState.APart, body);
                }
                else if (callState.BPart != null)
                {
                    subject = FormatMessage(callState.BPart, subject);
                    body = FormatMessage(callState.BPart, body);
                }
            }
            else
            {
                // With no call, the number and name macros are replaced with empty strings.
                subject = FormatMessage(subject, string.Empty, string.Empty);
                body = FormatMessage(body, string.Empty, string.Empty);
            }

            var sb = new StringBuilder();
            // The address itself is not encoded, and the "?" is written even if subject and body
            // are both empty.
            sb.AppendFormat("mailto:{0}?", emailAddress);

            if (!string.IsNullOrEmpty(subject)) sb.AppendFormat("subject={0}", subject);
            // The "&" separator appears only when a subject was written before the body.
            if (!string.IsNullOrEmpty(body)) sb.AppendFormat("{0}body={1}", !string.IsNullOrEmpty(subject) ? "&" : string.Empty, body);

            return sb.ToString();
        }

        private string FormatMessage(ICallInfo callInfo, string template)
        {
            return FormatMessage(template, callInfo.CallingNumber, callInfo.Name);
        }

        /// <summary>
        /// Encoding runs before the macros are replaced, so the inserted values go in as given; the
        /// macros contain no "@", space or newline, so they survive the encoding. Example: "Call
        /// {NUMBER}" with caller "5551234" becomes "Call%205551234". A null value removes its
        /// macro.
        /// </summary>
        private string FormatMessage(string template, string caller, string name)
        {
            var msg = template.Replace("@", "%40");
            msg = msg.Replace(" ", "%20");
            msg = msg.Replace(Environment.NewLine, "%0A");
            
            msg =  msg.Replace(MESSAGE_MACRO_NUMBER, caller);
            msg =  msg.Replace(MESSAGE_MACRO_NAME, name);
            msg =  msg.Replace(MESSAGE_MACRO_USER, Environment.UserName);
            msg =  msg.Replace(MESSAGE_MACRO_RCPTFN, _recipientFirstName);
            msg =  msg.Replace(MESSAGE_MACRO_RCPTLN, _recipientLastName);
            
            return msg;
        }
        
        private void ToTemplates(string xml)
        {
            
        }

        private string FromTemplates()
        {
            var document = new XDocument();

            return document.ToString();
        }
    }
}
