/*
 * Builds a user control that stacks a framed user image, a speech bubble and a vertical panel of
 * clickable address labels. Each added AddressItem gets a LabelItem whose text is markup built
 * from the item's fields. The pair is kept in addressMappings so that a property change on the
 * item can rewrite its label, and so that removal can detach the handler. Clicking a label raises
 * OnAddressItemClicked with the AddressItem held in that label's Tag. Changing the image height or
 * the bubble's visibility re-stacks the visible children through PositionControls.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System;
using DevComponents.DotNetBar;

namespace EldaNix.Windows.Forms.PAM.Specific
{
    public partial class PhotoDetails : UserControl
    {
        /// <summary>
        /// Keyed by the AddressItem instances passed to AddAddress, so the lookups elsewhere find a
        /// label only for the same instance.
        /// </summary>
        Dictionary<AddressItem, LabelItem> addressMappings = new Dictionary<AddressItem, LabelItem>();
        public event EventHandler<AddressItemClicked> OnAddressItemClicked = null;
        
        public PhotoDetails()
        {
            InitializeComponent();

            // Shrinks every child placed by InitializeComponent by 20 pixels; the control itself
            // has 10 pixels of padding on each side.
            foreach (Control c in this.Controls)
                c.Width = c.Width - 20;
        }

        #region Image
        [System.ComponentModel.Browsable(true)]
        public Image UserImage
        {
            get { return imgUserImage2.Image; }
            set { imgUserImage2.Image = value; }
        }

        public int UserImageHeight
        {
            get { return imgUserImage2.Height; }
            set
            {
                imgUserImage2.Height = value;
                // Re-stacking is needed so the bubble and address panel move to follow the new
                // image height.
                PositionControls();
            }
        }
        #endregion

        #region SpeechBubble

        public string SpeechBubbleText
        {
            get { return speechBubble.Text; }
            set
            {
                speechBubble.Text = value;
            }
        }

        public bool SpeechBubbleVisible
        {
            get { return speechBubble.Visible; }
            set
            {
                speechBubble.Visible = value;
                PositionControls();
            }
        }
        #endregion

        #region Address Related
        public void AddAddress(AddressItem item)
        {
            if (item == null)
                return;

            LabelItem li = CreateAddressLabel(ref item);
            // The Tag lets OnAddressLabelClicked recover the AddressItem from the clicked label.
            li.Tag = item;

            li.Click += OnAddressLabelClicked;
            item.OnPropertyChanged += OnAddressItemDataChanged;

            // Dictionary.Add throws ArgumentException if the same item is added a second time.
            addressMappings.Add(item, li);

            this.ipAddresses.Items.Add(li);
            // RecalcLayout lays out the new label in the vertical panel before Refresh repaints
            // it.
            this.ipAddresses.RecalcLayout();

            this.ipAddresses.Refresh();
        }

        public void RemoveAddress(AddressItem item)
        {
            if (item == null)
                return;

            if (!this.addressMappings.ContainsKey(item))
                return;

            LabelItem toRemove = addressMappings[item];

            if (toRemove != null)
            {
                if (this.addressMappings.Remove(item))
                {
                    item.OnPropertyChanged -= OnAddressItemDataChanged;

                    this.ipAddresses.Items.Remove(toRemove);
                    this.ipAddresses.RecalcLayout();

                    this.ipAddresses.Refresh();
                }
            }
        }
        #endregion


        public void ClearAll()
        {
            imgUserImage.Image = null;
            imgUserImage2.Image = null;

            RemoveAllAddresses();
        }

        public void RemoveAllAddresses()
        {
            // Handlers are detached before the map is cleared, so the dropped items no longer
            // rewrite labels.
            foreach (KeyValuePair<AddressItem, LabelItem> mapping in addressMappings)
                if (mapping.Key != null)
                    mapping.Key.OnPropertyChanged -= OnAddressItemDataChanged;

            this.ipAddresses.Items.Clear();
            this.addressMappings.Clear();
            this.ipAddresses.Refresh();
        }

        private LabelItem CreateAddressLabel(ref AddressItem item)
        {
            LabelItem li = new LabelItem();
            li.Text = MarkupAddress(ref item);
            li.PaddingLeft = 10;
            li.Cursor = Cursors.Hand;

            return li;
        }

        private string MarkupAddress(ref AddressItem item)
        {
            // ZipCode ({3}) is placed before City ({2}); for example Type "Home", Street "Main 1",
            // City "Bern", ZipCode "3000", Country "CH" gives "<b>Home</b><br/>Main 1<br/>3000
            // Bern<br/>CH".
            return string.Format("<b>{0}</b><br/>{1}<br/>{3} {2}<br/>{4}",
                item.Type, item.Street, item.City, item.ZipCode, item.Country);
        }

        /// <summary>
        /// Runs when a mapped AddressItem raises OnPropertyChanged; it rebuilds that item's label
        /// markup, and ignores any sender that is not in the map.
        /// </summary>
        private void OnAddressItemDataChanged(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            if (!(sender is AddressItem))
                return;

            AddressItem item = (AddressItem)sender;

            if (!this.addressMappings.ContainsKey(item))
                return;

            LabelItem li = addressMappings[item];

            if (li == null)
                return;

            li.Text = MarkupAddress(ref item);
            li.Refresh();
        }


        protected virtual void PositionControls()
        {
            int locY = 0;

            // Controls.Add appends, so the reverse walk visits the image, then the bubble, then
            // the addresses, top to bottom. With image height 143 and bubble height 54, they land
            // at Y 0, 143 and 197. Hidden children are skipped, so the ones below them move up.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                if (!this.Controls[i].Visible)
                    continue;

                this.Controls[i].Location = new Point(this.Controls[i].Location.X, locY);
                locY += this.Controls[i].Height;
            }
        }

        private void OnAddressLabelClicked(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            if (!(sender is LabelItem))
                return;

            // With no subscriber, nothing is built or raised.
            if (this.OnAddressItemClicked == null)
                return;

            LabelItem item = (LabelItem)sender;
            if (item.Tag == null)
                return;

            if (!(item.Tag is AddressItem))
                return;

            this.OnAddressItemClicked(this, new AddressItemClicked((AddressItem)item.Tag));
        }
    }
}
