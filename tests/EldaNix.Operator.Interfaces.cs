using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Objects;
using EldaNix.Operator.Interfaces.Storage;
using Xunit;

namespace EldaNix.Tests
{
    public class OperatorInterfacesTests
    {
        [Fact]
        public void ContactCardItemsSurviveTheirXml()
        {
            // items[2] is left unchanged, to check how an unset color reads back.
            var items = ContactCardItem.CreateDefaultContactItems();
            items[0].ForeColor = Color.Red;
            items[0].SubjectFont = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold);
            items[1].DisplayAs = "Firma";
            items[1].DetailsPosition = new ContactCardItemPosition(3, 2, 1);

            string xml = ContactCardItem.ToXml(items);
            // An item of a search type that no longer exists is left out.
            var read = ContactCardItem.FromXml(xml.Replace("</ContactCardItems>", "<Item SearchType=\"Gone\" /></ContactCardItems>"));

            Assert.Equal(items.Select(i => i.SearchType), read.Select(i => i.SearchType));
            // Colors are compared by ARGB, because Color equality also compares whether a color is
            // named, and Color.Red differs from the same ARGB read back.
            Assert.Equal(Color.Red.ToArgb(), read[0].ForeColor.ToArgb());
            Assert.Equal(11f, read[0].SubjectFont.Size);
            Assert.True(read[0].SubjectFont.Bold);
            Assert.Equal("Firma", read[1].DisplayAs);
            Assert.Equal(new[] { 3, 2, 1 }, new[] { read[1].DetailsPosition.Column, read[1].DetailsPosition.Row, read[1].DetailsPosition.View });
            // Every item, changed or not, comes back shown in details with Details as its kind.
            Assert.True(read.All(i => i.IsDisplayedInDetails && i.InformationType == ContactCardInformationType.Details));
            // An item with no color set reads back as Color.Empty.
            Assert.True(read[2].ForeColor.IsEmpty);
        }

        // Names with markup characters, as typed or sent by the PBX, keep the shortcut and call
        // notification XML readable and come back as they were.
        [Fact]
        public void NamesWithMarkupKeepTheXmlReadable()
        {
            var shortcuts = new[] { new ShortcutAction(Keys.Control | Keys.F5, "Park", false, "Park & \"hold\" <1>", "", true) };
            // The same "R&D" is used for writing and reading, so LoadFromXML finds what
            // ShortcutsToXML wrote under it.
            Assert.Equal("Park & \"hold\" <1>", ShortcutAction.LoadFromXML("R&D", ShortcutAction.ShortcutsToXML("R&D", shortcuts)).Single().Name);

            var call = new CallNotification { Event = new CallNotification.DeliveredEventInfo() };
            call.Event.CallingDevice.CallingDevice.DeviceName = "Smith & Sons <Ltd>";
            call.Event.TrunkDevice.TrunkGroupName = "A&B";
            call.Event.UserData.Data = "x<y";
            call.Event.Entity.Name = "R&D";
            // XDocument.Parse throws on unescaped markup, so the parse itself is part of the
            // check.
            var xml = XDocument.Parse(call.ToXML(Encoding.UTF8)).Root.Element("Line_Delivered");
            Assert.Equal(new[] { "Smith & Sons <Ltd>", "A&B", "x<y", "R&D" },
                new[] { xml.Element("CallingDevice").Element("Name").Value, xml.Element("TrunkGroupName").Value, xml.Element("UserData").Value, xml.Element("Entity").Value });
        }

        [Fact]
        public void SettingsDocumentAddsMissingElementsAndDropsMigratedOnes()
        {
            // As the console makes its plugin state document, then writes and migrates keys.
            var doc = new SettingsDocument("state", new SettingsElement[0], true);
            // The indexer adds an element for a name it does not hold, so assigning through it
            // creates the key.
            doc["ProxyPassword"].Value = "x";
            doc["ProxyPassword"].Version = SettingsElement.VersionEncryptionAes;
            doc["AreaCode"].Value = "040";

            Assert.Equal("x", doc["ProxyPassword"].Value);
            Assert.Equal(SettingsElement.VersionEncryptionAes, doc["ProxyPassword"].Version);
            // Reading a key never written gives an empty value and adds the key.
            Assert.Equal("", doc["Missing"].Value);
            // New keys are appended in the order they are first used.
            Assert.Equal(new[] { "ProxyPassword", "AreaCode", "Missing" }, doc.Elements.Select(e => e.Name));

            doc.Remove("AreaCode");
            Assert.False(doc.Contains("AreaCode"));
            Assert.True(doc.Contains("ProxyPassword"));
            // A document made with no arguments holds no elements.
            Assert.False(new SettingsDocument().Contains("ProxyPassword"));
        }

