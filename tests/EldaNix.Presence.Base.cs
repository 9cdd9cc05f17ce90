using System;
using System.Collections.Generic;
using System.Drawing;
using EldaNix.Presence.Base;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.EventData;
using EldaNix.Presence.Base.Model;
using Newtonsoft.Json;
using Xunit;

namespace EldaNix.Tests
{
    public class PresenceBaseTests
    {
        [Fact]
        public void StatusDataXmlRoundTrips()
        {
            // The custom status holds XML special characters, so the round trip checks escaping.
            var sent = new StatusData("2001", new StatusInfo(StatusType.Device, TelStatus.Tel_Busy, DataStatus.Data_Away,
                ForwardStatus.Fwd_All, "to <mobile> & \"back\"", "Room 'A'")) { IsDefault = true };
            string xml = StatusData.GenerateXML(new[] { sent, new StatusData("2002", new StatusInfo()) }, null, true);

            StatusData[] read = StatusData.ParseXML(xml);

            Assert.Equal(2, read.Length);
            // Equality is by identifier and status values, so a parsed copy equals the original.
            Assert.Equal(sent, read[0]);
            Assert.True(read[0].IsDefault);
            Assert.Equal("to <mobile> & \"back\"", read[0].Status.CustomStatus);
            // An empty StatusInfo reads back with its parts at None.
            Assert.Equal(TelStatus.None, read[1].Status.TelStatus);
            // A null list still writes a document, and it parses to an empty array, not null.
            Assert.Empty(StatusData.ParseXML(StatusData.GenerateXML(null, null, false)));
            // One unknown state name spoils the whole document.
            Assert.Null(StatusData.ParseXML(xml.Replace("Tel_Busy", "Tel_Nonsense")));
        }

        [Fact]
        public void StatusBlfDataLayoutXmlRoundTrips()
        {
            var tile = new StatusBLFData("1000", new StatusInfo(StatusType.User, TelStatus.Tel_Idle, DataStatus.Data_OnLine, "", "Desk"))
            {
                Firstname = "Ann", Lastname = "Lee", Location = new Point(40, 120), UseDefaultColor = false,
                DeviceColor = Color.FromArgb(255, 10, 20, 30), Locked = true, TabIdentifier = "t1", TabTitle = "Sales & Support"
            };

            // Written as "utf-8" here; StatusDataXmlRoundTrips passes null.
            StatusBLFData read = StatusBLFData.ParseXML(StatusBLFData.GenerateXML(new[] { tile }, "utf-8", true))[0];

            Assert.Equal("1000", read.Identifier);
            Assert.Equal(tile.Status, read.Status);
            Assert.Equal(new Point(40, 120), read.Location);
            Assert.False(read.UseDefaultColor);
            // Compared as ARGB because Color equality also weighs name and known-color state, not
            // just the channels.
            Assert.Equal(tile.DeviceColor.ToArgb(), read.DeviceColor.ToArgb());
            Assert.True(read.Locked);
            Assert.Equal("Sales & Support", read.TabTitle);
            Assert.Equal("Ann", read.Firstname);
            // The parsed tile comes back as default even though the written one was never marked.
            Assert.True(read.IsDefault);
        }

        [Fact]
        public void TileNamesWithAnAmpersandKeepTheLayout()
        {
            var tile = new StatusBLFData("1001", new StatusInfo()) { Firstname = "Ann", Lastname = "Lee & Co" };

            // A second tile follows the ampersand name, so the document must stay readable past
            // it.
            StatusBLFData[] read = StatusBLFData.ParseXML(StatusBLFData.GenerateXML(new[] { tile, new StatusBLFData("1002", new StatusInfo()) }, "utf-8", true));

            Assert.Equal(2, read.Length);
            Assert.Equal("Lee & Co", read[0].Lastname);
        }

