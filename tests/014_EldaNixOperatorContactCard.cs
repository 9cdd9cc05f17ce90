using System;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.Interfaces;
using Xunit;

namespace EldaNix.Tests
{
    public class ContactCardTests
    {
        private class Template : IMessageTemplate
        {
            public string Name { get; set; }
            public string Subject { get; set; }
            public string Body { get; set; }
            public string BodyForXml => Body;
            public bool IsDefault { get; set; }
        }

        [Fact]
        public void SendMessageBuildsEncodedMailtoWithRecipientMacros()
        {
            var template = new Template { Subject = "Call from {NUMBER}", Body = "Hi {RCPTFN} {RCPTLN}" };

            new MessageManager(null, null).FormatMessage(null, "anna@example.com", "Anna", "Smith", template,
                UnifiedDirectoryType.Ldap, out var mailto, out var subject, out var body);

            // The template text is encoded before the macros are filled in.
            Assert.Equal("Call%20from%20", subject);
            Assert.Equal("Hi%20Anna%20Smith", body);
            Assert.Equal("mailto:anna@example.com?subject=Call%20from%20&body=Hi%20Anna%20Smith", mailto);
        }

        [Fact]
        public void MessageFormattingFallbacks()
        {
            var manager = new MessageManager(null, null);

            // No template: only the address, the mail client adds the scheme.
            manager.FormatMessage(null, "anna@example.com", "Anna", "Smith", null, UnifiedDirectoryType.Ldap,
                out var mailto, out var subject, out var body);
            Assert.Equal(("anna@example.com", "", ""), (mailto, subject, body));

            // Service-desk messages go to the PAM plugin: plain text and no mailto link.
            manager.FormatMessage(null, "", "Anna", "Smith", new Template { Subject = "To {RCPTLN}", Body = "Dear {RCPTFN} {RCPTLN}" },
                UnifiedDirectoryType.EasyServiceDesk, out mailto, out subject, out body);
            Assert.Equal(("", "To Smith", "Dear Anna Smith"), (mailto, subject, body));

            // Preview without a call leaves the caller macros empty; no template gives no text.
            Assert.Equal("Caller:  ", manager.GetMessage(null, "Caller: {NAME} {NUMBER}"));
            Assert.Equal("", manager.GetMessage(null, null));
        }

        [Fact]
        public void CalendarRequestWithoutHostCompletesOnceUnsuccessful()
        {
            var manager = new CalendarManager(null);
            var raised = 0;
            CalendarItemResponseEventArgs received = null;
            manager.RequestCalendarItemsComplete += (s, e) => { raised++; received = e; };

            manager.RequestCalendarItemsAsync("anna@example.com", new DateTime(2024, 5, 6, 14, 30, 0), 7);

            Assert.Equal(1, raised);
            Assert.False(received.Response.Success);
            Assert.Equal("anna@example.com", received.Response.Request.Identifier);
        }
    }
}