        [Fact]
        public void NumberLookupCarriesItsNumberInTheResult()
        {
            NumberLookup reply = null;
            NumberLookupCallback callback = r => reply = r;
            // 7 is the call id. The fresh result carries the number and an empty name.
            var lookup = new NumberLookup("2001", callback, 7);
            Assert.Equal("2001", lookup.Result.Number);
            Assert.Equal("", lookup.Result.Name);

            // A provider answers with its own result under the caller's callback and call id; the
            // reply's number replaces the one in that result.
            var info = new NumberLookupInfo("2001", "Notes", null) { Append = true };
            // Passing this through NameLookupCallback hands the provider's result to the original
            // callback under the original call id.
            lookup.NameLookupCallback(new NumberLookup("", lookup.NameLookupCallback, lookup.CallId, info));
            Assert.Equal(7, reply.CallId);
            Assert.Same(info, reply.Result);
            Assert.Equal("", reply.PhoneNumber);
            Assert.Equal("Notes", reply.Result.Name);
            // PhoneNumber writes through to info, since the reply's result is that same object.
            reply.PhoneNumber = "2002";
            Assert.Equal("2002", info.Number);
        }

        [Fact]
        public void StatisticsLinesNameTheirKindAndFields()
        {
            // The statistics plugin writes each statistic's text as it is.
            var maintenance = new OXEMaintenanceStatistics("op1") { MaintenanceType = OXEMaintenanceStatistics.OXEMaintenanceType.SignedOn, AdditionalInfo = "dev" };
            // Only the end is compared, because these values do not fix the start of the line.
            Assert.EndsWith("OperatorId:op1, StatType:OXEMaintenance, MainType:SignedOn, AddInfo:dev", maintenance.ToString());

            var queue = new OXECallQueueStatistics("op1") { QueueType = OXECallQueueStatistics.CallQueueType.Camped, Action = OXECallQueueStatistics.CallQueueAction.Inserted, PartyA = "2001" };
            // An unset field still prints its label, with nothing after the colon.
            Assert.EndsWith("OpId:op1, Type:OXECallQueue, Queue:Camped, Action:Inserted, Entity:, PartyA:2001, PartyB:", queue.ToString());

            var call = new OXECallStatistics("op1") { CalledDevice = "1000", CallId = "12" };
            Assert.Equal(Statistics.StatType.OXECalls, call.StatisticType);
            Assert.Contains("CalledDevice:1000" + Environment.NewLine, call.ToString());
            Assert.Contains("InboundCallId:12" + Environment.NewLine, call.ToString());
            // An unset barring category prints as -1.
            Assert.Contains("BarringCategory:-1" + Environment.NewLine, call.ToString());
        }

        [Fact]
        public void AuditLinesAreEncryptedAndReadBack()
        {
            var audit = new AuditInfo { Type = AuditType.Update, Context = "Settings", Info = "Saved", User = "op", OxeDevice = "2001", TimeStamp = new DateTime(2024, 5, 6, 7, 8, 9) };
            // The time prints as yyyy-MM-dd HH:mm:ss, and the line ends with a trailing separator.
            Assert.Equal("2024-05-06 07:08:09 | op:2001 | Update | Settings | Saved | ", audit.ToString());

            // Each audit entry is written as one encrypted line and read back line by line.
            string line = AuditInfo.Encrypt("{\"Info\":\"Saved ä\"}");
            // The plain text must not show in the line, and the ä checks that non-ASCII text
            // round-trips.
            Assert.DoesNotContain("Saved", line);
            Assert.Equal("{\"Info\":\"Saved ä\"}", AuditInfo.Decrypt(line));
            // A damaged line reads as empty, and the reader skips it.
            Assert.Equal("", AuditInfo.Decrypt("not an audit line"));
        }
    }
}
