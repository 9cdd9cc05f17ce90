/*
 * A fixed-layout panel for editing keyboard shortcuts, with a command filter box, an action list,
 * a shortcut entry box, a read-only "used by" box and five buttons, each child exposed through a
 * read-only property. No event handlers are attached in this class, so filtering, assigning,
 * importing and exporting are handled by whatever code reaches the children through those
 * properties. Color profiles are applied to the whole control tree through
 * ColorProfile.ApplyProfile.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms.Controls
{
    /// <summary>
    /// Control that allows translation of key-board pressed to command actions
    /// </summary>
    public class KeyboardMappingControl : UserControl, IColorProfile
    {
        #region Private Members

        /// <summary>
        /// Made read-only in InitializeComponent, so it only displays which command already holds
        /// the entered shortcut and cannot be typed into.
        /// </summary>
        private TextBoxX txtUsedBy;
        private LabelX lblShortcutsInUseTitle;
        private TextBoxX txtShortcut;
        /// <summary>
        /// Created hidden (Visible = false), so it shows only if outside code sets Visible on the
        /// instance returned by CheckBoxUseNumeric.
        /// </summary>
        private CheckBoxX chkUseNumeric;
        private LabelX lblPressShortcutTitle;
        /// <summary>
        /// Anchored on all four sides, so this list absorbs every resize while the controls below
        /// it move with the bottom edge.
        /// </summary>
        private ListBox lstActions;
        private TextBoxX txtCommandFilter;
        private LabelX lblCommandFilterTitle;
        private Button buttonAssign;
        private Button buttonUnAssign;
        private Button buttonExport;
        private Button buttonImport;
        private Button buttonSetDefault;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion Private Members

        #region Constructor Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardMappingControl"/> class.
        /// </summary>
        public KeyboardMappingControl()
        {
            // Every child field stays null until this call, so no property getter may be used
            // before the constructor finishes.
            InitializeComponent();
        }

        #endregion Constructor Methods

        #region Public Properties

        /// <summary>
        /// Gets the text box command filter.
        /// </summary>
        /// <value>The text box command filter.</value>
        public TextBoxX TextBoxCommandFilter
        {
            get
            {
              // Returns the live child control rather than a copy, so callers can subscribe to its
              // events and change its text directly.
              return txtCommandFilter;
            }
        }

        /// <summary>
        /// Gets the text box shortcut.
        /// </summary>
        /// <value>The text box shortcut.</value>
        public TextBoxX TextBoxShortcut
        {
            get
            {
                return txtShortcut;
            }
        }

        /// <summary>
        /// Gets the text box used by.
        /// </summary>
        /// <value>The text box used by.</value>
        public TextBoxX TextBoxUsedBy
        {
            get
            {
                return txtUsedBy;
            }
        }

        /// <summary>
        /// Gets the label command filter.
        /// </summary>
        /// <value>The label command filter.</value>
        public LabelX LabelCommandFilter
        {
            get
            {
                return lblCommandFilterTitle;
            }
        }

        /// <summary>
        /// Gets the label shortcut.
        /// </summary>
        /// <value>The label shortcut.</value>
        public LabelX LabelShortcut
        {
            get
            {
                return lblPressShortcutTitle;
            }
        }

        /// <summary>
        /// Gets the label used by.
        /// </summary>
        /// <value>The label used by.</value>
        public LabelX LabelUsedBy
        {
            get
            {
                return lblShortcutsInUseTitle;
            }
        }

        /// <summary>
        /// Gets the button assign.
        /// </summary>
        /// <value>The button assign.</value>
        public Button ButtonAssign
        {
            get
            {
                return buttonAssign;
            }
        }

        /// <summary>
        /// Gets the button deassign.
        /// </summary>
        /// <value>The button deassign.</value>
        public Button ButtonDeassign
        {
            get
            {
                // Returns the button captioned "Unassign", even though the property and field
                // names differ.
                return buttonUnAssign;
            }
        }

        /// <summary>
        /// Gets the button export.
        /// </summary>
        /// <value>The button export.</value>
        public Button ButtonExport
        {
            get
            {
                return buttonExport;
            }
        }

        /// <summary>
        /// Gets the button import.
        /// </summary>
        /// <value>The button import.</value>
        public Button ButtonImport
        {
            get
            {
                return buttonImport;
            }
        }

        /// <summary>
        /// Gets the button set default.
        /// </summary>
        /// <value>The button set default.</value>
        public Button ButtonSetDefault
        {
            get
            {
                return buttonSetDefault;
            }
        }

        /// <summary>
        /// Gets the check box use numeric.
        /// </summary>
        /// <value>The check box use numeric.</value>
        public CheckBoxX CheckBoxUseNumeric
        {
            get
            {
                return chkUseNumeric;
            }
        }

        /// <summary>
        /// Gets the list actions.
        /// </summary>
        /// <value>The list actions.</value>
        public ListBox ListActions
        {
            get
            {
                return lstActions;
            }
        }

        #endregion Public Properties

        #region Public Methods

        #region IColorProfile

        /// <summary>
        /// Colors the profile changed.
        /// </summary>
        /// <param name="newProfile">The new profile.</param>
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            // ApplyProfile takes its argument by ref, and the local copy means any reassignment it
            // makes stays local and never reaches the caller's variable.
            ColorProfile profile = newProfile;
            // IgnoreProfileChanges is not consulted here, so every call applies the profile.
            ColorProfile.ApplyProfile(this, ref profile);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ignore profile changes].
        /// </summary>
        /// <value><c>true</c> if [ignore profile changes]; otherwise, <c>false</c>.</value>
        public bool IgnoreProfileChanges
        { 
            // The setter is private and nothing in this class assigns it, so the value stays at
            // its default of false.
            get;
            private set;
        }
        #endregion IColorProfile

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose, while base.Dispose
            // still runs on both paths and disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods

        #region Designer Code
        /// <summary>
        /// Positions and sizes are in pixels for a 6x13 font and are rescaled by
        /// AutoScaleMode.Font, while SuspendLayout and ResumeLayout(false) followed by
        /// PerformLayout keep layout from running on each property change and let it run once at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtUsedBy = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblShortcutsInUseTitle = new DevComponents.DotNetBar.LabelX();
            this.txtShortcut = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.chkUseNumeric = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblPressShortcutTitle = new DevComponents.DotNetBar.LabelX();
            this.lstActions = new System.Windows.Forms.ListBox();
            this.txtCommandFilter = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblCommandFilterTitle = new DevComponents.DotNetBar.LabelX();
            this.buttonAssign = new System.Windows.Forms.Button();
            this.buttonUnAssign = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonSetDefault = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtUsedBy
            // 
            this.txtUsedBy.AccessibleName = "UsedBy";
            this.txtUsedBy.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.txtUsedBy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txtUsedBy.Border.Class = "TextBoxBorder";
            this.txtUsedBy.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtUsedBy.Location = new System.Drawing.Point(3, 313);
            this.txtUsedBy.Name = "txtUsedBy";
            this.txtUsedBy.ReadOnly = true;
            this.txtUsedBy.Size = new System.Drawing.Size(346, 20);
            this.txtUsedBy.TabIndex = 28;
            // 
            // lblShortcutsInUseTitle
            // 
            this.lblShortcutsInUseTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblShortcutsInUseTitle.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblShortcutsInUseTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblShortcutsInUseTitle.Location = new System.Drawing.Point(3, 287);
            this.lblShortcutsInUseTitle.Name = "lblShortcutsInUseTitle";
            this.lblShortcutsInUseTitle.Size = new System.Drawing.Size(346, 20);
            this.lblShortcutsInUseTitle.TabIndex = 27;
            this.lblShortcutsInUseTitle.Text = "Shortcut currently used by";
            // 
            // txtShortcut
            // 
            this.txtShortcut.AccessibleName = "Shortcut";
            this.txtShortcut.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.txtShortcut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txtShortcut.Border.Class = "TextBoxBorder";
            this.txtShortcut.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtShortcut.Location = new System.Drawing.Point(3, 262);
            this.txtShortcut.Name = "txtShortcut";
            this.txtShortcut.Size = new System.Drawing.Size(346, 20);
            this.txtShortcut.TabIndex = 24;
            // 
            // chkUseNumeric
            // 
            this.chkUseNumeric.AccessibleName = "UserNumberic";
            this.chkUseNumeric.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.chkUseNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkUseNumeric.AutoSize = true;
            this.chkUseNumeric.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.chkUseNumeric.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkUseNumeric.Location = new System.Drawing.Point(360, 241);
            this.chkUseNumeric.Name = "chkUseNumeric";
            this.chkUseNumeric.Size = new System.Drawing.Size(115, 15);
            this.chkUseNumeric.TabIndex = 23;
            this.chkUseNumeric.Text = "Use Numeric Enter";
            this.chkUseNumeric.Visible = false;
            // 
            // lblPressShortcutTitle
            // 
            this.lblPressShortcutTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPressShortcutTitle.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblPressShortcutTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblPressShortcutTitle.Location = new System.Drawing.Point(3, 242);
            this.lblPressShortcutTitle.Name = "lblPressShortcutTitle";
            this.lblPressShortcutTitle.Size = new System.Drawing.Size(346, 14);
            this.lblPressShortcutTitle.TabIndex = 22;
            this.lblPressShortcutTitle.Text = "Press Shortcut";
            // 
            // lstActions
            // 
            this.lstActions.AccessibleName = "Actions";
            this.lstActions.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.lstActions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstActions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstActions.FormattingEnabled = true;
            this.lstActions.Location = new System.Drawing.Point(3, 49);
            this.lstActions.Name = "lstActions";
            this.lstActions.ScrollAlwaysVisible = true;
            this.lstActions.Size = new System.Drawing.Size(503, 171);
            this.lstActions.TabIndex = 21;
            // 
            // txtCommandFilter
            // 
            this.txtCommandFilter.AccessibleName = "Filter";
            this.txtCommandFilter.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.txtCommandFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txtCommandFilter.Border.Class = "TextBoxBorder";
            this.txtCommandFilter.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCommandFilter.Location = new System.Drawing.Point(3, 23);
            this.txtCommandFilter.Name = "txtCommandFilter";
            this.txtCommandFilter.Size = new System.Drawing.Size(503, 20);
            this.txtCommandFilter.TabIndex = 19;
            // 
            // lblCommandFilterTitle
            // 
            this.lblCommandFilterTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCommandFilterTitle.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblCommandFilterTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblCommandFilterTitle.Location = new System.Drawing.Point(3, 3);
            this.lblCommandFilterTitle.Name = "lblCommandFilterTitle";
            this.lblCommandFilterTitle.Size = new System.Drawing.Size(346, 14);
            this.lblCommandFilterTitle.TabIndex = 20;
            this.lblCommandFilterTitle.Text = "Command Filter";
            // 
            // buttonAssign
            // 
            this.buttonAssign.AccessibleName = "Assign";
            this.buttonAssign.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonAssign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAssign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAssign.Location = new System.Drawing.Point(360, 262);
            this.buttonAssign.Margin = new System.Windows.Forms.Padding(2);
            this.buttonAssign.Name = "buttonAssign";
            this.buttonAssign.Size = new System.Drawing.Size(71, 23);
            this.buttonAssign.TabIndex = 32;
            this.buttonAssign.Text = "Assign";
            this.buttonAssign.UseVisualStyleBackColor = true;
            // 
            // buttonUnAssign
            // 
            this.buttonUnAssign.AccessibleName = "UnAssign";
            this.buttonUnAssign.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonUnAssign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUnAssign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUnAssign.Location = new System.Drawing.Point(434, 262);
            this.buttonUnAssign.Margin = new System.Windows.Forms.Padding(2);
            this.buttonUnAssign.Name = "buttonUnAssign";
            this.buttonUnAssign.Size = new System.Drawing.Size(71, 23);
            this.buttonUnAssign.TabIndex = 33;
            this.buttonUnAssign.Text = "Unassign";
            this.buttonUnAssign.UseVisualStyleBackColor = true;
            // 
            // buttonExport
            // 
            this.buttonExport.AccessibleName = "Export";
            this.buttonExport.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExport.Location = new System.Drawing.Point(360, 313);
            this.buttonExport.Margin = new System.Windows.Forms.Padding(2);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(71, 23);
            this.buttonExport.TabIndex = 34;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = true;
            // 
            // buttonImport
            // 
            this.buttonImport.AccessibleName = "Import";
            this.buttonImport.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonImport.Location = new System.Drawing.Point(434, 313);
            this.buttonImport.Margin = new System.Windows.Forms.Padding(2);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(71, 23);
            this.buttonImport.TabIndex = 35;
            this.buttonImport.Text = "Import";
            this.buttonImport.UseVisualStyleBackColor = true;
            // 
            // buttonSetDefault
            // 
            this.buttonSetDefault.AccessibleName = "SetDefault";
            this.buttonSetDefault.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonSetDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSetDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSetDefault.Location = new System.Drawing.Point(434, 340);
            this.buttonSetDefault.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSetDefault.Name = "buttonSetDefault";
            this.buttonSetDefault.Size = new System.Drawing.Size(71, 23);
            this.buttonSetDefault.TabIndex = 36;
            this.buttonSetDefault.Text = "Set default";
            this.buttonSetDefault.UseVisualStyleBackColor = true;
            // 
            // KeyboardMappingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.buttonSetDefault);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonUnAssign);
            this.Controls.Add(this.buttonAssign);
            this.Controls.Add(this.txtUsedBy);
            this.Controls.Add(this.lblCommandFilterTitle);
            this.Controls.Add(this.txtShortcut);
            this.Controls.Add(this.chkUseNumeric);
            this.Controls.Add(this.txtCommandFilter);
            this.Controls.Add(this.lstActions);
            this.Controls.Add(this.lblPressShortcutTitle);
            this.Controls.Add(this.lblShortcutsInUseTitle);
            this.MinimumSize = new System.Drawing.Size(509, 370);
            this.Name = "KeyboardMappingControl";
            this.Size = new System.Drawing.Size(509, 370);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Designer Code

        #endregion Private Methods
    }
}
