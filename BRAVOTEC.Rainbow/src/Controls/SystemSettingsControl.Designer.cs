namespace BRAVOTEC.Rainbow.Controls
{
    partial class SystemSettingsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelSystem = new System.Windows.Forms.Label();
            this.comboBoxSystems = new System.Windows.Forms.ComboBox();
            this.labelHost = new System.Windows.Forms.Label();
            this.labelAppId = new System.Windows.Forms.Label();
            this.labelAppKey = new System.Windows.Forms.Label();
            this.textBoxHost = new System.Windows.Forms.TextBox();
            this.textBoxApplicationId = new System.Windows.Forms.TextBox();
            this.textBoxApplicationKey = new System.Windows.Forms.TextBox();
            this.textBoxProxyUrl = new System.Windows.Forms.TextBox();
            this.labelProxyUrl = new System.Windows.Forms.Label();
            this.textBoxProxyPassword = new System.Windows.Forms.TextBox();
            this.textBoxProxyUser = new System.Windows.Forms.TextBox();
            this.labelProxyPassword = new System.Windows.Forms.Label();
            this.labelProxyUser = new System.Windows.Forms.Label();
            this.listViewAvailableAttributes = new EldaNix.Common.FlickerFreeListView();
            this.columnAttributes = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.listViewAssignedAttributes = new EldaNix.Common.FlickerFreeListView();
            this.columnFields = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnAssignedAttribute = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.labelMappings = new System.Windows.Forms.Label();
            this.buttonClearSelected = new System.Windows.Forms.Button();
            this.tabControl = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanelGeneral = new DevComponents.DotNetBar.TabControlPanel();
            this.tabItemGeneral = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanelMappings = new DevComponents.DotNetBar.TabControlPanel();
            this.tabItemMappings = new DevComponents.DotNetBar.TabItem(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabControlPanelGeneral.SuspendLayout();
            this.tabControlPanelMappings.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSystem
            // 
            this.labelSystem.AutoSize = true;
            this.labelSystem.BackColor = System.Drawing.Color.Transparent;
            this.labelSystem.Location = new System.Drawing.Point(4, 9);
            this.labelSystem.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSystem.Name = "labelSystem";
            this.labelSystem.Size = new System.Drawing.Size(45, 15);
            this.labelSystem.TabIndex = 0;
            this.labelSystem.Text = "System";
            // 
            // comboBoxSystems
            // 
            this.comboBoxSystems.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxSystems.FormattingEnabled = true;
            this.comboBoxSystems.Location = new System.Drawing.Point(162, 9);
            this.comboBoxSystems.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.comboBoxSystems.Name = "comboBoxSystems";
            this.comboBoxSystems.Size = new System.Drawing.Size(653, 23);
            this.comboBoxSystems.TabIndex = 0;
            this.comboBoxSystems.SelectedIndexChanged += new System.EventHandler(this.OnSystemChanged);
            this.comboBoxSystems.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            // 
            // labelHost
            // 
            this.labelHost.AutoSize = true;
            this.labelHost.BackColor = System.Drawing.Color.Transparent;
            this.labelHost.Location = new System.Drawing.Point(4, 34);
            this.labelHost.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHost.Name = "labelHost";
            this.labelHost.Size = new System.Drawing.Size(32, 15);
            this.labelHost.TabIndex = 3;
            this.labelHost.Text = "Host";
            this.labelHost.Visible = false;
            // 
            // labelAppId
            // 
            this.labelAppId.AutoSize = true;
            this.labelAppId.BackColor = System.Drawing.Color.Transparent;
            this.labelAppId.Location = new System.Drawing.Point(4, 59);
            this.labelAppId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppId.Name = "labelAppId";
            this.labelAppId.Size = new System.Drawing.Size(81, 15);
            this.labelAppId.TabIndex = 4;
            this.labelAppId.Text = "Application id";
            this.labelAppId.Visible = false;
            // 
            // labelAppKey
            // 
            this.labelAppKey.AutoSize = true;
            this.labelAppKey.BackColor = System.Drawing.Color.Transparent;
            this.labelAppKey.Location = new System.Drawing.Point(4, 84);
            this.labelAppKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppKey.Name = "labelAppKey";
            this.labelAppKey.Size = new System.Drawing.Size(89, 15);
            this.labelAppKey.TabIndex = 5;
            this.labelAppKey.Text = "Application key";
            this.labelAppKey.Visible = false;
            // 
            // textBoxHost
            // 
            this.textBoxHost.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxHost.Location = new System.Drawing.Point(162, 34);
            this.textBoxHost.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxHost.Name = "textBoxHost";
            this.textBoxHost.Size = new System.Drawing.Size(653, 23);
            this.textBoxHost.TabIndex = 1;
            this.textBoxHost.Visible = false;
            this.textBoxHost.TextChanged += new System.EventHandler(this.OnHostChanged);
            // 
            // textBoxApplicationId
            // 
            this.textBoxApplicationId.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxApplicationId.Location = new System.Drawing.Point(162, 59);
            this.textBoxApplicationId.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxApplicationId.Name = "textBoxApplicationId";
            this.textBoxApplicationId.Size = new System.Drawing.Size(653, 23);
            this.textBoxApplicationId.TabIndex = 2;
            this.textBoxApplicationId.Visible = false;
            this.textBoxApplicationId.TextChanged += new System.EventHandler(this.OnApplicationIdChanged);
            // 
            // textBoxApplicationKey
            // 
            this.textBoxApplicationKey.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxApplicationKey.Location = new System.Drawing.Point(162, 84);
            this.textBoxApplicationKey.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxApplicationKey.Name = "textBoxApplicationKey";
            this.textBoxApplicationKey.Size = new System.Drawing.Size(653, 23);
            this.textBoxApplicationKey.TabIndex = 3;
            this.textBoxApplicationKey.UseSystemPasswordChar = true;
            this.textBoxApplicationKey.Visible = false;
            this.textBoxApplicationKey.TextChanged += new System.EventHandler(this.OnApplicationKeyChanged);
            // 
            // textBoxProxyUrl
            // 
            this.textBoxProxyUrl.AccessibleName = "User";
            this.textBoxProxyUrl.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.textBoxProxyUrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxProxyUrl.Location = new System.Drawing.Point(162, 109);
            this.textBoxProxyUrl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxProxyUrl.Name = "textBoxProxyUrl";
            this.textBoxProxyUrl.Size = new System.Drawing.Size(653, 23);
            this.textBoxProxyUrl.TabIndex = 4;
            this.textBoxProxyUrl.TextChanged += new System.EventHandler(this.OnProxyUrlChanged);
            // 
            // labelProxyUrl
            // 
            this.labelProxyUrl.AutoSize = true;
            this.labelProxyUrl.BackColor = System.Drawing.Color.Transparent;
            this.labelProxyUrl.Location = new System.Drawing.Point(4, 109);
            this.labelProxyUrl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelProxyUrl.Name = "labelProxyUrl";
            this.labelProxyUrl.Size = new System.Drawing.Size(54, 15);
            this.labelProxyUrl.TabIndex = 16;
            this.labelProxyUrl.Text = "Proxy url";
            // 
            // textBoxProxyPassword
            // 
            this.textBoxProxyPassword.AccessibleName = "Password";
            this.textBoxProxyPassword.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.textBoxProxyPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxProxyPassword.Location = new System.Drawing.Point(162, 158);
            this.textBoxProxyPassword.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxProxyPassword.Name = "textBoxProxyPassword";
            this.textBoxProxyPassword.Size = new System.Drawing.Size(653, 23);
            this.textBoxProxyPassword.TabIndex = 6;
            this.textBoxProxyPassword.UseSystemPasswordChar = true;
            this.textBoxProxyPassword.TextChanged += new System.EventHandler(this.OnProxyPasswordChanged);
            // 
            // textBoxProxyUser
            // 
            this.textBoxProxyUser.AccessibleName = "User";
            this.textBoxProxyUser.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.textBoxProxyUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxProxyUser.Location = new System.Drawing.Point(162, 134);
            this.textBoxProxyUser.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxProxyUser.Name = "textBoxProxyUser";
            this.textBoxProxyUser.Size = new System.Drawing.Size(653, 23);
            this.textBoxProxyUser.TabIndex = 5;
            this.textBoxProxyUser.TextChanged += new System.EventHandler(this.OnProxyUserChanged);
            // 
            // labelProxyPassword
            // 
            this.labelProxyPassword.AutoSize = true;
            this.labelProxyPassword.BackColor = System.Drawing.Color.Transparent;
            this.labelProxyPassword.Location = new System.Drawing.Point(4, 158);
            this.labelProxyPassword.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelProxyPassword.Name = "labelProxyPassword";
            this.labelProxyPassword.Size = new System.Drawing.Size(90, 15);
            this.labelProxyPassword.TabIndex = 15;
            this.labelProxyPassword.Text = "Proxy password";
            // 
            // labelProxyUser
            // 
            this.labelProxyUser.AutoSize = true;
            this.labelProxyUser.BackColor = System.Drawing.Color.Transparent;
            this.labelProxyUser.Location = new System.Drawing.Point(4, 134);
            this.labelProxyUser.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelProxyUser.Name = "labelProxyUser";
            this.labelProxyUser.Size = new System.Drawing.Size(62, 15);
            this.labelProxyUser.TabIndex = 14;
            this.labelProxyUser.Text = "Proxy user";
            // 
            // listViewAvailableAttributes
            // 
            this.listViewAvailableAttributes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.listViewAvailableAttributes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnAttributes});
            this.listViewAvailableAttributes.FullRowSelect = true;
            this.listViewAvailableAttributes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewAvailableAttributes.HideSelection = false;
            this.listViewAvailableAttributes.Location = new System.Drawing.Point(7, 31);
            this.listViewAvailableAttributes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.listViewAvailableAttributes.Name = "listViewAvailableAttributes";
            this.listViewAvailableAttributes.Size = new System.Drawing.Size(227, 235);
            this.listViewAvailableAttributes.TabIndex = 17;
            this.listViewAvailableAttributes.UseCompatibleStateImageBehavior = false;
            this.listViewAvailableAttributes.View = System.Windows.Forms.View.Details;
            this.listViewAvailableAttributes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnAttributeMouseDown);
            this.listViewAvailableAttributes.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnAttributeMouseMove);
            this.listViewAvailableAttributes.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnAttributeMouseUp);
            // 
            // columnAttributes
            // 
            this.columnAttributes.Text = "Attributes";
            this.columnAttributes.Width = 250;
            // 
            // listViewAssignedAttributes
            // 
            this.listViewAssignedAttributes.AllowDrop = true;
            this.listViewAssignedAttributes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listViewAssignedAttributes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnFields,
            this.columnAssignedAttribute});
            this.listViewAssignedAttributes.FullRowSelect = true;
            this.listViewAssignedAttributes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewAssignedAttributes.HideSelection = false;
            this.listViewAssignedAttributes.Location = new System.Drawing.Point(239, 31);
            this.listViewAssignedAttributes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.listViewAssignedAttributes.Name = "listViewAssignedAttributes";
            this.listViewAssignedAttributes.Size = new System.Drawing.Size(578, 235);
            this.listViewAssignedAttributes.TabIndex = 18;
            this.listViewAssignedAttributes.UseCompatibleStateImageBehavior = false;
            this.listViewAssignedAttributes.View = System.Windows.Forms.View.Details;
            this.listViewAssignedAttributes.SelectedIndexChanged += new System.EventHandler(this.OnAssignedAttributeIndexChanged);
            this.listViewAssignedAttributes.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnAssignedAttributesDragDrop);
            this.listViewAssignedAttributes.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnAssignedAttributesDragEnter);
            // 
            // columnFields
            // 
            this.columnFields.Text = "Fieldname";
            this.columnFields.Width = 92;
            // 
            // columnAssignedAttribute
            // 
            this.columnAssignedAttribute.Text = "Assigned";
            this.columnAssignedAttribute.Width = 221;
            // 
            // labelMappings
            // 
            this.labelMappings.AutoSize = true;
            this.labelMappings.BackColor = System.Drawing.Color.Transparent;
            this.labelMappings.Location = new System.Drawing.Point(4, 9);
            this.labelMappings.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMappings.Name = "labelMappings";
            this.labelMappings.Size = new System.Drawing.Size(110, 15);
            this.labelMappings.TabIndex = 19;
            this.labelMappings.Text = "Attribute mappings";
            // 
            // buttonClearSelected
            // 
            this.buttonClearSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonClearSelected.AutoEllipsis = true;
            this.buttonClearSelected.Enabled = false;
            this.buttonClearSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClearSelected.Location = new System.Drawing.Point(239, 269);
            this.buttonClearSelected.Margin = new System.Windows.Forms.Padding(2);
            this.buttonClearSelected.Name = "buttonClearSelected";
            this.buttonClearSelected.Size = new System.Drawing.Size(116, 23);
            this.buttonClearSelected.TabIndex = 70;
            this.buttonClearSelected.Text = "Clear";
            this.buttonClearSelected.UseVisualStyleBackColor = true;
            this.buttonClearSelected.Click += new System.EventHandler(this.OnClearSelectedAttributes);
            // 
            // tabControl
            // 
            this.tabControl.CanReorderTabs = true;
            this.tabControl.Controls.Add(this.tabControlPanelGeneral);
            this.tabControl.Controls.Add(this.tabControlPanelMappings);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl.SelectedTabIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(828, 319);
            this.tabControl.Style = DevComponents.DotNetBar.eTabStripStyle.Metro;
            this.tabControl.TabIndex = 71;
            this.tabControl.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl.Tabs.Add(this.tabItemGeneral);
            this.tabControl.Tabs.Add(this.tabItemMappings);
            this.tabControl.Text = "tabControl1";
            // 
            // tabControlPanelGeneral
            // 
            this.tabControlPanelGeneral.Controls.Add(this.textBoxProxyPassword);
            this.tabControlPanelGeneral.Controls.Add(this.textBoxProxyUrl);
            this.tabControlPanelGeneral.Controls.Add(this.labelSystem);
            this.tabControlPanelGeneral.Controls.Add(this.labelProxyUrl);
            this.tabControlPanelGeneral.Controls.Add(this.comboBoxSystems);
            this.tabControlPanelGeneral.Controls.Add(this.labelHost);
            this.tabControlPanelGeneral.Controls.Add(this.textBoxProxyUser);
            this.tabControlPanelGeneral.Controls.Add(this.labelAppId);
            this.tabControlPanelGeneral.Controls.Add(this.labelProxyPassword);
            this.tabControlPanelGeneral.Controls.Add(this.labelAppKey);
            this.tabControlPanelGeneral.Controls.Add(this.labelProxyUser);
            this.tabControlPanelGeneral.Controls.Add(this.textBoxHost);
            this.tabControlPanelGeneral.Controls.Add(this.textBoxApplicationKey);
            this.tabControlPanelGeneral.Controls.Add(this.textBoxApplicationId);
            this.tabControlPanelGeneral.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanelGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanelGeneral.Location = new System.Drawing.Point(0, 25);
            this.tabControlPanelGeneral.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControlPanelGeneral.Name = "tabControlPanelGeneral";
            this.tabControlPanelGeneral.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanelGeneral.Size = new System.Drawing.Size(828, 294);
            this.tabControlPanelGeneral.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanelGeneral.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanelGeneral.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanelGeneral.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanelGeneral.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
            this.tabControlPanelGeneral.Style.GradientAngle = 90;
            this.tabControlPanelGeneral.TabIndex = 1;
            this.tabControlPanelGeneral.TabItem = this.tabItemGeneral;
            // 
            // tabItemGeneral
            // 
            this.tabItemGeneral.AttachedControl = this.tabControlPanelGeneral;
            this.tabItemGeneral.Name = "tabItemGeneral";
            this.tabItemGeneral.Text = "General";
            // 
            // tabControlPanelMappings
            // 
            this.tabControlPanelMappings.Controls.Add(this.buttonClearSelected);
            this.tabControlPanelMappings.Controls.Add(this.listViewAssignedAttributes);
            this.tabControlPanelMappings.Controls.Add(this.labelMappings);
            this.tabControlPanelMappings.Controls.Add(this.listViewAvailableAttributes);
            this.tabControlPanelMappings.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanelMappings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanelMappings.Location = new System.Drawing.Point(0, 25);
            this.tabControlPanelMappings.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControlPanelMappings.Name = "tabControlPanelMappings";
            this.tabControlPanelMappings.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanelMappings.Size = new System.Drawing.Size(828, 294);
            this.tabControlPanelMappings.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
            this.tabControlPanelMappings.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
            this.tabControlPanelMappings.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanelMappings.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
            this.tabControlPanelMappings.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom;
            this.tabControlPanelMappings.Style.GradientAngle = 90;
            this.tabControlPanelMappings.TabIndex = 2;
            this.tabControlPanelMappings.TabItem = this.tabItemMappings;
            // 
            // tabItemMappings
            // 
            this.tabItemMappings.AttachedControl = this.tabControlPanelMappings;
            this.tabItemMappings.Name = "tabItemMappings";
            this.tabItemMappings.Text = "Mappings";
            // 
            // SystemSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(537, 319);
            this.Name = "SystemSettingsControl";
            this.Size = new System.Drawing.Size(828, 319);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabControlPanelGeneral.ResumeLayout(false);
            this.tabControlPanelGeneral.PerformLayout();
            this.tabControlPanelMappings.ResumeLayout(false);
            this.tabControlPanelMappings.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelSystem;
        private System.Windows.Forms.ComboBox comboBoxSystems;
        private System.Windows.Forms.Label labelHost;
        private System.Windows.Forms.Label labelAppId;
        private System.Windows.Forms.Label labelAppKey;
        private System.Windows.Forms.TextBox textBoxHost;
        private System.Windows.Forms.TextBox textBoxApplicationId;
        private System.Windows.Forms.TextBox textBoxApplicationKey;
        private System.Windows.Forms.TextBox textBoxProxyUrl;
        private System.Windows.Forms.Label labelProxyUrl;
        private System.Windows.Forms.TextBox textBoxProxyPassword;
        private System.Windows.Forms.TextBox textBoxProxyUser;
        private System.Windows.Forms.Label labelProxyPassword;
        private System.Windows.Forms.Label labelProxyUser;
        private EldaNix.Common.FlickerFreeListView listViewAvailableAttributes;
        private EldaNix.Common.FlickerFreeListView listViewAssignedAttributes;
        private System.Windows.Forms.Label labelMappings;
        private System.Windows.Forms.ColumnHeader columnAttributes;
        private System.Windows.Forms.ColumnHeader columnFields;
        private System.Windows.Forms.ColumnHeader columnAssignedAttribute;
        private System.Windows.Forms.Button buttonClearSelected;
        private DevComponents.DotNetBar.TabControl tabControl;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanelGeneral;
        private DevComponents.DotNetBar.TabItem tabItemGeneral;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanelMappings;
        private DevComponents.DotNetBar.TabItem tabItemMappings;
    }
}
