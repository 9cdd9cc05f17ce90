using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Views;
using EldaNix.Operator.ContactCard.Views.Pages;
using EldaNix.Operator.Interfaces.Enums;
using UnifiedDirectoryFactory = EldaNix.Operator.UnifiedDirectoryExtension.UnifiedDirectoryFactory;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EldaNix.Tests
{
    public class ContactCardTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so this runs after
        /// every test, including failed ones.
        /// </summary>
        public void Dispose() => UdConsole.Pause();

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

            // There is no call snapshot, so {NUMBER} becomes empty. "Call from {NUMBER}" then
            // gives "Call%20from%20", keeping the encoded trailing space.
            new MessageManager(null, null).FormatMessage(null, "anna@example.com", "Anna", "Smith", template,
                UnifiedDirectoryType.Ldap, out var mailto, out var subject, out var body);

            // The template text is encoded before the macros are filled in.
            Assert.Equal("Call%20from%20", subject);
            Assert.Equal("Hi%20Anna%20Smith", body);
            Assert.Equal("mailto:anna@example.com?subject=Call%20from%20&body=Hi%20Anna%20Smith", mailto);

            // During a call the caller's number and name and the operator's login fill the macros.
            var caller = new Call { CallingNumber = "4711", Name = "Bob" };
            // {USER} is expected as the login name with its first letter upper-cased, e.g. "jdoe"
            // gives "Jdoe". This assumes a non-empty login name.
            var user = char.ToUpperInvariant(Environment.UserName[0]) + Environment.UserName.Substring(1);
            new MessageManager(null, null).FormatMessage(new CallStateSnapshot(caller, null), "anna@example.com", "Anna", "Smith",
                new Template { Subject = "{NAME} {NUMBER}", Body = "{RCPTFN}: {USER}" }, UnifiedDirectoryType.Ldap, out mailto, out _, out _);
            // Spaces become %20 but the colon stays as is: "{RCPTFN}: {USER}" gives "Anna:%20"
            // followed by the login.
            Assert.Equal("mailto:anna@example.com?subject=Bob%204711&body=Anna:%20" + user, mailto);
        }

        private class Call : ICallInfo
        {
            public string CallID { get; set; }
            public string CalledNumber { get; set; }
            public string CallingNumber { get; set; }
            public string AlertingNumber { get; set; }
            public string FirstRedirNumber { get; set; }
            public string LastRedirNumber { get; set; }
            public string Name { get; set; }
            public CallDirection CallDirection { get; set; }
            public EldaNix.Operator.Interfaces.EventSink.Callhandling.CallAction CallAction { get; set; }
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

            // No waiting here: without a host, the completion event must already have been raised
            // once when the call returns.
            Assert.Equal(1, raised);
            Assert.False(received.Response.Success);
            Assert.Equal("anna@example.com", received.Response.Request.Identifier);
        }

        /// <summary>
        /// Single throws unless exactly one grid column carries an IResultColumn of this search
        /// type.
        /// </summary>
        private static DataGridViewColumn Column(WellKnownSearchType type) =>
            UdConsole.Grid.Columns.Cast<DataGridViewColumn>().Single(c => (c.Tag as IResultColumn)?.SearchType == type);

        private static void RaiseViewEvent(string name, string email, bool onWindowThread = false) => UdConsole.Ui(() =>
        {
            var view = (ResultViewContainer)UdConsole.View.ResultViewContainer;
            // The event's backing field is read by name, so the name passed in must match the
            // event's name in ResultViewContainer. Otherwise GetField returns null and this line
            // fails.
            var handler = (EventHandler<GenericInfoEventArgs>)typeof(ResultViewContainer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            // On the window thread the handler runs synchronously inside the Ui call. Otherwise
            // BeginInvoke runs it on a pool thread and returns at once, so callers must wait for
            // its effects.
            if (onWindowThread) handler(view, new GenericInfoEventArgs(email));
            else handler.BeginInvoke(view, new GenericInfoEventArgs(email), null, null);
        });

        [Fact]
        public void ResultListColumnsPresenceSelectionAndRainbowActions()
        {
            UdConsole.Start(UdConsole.Personal("Cid|Lee|2003"), UdConsole.Rainbow());
            var engine = UdConsole.Engine;
            UdConsole.Type("lee");
            UdConsole.Until(() => UdConsole.Rows.Count == 3, "three rows");

            // A new field becomes a hidden column, captioned with the contact card text of its type.
            Assert.Equal(("Firstname", false), UdConsole.Ui(() => (Column(WellKnownSearchType.FirstName).HeaderText, Column(WellKnownSearchType.FirstName).Visible)));
            // A width the operator drags is saved with the user settings.
            UdConsole.Ui(() => Column(WellKnownSearchType.FirstName).Width = 77);
            Assert.Equal(77, UdConsole.User.ResultColumns.Single(c => c.SearchType == WellKnownSearchType.FirstName).Width);
            // Same, not Equal: the settings object itself is handed to SaveUserSettings.
            Assert.Same(UdConsole.User, engine.Args("SaveUserSettings").Last()[0]);
            Assert.Contains("77", EldaNix.Branevo.Operator.Settings.UserSettings.CreateSettingsDocument(UdConsole.User)["ResultColumns"].Value);

            // Presence the host posts (MainForm.PostPresenceData) marks the row of that contact.
            UnifiedDirectoryFactory.Instance.ContactCard.ApplyUserPresence(new ContactCardDetails
            {
                Identifiers = new List<string> { "bob@example.com" },
                Presence = new StatusData("bob@example.com", new StatusInfo { TelStatus = TelStatus.Ready })
            });
            // Compared in grid row order: only the middle row of the three, Bob's, gets a Status
            // value.
            UdConsole.Until(() => UdConsole.Ui(() => UdConsole.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Status"].Value != null).SequenceEqual(new[] { false, true, false })), "no presence on Bob's row");

            // F12 dials a row's mobile, Rainbow alias, numero unique or telephone: these rows have none.
            UdConsole.Ui(() => UdConsole.Grid.CurrentCell = UdConsole.Grid.Rows[1].Cells[Column(WellKnownSearchType.LastName).Index]);
            Assert.False(UdConsole.Shortcut("02F70AFF-2A14-421A-9212-43C5BE70835E"));
            Assert.Empty(engine.Args("ExternalMakeCall"));

            // Rainbow actions from a row's menu: a message to a roster contact, an invitation otherwise.
            RaiseViewEvent("RainbowMessage", "bob@example.com");
            var message = UdConsole.Dialog<SendMessageDialog>();
            UdConsole.Ui(() =>
            {
                message.Message = "Call back";
                message.Controls.OfType<Button>().Single(b => b.Text == "Send").PerformClick();
            });
            UdConsole.Until(() => engine.Args("SendRainbowMessage").Any(), "no message sent");
            Assert.Equal(new object[] { "bob@example.com", "Call back" }, engine.Args("SendRainbowMessage").Single().Take(2));
            UdConsole.Ui(() => message.Close());
            // With a second message dialog open, the first still sends its own text.
            var open = UdConsole.Ui(() => Application.OpenForms.OfType<SendMessageDialog>().ToList());
            // Both are raised synchronously on the window thread, so both dialogs exist before the
            // list below is taken.
            RaiseViewEvent("RainbowMessage", "bob@example.com", true);
            RaiseViewEvent("RainbowMessage", "cid@example.com", true);
            var dialogs = UdConsole.Ui(() => Application.OpenForms.OfType<SendMessageDialog>().Except(open).ToList());
            Assert.Equal(new[] { "bob@example.com", "cid@example.com" }, dialogs.Select(d => d.Text));
            UdConsole.Ui(() =>
            {
                // The first dialog is filled after the second one opened, to show that each dialog
                // keeps its own recipient and text.
                dialogs[0].Message = "Call Ann";
                dialogs[0].Controls.OfType<Button>().Single(b => b.Text == "Send").PerformClick();
            });
            UdConsole.Until(() => engine.Args("SendRainbowMessage").Count == 2, "first dialog sent nothing");
            Assert.Equal(new object[] { "bob@example.com", "Call Ann" }, engine.Args("SendRainbowMessage").Last().Take(2));
            UdConsole.Ui(() => dialogs.ForEach(d => d.Close()));
            RaiseViewEvent("RainbowInvite", "eve@example.com");
            var invite = UdConsole.Dialog<InviteDialog>();
            UdConsole.Ui(() => invite.AcceptButton.PerformClick());
            UdConsole.Until(() => engine.Args("InviteRainbowUser").Any(), "no invitation");
            Assert.Equal("eve@example.com", engine.Args("InviteRainbowUser").Single()[0]);

            // Picking a row with an identifier asks its directory for that entry.
            UdConsole.Raise(UdConsole.Grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 1));
            // a[1] is the log format string and a[2] its arguments, which must include Bob's
            // identifier.
            UdConsole.Until(() => engine.Args("WriteToLog").Any(a => a[1] is string f && f.Contains("Searching for") && ((object[])a[2]).Contains("u-bob")), "no lookup by id");
        }

        private static IItemViewContainer Column(int index) => UdConsole.View.ItemViewsContainers[index];

        /// <summary>
        /// An item without ItemA adds an empty entry, which shows up as an extra space in the
        /// joined text.
        /// </summary>
        private static string Items(int column) => string.Join(" ", Column(column).GetItems().Select(x => x.ItemA?.Subject));

        /// <summary>
        /// A single left click on the item's label1 child, found at any depth.
        /// </summary>
        private static void Click(IItemView item) =>
            UdConsole.Raise(((Control)item).Controls.Find("label1", true).Single(), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

        [Fact]
        public void CardShowsItemsAndPresenceActsOnClicksAndItsLayoutIsDesigned()
        {
            var cardItems = UdConsole.Machine.ContactCardItems;
            // Added only when missing, so a second run on the same machine settings makes no
            // duplicate LastName item.
            if (!cardItems.Any(x => x.SearchType == WellKnownSearchType.LastName))
                cardItems.Add(new ContactCardItem { SearchType = WellKnownSearchType.LastName, DetailsPosition = new ContactCardItemPosition(1, 4, 0), IsDisplayedInDetails = true });
            UdConsole.Start(UdConsole.Personal("Ann|Lee|2001"), UdConsole.Rainbow());
            var engine = UdConsole.Engine;
            var indicator = UdConsole.Ui(() => ((UserImageView)UdConsole.View.UserImageView).PresenceIndicator);

            // Ann (both directories, one hit with an identifier): the card; presence the host posts
            // for her identifier colours the image.
            UdConsole.Type("ann");
            UdConsole.Until(() => UdConsole.View.DetailsView && Items(1) == "2001 Lee", "no card for Ann");
            UnifiedDirectoryFactory.Instance.ContactCard.ApplyUserPresence(new ContactCardDetails
            {
                Identifiers = new List<string> { "u-ann" },
                Presence = new StatusData("u-ann", new StatusInfo { DataStatus = DataStatus.Busy })
            });
            UdConsole.Until(() => UdConsole.Ui(() => indicator.BackColor) == ContactCardFactory.PresenceColorBusy, "no busy presence");
            // The item information page is the card's only page: no page toolbar.
            var page = UdConsole.Ui(() => UdConsole.Find<ItemInformationPageView>((Control)UdConsole.View.PageViewContainer));
            Assert.False(UdConsole.Ui(() => ((Control)UdConsole.View.PageViewContainer).Controls["pageToolbar"].Visible));

            // Bob's card: the items go by column and row; a phone click dials, a name click searches.
            UdConsole.Type("bob");
            UdConsole.Until(() => Items(0) == "bob@example.com" && Items(1) == "4712 Lee", "no card for Bob");
            Click(Column(1).GetItems()[0]);
            // Single: the phone click is the first call made in this test.
            Assert.Equal("4712", engine.Args("ExternalMakeCall").Single()[0]);
            // F12 on the card dials its first phone by type (phone, mobile, phone 2, call handling).
            Assert.True(UdConsole.Shortcut("02F70AFF-2A14-421A-9212-43C5BE70835E"));
            Assert.Equal("4712", engine.Args("ExternalMakeCall").Last()[0]);
            // The second item of column 1 is the last name. Clicking it leaves the card and
            // searches, giving two rows.
            Click(Column(1).GetItems()[1]);
            UdConsole.Until(() => !UdConsole.View.DetailsView && UdConsole.Rows.Count == 2, "no search for the last name");

            // Layout design (an admin): a selector per row and column; cancel keeps, save stores the layout.
            UdConsole.Type("bob");
            UdConsole.Until(() => UdConsole.View.DetailsView && Items(1) == "4712 Lee", "no card for Bob");
            var button = (Func<string, Button>)(name => (Button)page.Controls.Find(name, true).Single());
            UdConsole.Ui(() => button("buttonDesignMode").PerformClick());
            // Six selectors per column in design mode, so RowIndex 5 below is the last row.
            Assert.Equal(new[] { 6, 6 }, new[] { 0, 1 }.Select(c => Column(c).GetSelectors().Count));
            UdConsole.Ui(() => button("buttonCancel").PerformClick());
            UdConsole.Until(() => Items(1) == "4712 Lee", "card not back after cancel");
            Assert.Empty(engine.Args("SaveContactCardItems"));
            UdConsole.Ui(() => button("buttonDesignMode").PerformClick());
            UdConsole.Ui(() => Column(1).GetSelectors().Single(x => x.RowIndex == 5).SearchType = WellKnownSearchType.Department);
            UdConsole.Ui(() => button("buttonSave").PerformClick());
            // Same instance: the layout is edited in place in the machine's item list before it is
            // saved.
            Assert.Same(cardItems, engine.Args("SaveContactCardItems").Single()[0]);
            var department = cardItems.Single(x => x.SearchType == WellKnownSearchType.Department).DetailsPosition;
            Assert.Equal((1, 5), (department.Column, department.Row));
            UdConsole.Until(() => Items(1) == "4712 Lee", "card not back after save");
        }

        [Fact]
        public void CardMenuOfARosterContactIsMadeOnTheWindowThread()
        {
            // The card is filled on a pool thread; a menu made there (under Mono its window is made
            // with it) opened unpainted at the screen's corner and took no clicks.
            UdConsole.Start(UdConsole.Rainbow());
            // These answers override the engine's replies for this test only. They are removed in
            // finally so later tests see the defaults.
            UdConsole.Engine.Answers["HasRainbowIntegration"] = a => true;
            UdConsole.Engine.Answers["HasContactInRainbowRoster"] = a => true;
            try
            {
                UdConsole.Type("bob");
                // Polled because the card is filled on a pool thread. The menu's Tag holds the
                // contact's address.
                UdConsole.Until(() => UdConsole.View.DetailsView && Column(0).ContextActionMenu?.Tag as string == "bob@example.com", "no menu on Bob's card");
                var menu = Column(0).ContextActionMenu;
                Assert.Equal("SendMessage", menu.Items.Cast<ToolStripItem>().Single().Name);
                // This is asked from the window thread, so true would mean the menu's handle
                // belongs to another thread.
                Assert.False(UdConsole.Ui(() => menu.InvokeRequired));
            }
            finally
            {
                UdConsole.Engine.Answers.Remove("HasRainbowIntegration");
                UdConsole.Engine.Answers.Remove("HasContactInRainbowRoster");
            }
        }

        [Fact]
        public void CalendarOfThePersonComesFromThePresenceServiceByDayWeekAndMonth()
        {
            // The presence service's calendar address (port 55070 of the presence host, 127.0.0.1).
            var requests = new List<JObject>();
            var today = DateTime.Today;
            string Item(string subject, int hour, ItemSensitivity sensitivity, ItemLegacyFreeBusyStatus freeBusy) =>
                $"{{ \"Subject\": \"{subject}\", \"Location\": \"Room 1\", \"StartTime\": \"{today.AddHours(hour):s}\", \"EndTime\": \"{today.AddHours(hour + 1):s}\", " +
                $"\"Sensitivity\": {(int)sensitivity}, \"LegacyFreeBusyType\": {(int)freeBusy} }}";
            var listener = new HttpListener();
            // HttpListener prefixes must end with a slash.
            listener.Prefixes.Add("http://127.0.0.1:55070/");
            listener.Start();
            void Answer(HttpListenerContext context)
            {
                var request = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                // Only Eve's: a card of the test before may still ask for its person.
                if ((string)request["Identifier"] == "eve@example.com") lock (requests) requests.Add(request);
                // The request is echoed back, and the same three items are returned whatever range
                // was asked.
                var body = Encoding.UTF8.GetBytes($"{{ \"Success\": true, \"Request\": {request}, \"CalendarItems\": [ " +
                    Item("Review", 10, ItemSensitivity.None, ItemLegacyFreeBusyStatus.Busy) + ", " + Item("Doctor", 14, ItemSensitivity.Private, ItemLegacyFreeBusyStatus.OutOfOffice) + ", " +
                    Item("Maybe", 16, ItemSensitivity.None, ItemLegacyFreeBusyStatus.Tentative) + " ] }");
                // Each response closes its connection instead of keeping it open.
                context.Response.KeepAlive = false;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            // A background thread, so a blocked GetContext cannot keep the test process alive.
            // Closing the listener makes GetContext throw, which ends the loop.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        var context = listener.GetContext();
                        // Each request is answered on a pool thread so that accepting the next one
                        // is not held up.
                        ThreadPool.QueueUserWorkItem(_ => Answer(context));
                    }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                }
            }) { IsBackground = true }.Start();
            try
            {
                UdConsole.Start();
                var view = (Control)UdConsole.View.CalendarView;
                var model = UdConsole.Ui(() => ((DevComponents.DotNetBar.Schedule.CalendarView)view.Controls.Find("calendarView", true).Single()).CalendarModel);
                List<string> Shown() => UdConsole.Ui(() => model.Appointments.Select(x => x.Subject).ToList());

                // A card with an e-mail asks for that person's day; presence adds its calendar status.
                UnifiedDirectoryFactory.Instance.ContactCard.ApplyResult(new ContactCardDetails
                {
                    Identifiers = new List<string> { "eve@example.com" },
                    ContactCardItems = new List<IContactCardItem> { new ContactCardItem { SearchType = WellKnownSearchType.Email, Identifier = "eve@example.com", Subject = "eve@example.com", DetailsPosition = new ContactCardItemPosition(0, 3, 0), IsDisplayedInDetails = true } },
                    Presence = new StatusData("eve@example.com", new StatusInfo { CalendarStatus = new CalendarStatus { Subject = "Holiday", Starts = today.AddDays(1), Ends = today.AddDays(2) } })
                });
                // Three appointments: two from the service, plus the Holiday from the presence
                // status.
                UdConsole.Until(() => Shown().Count == 3, "no appointments");
                // Tentative items are left out, private ones hide their subject; busy and out of office differ in colour.
                Assert.Equal(new[] { "Review", "***", "Holiday" }, Shown());
                var marks = UdConsole.Ui(() => model.Appointments.Select(x => x.TimeMarkedAs).ToList());
                Assert.NotEqual(marks[0], marks[1]);
                // The day view asks for exactly one day, from midnight today to midnight tomorrow.
                Assert.Equal(("eve@example.com", today, today.AddDays(1)), ((string)requests[0]["Identifier"], (DateTime)requests[0]["StartTime"], (DateTime)requests[0]["EndTime"]));

                // Week and month ask for 7 and 42 days (six grid rows) from the period's first day.
                UdConsole.Ui(() => ((Button)view.Controls.Find("buttonWeekView", true).Single()).PerformClick());
                UdConsole.Ui(() => ((Button)view.Controls.Find("buttonMonthView", true).Single()).PerformClick());
                UdConsole.Until(() => requests.Count == 3, "no week and month requests");
                Assert.Equal(new[] { 7.0, 42.0 }, requests.Skip(1).Select(r => ((DateTime)r["EndTime"] - (DateTime)r["StartTime"]).TotalDays));
                // Only the week request's start is checked against the culture's first day of the
                // week.
                Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek, ((DateTime)requests[1]["StartTime"]).DayOfWeek);
            }
            finally
            {
                // Closing in finally ends the accept loop and frees the port even when an
                // assertion fails.
                listener.Close();
            }
        }
    }
}
