/*
 * Displays one contact card row: an image docked on the left, then two labels separated by a fixed
 * splitter, the first for ItemA and the second for ItemB. Assigning an item stores it in the
 * label's Tag and appends its text, then sets colour, font, image, alignment and size. Clicking a
 * label turns the tagged item into an ItemEventArgs whose action is dial, send message or search.
 * ApplyPresence draws a coloured bullet over a copy of the stored base image, so repeated status
 * updates never stack overlays. Clear, ApplyPresence and the item setters switch to the UI thread
 * before touching controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Enums;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Properties;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms.Rendering;
using EldaNix.TellusOperator.Culture.ContactCard;
using System.ComponentModel;


namespace EldaNix.Operator.ContactCard.Views
{
    public partial class ItemPanelView : UserControl, IItemView
    {
        #region Event handlers

        public event EventHandler<ItemEventArgs> Clicked;

        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// The resource manager is built before InitializeComponent. The new GUID gives each
        /// instance its own control name, and the final Clear removes the designer placeholder
        /// texts "label1" and "label2".
        /// </summary>
        public ItemPanelView()
        {
            _contactCardResources = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.ContactCard.ContactCard));

            InitializeComponent();
            
            Name = Guid.NewGuid().ToString();
            ApplyColorProfile(ColorProfile.ActiveProfile);
            Clear();
        }

        #endregion

        #region Interface Members

        /// <summary>
        /// Empties both labels and drops their items, which also stops clicks from raising events;
        /// the picture and the stored base image stay as they are.
        /// </summary>
        public void Clear()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Clear));
                return;
            }
            label1.Text = label2.Text = string.Empty;
            label1.Tag = label2.Tag = null;
        }
        
        public void ApplyAbsenseColor()
        {
        }

        /// <summary>
        /// Nothing is drawn until an item image is shown. The telephone status is applied first,
        /// and the data status runs only when that status is Unknown or Ready. The data bullet then
        /// replaces the telephone one, because each overlay starts again from the base image. For
        /// example, Ready plus Away ends with a yellow bullet, while Talking shows red whatever the
        /// data status is.
        /// </summary>
        public void ApplyPresence(StatusData presence)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<StatusData>(ApplyPresence), presence);
                return;
            }

            if (itemImage.Image == null) return;
            
            ApplyTelePresence(presence.Status.TelStatus);
            
            if (presence.Status.TelStatus == TelStatus.Unknown || presence.Status.TelStatus == TelStatus.Ready)
            { 
                ApplyDataPresence(presence.Status.DataStatus);
            }
        }

        private void ApplyTelePresence(TelStatus status)
        {
            // Unknown leaves the current picture untouched; any status not listed below gives no
            // overlay and restores the plain base image.
            if (status == TelStatus.Unknown) return;

            Image overlay = null;

            switch (status)
            {
                case TelStatus.AfterCallWork:
                case TelStatus.Forwarding:
                case TelStatus.Holding:
                case TelStatus.NotReady:
                case TelStatus.Ringing:
                case TelStatus.Talking:
                case TelStatus.ARingingB:
                case TelStatus.WaitingForHolding:
                case TelStatus.ObserverMode:
                    overlay = Resources.Bullet_Red_12x12;
                    break;
                case TelStatus.Ready:
                    overlay = Resources.Bullet_Green_12x12;
                    break;
                
            }
            
            ApplyImageOverlay(overlay);
        }

        private void ApplyDataPresence(DataStatus status)
        {
            // As with the telephone status, Unknown changes nothing and any unlisted value removes
            // the bullet.
            if (status == DataStatus.Unknown) return;

            Image overlay = null;

            switch (status)
            {
                case DataStatus.Locked:
                case DataStatus.Away:
                case DataStatus.NoInternetAccess:
                    overlay = Resources.Bullet_Yellow_12x12;
                    break;
                case DataStatus.DoNotDisturb:
                case DataStatus.OutOfOffice:
                    overlay = Resources.Bullet_Red_12x12;
                    break;
                case DataStatus.Available:
                    overlay = Resources.Bullet_Green_12x12;
                    break;
            }

            ApplyImageOverlay(overlay);
        }


        /// <summary>
        /// The base image is cloned so the stored image itself is never handed to the picture box
        /// and stays unchanged for the next overlay; with no base image, nothing changes.
        /// </summary>
        private void ApplyImageOverlay(Image overlay)
        {
            if (_itemBaseImage == null) return;

            var overlayImage = (Image)_itemBaseImage.Clone();
            
            if (overlay == null)
            {
                itemImage.Image = overlayImage;
                return;
            }

             itemImage.Image = CreateOverlayImage(overlayImage, overlay);
        }
        
        /// <summary>
        /// Creates a canvas larger than the base by the overlay's size in both directions, draws
        /// the base offset by about half the overlay, then places the overlay near the lower right.
        /// With a 32x32 base and a 12x12 bullet, the canvas is 44x44, the base sits at (6,5) and
        /// the bullet at (32,26), since 44 - 18 = 26. If drawing fails, the unmodified base is
        /// returned.
        /// </summary>
        private static Image CreateOverlayImage(Image baseImage, Image overlayImage)
        {
            try
            {
                if (overlayImage != null)
                {
                    var img = new Bitmap(baseImage.Width + overlayImage.Width, baseImage.Height + overlayImage.Height);
                    var dest = new Rectangle(new Point(img.Width - overlayImage.Width, img.Height - (int)(overlayImage.Height * 1.5)), overlayImage.Size);

                    using (var g = System.Drawing.Graphics.FromImage(img))
                    {
                        g.DrawImageUnscaled(baseImage, new Rectangle(new Point(overlayImage.Width / 2, overlayImage.Height / 2 - 1), img.Size));
                        g.DrawImageUnscaled(overlayImage, dest);
                    }
                    return img;
                }
                return baseImage;
            }
            catch (Exception)
            {
                return baseImage;
            }
        }



        /// <summary>
        /// The item lives in the label's Tag, so the getter returns whatever the last setter or
        /// Clear left there.
        /// </summary>
        public IContactCardItem ItemA { get => label1.Tag as IContactCardItem; set => ApplyItemA(value); }

        public IContactCardItem ItemB { get => label2.Tag as IContactCardItem; set => ApplyItemB(value); }

        #endregion

        #region Item Applicators

        private void ApplyItemA(IContactCardItem item)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<IContactCardItem>(ApplyItemA), item);
                return;
            }

            // The Tag is replaced before the null check, so assigning null unlinks the label but
            // leaves its text in place.
            label1.Tag = item;
            
            if (item == null) return;

            ApplyItemInfo(item, label1);
        }

        /// <summary>
        /// Unlike ItemA, the second label can start with the item's delimiter and a space, but only
        /// when the item has both a subject and a delimiter.
        /// </summary>
        private void ApplyItemB(IContactCardItem item)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<IContactCardItem>(ApplyItemB), item);
                return;
            }

            label2.Tag = item;
            
            if (item == null) return;

            ApplyDelimiter(item, label2);
            ApplyItemInfo(item, label2);
        }

        /// <summary>
        /// This assigns rather than appends, so when a delimiter applies it also discards earlier
        /// text in label2; otherwise ApplyItemInfo appends to whatever is there.
        /// </summary>
        private void ApplyDelimiter(IContactCardItem item, Label label)
        {
            if (string.IsNullOrEmpty(item.Subject) || string.IsNullOrEmpty(item.TextDelimiter)) return;

            label.Text = item.TextDelimiter + " ";
        }

        /// <summary>
        /// Text is appended to what the label already holds, so the label must first be emptied, by
        /// Clear or by the delimiter, or the text repeats. Layout is suspended while text, colour,
        /// font, image and alignment change, then resumed once with a full pass and repainted. Item
        /// colours that count as default follow the active profile; any other item colour is kept.
        /// </summary>
        private void ApplyItemInfo(IContactCardItem item, Label label)
        {
            SuspendLayout();

            FormatItemInfo(item, label);

            if (!string.IsNullOrEmpty(item.Description))
                label.Text += Environment.NewLine + item.Description;
            
            ApplyTextColor(label, IsDefaultForeColor(item.ForeColor) ? ColorProfile.ActiveProfile.ContactCardItemForeColor : item.ForeColor);
            ApplyTextFont(label, item.SubjectFont);
            ApplyImage(item.Image);
            AdjustTextAlignment(label);
            AdjustPanelSize();
            ResumeLayout(true);
            Refresh();
        }

        private void FormatItemInfo(IContactCardItem item, Label label)
        {
            // DisplayAs is added as a text prefix only when the item has no image.
            if (!string.IsNullOrEmpty(item.DisplayAs) && item.Image == null)
                label.Text += item.DisplayAs + " ";

            label.Text += item.Subject;
        }

        private void ApplyTextColor(Label label, Color color)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Label, Color>(ApplyTextColor), label, color);
                return;
            }
            label.ForeColor = color;
        }

        private void ApplyTextFont(Label label, Font font)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Label, Font>(ApplyTextFont), label, font);
                return;
            }
            label.Font = font;
        }

        /// <summary>
        /// Even a null image is stored as the base for presence overlays, which then turns them
        /// off, but only a non-null image replaces the picture shown.
        /// </summary>
        private void ApplyImage(Image image)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Image>(ApplyImage), image);
                return;
            }
            _itemBaseImage = image;
            if (image != null)
            {
                itemImage.Image = image;
            }
        }
        #endregion

        #region UI Manipulators

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            AdjustPanelSize();
        }

        /// <summary>
        /// Widens the first label by moving the splitter to the measured text width, unless the
        /// text is at least as wide as the whole split container; in that case the method also
        /// returns before the height check. The control grows taller, never shorter, when the text
        /// needs it, adding back the border difference between Height and ClientSize.Height. For
        /// example, text 40 pixels high in a control 35 high with a client height of 33 gives
        /// Height 42.
        /// </summary>
        private void AdjustPanelSize()
        {
            var size = TextRenderer.MeasureText(label1.Text, label1.Font);
            
            if (size.Width > label1.Width)
            {
                if (size.Width >= splitContainer.Width) return;

                splitContainer.SplitterDistance = size.Width;
            }
            if (size.Height > Height)
            {
                Height = size.Height + (Height - ClientSize.Height);
            }
        }

        /// <summary>
        /// Multi-line text, as produced when a description is added, sits at the top; a single line
        /// is centred vertically.
        /// </summary>
        private static void AdjustTextAlignment(Label label)
        {
            label.TextAlign = label.Text.Contains(Environment.NewLine) ? ContentAlignment.TopLeft : ContentAlignment.MiddleLeft;
        }
        #endregion

        #region UI Event Handlers

        // Mouse Click
        private void OnLabel1Click(object sender, MouseEventArgs e)
        {
            // Ignores the click when the sender is not a label or its Tag holds no item, as after
            // Clear; otherwise raises Clicked with the action chosen from the item's search type
            // and identifier, plus the mouse button.
            var label = sender as Label;
            if (label?.Tag is IContactCardItem == false) return;

            var item = (IContactCardItem)label.Tag;
            Clicked?.Invoke(this, new ItemEventArgs(GetAction(item.SearchType, item.Identifier), item.Identifier, item.SearchType, e.Button));
        }

        private void OnLabel2Click(object sender, MouseEventArgs e)
        {
            // Same as the first label's handler, but for ItemB.
            var label = sender as Label;
            if (label?.Tag is IContactCardItem == false) return;

            var item = (IContactCardItem)label.Tag;
            Clicked?.Invoke(this, new ItemEventArgs(GetAction(item.SearchType, item.Identifier), item.Identifier, item.SearchType, e.Button));
        }

        /// <summary>
        /// Known search types decide directly: Email sends a message and the phone-like types dial.
        /// Any other type falls back to the identifier: text made only of digits, #, * and + dials,
        /// text accepted by IsEmail sends a message, and anything else searches. For example,
        /// "+4930123" dials, while "030-123" fails the phone check because of the dash.
        /// </summary>
        private static ItemInformationAction GetAction(WellKnownSearchType searchType, string value)
        {
            switch (searchType)
            {
                case WellKnownSearchType.Email:
                    return ItemInformationAction.SendMessage;
                case WellKnownSearchType.Mobile:
                case WellKnownSearchType.Other:
                case WellKnownSearchType.Phone:
                case WellKnownSearchType.Telephone:
                    return ItemInformationAction.Dial;
            }

            return IsValidPhoneNumber(value)
                       ? ItemInformationAction.Dial
                       : value.IsEmail()
                           ? ItemInformationAction.SendMessage
                           : ItemInformationAction.Search;
        }

        /// <summary>
        /// Rejects null or empty input and any character outside 0-9, #, * and +, so spaces, dashes
        /// and brackets all fail.
        /// </summary>
        private static bool IsValidPhoneNumber(string number)
        {
            if (string.IsNullOrEmpty(number)) return false;
            var upper = number.ToUpper();
            for (var i = 0; i < upper.Length; i++)
            {
                var c = upper[i];
                switch (c)
                {
                    case '#':
                    case '*':
                    case '+':
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        break;

                    default:
                        return false;
                }
            }
            return true;
        }

        #endregion

        #region Misc

        /// <summary>
        /// Runs only when the first label holds an item, the picture already shows an image and the
        /// item's ImageIndex is zero or more. The image that ContactCardDetails.ApplyItemImage
        /// returns for that index is shown when it is not null, without changing the stored base
        /// image.
        /// </summary>
        private void ApplyImage(Label label)
        {
            if (label?.Tag is IContactCardItem == false) return;

            if (itemImage.Image == null)
            {
                return;
            }

            var item = (IContactCardItem) label.Tag;
            
            if (item.ImageIndex >= 0)
            {
                var image = ContactCardDetails.ApplyItemImage(item.ImageIndex);
                if (image != null)
                {
                    itemImage.Image = image;
                }
            }
        }

        /// <summary>
        /// A colour counts as default when its ARGB value equals the system ControlText or when the
        /// profile lists it as a predefined foreground colour; labels with such colours follow
        /// profile changes.
        /// </summary>
        private bool IsDefaultForeColor(Color color)
        {
            return color.ToArgb() == SystemColors.ControlText.ToArgb() || ColorProfile.IsPredefinedContactCardForeColor(color); 
        }

        /// <summary>
        /// Labels with a custom item colour keep it; only labels still in a default colour take the
        /// new profile's foreground colour.
        /// </summary>
        private void ApplyColorProfile(ColorProfile profile)
        {
            BackColor = profile.ContactCardItemBackColor;
            
            ApplyImage(label1);

            if (IsDefaultForeColor(label1.ForeColor))
            {
                ApplyTextColor(label1, profile.ContactCardItemForeColor);
            }

            if (IsDefaultForeColor(label2.ForeColor))
            {
                ApplyTextColor(label2, profile.ContactCardItemForeColor);
            }
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        public bool IgnoreProfileChanges => false;

        #endregion

        #region Component Designer

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.itemImage = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.itemImage)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(41, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(259, 35);
            this.panel1.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.label2);
            this.splitContainer.Size = new System.Drawing.Size(259, 35);
            this.splitContainer.SplitterDistance = 72;
            this.splitContainer.SplitterWidth = 5;
            this.splitContainer.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 35);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.UseMnemonic = false;
            this.label1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnLabel1Click);
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(182, 35);
            this.label2.TabIndex = 1;
            this.label2.Text = "label2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.UseMnemonic = false;
            this.label2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnLabel2Click);
            // 
            // itemImage
            // 
            this.itemImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.itemImage.Location = new System.Drawing.Point(0, 0);
            this.itemImage.Margin = new System.Windows.Forms.Padding(0);
            this.itemImage.Name = "itemImage";
            this.itemImage.Size = new System.Drawing.Size(41, 35);
            this.itemImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.itemImage.TabIndex = 1;
            this.itemImage.TabStop = false;
            // 
            // ItemPanelView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.itemImage);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "ItemPanelView";
            this.Size = new System.Drawing.Size(300, 35);
            this.panel1.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.itemImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// Explicit implementation that maps the interface's Name onto the control's own Name,
        /// which holds the constructor's GUID unless it is replaced.
        /// </summary>
        string IItemView.Name { get => Name; set => Name = value; } // Resolve conflict in Windows.Forms.UserControl.Name

        #region Private fields

        private ComponentResourceManager _contactCardResources;
        /// <summary>
        /// The image from the last applied item, without any overlay; every presence update builds
        /// its picture from a copy of it.
        /// </summary>
        private Image _itemBaseImage;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox itemImage;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        #endregion
    }
}
