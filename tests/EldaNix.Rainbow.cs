using EldaNix.Rainbow;
using EldaNix.Rainbow.Enums;
using EldaNix.Rainbow.Interfaces;
using EldaNix.Rainbow.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;
using Sdk = Rainbow.Model;

namespace EldaNix.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own cloud file and
    /// handler. Dispose stops the handler before deleting the file it reads.
    /// </summary>
    public class EldaNixRainbowTests : IDisposable
    {
        // The stand-in cloud (stubs/Rainbow): op may log in and has bob in the roster.
        private const string Cloud = @"{ ""users"": [
  { ""id"": ""u1"", ""loginEmail"": ""op@example.com"", ""password"": ""pw"", ""companyId"": ""c1"", ""roster"": [ ""bob@example.com"" ] },
  { ""id"": ""u2"", ""loginEmail"": ""bob@example.com"", ""firstName"": ""Bob"", ""lastName"": ""Smith"", ""companyId"": ""c1"",
    ""emails"": [ { ""email"": ""bob.smith@example.com"", ""type"": ""professional"" } ],
    ""presence"": { ""presenceLevel"": ""busy"", ""presenceDetails"": ""busyPhone"" } },
  { ""id"": ""u3"", ""loginEmail"": ""eve@example.com"", ""firstName"": ""Eve"" } ] }";

        // As 016's RainbowMessagePriority, which 005 passes through.
        private enum Priority { None, Standard, Low, Middle, High }

        private readonly string _file = Path.GetTempFileName();
        private readonly RainbowHandler _handler = new RainbowHandler("NLog.config");

        public EldaNixRainbowTests()
        {
            // The temp file starts empty, and Start points Host at this path, so the cloud must be
            // written here before any Login.
            File.WriteAllText(_file, Cloud);
        }

        public void Dispose()
        {
            _handler.Stop();
            File.Delete(_file);
        }

        private bool Login(string user)
        {
            // Ready and LoginError both release the wait, so a failed login returns false instead
            // of timing out. The handlers are added before Start so an early event is not missed.
            var done = new ManualResetEventSlim();
            _handler.Ready += (s, e) => done.Set();
            _handler.LoginError += (s, e) => done.Set();
            _handler.Start(new RainbowSettings { Host = _file, ApplicationId = "app", ApplicationKey = "key", Credentials = new NetworkCredential(user, "pw") });
            Assert.True(done.Wait(5000));
            return _handler.IsLoggedIn;
        }

        [Fact]
        public void Converter_ContactBothWays()
        {
            // The second email's type "bogus" must come out as ContactType.None, and go back as
            // "none".
            var sdk = new Sdk.Contact
            {
                Id = "u2", FirstName = "Bob", LoginEmail = "bob@example.com", Tags = new List<string> { "sales" },
                PhoneNumbers = new List<Sdk.PhoneNumber> { new Sdk.PhoneNumber { Number = "4711", DeviceType = "LANDLINE" } },
                Emails = new List<Sdk.EmailObject> { new Sdk.EmailObject { Email = "b@example.com", Type = "work" }, new Sdk.EmailObject { Email = "x", Type = "bogus" } }
            };
            IRainbowContact contact = Converter.Convert(sdk);
            Assert.Equal(new object[] { "u2", "Bob", "sales" }, new object[] { contact.Id, contact.FirstName, contact.Tags.Single() });
            Assert.Equal(DeviceType.LandLine, contact.PhoneNumbers.Single().DeviceType);
            Assert.Equal(new[] { ContactType.Work, ContactType.None }, contact.Emails.Select(x => x.Type).ToArray());

            Sdk.Contact back = Converter.Convert(contact);
            // The device type goes from "LANDLINE" to LandLine to "landline", so the way back
            // writes lower case.
            Assert.Equal(new[] { "bob@example.com", "4711", "landline" }, new[] { back.LoginEmail, back.PhoneNumbers[0].Number, back.PhoneNumbers[0].DeviceType });
            Assert.Equal(new[] { "work", "none" }, back.Emails.Select(x => x.Type));
            // A null contact still converts to a contact whose PhoneNumbers is empty rather than
            // null.
            Assert.Empty(Converter.Convert((Sdk.Contact)null).PhoneNumbers);
        }

        [Fact]
        public void Converter_PresenceBothWays()
        {
            var contact = new Sdk.Contact { Id = "u2" };
            DateTime tomorrow = DateTime.Today.AddDays(1);
            var dnd = new Sdk.Presence("bob", "pc", true, "dnd", "busyDoNotDisturb") { PresencePhoneState = Sdk.PresencePhoneState.EVT_ESTABLISHED, Until = tomorrow };
            // The dictionary holds the same presence under its "pc" key.
            IRainbowPresence presence = Converter.Convert(dnd, new Dictionary<string, Sdk.Presence> { { "pc", dnd } }, contact);
            Assert.Equal("u2", presence.Contact.Id);
            Assert.Equal(PresenceLevel.Dnd, presence.PresenceLevel);
            Assert.Equal(PresenceDetails.BusyDoNotDisturb, presence.PresenceDetails);
            Assert.Equal(PhonePresence.Established, presence.PhonePresence);
            Assert.Equal(tomorrow, presence.PresenceCalendar.Until);

            // A manual end time counts for busy and dnd only; the other overload needs one after today.
            var away = new Sdk.Presence("bob", "pc", true, "away", null) { Until = tomorrow };
            Assert.Null(Converter.Convert(away, new Dictionary<string, Sdk.Presence> { { "pc", away } }, contact).PresenceCalendar);
            // An end time equal to today is not after today, so this presence gets no calendar.
            Assert.Null(Converter.Convert(new Sdk.Presence("bob", "pc", false, "online", null) { Until = DateTime.Today }, Converter.Convert(contact)).PresenceCalendar);
            Assert.NotNull(Converter.Convert(away, Converter.Convert(contact)).PresenceCalendar);

            Sdk.Presence back = Converter.Convert(presence);
            // The way back writes the enum names, "Dnd" rather than the "dnd" the presence was
            // built with.
            Assert.Equal(new[] { "Dnd", "BusyDoNotDisturb" }, new[] { back.PresenceLevel, back.PresenceDetails });
        }

        [Fact]
        public void Handler_LogsIn_GetsContactsAndPresence_FollowsFileChanges()
        {
            // Handler events arrive on other threads, so they are queued here and taken with a
            // timeout.
            var contacts = new BlockingCollection<List<IRainbowContact>>();
            var presences = new BlockingCollection<IRainbowPresence>();
            // These handlers are added before Login so the first roster and presence events are
            // caught.
            _handler.Contacts += (s, e) => contacts.Add(e.Contacts);
            _handler.Presence += (s, e) => presences.Add(e.Presence);

            Assert.True(Login("op@example.com"));
            Assert.True(contacts.TryTake(out var list, 5000));
            // Only bob is in op's roster; eve exists but is not listed.
            Assert.Equal("u2", list.Single().Id);
            Assert.True(presences.TryTake(out var presence, 5000));
            // The email comes from bob's emails list, not from his login address.
            Assert.Equal(new object[] { "bob.smith@example.com", PresenceLevel.Busy, PresenceDetails.BusyPhone },
                new object[] { presence.Contact.Emails.Single().Email, presence.PresenceLevel, presence.PresenceDetails });

            // The quoted "busy" matches only the level and leaves "busyPhone" as it was. The
            // handler must notice the rewrite and raise a new presence.
            File.WriteAllText(_file, Cloud.Replace("\"busy\"", "\"online\""));
            Assert.True(presences.TryTake(out presence, 5000));
            Assert.Equal(PresenceLevel.Online, presence.PresenceLevel);
        }

        [Fact]
        public void Handler_UnknownUser_FailsLogin()
        {
            var errors = new BlockingCollection<string>();
            _handler.LoginError += (s, e) => errors.Add(e.Output);
            Assert.False(Login("nobody@example.com"));
            Assert.True(errors.TryTake(out var error, 5000));
            Assert.Contains("nobody@example.com", error);
        }

        [Fact]
        public void Handler_SendMessage_RecordedInFile()
        {
            Assert.True(Login("op@example.com"));
            var results = new List<RainbowMessageResult>();
            // The message goes to bob's professional address, but the file records his login
            // email. The results are checked right after these calls, so each callback must have
            // run by the time SendMessage returns.
            _handler.SendMessage("bob.smith@example.com", new RainbowGeolocation(), "Call 4711", Priority.High, results.Add);
            // Eve is not in the roster, so this send fails and writes nothing to the file.
            _handler.SendMessage("eve@example.com", new RainbowGeolocation(), "Hi", Priority.Standard, results.Add);

            Assert.Equal(new[] { true, false }, results.Select(x => x.Success));
            string file = File.ReadAllText(_file);
            Assert.Contains("\"to\": \"bob@example.com\"", file);
            Assert.Contains("\"content\": \"Call 4711\"", file);
            Assert.Contains("\"priority\": \"High\"", file);
            Assert.DoesNotContain("\"Hi\"", file);
        }

        [Fact]
        public void Handler_RosterAndInvitations()
        {
            Assert.True(Login("op@example.com"));
            // The lookup ignores case.
            Assert.True(_handler.ContainsContact("BOB@example.com"));
            Assert.True(_handler.CanSendUrgentMessageToContact("bob@example.com"));
            // Eve differs from bob in both roster and company, so this check does not show which
            // of the two decides.
            Assert.False(_handler.CanSendUrgentMessageToContact("eve@example.com"));

            _handler.InviteUser("eve@example.com");
            Assert.True(_handler.IsInvited("eve@example.com"));
            // Bob is already a contact and eve was just invited, which leaves only the new
            // address.
            Assert.Equal(new[] { "new@example.com" }, _handler.GetAvailableInvitees(new List<string> { "bob@example.com", "eve@example.com", "new@example.com" }));
            Assert.Contains("\"to\": \"eve@example.com\"", File.ReadAllText(_file));
        }

        [Fact]
        public void Handler_Search_AnswersOnce()
        {
            var responses = new BlockingCollection<IRainbowContactSearchResponse>();
            _handler.SearchResponse += (s, e) => responses.Add(e.Response);
            Assert.True(Login("op@example.com"));

            _handler.Search(SearchType.SearchTypeDevice, SearchFilter.SearchFilterTokenized, "smith bob", 20, 3000);
            Assert.True(responses.TryTake(out var response, 5000));
            Assert.Equal("u2", response.Contacts.Single().Id);
            // No second response arrives within 500 ms, so one search gets one answer.
            Assert.False(responses.TryTake(out response, 500));
        }
    }
}
