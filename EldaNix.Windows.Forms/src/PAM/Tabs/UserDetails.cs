/*
 * Extends the key-value tab with a user picture docked on the right and a single absence control
 * docked at the top. The picture stays hidden until UserImage gets a non-null image.
 * SetActiveAbsence replaces the absence control and disposes the old one, and RemoveAllItems
 * clears it together with the base items.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using DevComponents.DotNetBar.Charts;
using EldaNix.Windows.Forms.PAM.AbsenceManagement;

/// This tab holds UserDetails like Givenname, Lastname, Organisation Unit, Location, Status, etc.

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    public class UserDetails<T> : KeyValueContainer<T> where T:class
    {
        private PictureBox userImage = null;
        private AbsenceListItem lastAbsenceItem = null;

        public UserDetails()
        {
            // User image
            userImage = new PictureBox();
            userImage.SizeMode = PictureBoxSizeMode.Normal;
            userImage.Dock = DockStyle.Right;
            userImage.Width = 175;
            userImage.Visible = false;
            userImage.BackColor = Color.White;
            userImage.Location = new Point(0, 0);
            this.Controls.Add(userImage);
            this.Controls.SetChildIndex(userImage, 0);
            // WinForms docks controls from the back of the z-order forward, so sending the picture
            // to the back lets it claim the right edge before other docked children.
            userImage.SendToBack();

            // Container
            ShowBorders = false;
            this.Padding = new Padding(5);
        }

        public void SetActiveAbsence(AbsenceListItem abItem)
        {
            // The old control is disposed, so callers must not use it after passing a new one.
            if (lastAbsenceItem != null)
            {
                this.Controls.Remove(lastAbsenceItem);
                lastAbsenceItem.Dispose();
            }

            // A null abItem throws here, after the old control has already been removed.
            abItem.Width = this.Width;

            this.Controls.Add(abItem);
            abItem.Dock = DockStyle.Top;
            // Sent to the back after the picture, so it docks first and spans the full top width,
            // with the picture docked right below it.
            abItem.SendToBack();

            lastAbsenceItem = abItem;
        }

        public override void RemoveAllItems()
        {
            base.RemoveAllItems();

            if (lastAbsenceItem != null)
            {
                this.Controls.Remove(lastAbsenceItem);
                lastAbsenceItem.Dispose();
                lastAbsenceItem = null;
            }
        }

        public Image UserImage
        {
            get { return userImage.Image; }
            // The picture is shown only while an image is set.
            set{ userImage.Image = value; userImage.Visible = value != null; }
        }

        public Size UserImageSize
        {
            get { return userImage.Size; }
            set { userImage.Size = value; }
        }

        public AbsenceListItem ActiveAbsenceControl
        {
            get { return lastAbsenceItem; }
            // The setter only swaps the reference and adds or removes no control; SetActiveAbsence
            // and RemoveAllItems will dispose whatever it holds.
            set { lastAbsenceItem = value; }
        }
    }
}
