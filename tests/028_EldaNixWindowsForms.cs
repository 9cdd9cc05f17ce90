using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Windows.Forms.BLF;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Windows.Forms.Lists;
using Xunit;

namespace EldaNix.Tests
{
    public class WindowsFormsTests
    {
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
    }
}
