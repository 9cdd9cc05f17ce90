/*
 * Shows a person's details as a column of clickable buttons (name, title, company, location,
 * manager, replacer) above a scrolling panel of contact rows, and reports clicks through one
 * event. Property setters store each item in a button's Tag and copy its text into the button, so
 * a click can hand the same item back in DetailsClickedEventArgs. Contact rows are built from
 * GraphicListItem objects, kept in itemMappings and updated when an item raises PropertyChanged.
 * Visibility changes, Refresh and ShowButton re-run CalculateButtonPositions, which stacks the
 * manager, replacer and contact panel below the location button; the hiding SuspendLayout turns
 * that off until ResumeLayout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace EldaNix.Windows.Forms.PAM.Specific
{
    public partial class DetailsContainer : UserControl
    {
        /// <summary>
        /// Raised for clicks on the detail buttons and on contact rows; both handlers return early
        /// when nothing is subscribed, so no event args are built then.
        /// </summary>
        public event EventHandler<DetailsClickedEventArgs> OnDetailsItemClicked = null;

        /// <summary>
        /// Links each added contact item to the row built for it, so property changes and removals
        /// can find the row; the 5 is only an initial capacity.
        /// </summary>
        private Dictionary<GraphicListItem, ItemContainer> itemMappings = null;
        private string honorifics = null;
        /// <summary>
        /// Set by SuspendLayout and cleared by ResumeLayout; while true, CalculateButtonPositions
        /// does nothing.
        /// </summary>
        private bool ignoreSizeCalculations = false;

        public DetailsContainer()
        {
            // The designer controls must exist before the handlers and sizes below can touch them.
            InitializeComponent();
            this.itemMappings = new Dictionary<GraphicListItem, ItemContainer>(5);
            this.honorifics = string.Empty;

            this.ipQuickContactLinks.ItemClick += new EventHandler(this.OnContactItemClicked);
            this.btnUserFullName.Click += new EventHandler(this.OnDetailsButtonClicked);
            this.btnManager.Click += new EventHandler(this.OnDetailsButtonClicked);
            this.btnReplacer.Click += new EventHandler(this.OnDetailsButtonClicked);
            this.btnTitle.Click += new EventHandler(this.OnDetailsButtonClicked);
            this.btnFonetics.Click += new EventHandler(this.OnDetailsButtonClicked);
            this.btnLocation.Click += new EventHandler(this.OnDetailsButtonClicked);

            // Initialize sizes and positions.
            this.btnFonetics.Width = 30;
            // With the designer width of 335 this gives 295; the closing call to
            // CalculateButtonPositions then resets the name width to fit beside the fonetics
            // button.
            this.btnUserFullName.Width = this.Width - 40; //30 + 5 + 2 + 2 + 1;
            this.btnTitle.Width = this.btnUserFullName.Width;
            this.btnManager.Width = this.btnUserFullName.Width;
            this.btnLocation.Width = this.btnUserFullName.Width;
            this.btnReplacer.Width = this.btnUserFullName.Width;
            this.btnCompany.Width = this.btnUserFullName.Width;
            this.ipQuickContactLinks.Width = this.btnUserFullName.Width;

            this.btnUserFullName.Cursor = this.btnTitle.Cursor = this.btnLocation.Cursor = this.btnManager.Cursor = this.btnReplacer.Cursor = this.btnCompany.Cursor = this.btnFonetics.Cursor = Cursors.Hand;

            this.CalculateButtonPositions();
        }

        public void EnableOrganisationButton(DoubleExpandButtonType button, bool enabled)
        {
            if (this.btnCompany == null) { return; }
            
            this.btnCompany.EnableButton(button, enabled);
        }

        public void ShowButton(DetailsButtonType button, bool visible)
        {
            // Company parts belong to the compound company button, so those cases return without
            // relayout; a value not listed here changes no button but still reaches the relayout.
            switch (button)
            {
                case DetailsButtonType.None:
                case DetailsButtonType.CompanyLeftPart:
                case DetailsButtonType.CompanyRightPart:
                case DetailsButtonType.CompanySeparator:
                    // Not handled here
                    return;

                case DetailsButtonType.Manager:
                    this.btnManager.Visible = visible;
                    break;

                case DetailsButtonType.Replacer:
                    this.btnReplacer.Visible = visible;
                    break;

                case DetailsButtonType.Title:
                    this.btnTitle.Visible = visible;
                    break;

                case DetailsButtonType.Name:
                    this.btnUserFullName.Visible = visible;
                    break;

                case DetailsButtonType.Fonetics:
                    this.btnFonetics.Visible = visible;
                    break;

                case DetailsButtonType.Location:
                    this.btnLocation.Visible = visible;
                    break;
            }

            // Hiding the manager, for example, lets the replacer and the contact panel move up
            // into its slot.
            this.CalculateButtonPositions();
        }

        /// <summary>
        /// Rows are created once per item; adding an item already in itemMappings makes
        /// Dictionary.Add throw before anything is shown.
        /// </summary>
        public void AddContactItem(GraphicListItem item)
        {
            if (item == null) { return; }

            ItemContainer container = this.CreateRow(ref item);
            this.itemMappings.Add(item, container);
            this.ipQuickContactLinks.Items.Add(container);

            // This subscription lets OnContactItemValuesChanged keep the row's text and image in
            // step with the item; RemoveContactItem and ClearContactItems take it away again.
            item.PropertyChanged += new EventHandler(this.OnContactItemValuesChanged);

            this.ipQuickContactLinks.RecalcLayout();
            this.ipQuickContactLinks.Refresh();
        }

        public void RemoveContactItem(GraphicListItem item)
        {
            if (!this.itemMappings.ContainsKey(item)) { return; }

            ItemContainer container = this.itemMappings[item];
            if (container != null)
            {
                // A new delegate for the same instance method compares equal to the one added, so
                // this removes the earlier subscription.
                item.PropertyChanged -= new EventHandler(this.OnContactItemValuesChanged);
                if (this.itemMappings.Remove(item))
                {
                    this.ipQuickContactLinks.Items.Remove(container);
                    this.ipQuickContactLinks.RecalcLayout();
                    this.ipQuickContactLinks.Refresh();
                }
            }
        }

        /// <summary>
        /// Only texts are reset; the Tags behind name, title, location, manager, replacer and the
        /// company parts keep their items, so the property getters still return them, and the
        /// fonetics button is left as it is.
        /// </summary>
        public void ClearAll()
        {
            this.btnUserFullName.Text = this.btnTitle.Text = this.btnLocation.Text = this.btnManager.Text = this.btnReplacer.Text = this.btnCompany.Text = string.Empty;
            this.btnCompany.RightButtonText = this.btnCompany.LeftButtonText = string.Empty;
            // The company separator goes back to "..." rather than to an empty text.
            this.btnCompany.ExpandButtonText = "...";
            this.ClearContactItems();
        }

        public Control FoneticsActionControl
        {
            get { return this.btnFonetics; }
        }

        /// <summary>
        /// Every item is unsubscribed first so cleared items no longer call back into this control,
        /// then the panel and the map are emptied.
        /// </summary>
        public void ClearContactItems()
        {
            foreach (var kvPair in this.itemMappings)
            {
                if (kvPair.Key != null)
                {
                    kvPair.Key.PropertyChanged -= new EventHandler(this.OnContactItemValuesChanged);
                }
            }

            this.ipQuickContactLinks.Items.Clear();
            this.itemMappings.Clear();
            this.ipQuickContactLinks.Refresh();
        }

        #region Size calculations.

        /// <summary>
        /// base.Refresh runs even while layout is suspended; only the repositioning is skipped.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            if (this.ignoreSizeCalculations) { return; }

            this.CalculateButtonPositions();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Layout is redone each time the control becomes visible and the company button is
            // repainted too; the null check returns while the designer controls are not there.
            if (!this.Visible) { return; }

            if (this.btnUserFullName == null) { return; }

            this.CalculateButtonPositions();

            this.btnCompany.Refresh();
        }

        /// <summary>
        /// Declared with new, so this version runs only when called through a DetailsContainer
        /// reference; a call through a Control or UserControl reference reaches the base method and
        /// leaves the flag unset.
        /// </summary>
        public new void SuspendLayout()
        {
            this.ignoreSizeCalculations = true;
            base.SuspendLayout();
        }

        public new void ResumeLayout()
        {
            // Passes false, so layout resumes without forcing a pending layout pass.
            this.ResumeLayout(false);
        }

        public new void ResumeLayout(bool forceUpdate)
        {
            // The flag is cleared but no repositioning runs here; a later Refresh, ShowButton or
            // visibility change performs it.
            this.ignoreSizeCalculations = false;
            base.ResumeLayout(forceUpdate);
        }

        #endregion

        #region Private stuff.

        /// <summary>
        /// Builds one horizontal row: an optional image label followed by a clickable text button
        /// whose Tag holds the item. A row therefore has two sub-items with an image and one
        /// without, which OnContactItemValuesChanged relies on.
        /// </summary>
        private ItemContainer CreateRow(ref GraphicListItem item)
        {
            ItemContainer container = new ItemContainer();
            container.ItemSpacing = 2;
            container.LayoutOrientation = eOrientation.Horizontal;
            container.CanCustomize = false;
            container.Stretch = true;
            container.Style = eDotNetBarStyle.Office2007;

            // There is an image to show
            if (item.Image != null)
            {
                LabelItem imgItem = new LabelItem();
                imgItem.ImagePosition = eImagePosition.Right;
                imgItem.Image = item.Image;
                container.SubItems.Add(imgItem);
            }

            ButtonItem txtItem = new ButtonItem();
            txtItem.Text = item.Text;
            txtItem.Tag = item;
            txtItem.Cursor = Cursors.Hand;
            container.SubItems.Add(txtItem);
            return container;
        }

        /// <summary>
        /// Stacks from the location button downward with a 5-pixel gap; only the manager, replacer
        /// and contact panel move, while name, title, company and location keep their places. With
        /// designer values, location at Y 90 and height 23 gives 118 for the manager, 146 for the
        /// replacer and 174 for the panel; a hidden button takes no slot.
        /// </summary>
        private void CalculateButtonPositions()
        {
            if (this.ignoreSizeCalculations) { return; }

            int startPos = this.btnLocation.Location.Y;
            if (this.btnLocation.Visible) startPos += this.btnLocation.Height + 5;

            if (this.btnManager.Visible)
            {
                this.btnManager.Location = new Point(this.btnManager.Location.X, startPos);
                startPos += this.btnManager.Height + 5;
            }
            if (this.btnReplacer.Visible)
            {
                this.btnReplacer.Location = new Point(this.btnReplacer.Location.X, startPos);
                startPos += this.btnReplacer.Height + 5;
            }

            this.ipQuickContactLinks.Location = new Point(this.ipQuickContactLinks.Location.X, startPos);

            // Calculate and adjust top right button
            this.btnUserFullName.Width = this.btnFonetics.Visible ? this.Width - (this.btnFonetics.Width + 8) : this.Width - 4;
            // With a width of 335 and a 30-pixel fonetics button, the name button becomes 297 wide
            // and the fonetics button sits at X 301 on the name's row; without fonetics the name
            // is 331 wide.
            this.btnFonetics.Location = new Point(this.Width - (this.btnFonetics.Width + 4), this.btnUserFullName.Location.Y);
        }

        #endregion

        #region Event handlers.

        private void OnContactItemValuesChanged(object sender, EventArgs e)
        {
            if (sender == null || !(sender is GraphicListItem)) { return; }

            GraphicListItem gli = (GraphicListItem)sender;
            if (!this.itemMappings.ContainsKey(gli)) { return; }

            ItemContainer container = this.itemMappings[gli];
            // Only rows built with an image have two sub-items; for a row built without one, later
            // changes to text or image are not shown.
            if (container.SubItems.Count == 2)
            {
                ((LabelItem)container.SubItems[0]).Image = gli.Image;
                container.SubItems[1].Text = gli.Text;

                container.Refresh();
            }
        }

        private void OnDetailsButtonClicked(object sender, EventArgs e)
        {
            if (sender == null || !(sender is ButtonX)) { return; }
            if (this.OnDetailsItemClicked == null) { return; }

            ButtonX launchBtn = (ButtonX)sender;
            DetailsButtonType type = DetailsButtonType.None;

            // btnCompany is not wired to this handler; its clicks arrive through
            // OnOrganisationButtonClicked. A sender matching none of these buttons stays None.
            if (launchBtn == this.btnManager) { type = DetailsButtonType.Manager; }
            else if (launchBtn == this.btnReplacer) { type = DetailsButtonType.Replacer; }
            else if (launchBtn == this.btnTitle) { type = DetailsButtonType.Title; }
            else if (launchBtn == this.btnUserFullName) { type = DetailsButtonType.Name; }
            else if (launchBtn == this.btnFonetics) { type = DetailsButtonType.Fonetics; }
            else if (launchBtn == this.btnLocation) { type = DetailsButtonType.Location; }

            // ClickData is whatever the property setters stored in the button's Tag, or null if
            // none was set.
            this.OnDetailsItemClicked(this, new DetailsClickedEventArgs(type, launchBtn.Tag));
        }

        private void OnContactItemClicked(object sender, EventArgs e)
        {
            if (this.OnDetailsItemClicked == null) { return; }
            // Only the text button of a row carries the item in its Tag, so other senders are
            // ignored.
            if (sender == null || !(sender is ButtonItem)) { return; }

            ButtonItem item = (ButtonItem)sender;
            this.OnDetailsItemClicked(this, new DetailsClickedEventArgs(DetailsButtonType.ContactItem, item.Tag));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter reads value.Text, so the value must not be null; it also replaces any
        /// honorific already prefixed to the name, so Honorific has to be set after this.
        /// </summary>
        public ListItem FullName
        {
            get { return (ListItem)this.btnUserFullName.Tag; }
            set
            {
                this.btnUserFullName.Tag = value;
                this.btnUserFullName.Text = value.Text;
            }
        }

        /// <summary>
        /// Setting null clears the Tag but leaves the previous text on the button.
        /// </summary>
        public ListItem FoneticsAction
        {
            get
            {
                if (this.btnFonetics.Tag != null)
                {
                    return ((ListItem)this.btnFonetics.Tag); 
                }

                return null;
            }
            set
            {
                this.btnFonetics.Tag = value;
                if (value != null)
                {
                    this.btnFonetics.Text = value.Text;
                }
            }
        }

        public Image FoneticsActionImage
        {
            get { return this.btnFonetics.Image; }
            set { this.btnFonetics.Image = value; }
        }


        /// <summary>
        /// The button is enabled only when the text has non-blank characters; a text of two spaces,
        /// for example, disables it.
        /// </summary>
        public ListItem Title
        {
            get { return (ListItem)this.btnTitle.Tag; }
            set
            {
                this.btnTitle.Tag = value;
                this.btnTitle.Text = value.Text;
                this.btnTitle.Enabled = !string.IsNullOrEmpty(this.btnTitle.Text.Trim());
            }
        }

        /// <summary>
        /// Same enabling rule as Title, applied to the location button.
        /// </summary>
        public ListItem LocationItem
        {
            get { return (ListItem)this.btnLocation.Tag; }
            set
            {
                this.btnLocation.Tag = value;
                this.btnLocation.Text = value.Text;
                this.btnLocation.Enabled = !string.IsNullOrEmpty(this.btnLocation.Text.Trim());
            }
        }

        /// <summary>
        /// Company parts are stored in the compound company button's left, right and expand slots
        /// rather than in a Tag.
        /// </summary>
        public ListItem CompanyLeftPart
        {
            get { return (ListItem)this.btnCompany.LeftButtonTag; }
            set
            {
                this.btnCompany.LeftButtonTag = value;
                this.btnCompany.LeftButtonText = value.Text;
            }
        }

        /// <summary>
        /// Subscriptions go straight to the company button, so its clicks never pass through
        /// OnDetailsItemClicked.
        /// </summary>
        public event EventHandler<DoubleExpandButtonClickedArgs> OnOrganisationButtonClicked
        {
            add { this.btnCompany.OnButtonClicked += value; }
            remove { this.btnCompany.OnButtonClicked -= value; }
        }

        public ListItem CompanyRightPart
        {
            get { return (ListItem)this.btnCompany.RightButtonTag; }
            set
            {
                this.btnCompany.RightButtonTag = value;
                this.btnCompany.RightButtonText = value.Text;
            }
        }

        public ListItem CompanySeparator
        {
            get { return (ListItem)this.btnCompany.ExpandButtonTag; }
            set
            {
                this.btnCompany.ExpandButtonTag = value;
                this.btnCompany.ExpandButtonText = value.Text;
            }
        }

        public Control CompanyControl
        {
            get { return this.btnCompany; }
        }

        /// <summary>
        /// A null value clears the Tag but leaves the last text and image on the button.
        /// </summary>
        public GraphicListItem Manager
        {
            get { return (GraphicListItem)this.btnManager.Tag; }
            set
            {
                this.btnManager.Tag = value;

                if (value != null)
                {
                    this.btnManager.Text = value.Text;
                    this.btnManager.Image = value.Image;
                }
            }
        }

        public GraphicListItem Replacer
        {
            get { return (GraphicListItem)this.btnReplacer.Tag; }
            set
            {
                this.btnReplacer.Tag = value;

                if (value != null)
                {
                    this.btnReplacer.Text = value.Text;
                    this.btnReplacer.Image = value.Image;
                }
            }
        }

        /// <summary>
        /// Each non-empty value is prepended to whatever the name button shows: with "Alex Sample",
        /// setting "Dr" gives "Dr Alex Sample", and setting "Prof" next gives "Prof Dr Alex
        /// Sample". Null or empty only updates the stored value.
        /// </summary>
        public string Honorific
        {
            get { return this.honorifics; }
            set
            {
                this.honorifics = value;

                if (!string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(this.btnUserFullName.Text)) { this.btnUserFullName.Text = value; }
                    else { this.btnUserFullName.Text = string.Format("{0} {1}", value, this.btnUserFullName.Text); }
                }
            }
        }

        #endregion

    }

    /// <summary>
    /// Carries which button was clicked and the item attached to it; ContactItem clicks carry the
    /// row's GraphicListItem.
    /// </summary>
    public class DetailsClickedEventArgs : EventArgs
    {
        public DetailsButtonType Type;
        public object ClickData;

        /// <summary>
        /// Defaults to None with no data.
        /// </summary>
        public DetailsClickedEventArgs() : this(DetailsButtonType.None, null) { }

        public DetailsClickedEventArgs(DetailsButtonType type, object data)
        {
            this.Type = type;
            this.ClickData = data;
        }
    }
}
