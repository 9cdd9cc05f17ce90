/*
 * Offers the images of an ImageList as clickable buttons in a DotNetBar ItemPanel, plus a final
 * text-only entry for clearing the mapping. Each button keeps its image index in Tag; a click
 * copies that index into ImageIndex, sets DialogResult to OK and closes, and the reset entry
 * yields -1. Escape closes with Cancel, and ImageIndex stays -1 unless an item was clicked. The
 * caller reads ImageIndex after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;
using DevComponents.DotNetBar;

namespace EldaNix.Branevo.Operator.Settings.Dialogs
{
    /// <summary>
    /// Represents a <see cref="Form"/> to select an image for image mapping
    /// </summary>
    public class ImageMappingsDialog : Form
    {
        #region Private Members

        /// <summary>
        /// The chosen image index 
        /// </summary>
        private int _selectedImageIndex;

        /// <summary>
        /// The resources for globalization
        /// </summary>
        private readonly ComponentResourceManager _resources;
        private readonly ImageList _imageList;

        private ItemPanel itemPanel;
        private ButtonItem buttonItem1;
        private ButtonItem buttonItem2;
        private ButtonItem buttonItem3;
        private IContainer components = null;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instances of the <see cref="ImageMappingsDialog"/> class
        /// </summary>
        /// <param name="imageList">The image list</param>
        /// <param name="resources">The resources for globalization</param>
        public ImageMappingsDialog(ImageList imageList, ComponentResourceManager resources)
        {
            // -1 means nothing was chosen; it is also the index the reset entry reports.
            _selectedImageIndex = -1;

            _imageList = imageList;
            _resources = resources;
            // The image list and resources must be set, and InitializeComponent must create
            // itemPanel, before PopulateImageList and TranslateUi use them.
            InitializeComponent();
            PopulateImageList();
            TranslateUi();
            ApplyColors();
        }

        private void TranslateUi()
        {
            Text = _resources.GetString("ImageMappingDialog.Text");
        }

        private void ApplyColors()
        {
            var colors = ColorProfile.ActiveProfile;
            // The profile is copied into a local because a property cannot be passed by ref.
            ColorProfile.ApplyProfile(this, ref colors);
        }

        /// <summary>
        /// Populates the image list
        /// </summary>
        private void PopulateImageList()
        {
            // Clears the designer's placeholder items, so only the entries built here are shown.
            itemPanel.Items.Clear();

            for (var i = 0; i < _imageList.Images.Count; i++)
            {
                // The key without its .png text becomes the button's name and caption:
                // 'warning.png' becomes 'warning'. Replace removes every occurrence, not only a
                // trailing one.
                var name = _imageList.Images.Keys[i].Replace(".png", string.Empty);
                var buttonItem = CreateButtonItem(name, i);

                // CreateButtonItem returns null only for an index that is not below the image
                // count.
                if (buttonItem == null)
                    continue;

                // Inserts at position i, keeping the panel order equal to the image list order.
                itemPanel.Items.Add(buttonItem, i);
            }

            // The reset entry goes last with index -1; a missing resource string falls back to
            // 'Reset'.
            itemPanel.Items.Add(CreateButtonItem(_resources.GetString("ImageMappingDialog.None") ?? "Reset", -1));
        }

        private ButtonItem CreateButtonItem(string name, int imageIndex)
        {
            // Count > imageIndex holds for -1 with any count, so the reset entry is built as a
            // text-only button without an image.
            var buttonItem =
                _imageList.Images.Count > imageIndex ? new ButtonItem(name, name)
                                                          {
                                                              ButtonStyle =
                                                                  imageIndex >= 0 ? eButtonStyle.Default : eButtonStyle.TextOnlyAlways,
                                                              HotTrackingStyle = eHotTrackingStyle.Image,
                                                              ForeColor = ColorProfile.ActiveProfile.ButtonBorder,
                                                              Image = imageIndex >= 0 ? _imageList.Images[imageIndex] : null
                                                          }
                                                    : null;

            if (buttonItem == null) 
                return null;
                
            buttonItem.ItemAlignment = eItemAlignment.Near;
            buttonItem.Cursor = Cursors.Hand;
            // Tag carries the index back to OnItemClick.
            buttonItem.Tag = imageIndex;

            return buttonItem;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the selected image index
        /// </summary>
        public int ImageIndex => _selectedImageIndex;

        /// <summary>
        /// Sets the dialog caption
        /// </summary>
        public string DialogCaption
        {
            set
            {
                // Overrides the translated title when set after construction.
                Text = value;
            }
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Selects the specified item and closes the dialog
        /// </summary>
        /// <param name="selectedIndex">The index of the selected item</param>
        private void SelectItemAndClose(int selectedIndex)
        {
            // The index is stored before the form closes, so a caller reading ImageIndex
            // afterwards sees it.
            _selectedImageIndex = selectedIndex;
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion Private Methods

        #region Event Handler

        /// <summary>
        /// Selects the clicked image and closes the dialog
        /// </summary>
        private void OnItemClick(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a ButtonItem or a Tag that is not an int throws here; the
                // exception is dropped and the dialog stays open.
                SelectItemAndClose((int)((ButtonItem)sender).Tag);

            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch { /* Ignored */ }
        }

        #endregion Event Handler

        #region Key Event Handler

        /// <summary>
        /// Closes the dialog
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The key event arguments</param>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview lets the form see key presses before the item panel; the Escape character
            // has code 27, the same number as Keys.Escape.
            if ((int)e.KeyChar != (int)Keys.Escape)
                return;

            e.Handled = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion Key Event Handler

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            itemPanel = new ItemPanel();
            buttonItem1 = new ButtonItem();
            buttonItem2 = new ButtonItem();
            buttonItem3 = new ButtonItem();
            SuspendLayout();
            // 
            // itemPanel
            // 
            itemPanel.AutoScroll = true;
            itemPanel.BackColor = SystemColors.Window;
            itemPanel.BackgroundStyle.Class = "ItemPanel";
            itemPanel.BackgroundStyle.CornerType = eCornerType.Square;
            itemPanel.ContainerControlProcessDialogKey = true;
            itemPanel.Dock = DockStyle.Fill;
            itemPanel.DragDropSupport = true;
            itemPanel.Items.AddRange(new BaseItem[] { buttonItem1, buttonItem2, buttonItem3 });
            itemPanel.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            itemPanel.Location = new Point(0, 0);
            itemPanel.MultiLine = true;
            itemPanel.Name = "itemPanel";
            itemPanel.Size = new Size(408, 126);
            itemPanel.TabIndex = 2;
            itemPanel.UseNativeDragDrop = true;
            itemPanel.ItemClick += OnItemClick;
            // 
            // buttonItem1
            // 
            buttonItem1.ButtonStyle = eButtonStyle.ImageAndText;
            buttonItem1.Name = "buttonItem1";
            buttonItem1.Text = "buttonItem1";
            // 
            // buttonItem2
            // 
            buttonItem2.Name = "buttonItem2";
            buttonItem2.Text = "buttonItem2";
            // 
            // buttonItem3
            // 
            buttonItem3.Name = "buttonItem3";
            buttonItem3.Text = "buttonItem3";
            // 
            // ImageMappingsDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(408, 126);
            Controls.Add(itemPanel);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            KeyPreview = true;
            Name = "ImageMappingsDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select icon";
            KeyPress += OnKeyPress;
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
