/*
 * A tab that lays out groups of key/value labels vertically in one DotNetBar ItemPanel. Groups
 * passed to AddGroup are tracked in itemGroups. Groups first seen through AddItem are drawn once
 * and kept only in untrackedGroups. Each group title is a clone of a header template, tagged with
 * its group. Colors are read from the active ColorProfile at construction and reapplied to
 * existing panel items by UpdatePanelItems, which both ColorProfileChanged and OnFontChanged call.
 * Spacing, alternating color and title font are written to static members of KeyValueLabelGroup,
 * so they are shared by every group. A click on a label whose Tag is a KeyValueLabel is raised as
 * OnItemClicked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;
using DevComponents.DotNetBar;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    public class KeyValueContainer<T> :  TabBase<T>, IColorProfile
        where T : class
    {
        /// <summary>
        /// Holds every visible entry: group title labels and whatever the groups place into it as
        /// their owner.
        /// </summary>
        protected ItemPanel itemPanel = null;
        protected List<KeyValueLabelGroup> itemGroups = null;
        /// <summary>
        /// Groups that were drawn because AddItem saw them first. Keeping them here stops a second
        /// AddItem from adding their title again. RemoveAllItems empties this list.
        /// </summary>
        private List<KeyValueLabelGroup> untrackedGroups = new List<KeyValueLabelGroup>();

        protected int itemSpacing = 5;
        /// <summary>
        /// These initializers read ColorProfile.ActiveProfile once, at construction. Later profile
        /// switches arrive through ColorProfileChanged.
        /// </summary>
        protected Color headerBackColor = ColorProfile.ActiveProfile.KeyValueContainerLabelBgColor;
        protected Color alternatingItemBackColor = ColorProfile.ActiveProfile.KeyValueContainerItemAlternateBgColor;
        protected Color headerBorderColor = ColorProfile.ActiveProfile.KeyValueContainerLabelBorderColor;
        protected Color headerForeColor = ColorProfile.ActiveProfile.KeyValueContainerLabelForeColor;
        protected int titleLabelStaticWidth = 90;
        /// <summary>
        /// Only stored here; this class exposes it through a property and does not apply it.
        /// </summary>
        protected StringAlignment titleLabelHorisontalAlign = StringAlignment.Far;        
        protected int headerPadding = 2;       
        /// <summary>
        /// Copied into each group's showValueLabel in AddGroup, so a subclass must set it in its
        /// constructor before any group is added.
        /// </summary>
        protected bool showValueLabels = true;
        protected bool showGroupLabel = true;

        public event ItemClicked OnItemClicked = null;
        /// <summary>
        /// Both templates stay null until CreateTemplateControls runs in the constructor.
        /// HeaderTemplate is cloned once per group title.
        /// </summary>
        LabelItem HeaderTemplate = null;
        LabelItem ItemTemplate = null;
        

        public KeyValueContainer()
        {
            itemGroups = new List<KeyValueLabelGroup>(5);

            this.Name = "UserDetails";
            this.Size = new Size(200, 200); 
            this.Dock = DockStyle.Fill;

            // Layout is suspended while the panel is configured and resumed with a forced layout
            // once the templates exist.
            this.SuspendLayout();

            itemPanel = new ItemPanel();
            itemPanel.Dock = DockStyle.Fill;
            // Setting Parent adds the panel to this control's Controls collection.
            itemPanel.Parent = this;
           
            itemPanel.ItemSpacing = this.itemSpacing;
            itemPanel.LayoutOrientation = eOrientation.Vertical;
            itemPanel.Style = eDotNetBarStyle.Office2007;
            itemPanel.TabStop = false;
            itemPanel.TabIndex = 0;
            itemPanel.AutoScrollOffset = new Point(0, 0);
            itemPanel.AutoScrollMargin = new Size(0, 0);
            itemPanel.AutoScroll = true;

            itemPanel.AntiAlias = false;
            itemPanel.HorizontalItemAlignment = eHorizontalItemsAlignment.Left;
            itemPanel.ResizeItemsToFit = true;
            itemPanel.MultiLine = false;

            itemPanel.ShowToolTips = true;

            itemPanel.BackgroundStyle.BackColor = Color.White;
            itemPanel.BackgroundStyle.BorderBottom = eStyleBorderType.Solid;
            itemPanel.BackgroundStyle.BorderBottomWidth = 1;
            itemPanel.BackgroundStyle.BorderColor = Color.FromArgb(127, 157, 185);
            itemPanel.BackgroundStyle.BorderLeft = eStyleBorderType.Solid;
            itemPanel.BackgroundStyle.BorderLeftWidth = 1;
            itemPanel.BackgroundStyle.BorderRight = eStyleBorderType.Solid;
            itemPanel.BackgroundStyle.BorderRightWidth = 1;
            itemPanel.BackgroundStyle.BorderTop = eStyleBorderType.Solid;
            itemPanel.BackgroundStyle.BorderTopWidth = 1;
            itemPanel.BackgroundStyle.PaddingBottom = 1;
            itemPanel.BackgroundStyle.PaddingLeft = 1;
            itemPanel.BackgroundStyle.PaddingRight = 1;
            itemPanel.BackgroundStyle.PaddingTop = 1;
            itemPanel.BackgroundStyle.WordWrap = true;
            itemPanel.BackgroundStyle.TextTrimming = eStyleTextTrimming.EllipsisWord; 
                      
            itemPanel.ItemClick += new EventHandler(OnItemClick);

            // Must run before the next line, because ItemTemplate is null until the templates are
            // built.
            CreateTemplateControls();                        
            itemPanel.ItemTemplate = ItemTemplate;
            
            this.ResumeLayout(true);

            // These are static assignments, so the container constructed last sets the color and
            // spacing for all groups.
            KeyValueLabelGroup.AlternatingItemBackColor = alternatingItemBackColor;
            KeyValueLabelGroup.ItemSpacing = itemSpacing;
            itemPanel.BringToFront();
        }

        public void AddGroup(KeyValueLabelGroup group)
        {
            // The public overload always records the group in itemGroups.
            AddGroup(group, true);
        }

        private void AddGroup(KeyValueLabelGroup group, bool addToCollection)
        {
            // A null group is ignored.
            if (group == null)
                return;            

            group.showValueLabel = true;

            if (addToCollection)
                itemGroups.Add(group);           

            if (showGroupLabel)
            {
                // A title label is created only when group labels are enabled and the title is
                // non-empty. Its Tag is the group, not a KeyValueLabel, so OnItemClick ignores
                // clicks on it.
                if (group.Title.Length > 0)
                {                    
                    LabelItem title = (LabelItem)HeaderTemplate.Clone();
                    title.Text = group.Title;
                    title.Tag = group;
                    group.TitleItem = title;
                    itemPanel.Items.Add(title);
                }
            }
            // The group receives the panel as its owner and the container's value-label setting,
            // then UpdateControls(false) is called on it.
            group.OwningControl = itemPanel;
            group.showValueLabel = showValueLabels;
            group.UpdateControls(false);
        }

        public void AddItem(KeyValueLabelGroup targetGroup, KeyValueLabel item)
        {
            // A null group or item is ignored.
            if (targetGroup == null || item == null)
                return;

            // An untracked group is drawn once, on its first item; it is never stored in itemGroups.
            if (!itemGroups.Contains(targetGroup) && !untrackedGroups.Contains(targetGroup))
            {
                untrackedGroups.Add(targetGroup);
                AddGroup(targetGroup, false);
            }

            // Word wrap is forced on the item's label before it joins the group's Items.
            item.Label.WordWrap = true;            
            targetGroup.Items.Add(item);
        }

        /// <summary>
        /// Empties both group lists and every panel item, titles included. Groups must be added
        /// again to be shown.
        /// </summary>
        public virtual void RemoveAllItems()
        {
            itemGroups.Clear();
            untrackedGroups.Clear();
            itemPanel.Items.Clear();
        }

        public override void BecomesActive()
        {
            base.BecomesActive();
            // Focus moves to the inner panel once the base activation has run.
            itemPanel.Focus();
        }

        /// <summary>
        /// Nothing is raised when there are no subscribers, when the sender is not a LabelItem, or
        /// when its Tag is not a KeyValueLabel, which is true for group title labels.
        /// </summary>
        private void OnItemClick(object sender, EventArgs e)
        {
            if (OnItemClicked == null)
                return;

            if (!(sender is LabelItem))
                return;

            LabelItem lb = (LabelItem)sender;

            if (lb.Tag == null || !(lb.Tag is KeyValueLabel))
                return;

            KeyValueLabel kv = (KeyValueLabel)lb.Tag;
            OnItemClicked(this, kv);
        }

        private void CreateTemplateControls()
        {            
            #region ITEM TEMPLATE
            // This becomes itemPanel.ItemTemplate.
            ItemTemplate = new LabelItem();
            ItemTemplate.Stretch = true;
            ItemTemplate.WordWrap = true;
            ItemTemplate.TextAlignment = StringAlignment.Near;
            ItemTemplate.TextLineAlignment = StringAlignment.Center;
            #endregion

            #region HEADER TEMPLATE
            HeaderTemplate = new LabelItem();
            HeaderTemplate.Stretch = true;
            HeaderTemplate.WordWrap = true;
            HeaderTemplate.AutoExpand = true;
            HeaderTemplate.BorderSide = eBorderSide.All;
            HeaderTemplate.BorderType = eBorderType.SingleLine;
            HeaderTemplate.TextAlignment = StringAlignment.Near;
            HeaderTemplate.TextLineAlignment = StringAlignment.Center;
            HeaderTemplate.BackColor = headerBackColor;
            HeaderTemplate.Font = ColorProfile.ActiveProfile.KeyValueContainerHeaderLabelFont;
            // The chained assignment gives all four sides headerPadding, which is 2 by default. It
            // is read only here, so a later HeaderPadding change does not reach the template.
            HeaderTemplate.PaddingRight = HeaderTemplate.PaddingTop = HeaderTemplate.PaddingLeft = HeaderTemplate.PaddingBottom = headerPadding;
            #endregion
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Headers take a bold copy of the new font. All group titles take an italic copy
            // through the static member. Existing items are then restyled at the new size.
            HeaderTemplate.Font = new Font(this.Font, FontStyle.Bold);            
            KeyValueLabelGroup.TitleLabelFont = new Font(this.Font, FontStyle.Italic);
            itemPanel.Font = this.Font;
            UpdatePanelItems();
        }

        /// <summary>
        /// Measures each tracked group's title labels with the shared title font, keeps the widest,
        /// and adds a 10 px margin. Untracked groups are not measured. For example, widths 42.7 and
        /// 60.2 give (int)60.2 + 10 = 70, and no groups give 10.
        /// </summary>
        private int CalculateLabelWidth()
        {
            float result = 0;
            for (int i = 0; i < itemGroups.Count; i++)
            {                
                float val = KeyValueLabelGroup.GetLabelWidth(KeyValueLabelGroup.TitleLabelFont, itemGroups[i]);
                if (val >= result)
                    result = val;
            }
            return (int)result + 10;
        }

        /// <summary>
        /// Restyles items already in the panel, inside one suspend/resume. ItemContainers are
        /// stretched, and each of their LabelItems is given the control's font size, then resized
        /// and repainted. Top-level LabelItems, which are the group titles, receive the header
        /// colors and size.
        /// </summary>
        private void UpdatePanelItems()
        {
            itemPanel.SuspendLayout();
            for (int i = 0; i < itemPanel.Items.Count; i++)
            {
                if (itemPanel.Items[i] is ItemContainer)
                {
                    ItemContainer ic = (ItemContainer)itemPanel.Items[i];
                    ic.Stretch = true;
                    for (int j = 0; j < itemPanel.Items[i].SubItems.Count; j++)
                    {
                        if (!(itemPanel.Items[i].SubItems[j] is LabelItem))
                            continue;

                        LabelItem li = (LabelItem)itemPanel.Items[i].SubItems[j];

                        // The label keeps its own family and style but takes the control's size.
                        // For example, Arial Italic 8 under a 10 pt control font becomes Arial
                        // Italic 10. A label with no font falls back entirely to the control's
                        // font.
                        li.Font = new Font(li.Font != null ? li.Font.FontFamily : this.Font.FontFamily, this.Font.Size,
                                            li.Font != null ? li.Font.Style : this.Font.Style);
                        
                        li.RecalcSize();
                        li.Refresh();
                    }

                    ic.RecalcSize();
                    
                }
                else if (itemPanel.Items[i] is LabelItem)
                {                        
                    LabelItem li = (LabelItem)itemPanel.Items[i];
                    li.BackColor = headerBackColor;
                    li.ForeColor = headerForeColor;
                    li.SingleLineColor = headerBorderColor;
                    li.Font = new Font(li.Font != null ? li.Font.FontFamily : this.Font.FontFamily, this.Font.Size,
                                            li.Font != null ? li.Font.Style : this.Font.Style);                        
                }
            }

            itemPanel.ResumeLayout(true);            
        }

        /// <summary>
        /// Stores the new profile colors and updates the header template for titles created from
        /// now on. UpdatePanelItems then recolors the existing titles, and Refresh repaints. The
        /// profile's header font replaces any bold font set earlier by OnFontChanged.
        /// </summary>
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            headerBackColor = newProfile.KeyValueContainerLabelBgColor;
            alternatingItemBackColor = newProfile.KeyValueContainerItemAlternateBgColor;
            headerBorderColor = newProfile.KeyValueContainerLabelBorderColor;
            headerForeColor = newProfile.KeyValueContainerLabelForeColor;
            HeaderTemplate.BackColor = headerBackColor;
            HeaderTemplate.SingleLineColor = headerBorderColor;            
            HeaderTemplate.ForeColor = headerForeColor;

            HeaderTemplate.Font = newProfile.KeyValueContainerHeaderLabelFont;
            UpdatePanelItems();
            this.Refresh();
        }

        #region PROPERTIES
        /// <summary>
        /// Write-only. It switches every side of the panel border between solid and none.
        /// </summary>
        public bool ShowBorders
        {
            set { itemPanel.BackgroundStyle.Border = value ? eStyleBorderType.Solid : eStyleBorderType.None; }
        }        

        /// <summary>
        /// The setter updates the field and the static group spacing. itemPanel.ItemSpacing keeps
        /// the value it was given in the constructor.
        /// </summary>
        public int ItemSpacing
        {
            get { return itemSpacing; }
            set 
            { 
                itemSpacing = value;
                KeyValueLabelGroup.ItemSpacing = value;                
            }
        }

        /// <summary>
        /// The template change affects only titles created afterwards. Existing titles change on
        /// the next UpdatePanelItems.
        /// </summary>
        public Color HeaderBackColor
        {
            get { return headerBackColor; }
            set 
            { 
                headerBackColor = value;
                if(HeaderTemplate != null)
                    HeaderTemplate.BackColor = value;
            }
        }

        public Color AlternatingItemBackColor
        {
            get { return alternatingItemBackColor; }
            set 
            { 
                alternatingItemBackColor = value;
                KeyValueLabelGroup.AlternatingItemBackColor = value;
            }
        }

        /// <summary>
        /// Pushed to the groups only when ShowValueLabels is set.
        /// </summary>
        public int TitleLabelStaticWidth
        {
            get { return titleLabelStaticWidth; }
            set { titleLabelStaticWidth = value; }
        }

        public StringAlignment TitleLabelHorisontalAlign
        {
            get { return titleLabelHorisontalAlign; }
            set { titleLabelHorisontalAlign = value; }
        }

        /// <summary>
        /// Applies only to groups in itemGroups. Each one also receives the current
        /// TitleLabelStaticWidth and UpdateControls(true) is called on it. Untracked groups keep
        /// their setting.
        /// </summary>
        public bool ShowValueLabels
        {
            get { return showValueLabels; }
            set
            {
                showValueLabels = value;
                
                foreach (var item in itemGroups)
                {
                    item.TitleLabelStaticWidth = titleLabelStaticWidth;
                    item.showValueLabel = value;
                    item.UpdateControls(true);
                }
            }
        }

        /// <summary>
        /// Read only in AddGroup, so it affects only groups added afterwards.
        /// </summary>
        public bool ShowGroupLabel
        {
            get { return showGroupLabel; }
            set { showGroupLabel = value; }
        }

        /// <summary>
        /// Exposes the live list. The setter swaps the list without touching what the panel already
        /// shows.
        /// </summary>
        public List<KeyValueLabelGroup> Groups
        {
            get { return itemGroups; }
            set { itemGroups = value; }
        }

        public bool IgnoreProfileChanges
        {
            // Always false.
            get { return false; }
        }

        public int HeaderPadding
        {
            get { return headerPadding; }
            set { headerPadding = value; }
        }

        /// <summary>
        /// Counts every panel item, group titles included, so a group title with no entries already
        /// makes this true.
        /// </summary>
        public bool HasItems
        {
            get { return itemPanel.Items.Count > 0; }
        }
        #endregion
    }
}
