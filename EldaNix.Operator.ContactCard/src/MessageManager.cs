/*
 * Builds a message for the contact selected in one of the details presenters, then sends it one of
 * two ways: as a mailto link opened in the default email client, or, for EasyServiceDesk entries,
 * through a plugin's SendMessage. SendMessage finds the selected item and reads the templates from
 * user settings. It may let the user pick a template, then calls the public FormatMessage, which
 * fills in subject and body through the private FormatMessage overloads and builds the mailto
 * link. The recipient names are kept in fields that the public FormatMessage sets and every macro
 * substitution reads, so GetMessage previews use whichever names the last formatted message
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Dialogs;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.Enums;
using StringExtensions = EldaNix.Extensions.StringExtensions;

namespace EldaNix.Operator.ContactCard
{
    public class MessageManager : IMessageManager
    {
        /// <summary>
        /// Macros are replaced by exact, case-sensitive string match: {USER} becomes the
        /// capitalized Windows user name, and {RCPTFN} and {RCPTLN} become the recipient's first
        /// and last names.
        /// </summary>
        public const string MessageMacroNumber = "{NUMBER}";
        public const string MessageMacroName = "{NAME}";
        public const string MessageMacroUser = "{USER}";
        public const string MessageMacroRcptfn = "{RCPTFN}";
        public const string MessageMacroRcptln = "{RCPTLN}";

        private readonly List<IDetailsPresenter> _presenters;
        private readonly IOperatorEngine _operatorEngine;
        private List<IMessageTemplate> _messageTemplates;
        /// <summary>
        /// These stay null until the public FormatMessage first runs; string.Replace with a null
        /// replacement deletes the macro, so earlier previews simply drop {RCPTFN} and {RCPTLN}.
        /// </summary>
        private string _recipientFirstName;
        private string _recipientLastName;

        public MessageManager(List<IDetailsPresenter> presenters, IOperatorEngine operatorEngine)
        {
            _presenters = presenters;
            _operatorEngine = operatorEngine;
        }

        /// <summary>
        /// Returns true only when a mailto link was built and a mail client process started; no
        /// selection, a missing email address and every EasyServiceDesk item all give false.
        /// </summary>
        public bool SendMessage(bool selectTemplate = false)
        {
            IResultItem selectedResultItem = null;

            // Presenters are asked in list order, and the first one with a selection wins.
            foreach (var presenter in _presenters)
            {
                selectedResultItem = presenter.GetSelectedResultItem();
                if (selectedResultItem != null)
                {
                    break;
                }
            }

            if (selectedResultItem == null)
            {
                return false;
            }

            IResultAttribute emailAttribute = null;
            // EasyServiceDesk items are sent without email, so only other directories must carry a
            // non-empty Email attribute.
            if (selectedResultItem.Directory != UnifiedDirectory.UnifiedDirectoryType.EasyServiceDesk)
            {
                emailAttribute = selectedResultItem.Attributes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.Email);
                if (emailAttribute == null || string.IsNullOrEmpty(emailAttribute.Text)) return false;
            }

            //get the template options
            _messageTemplates = this._operatorEngine.ReadUserSettings().MessageTemplates;

            //if we're in multi-template mode, but there's only one template available, then don't use the selector
            selectTemplate = (selectTemplate && _messageTemplates != null && _messageTemplates.Count > 1);

            var callState = _operatorEngine.GetCurrentCallState();

            var firstNameAttribute = selectedResultItem.Attributes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FirstName);
            var lastNameAttribute = selectedResultItem.Attributes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.LastName);

            //hack for SR...
            if (string.IsNullOrEmpty((firstNameAttribute?.Text) + (lastNameAttribute?.Text)))
            {
                // When both name parts are empty, the displayed name stands in as the last name so
                // {RCPTLN} still gets a value.
                lastNameAttribute = selectedResultItem.Attributes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.DisplayedName);
            }

            var mailto = string.Empty;
            var subject = string.Empty;
            var body = string.Empty;

            if (selectTemplate)
            {
                using (var picker = new MessageTemplateSelector(_messageTemplates))
                {
                    picker.Text = "Pick a template";
                    picker.ButtonCancelText = "Cancel";
                    picker.ButtonOkText = "OK";

                    // If the dialog is cancelled, mailto stays empty, so the method returns false
                    // for email directories.
                    if (picker.ShowDialog() == DialogResult.OK)
                    {
                        FormatMessage(callState, emailAttribute?.Text ?? string.Empty, firstNameAttribute?.Text ?? string.Empty, lastNameAttribute?.Text ?? string.Empty, picker.SelectedTemplate, selectedResultItem.Directory, out mailto, out subject, out body);
                    }
                }
            }
            else
            {
                // Without the selector, the template flagged IsDefault is used; if there is none,
                // FormatMessage yields only the bare address as the link.
                FormatMessage(callState, emailAttribute?.Text ?? string.Empty, firstNameAttribute?.Text ?? string.Empty, lastNameAttribute?.Text ?? string.Empty, _messageTemplates?.FirstOrDefault(x => x.IsDefault), selectedResultItem.Directory, out mailto, out subject, out body);
            }

            if (selectedResultItem.Directory == UnifiedDirectory.UnifiedDirectoryType.EasyServiceDesk)
            {
                var pam = _operatorEngine.FindSpecificPluginByUUID("eff2edcc-16d8-4735-ade1-944d909a2382") as IPam;

                if (pam != null)
                {
                    var srUidAttr = selectedResultItem.Attributes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.ContactNumber);
                    var srUserName = selectedResultItem.Attributes.FirstOrDefault(x => x.SearchType == WellKnownSearchType.DisplayedName)?.Text;
                    // The fallback name puts the last name first, separated by a space.
                    if (string.IsNullOrEmpty(srUserName)) srUserName = $"{lastNameAttribute?.Text} {firstNameAttribute?.Text}";

                    if (srUidAttr != null)
                    {
                        // If ContactNumber does not parse as a long, no message is sent.
                        if (long.TryParse(srUidAttr.Text, out var srUid))
                        {
                            var message = new MessageDetails()
                            {
                                Recipients =
                                {
                                    new MessageRecipient
                                    {
                                        UserId = srUid,
                                        Name = srUserName
                                    }
                                },
                                Subject = subject,
                                Body = body
                            };

                            pam.SendMessage(message);
                        }
                    }
                }
                return false; //DO NOT store as history
            }

            return !string.IsNullOrEmpty(mailto) && InvokeDefaultEmailClient(mailto);
        }

        /// <summary>
        /// Gets a preview version of the message, formed from the supplied call info and template
        /// </summary>
        public string GetMessage(ICallInfo callInfo, string template)
        {
            // An empty template gives an empty preview; a null callInfo turns {NUMBER} and {NAME}
            // into empty text; previews are never encoded.
            if (string.IsNullOrEmpty(template)) return string.Empty;

            return callInfo == null ? FormatMessage(template, string.Empty, string.Empty, false) : FormatMessage(callInfo, template, false);
        }

        private string FormatMessage(ICallInfo callInfo, string template, bool httpEncode)
        {
            return FormatMessage(template, callInfo.CallingNumber, callInfo.Name, httpEncode);
        }

        private string FormatMessage(string template, string caller, string name, bool httpEncode)
        {
            var body = template;

            // Encoding runs before substitution, and the macros contain no @, space or newline, so
            // they survive it: "Call from {NUMBER}" becomes "Call%20from%20{NUMBER}" and then
            // "Call%20from%20123" for caller 123.
            if (httpEncode)
            {
                //for csftw's sake, httpencode things
                body = template.Replace("@", "%40")
                               .Replace(" ", "%20")
                               .Replace(Environment.NewLine, "%0A");
            }

            body = body.Replace(MessageMacroNumber, caller);
            body = body.Replace(MessageMacroName, name);
            body = body.Replace(MessageMacroUser, StringExtensions.Capitalize(Environment.UserName));
            body = body.Replace(MessageMacroRcptfn, _recipientFirstName);
            body = body.Replace(MessageMacroRcptln, _recipientLastName);

            return body;
        }

        /// <summary>
        /// Updates the passed-in message properties with ones formatted from the passed-in information
        /// </summary>
        public void FormatMessage(CallStateSnapshot callState, string emailAddress, string firstName, string lastName, IMessageTemplate template, UnifiedDirectory.UnifiedDirectoryType udType, out string mailLink, out string subject, out string body)
        {
            //defaults, in case of failure
            mailLink = string.Empty;
            subject = string.Empty;
            body = string.Empty;

            // Kept in fields because the private overloads read them when replacing {RCPTFN} and
            // {RCPTLN}.
            _recipientFirstName = firstName;
            _recipientLastName = lastName;

            //if we don't have a template, use the blank one and we should at least have a mailto
            if (template == null)
            {
                // Without a template, mailLink is the bare address with no "mailto:" prefix;
                // InvokeDefaultEmailClient adds the prefix later.
                mailLink = emailAddress;
                return;
            }

            //populate the message details
            subject = template.Subject;
            body = template.Body;

             // Only non-EasyServiceDesk messages end up in a mailto URI, so only they are encoded.
             var httpEncode = (udType != UnifiedDirectory.UnifiedDirectoryType.EasyServiceDesk);

            //do substitutions for any call-based ones
            if (callState != null)
            {
                // The A part takes precedence; if the snapshot has neither part, subject and body
                // keep their macros unreplaced and unencoded.
                if (callState.APart != null)
                {
                    subject = FormatMessage(callState.APart, subject, httpEncode);
                    body = FormatMessage(callState.APart, body, httpEncode);                    
                }
                else if (callState.BPart != null)
                {
                    subject = FormatMessage(callState.BPart, subject, httpEncode);
                    body = FormatMessage(callState.BPart, body, httpEncode);
                }
            }
            else
            {
                subject = FormatMessage(subject, string.Empty, string.Empty, httpEncode);
                body = FormatMessage(body, string.Empty, string.Empty, httpEncode);
            }

            if (udType == UnifiedDirectory.UnifiedDirectoryType.EasyServiceDesk)
            {
                return; //no mailto link for SR, skip ahead!
            }

            var bldr = new StringBuilder();
            // For address A, subject S and body B the link is "mailto:A?subject=S&body=B"; with an
            // empty subject it is "mailto:A?body=B", and with both empty just "mailto:A?".
            bldr.AppendFormat("mailto:{0}?", emailAddress);

            if (!string.IsNullOrEmpty(subject)) bldr.AppendFormat("subject={0}", subject);
            if (!string.IsNullOrEmpty(body))
            {
                // The ampersand separates body from subject only when a subject was written.
                bldr.AppendFormat("{0}body={1}", string.IsNullOrEmpty(subject) ? string.Empty : "&", body);
            }

            mailLink = bldr.ToString();
        }

        public static bool InvokeDefaultEmailClient(string mailto)
        {
            try
            {
                // The prefix is added only when missing, compared case-insensitively, so bare
                // addresses and full links both work; a null process counts as failure, and any
                // exception is traced and reported as false.
                var p = Process.Start(mailto.StartsWith("mailto:", StringComparison.InvariantCultureIgnoreCase) ? mailto : "mailto:" + mailto);
                return (p != null);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Failed to invoke mail client: " + ex.Message);
                return false;
            }
        }
    }
}
