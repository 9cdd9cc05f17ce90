using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.BLF;
using EldaNix.Windows.Forms.CallWindow;
using EldaNix.Windows.Forms.Controls;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Windows.Forms.Imaging;
using EldaNix.Windows.Forms.Lists;
using EldaNix.Windows.Forms.PAM;
using EldaNix.Windows.Forms.PAM.AbsenceManagement;
using EldaNix.Windows.Forms.PAM.Messaging;
using EldaNix.Windows.Forms.PAM.Specific;
using EldaNix.Windows.Forms.PAM.Tabs;
using Xunit;

namespace EldaNix.Tests
{
    public class WindowsFormsTests
    {
        /// <summary>Resource strings as the host hands them in: each key reads as itself.</summary>
        private class KeyStrings : ComponentResourceManager
        {
            public override string GetString(string name, CultureInfo culture) => name;
        }

        /// <summary>Raises a control's event the way WinForms does, through its protected On... method.</summary>
        private static void Raise(Control control, string onMethod, EventArgs e) =>
            control.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(m => m.Name == onMethod && m.GetParameters().Length == 1
                    && m.GetParameters()[0].ParameterType.IsInstanceOfType(e))
                .Invoke(control, new object[] { e });

        private static Form Host(Control control, int width = 600, int height = 400)
        {
            var form = new Form { ClientSize = new Size(width, height) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        [Fact]
        public void PhoneListGroupKeepsNewestCallsWithinItsCap()
        {
            var group = new PhoneListGroup { MaxNumberOfItems = 3 };
            for (int i = 1; i <= 5; i++)
                group.AddItem(new PhoneListItem("100" + i, "Name " + i, PhoneListItem.PhoneListCallType.Incoming));

            Assert.Equal(new[] { "1005", "1004", "1003" }, group.Items.Select(x => x.Number));

            // Purging matches the number without case; with no number it matches the name.
            group.PurgeItems(new PhoneListItem("1004"));
            group.PurgeItems(new PhoneListItem(string.Empty, "NAME 5"));
            Assert.Equal(new[] { "1003" }, group.Items.Select(x => x.Number));

            // Lowering the cap drops the oldest entries.
            group.AddItem(new PhoneListItem("1006"));
            group.MaxNumberOfItems = 1;
            Assert.Equal(new[] { "1006" }, group.Items.Select(x => x.Number));
        }

        [Fact]
        public void BlfItemsSnapToTheNearestGridLineUnlessLocked()
        {
            using (var form = new Form { ClientSize = new Size(400, 400) })
            {
                var blf = new BLFControl<string> { Dock = DockStyle.Fill };
                form.Controls.Add(blf);
                form.Show();
                var free = new BLFItem<string>("2001") { Location = new Point(23, 47) };
                var locked = new BLFItem<string>("2002") { Location = new Point(23, 147), IsLockedToPosition = true };
                Assert.True(blf.AddDeviceToTab(free));
                Assert.True(blf.AddDeviceToTab(locked));
                free.Location = new Point(23, 47);
                locked.Location = new Point(23, 147);

                blf.AlignDevicesToGrid();

                Assert.Equal(new Point(20, 50), free.Location);
                Assert.Equal(new Point(23, 147), locked.Location);
            }
        }

        [Fact]
        public void MsgBoxDefaultButtonGivesItsAnswer()
        {
            using (var box = new MsgBox("Transfer the call?", "Operator", "Yes", "No", "Cancel",
                       MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                box.Show();
                ((Button)box.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.No, box.DialogResult);
            }
        }

        [Fact]
        public void BlfControlShowsItemsPerTabUpdatesTheirStateAndReportsClicks()
        {
            var blf = new BLFControl<string>();
            using (Host(blf, 400, 400))
            {
                blf.OnBLFCompare += (a, b) => a == b;
                BLFItem<string> clicked = null;
                blf.OnBLFItemClicked += (s, item) => clicked = item;
                var alice = new BLFItem<string>("2001") { Description = "Alice" };
                var bob = new BLFItem<string>("2002") { Description = "Bob" };
                blf.AddNewTab("Sales", "sales", false);
                Assert.True(blf.AddDeviceToTab(alice));
                Assert.True(blf.AddDeviceToTab(bob, "sales"));

                var tabs = blf.GetTabsData();
                Assert.Equal(new[] { "BLF", "Sales" }, tabs.Select(t => t.TabText));
                Assert.Same(alice, tabs[0].Items.Single());
                Assert.Same(bob, tabs[1].Items.Single());

                var busy = new Bitmap(8, 8);
                var dnd = new Bitmap(8, 8);
                Assert.True(blf.UpdateDeviceInfo("2002", new Image[] { busy, dnd }, null, "Bob (busy)"));
                Assert.False(blf.UpdateDeviceInfo("2999", null, null, "nobody"));
                Assert.Equal("Bob (busy)", bob.Description);
                Assert.Same(busy, bob.DeviceStatusUpper);
                Assert.Same(dnd, bob.DeviceStatusLower);
                Assert.Equal("Alice", alice.Description);

                Raise(bob, "OnClick", EventArgs.Empty);
                Assert.Same(bob, clicked);
            }
        }

        [Fact]
        public void BlfControlReloadTakesEveryItemOffItsTab()
        {
            var blf = new BLFControl<string>();
            using (Host(blf, 400, 400))
            {
                blf.AddNewTab("Sales", "sales", false);
                var items = new[] { new BLFItem<string>("2001"), new BLFItem<string>("2002"), new BLFItem<string>("2003") };
                Assert.True(blf.AddDeviceToTab(items[0]));
                Assert.True(blf.AddDeviceToTab(items[1]));
                Assert.True(blf.AddDeviceToTab(items[2], "sales"));

                blf.ReloadBLFItems();

                Assert.Empty(blf.BlfItems);
                Assert.All(items, item => Assert.Null(item.Parent));
            }
        }

        [Fact]
        public void CallWindowSortsItsLinesShowsItsActionBarWhileHoveredAndClears()
        {
            var window = new CallWindow();
            using (var form = Host(window, 300, 200))
            {
                var low = new CallWindowLabel { Text = "Queue 3", Weight = 1 };
                var high = new CallWindowLabel { Text = "Alice 2001", Weight = 5 };
                var tie = new CallWindowLabel { Text = "Bob 2002", Weight = 1 };
                window.AddLine(low, false);
                window.AddLine(tie, false);
                window.AddLine(high, true);
                Assert.Equal(new[] { "Alice 2001", "Bob 2002", "Queue 3" }, window.Lines.Select(l => l.Text));

                // The hover timer shows the action bar while the pointer is over the window.
                var bar = new Panel { Size = new Size(100, 20), Visible = false };
                var activated = 0;
                window.OnPopupContainerActivated += (s, e) => activated++;
                window.PopupActionTemplate = bar;
                Cursor.Position = window.PointToScreen(new Point(150, 100));
                for (int i = 0; i < 40 && activated == 0; i++) { System.Threading.Thread.Sleep(25); Application.DoEvents(); }
                Assert.True(activated > 0);
                Assert.True(bar.Visible);
                Assert.Equal(new Point(100, 160), bar.Location);

                window.ActionPosition = ActionItemPositions.Docked;
                Assert.Same(form, bar.Parent);
                Assert.Equal(DockStyle.Bottom, bar.Dock);

                window.ClearLines();
                Assert.Empty(window.Lines);
                Assert.Null(low.Parent);
                foreach (var line in new[] { low, high, tie }) line.Dispose();
            }
        }

        [Fact]
        public void CallWindowExStacksShownRowsUnderEachOtherAndClears()
        {
            var window = new CallWindowEx<string>();
            using (Host(window, 706, 410))
            {
                window.CallId = 7;
                window.SetCallInfo(CallWindowEx<string>.CallInfoRow.Row1, "Alice 2001");
                window.SetCallInfo(CallWindowEx<string>.CallInfoRow.Row2, string.Empty);
                window.SetCallInfo(CallWindowEx<string>.CallInfoRow.Row3, "00:42");
                var row1 = Find<Label>(window, "lblRow1");
                var row2 = Find<Label>(window, "lblRow2");
                var row3 = Find<Label>(window, "lblRow3");

                Assert.Equal("00:42", window.GetCallInfoText(3));
                Assert.False(row2.Visible);
                Assert.True(row3.Visible);
                Assert.Equal(row1.Bottom + 2, row3.Top);

                window.ClearAll();
                Assert.Equal(-1, window.CallId);
                Assert.Equal(string.Empty, window.GetCallInfoText(CallWindowEx<string>.CallInfoRow.Row1));
                Assert.False(row1.Visible || row3.Visible);
            }
        }

        [Fact]
        public void PhoneListShowsTheActiveGroupAndSortsByTheClickedColumn()
        {
            var list = new PhoneList(new KeyStrings());
            using (Host(list))
            {
                var images = new ImageList();
                images.Images.Add(new Bitmap(16, 16));
                var group = new PhoneListGroup("Missed", null) { ItemImages = images };
                var bob = new PhoneListItem("2002", "bob", "Sales", new DateTime(2024, 3, 1), PhoneListItem.PhoneListCallType.Missed, null) { ImageIndex = 0 };
                var alice = new PhoneListItem("2001", "Alice", "Sales", new DateTime(2024, 1, 1), PhoneListItem.PhoneListCallType.Incoming, null) { ImageIndex = 0 };
                list.RegisterGroup(group);
                list.ActiveGroup = group;
                group.AddItem(bob);
                group.AddItem(alice);
                var view = list.Controls.OfType<ListView>().Single();
                string[] Column(int c) => view.Items.Cast<ListViewItem>().Select(i => i.SubItems[c].Text).ToArray();
                Assert.Equal(new[] { "2001", "2002" }, Column(1));

                // The first click on a column sorts it descending (text without case), the next ascending.
                Raise(view, "OnColumnClick", new ColumnClickEventArgs(2));
                Assert.Equal(new[] { "bob", "Alice" }, Column(2));
                Raise(view, "OnColumnClick", new ColumnClickEventArgs(2));
                Assert.Equal(new[] { "Alice", "bob" }, Column(2));
                Raise(view, "OnColumnClick", new ColumnClickEventArgs(4));
                Assert.Equal(new[] { "2002", "2001" }, Column(1));

                // A renamed entry updates its own row's cells.
                alice.Name = "Alice Smith";
                var row = view.Items.Cast<ListViewItem>().Single(i => i.Tag == alice);
                Assert.Equal(new[] { "2001", "Alice Smith" }, new[] { row.SubItems[1].Text, row.SubItems[2].Text });

                // With no group left the list is empty, and stays so when no group is made active.
                list.Groups = new System.Collections.Generic.List<PhoneListGroup>();
                Assert.Empty(view.Items);
                list.ActiveGroup = null;
                Assert.Empty(view.Items);
            }
        }

        [Fact]
        public void PhoneListNoLongerShowsAGroupReplacedOrRemoved()
        {
            var list = new PhoneList(new KeyStrings());
            using (Host(list))
            {
                var view = list.Controls.OfType<ListView>().Single();
                string[] Numbers() => view.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                var calls = new PhoneListGroup("Calls", null);
                var missed = new PhoneListGroup("Missed", null);
                list.RegisterGroup(calls);
                list.RegisterGroup(missed);
                missed.AddItem(new PhoneListItem("2001", "Alice", PhoneListItem.PhoneListCallType.Missed));
                calls.AddItem(new PhoneListItem("2002", "Bob", PhoneListItem.PhoneListCallType.Incoming));
                Assert.Equal(new[] { "2001" }, Numbers());

                list.RemoveGroup(missed);
                missed.AddItem(new PhoneListItem("2003", "Carol", PhoneListItem.PhoneListCallType.Missed));
                Assert.DoesNotContain("2003", Numbers());
            }
        }

        [Fact]
        public void PopupAlertShowsItsTextAndRunsTheClickedAction()
        {
            using (var alert = new PopupAlert { Title = "Missed call", Message = "Alice 2001" })
            {
                object answered = null, declined = null;
                var answer = new PopupAlertAction("Call back", null, (s, e) => answered = s);
                alert.AddAction(answer);
                alert.AddAction(new PopupAlertAction("Dismiss", null, (s, e) => declined = s));
                alert.AddAction(new PopupAlertAction("No callback", null, null));
                alert.Show(false);
                Application.DoEvents();

                var bar = alert.Controls.OfType<Bar>().Single();
                Assert.Equal(2, bar.Items.Count);
                var at = new MouseEventArgs(MouseButtons.Left, 1, 6, bar.Height / 2, 0);
                Raise(bar, "OnMouseDown", at);
                Raise(bar, "OnMouseUp", at);

                Assert.Same(answer, answered);
                Assert.Null(declined);
                Assert.Same(alert, answer.Owner);
            }
        }

        [Fact]
        public void InputDialogReturnsTheTypedTextOrTheCheckedOption()
        {
            using (var dialog = new InputDialog("Forward", "Forward to", "2001", null))
            {
                dialog.Show();
                dialog.Controls.OfType<TextBox>().Single().Text = "2002";
                ((Button)dialog.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal("2002", dialog.ToString());
            }
            using (var dialog = new InputDialog("Forward", "Keep forwarding?", "", null) { ShowCheckBox = true })
            {
                using (var plain = new InputDialog())
                    Assert.Throws<InvalidOperationException>(() => plain.CheckBoxValue = true);
                dialog.Show();
                dialog.CheckBoxValue = true;
                ((Button)dialog.CancelButton).PerformClick();
                Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
                Assert.True(dialog.ToBool());
            }
        }

        [Fact]
        public void InviteAndSendMessageDialogsHandBackWhatTheUserChose()
        {
            using (var invite = new InviteDialog())
            {
                invite.Invitees = new System.Collections.Generic.List<string> { "Carol", "Alice", "Bob" };
                invite.Show();
                var combo = invite.Controls.OfType<ComboBox>().Single();
                Assert.Equal(new object[] { "Alice", "Bob", "Carol" }, combo.Items.Cast<object>());
                Assert.Equal("Alice", invite.ToString());
                combo.Focus();
                Application.DoEvents();
                combo.SelectedIndex = 2;
                Assert.Equal("Carol", invite.Invitee);
                ((Button)invite.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.OK, invite.DialogResult);
            }
            using (var dialog = new SendMessageDialog(null, new[] { "Call back", "In a meeting" }, "In a meeting"))
            {
                string template = null, sent = null;
                int priority = 0;
                dialog.Template += (s, e) => template = e.Template;
                dialog.SendMessage += (s, e) => { sent = dialog.Message; priority = dialog.Priority; };
                dialog.Show();
                Assert.Null(template);
                dialog.Controls.OfType<ComboBox>().Single().SelectedIndex = 1;
                Assert.Equal("Call back", template);

                dialog.Message = "Please call Alice";
                dialog.Controls.OfType<RadioButton>().Single(r => r.Text == "Urgent").Checked = true;
                dialog.SupportsUrgentPriority = false;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Send").PerformClick();
                Assert.Equal("Please call Alice", sent);
                Assert.Equal(1, priority);
            }
        }

        [Fact]
        public void SendMessageControlPutsTheCaretAtTheMarkerAndRemovesItOnlyWhenAsked()
        {
            var control = new SendMessageControl();
            using (Host(control))
            {
                var box = Descendants(control).OfType<RichTextBox>().Single();
                control.Message = "Hi {x}!";
                control.SetFocusToMessageInputAt("{x}", false);
                Assert.Equal("Hi {x}!", control.Message);
                Assert.Equal(3, box.SelectionStart);

                control.SetFocusToMessageInputAt("{x}", true);
                Assert.Equal("Hi !", control.Message);
                Assert.Equal(3, box.SelectionStart);
            }
        }

        [Fact]
        public void MultiTextboxStripPassesTheTypedTextAndEnterOfEachBox()
        {
            var strip = new MultiTextboxStrip<string>();
            using (Host(strip, 600, 30))
            {
                strip.AddTextbox("name", "Name");
                strip.AddTextbox("number", "Number");
                string field = null, text = null;
                KeyPressEventArgs enter = null;
                strip.OnTextboxTextChanged += (s, e) => { field = ((SearchBox<string>)s).Value; text = ((SearchBox<string>)s).Text; };
                strip.OnTextboxKeyPress += (s, e) => enter = e;

                strip.SetText(1, "2001");
                Assert.Equal(("number", "2001"), (field, text));
                Raise(strip.Textboxes[1], "OnKeyPress", new KeyPressEventArgs('\r'));
                Assert.True(enter.Handled);

                // Two boxes share the free width: (600 - 44 - 12) / 2, capped at 220.
                Assert.Equal(new[] { 220, 220 }, strip.Textboxes.Select(b => b.Width));
                Assert.Equal(26, strip.Textboxes[0].Left);
                var second = strip.Textboxes[1];
                Assert.False(strip.RemoveTextbox(strip.Textboxes[0]));
                Assert.True(strip.RemoveTextbox(second));
                Assert.Equal(1, strip.NumberOfTextboxes);
                second.Dispose();
            }
        }

        [Fact]
        public void PamContainerShowsAPageWithAContactsDetailTabs()
        {
            var container = new PAMContainer();
            using (Host(container))
            {
                var strings = new KeyStrings();
                var pam = new TellusPAM<string> { Name = "directory", Title = "Directory" };
                var details = new ContactDetails<string>(strings) { Text = "Contact" };
                var colleagues = new ContactDetails<string>(strings) { Text = "Colleagues" };
                pam.AddTab(details);
                pam.AddTab(colleagues);
                Assert.True(container.AddControl(pam));
                Assert.True(container.GoToPage("directory"));
                Assert.True(pam.Visible && pam.IsActive);
                Assert.Equal("Directory", container.Title);

                var card = new ContactCard(new ContactCard.ContactProperties { Name = "Alice", PhoneNumber = "2001", Email = "alice@example.org" }, strings);
                details.Contact = card;
                Assert.Same(details, card.Parent.Parent);
                Assert.Equal("Alice", card.ToString());
                var links = Descendants(card).OfType<LinkLabel>().ToArray();
                Assert.Equal(new[] { "2001", "alice@example.org" }, links.Select(l => l.Text));
                Assert.True(card.TotalHeight >= links.Last().Bottom + 27);

                var changed = 0;
                pam.OnSelectedTabChanged += (s, e) => changed++;
                pam.SelectTab(colleagues);
                Assert.Equal(1, changed);
                Assert.Same(colleagues, pam.SelectedTab);
                Assert.True(colleagues.IsActive);
                Assert.False(details.IsActive);
            }
        }

        [Fact]
        public void AbsenceManagerHandsBackTheAbsenceAndUpcomingAbsencesListsThemLatestFirst()
        {
            var manager = new AbsenceManager();
            using (Host(manager))
            {
                var lunch = new DropDownItem("Lunch", 1);
                var holiday = new DropDownItem("Holiday", 2);
                var alice = new ListInfoBase("Alice", 2001);
                manager.AddAbsenceListItems(new[] { lunch, holiday });
                manager.AddUsers(new[] { alice });
                DropDownItem chosen = null;
                CreateAbsenceEventArgs created = null;
                manager.OnAbsenceTypeChanged += (s, e) => chosen = e.DropDownItem;
                manager.OnCreateAbsence += (s, e) => { created = e; e.ClearFields = true; };

                manager.SelectedAbsenceItem = holiday;
                manager.OutTime = " 12:00 ";
                manager.ExtraInfo = "Back Monday";
                Find<Button>(manager, "btnSetAbsence").PerformClick();

                Assert.Same(holiday, chosen);
                Assert.Same(holiday, created.AbsenceItem);
                Assert.Equal(new[] { alice }, created.Users);
                Assert.Equal(("12:00", "Back Monday"), (created.OutTime, created.ExtraInfo));
                Assert.Null(manager.SelectedAbsenceItem);
                Assert.Empty(manager.Users);
            }

            var upcoming = new UpcomingAbsences<string> { AutoSort = true };
            using (Host(upcoming, 300, 400))
            {
                var items = new[] { 1, 3, 2 }.Select(m => new AbsenceListItem { Title = "M" + m, StartTime = new DateTime(2024, m, 1) }).ToArray();
                foreach (var item in items) upcoming.AddItem(item);
                upcoming.RemoveItem(items[0]);
                items[0].Dispose();
                Assert.Equal(new[] { "M3", "M2" }, new[] { upcoming[0].Title, upcoming[1].Title });
                Assert.True(upcoming[0].Top < upcoming[1].Top);
            }
        }

        [Fact]
        public void AbsenceListItemShowsItsTimesWithoutIcons()
        {
            using (var item = new AbsenceListItem { StartTimeIcon = null, EndTimeIcon = null })
            {
                var start = new DateTime(2024, 5, 1, 8, 30, 0);
                item.StartTime = start;
                item.EndTime = start.AddHours(2);
                var texts = Descendants(item).OfType<LabelX>().Select(l => l.Text).ToArray();
                Assert.Contains(" " + start.ToString("f"), texts);
                Assert.Contains(" " + start.AddHours(2).ToString("f"), texts);
            }
        }

        [Fact]
        public void PresenceContainerShowsAnItemAddedWithItsSeparatorAndTakesBothAway()
        {
            var container = new PresenceContainer();
            using (Host(container, 300, 300))
            {
                var bob = new PresenceItem();
                container.AddSeparator(new PresenceItemSeparator(), bob, true);
                Assert.Equal(new[] { bob }, container.Items);
                Assert.Same(container, bob.Parent);
                Assert.Single(container.Controls.OfType<ButtonX>(), b => b.Tag is PresenceItemSeparator);

                container.RemoveItem(bob);
                Assert.Null(bob.Parent);
                Assert.DoesNotContain(container.Controls.OfType<ButtonX>(), b => b.Tag is PresenceItemSeparator);

                // The item can come back with a separator of its own.
                container.AddSeparator(new PresenceItemSeparator(), bob, true);
                Assert.Equal(new[] { bob }, container.Items);
            }
        }

        [Fact]
        public void KeyboardMappingControlOffersActionsAndTakesTheShortcutToAssign()
        {
            var mapping = new KeyboardMappingControl();
            using (Host(mapping, 509, 370))
            {
                var answer = new DropDownItem("Answer call", "answer");
                mapping.ListActions.Items.AddRange(new object[] { new DropDownItem("Hang up", "hangup"), answer });
                string assigned = null;
                mapping.ButtonAssign.Click += (s, e) => assigned = ((DropDownItem)mapping.ListActions.SelectedItem).Value + "=" + mapping.TextBoxShortcut.Text;

                Assert.Equal("Answer call", mapping.ListActions.GetItemText(answer));
                mapping.ListActions.SelectedItem = answer;
                mapping.TextBoxShortcut.Text = "F5";
                mapping.ButtonAssign.PerformClick();
                Assert.Equal("answer=F5", assigned);
                Assert.True(mapping.TextBoxUsedBy.ReadOnly);
            }
        }

        [Fact]
        public void RtfEditorLoadsRtfOrPlainTextAndBoldsTheSelectionOnCtrlB()
        {
            var editor = new RtfEditor();
            using (Host(editor, 495, 211))
            {
                var box = editor.Controls.Find("richTextBox", true).OfType<RichTextBox>().Single();
                editor.RtfText = @"{\rtf1\ansi Hello operator}";
                Assert.Equal("Hello operator", box.Text.TrimEnd());
                Assert.StartsWith(@"{\rtf", editor.RtfText);

                editor.RtfText = @"plain \b text";
                Assert.Equal(@"plain \b text", box.Text.TrimEnd());

                box.Select(0, 5);
                Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.B));
                Assert.True(box.SelectionFont.Bold);
                Assert.Contains(@"\b", editor.RtfText);
            }

            var rtfBox = new RtfTextBox();
            using (Host(rtfBox))
            {
                rtfBox.Rtf = @"{\rtf1\ansi Note}";
                Assert.Equal("Note", rtfBox.Text.TrimEnd());
            }
        }

        [Fact]
        public void ImageHelpersCombineMergeConvertAndReflectImages()
        {
            Bitmap Solid(int w, int h, Color c) { var b = new Bitmap(w, h); using (var g = System.Drawing.Graphics.FromImage(b)) g.Clear(c); return b; }
            var red = Solid(32, 32, Color.Red);
            var blue = Solid(32, 16, Color.Blue);

            var combined = (Bitmap)ImageUtilities.CombineImages(Solid(32, 32, Color.Red), Solid(8, 8, Color.Blue), new Rectangle(24, 24, 8, 8));
            Assert.Equal(Color.Blue.ToArgb(), combined.GetPixel(28, 28).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), combined.GetPixel(4, 4).ToArgb());
            Assert.Null(ImageUtilities.CombineImages(red, null));

            var merged = (Bitmap)ImageUtilities.MergeImages(red, blue, 8);
            Assert.Equal(new Size(56, 32), merged.Size);
            Assert.Equal(Color.Blue.ToArgb(), merged.GetPixel(30, 30).ToArgb());
            Assert.Equal(64, ImageUtilities.MergeImages(red, blue, 40).Width);

            using (var icon = EldaNix.Windows.Forms.Imaging.IconConverter.ImageToIcon(red))
                Assert.Equal(new Size(32, 32), icon.Size);

            var reflected = (Bitmap)ImageReflector.GenerateReflection(red, Color.White, 50);
            Assert.Equal(new Size(32, 64), reflected.Size);
            Assert.Equal(Color.Red.ToArgb(), reflected.GetPixel(16, 16).ToArgb());
            Assert.Equal(Color.White.ToArgb(), reflected.GetPixel(16, 36).ToArgb());
            var mirror = reflected.GetPixel(16, 60);
            Assert.True(mirror.R > 200 && mirror.G < 200, mirror.ToString());
        }
    }
}