        [Fact]
        public void NewStatusDataDoNotShareTheirStatus()
        {
            // Producers fill in the status of a new StatusData in place.
            var first = new StatusData { Identifier = "1", Status = { TelStatus = TelStatus.Busy } };
            var second = new StatusData();

            Assert.Equal(TelStatus.None, second.Status.TelStatus);
            Assert.Equal(TelStatus.Busy, first.Status.TelStatus);
            // An unset part reads as "not sent", which the OpenTouch mapping calls unknown.
            Assert.Equal(DataStatus._0_UNKNOWN, second.Status.DataStatus);
            Assert.Equal(ForwardStatus.None, second.Status.ForwardStatus);
        }

        [Fact]
        public void StatusDataEqualityIsByIdentifierAndStatusValues()
        {
            var a = new StatusData("3000", new StatusInfo(StatusType.Mobile, TelStatus.Tel_Ringing, DataStatus.Data_Busy, "x", "y"));
            var b = new StatusData("3000", new StatusInfo(StatusType.Mobile, TelStatus.Tel_Ringing, DataStatus.Data_Busy, "x", "y"));

            // Each instance gets its own Uid, which equality ignores.
            Assert.NotEqual(a.Uid, b.Uid);
            Assert.True(a == b);
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            // The status is compared by its current values, so changing it in place breaks
            // equality.
            b.Status.ForwardStatus = ForwardStatus.Fwd_All;
            Assert.False(a == b);
        }

        [Fact]
        public void CalendarResponseJsonRoundTrips()
        {
            var request = new CalendarItemsRequest { Identifier = "ann@example.org", StartTime = new DateTime(2024, 5, 6, 14, 30, 0), EndTime = new DateTime(2024, 5, 7) };
            Assert.True(request.IsValid());
            var response = new CalendarItemsResponse
            {
                Success = true,
                Request = request,
                CalendarItems = new List<CalendarItem> { new CalendarItem { Subject = "Review", Sensitivity = ItemSensitivity.Private, LegacyFreeBusyType = ItemLegacyFreeBusyStatus.Tentative } }
            };

            var read = JsonConvert.DeserializeObject<CalendarItemsResponse>(JsonConvert.SerializeObject(response));

            Assert.True(read.Success);
            Assert.Equal("ann@example.org", read.Request.Identifier);
            // EndTime must survive the JSON round trip unchanged.
            Assert.Equal(request.EndTime, read.Request.EndTime);
            Assert.Equal("Review", read.CalendarItems[0].Subject);
            Assert.Equal(ItemSensitivity.Private, read.CalendarItems[0].Sensitivity);
            Assert.Equal(ItemLegacyFreeBusyStatus.Tentative, read.CalendarItems[0].LegacyFreeBusyType);
        }

        /// <summary>
        /// A bare subclass; the tests use only behaviour inherited from the base.
        /// </summary>
        private class Server : PresenceServerBase { }

        private class Provider : PresenceProviderBase { }

        [Fact]
        public void ProviderReportsReachServerListeners()
        {
            var server = new Server();
            var provider = new Provider();
            // A null second argument suffices for these notifications.
            provider.Initialize(server, null);
            var statuses = new List<ProviderStatusChangedArg>();
            object statusSender = null;
            StatusDataChangedArg presence = null;
            server.OnProviderStatusChanged += (s, e) => { statusSender = s; statuses.Add(e); };
            server.OnPresenceStatusChanged += (s, e) => presence = e;

            provider.NotifyProviderStatusChanged(ProviderStatus.Custom, "logged in");
            provider.NotifyPresenceStatusChanged(new StatusData("2001", new StatusInfo()));

            // Listeners see the provider as sender, not the server.
            Assert.Same(provider, statusSender);
            Assert.Equal("logged in", statuses[0].CustomMessage);
            Assert.Same(provider, presence.Provider);
            Assert.Equal("2001", Assert.Single(presence.StatusData).Identifier);
        }
    }
}
