/*
 * Hosts the contact card as a docked user control whose single table layout panel shows either one
 * result view or a detail grid: the user image, two item columns, an optional calendar column and
 * a page view underneath. The constructor creates each child view once, forwards the result view's
 * log events, and applies the active colour profile before the first layout. Setting DetailsView
 * rebuilds the grid through ArrangeViews, which clears the panel and re-adds the same child
 * instances, so the children survive every switch. Colour profile changes pass from
 * ColorProfileChanged down to the child views.
 */
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Windows.Forms.Rendering;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace EldaNix.Operator.ContactCard.Views
{
    public class ContactCardView : UserControl, IContactCardView
    {
        #region Constructor/Destructor

        /// <summary>
        /// Order matters here: InitializeComponent must create _mainLayoutPanel before
        /// ApplyColorProfile and ArrangeViews use it, and every child view must exist before
        /// ApplyColorProfile forwards the profile to it.
        /// </summary>
        public ContactCardView()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            
            UserImageView = new UserImageView { Dock = DockStyle.Fill };
            
            // There are exactly two item containers, with column indexes 0 and 1; ArrangeViews
            // puts the first two into grid columns 1 and 2.
            ItemViewsContainers = new List<IItemViewContainer>();
            ItemViewsContainers.AddRange(new[]
                                             {
                                                 new ItemViewContainer { Name = "ItemViewContainer_0", AccessibleName = "AccItemViewContainer_0", Dock = DockStyle.Fill, ColumnIndex = 0},
                                                 new ItemViewContainer { Name = "ItemViewContainer_1", AccessibleName = "AccItemViewContainer_1", Dock = DockStyle.Fill, ColumnIndex = 1},
                                             });
            
            CalendarView = new CalendarViewContainer { Dock = DockStyle.Fill };

            PageViewContainer = new PageViewContainer { Dock = DockStyle.Fill };
            
            ResultViewContainer = new ResultViewContainer { Dock = DockStyle.Fill };
            // The lambda reads Log only when the child raises its event, so handlers attached to
            // this view after construction still receive the child's messages.
            ResultViewContainer.Log += (sender, args) => Log?.Invoke(sender, args);

            // Init
            ApplyColorProfile(ColorProfile.ActiveProfile);
            // _detailsView is still false at this point, so the first layout shows only the result
            // view.
            ArrangeViews();
        }

        #endregion

        #region Event handlers



        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the panel for the current mode. In detail mode with CalendarSupport the grid
        /// has four columns (20%, 40%, 40% and a fixed 400 pixels) and two equal rows; without
        /// CalendarSupport the fixed column is left out. The percent columns share only the width
        /// that remains after the absolute column.
        /// </summary>
        private void ArrangeViews()
        {
            // Layout must run on the UI thread, so calls from other threads are passed
            // synchronously through Invoke and then return.
            if (InvokeRequired)
            {
                Invoke(new Action(ArrangeViews));
                return;
            }

            OnLog("ArrangeViews()::IsDetails:{0}", _detailsView);

            try
            {
                // Clearing first lets the same child instances be re-added in new cells for either
                // mode.
                _mainLayoutPanel.Controls.Clear();

                if (_detailsView)
                {
                    _mainLayoutPanel.ColumnCount = CalendarSupport ? 4 : 3;
                    _mainLayoutPanel.ColumnStyles.Clear();
                    _mainLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));

                    _mainLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40f));
                    _mainLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40f));

                    if (CalendarSupport)
                    {
                        _mainLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 400f));
                    }
                    
                    _mainLayoutPanel.RowCount = 2;
                    _mainLayoutPanel.RowStyles.Clear();
                    _mainLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
                    _mainLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));

                    _mainLayoutPanel.Controls.Add(UserImageView as Control, 0, 0);

                    // The two item columns are filled only when at least two containers exist;
                    // otherwise columns 1 and 2 stay empty.
                    if (ItemViewsContainers != null && ItemViewsContainers.Count >= 2)
                    {
                        _mainLayoutPanel.Controls.Add(ItemViewsContainers[0] as Control, 1, 0);
                        _mainLayoutPanel.Controls.Add(ItemViewsContainers[1] as Control, 2, 0);
                    }

                    if (CalendarSupport)
                    {
                        _mainLayoutPanel.Controls.Add(CalendarView as Control, 3, 0);
                        // The calendar takes both rows of the last column, so the page view below
                        // spans only the first three columns.
                        _mainLayoutPanel.SetRowSpan(CalendarView as Control, 2);
                    }

                    _mainLayoutPanel.Controls.Add(PageViewContainer as Control, 0, 1);

                    _mainLayoutPanel.SetColumnSpan(PageViewContainer as Control, CalendarSupport ? 3 : 3);

                }
                else
                {   
                    _mainLayoutPanel.ColumnCount = 1;
                    _mainLayoutPanel.ColumnStyles.Clear();
                    _mainLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));

                    _mainLayoutPanel.RowCount = 1;
                    _mainLayoutPanel.RowStyles.Clear();
                    _mainLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));

                    _mainLayoutPanel.Controls.Add(ResultViewContainer as Control, 0, 0);
                }
            }
            catch (Exception e)
            {
                // Errors go straight to Log without the "ContactCardView: " prefix that OnLog
                // adds, and the panel may be left partly filled.
                Log?.Invoke(this, new GenericInfoEventArgs("Error in ArrangeViews()::{0}", e));
            }
        }
        #endregion

        #region Properties

        public IUserImageView UserImageView { get; }

        public ICalendarView CalendarView { get; }

        public List<IItemViewContainer> ItemViewsContainers { get; }

        public IPageViewContainer PageViewContainer { get; }

        public IResultViewContainer ResultViewContainer { get; }

        /// <summary>
        /// Every assignment rebuilds the layout, even when the value does not change.
        /// </summary>
        public bool DetailsView
        {
            get { return _detailsView; }
            set
            {
                _detailsView = value;
                ArrangeViews();
            }
        }


        /// <summary>
        /// Only ArrangeViews reads this value, so a change appears after the next DetailsView
        /// assignment.
        /// </summary>
        public bool CalendarSupport { get; set; }

        public bool HasAdminRights { get; set; }

        public bool IsDesignMode { get; set; }

        
        #endregion

        #region Component/View public methods

        /// <summary>
        /// Removes the children from the panel without disposing them; the properties still refer
        /// to them, and the next ArrangeViews brings them back.
        /// </summary>
        public void Clear()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Clear));
                return;
            }
            _mainLayoutPanel.Controls.Clear();
            _mainLayoutPanel.Refresh();
        }


        #endregion

        #region Component/View event handlers

        public event EventHandler<GenericInfoEventArgs> Log;

        #endregion

        #region Utilities

        /// <summary>
        /// Adds the view's name in front of the format before raising Log; the arguments are passed
        /// to GenericInfoEventArgs as given.
        /// </summary>
        private void OnLog(string format, params object[] args)
        {
            Log?.Invoke(this, new GenericInfoEventArgs("ContactCardView: " + format, args));
        }
        #endregion

        #region IColorProfile

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        /// <summary>
        /// Children whose IgnoreProfileChanges is true keep their own colours, while the item
        /// containers are always updated without that check.
        /// </summary>
        private void ApplyColorProfile(ColorProfile newProfile)
        {
            this.BackColor = newProfile.ContactCardItemBackColor;
            _mainLayoutPanel.BackColor = newProfile.ContactCardItemBackColor;

            if (CalendarView != null && !CalendarView.IgnoreProfileChanges)
            {
                CalendarView.ColorProfileChanged(newProfile);
            }
            if (ResultViewContainer != null && !ResultViewContainer.IgnoreProfileChanges)
            {
                ResultViewContainer.ColorProfileChanged(newProfile);
            }
            if (PageViewContainer != null && !PageViewContainer.IgnoreProfileChanges)
            {
                PageViewContainer.ColorProfileChanged(newProfile);
            }
            if (UserImageView != null && !UserImageView.IgnoreProfileChanges)
            {
                UserImageView.ColorProfileChanged(newProfile);
            }

            foreach (var itemViewContainer in ItemViewsContainers)
            {
                itemViewContainer.ColorProfileChanged(newProfile);
            }
        }

        public bool IgnoreProfileChanges => false;

        #endregion

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // _mainLayoutPanel
            // 
            this._mainLayoutPanel.AutoSize = true;
            this._mainLayoutPanel.BackColor = System.Drawing.SystemColors.Window;
            this._mainLayoutPanel.ColumnCount = 4;
            this._mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26F));
            this._mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37F));
            this._mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37F));
            this._mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 231F));
            this._mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._mainLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._mainLayoutPanel.Name = "_mainLayoutPanel";
            this._mainLayoutPanel.RowCount = 2;
            this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._mainLayoutPanel.Size = new System.Drawing.Size(931, 450);
            this._mainLayoutPanel.TabIndex = 0;
            // 
            // ContactCardView
            // 
            this.AccessibleDescription = "ContactCard";
            this.AccessibleName = "ContactCard";
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._mainLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ContactCardView";
            this.Size = new System.Drawing.Size(931, 450);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        


        #endregion

        #region Private fields

        /// <summary>
        /// Backing value for DetailsView; false selects the single result view.
        /// </summary>
        private bool _detailsView;

        
        /// <summary>
        /// Created by InitializeComponent; ArrangeViews replaces its designer columns and rows each
        /// time it runs.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel _mainLayoutPanel;

        

        #endregion
    }
}
