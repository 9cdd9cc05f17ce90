namespace EldaNix.Integration.ICS.OT.Ui.Views
{
    partial class IcsSettingsView
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.HostnameLabel = new DevComponents.DotNetBar.LabelX();
            this.HostnameTextbox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.UseHttpsCheckbox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.AdminLoginGroupBox = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.lblTestCredsResult = new DevComponents.DotNetBar.LabelX();
            this.btnTestCreds = new DevComponents.DotNetBar.ButtonX();
            this.AdminPasswordTextbox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.AdminPasswordLabel = new DevComponents.DotNetBar.LabelX();
            this.AdminUserTextbox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.AdminUserLabel = new DevComponents.DotNetBar.LabelX();
            this.NotificationPortLabel = new DevComponents.DotNetBar.LabelX();
            this.NotificationPublicUrlTextBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.NotificationPublicLabel = new DevComponents.DotNetBar.LabelX();
            this.NotificationPortInput = new DevComponents.Editors.IntegerInput();
            this.UseHttpsForNotifCheckbox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.AdminLoginGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NotificationPortInput)).BeginInit();
            this.SuspendLayout();
            // 
            // HostnameLabel
            // 
            this.HostnameLabel.BackColor = System.Drawing.Color.Transparent;
            this.HostnameLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.HostnameLabel.Location = new System.Drawing.Point(9, 3);
            this.HostnameLabel.Name = "HostnameLabel";
            this.HostnameLabel.Size = new System.Drawing.Size(93, 23);
            this.HostnameLabel.TabIndex = 0;
            this.HostnameLabel.Text = "Hostname";
            // 
            // HostnameTextbox
            // 
            this.HostnameTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.HostnameTextbox.Border.Class = "TextBoxBorder";
            this.HostnameTextbox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.HostnameTextbox.Location = new System.Drawing.Point(108, 6);
            this.HostnameTextbox.Name = "HostnameTextbox";
            this.HostnameTextbox.PreventEnterBeep = true;
            this.HostnameTextbox.Size = new System.Drawing.Size(160, 20);
            this.HostnameTextbox.TabIndex = 0;
            this.HostnameTextbox.TextChanged += new System.EventHandler(this.OnTextContentChanged);
            // 
            // UseHttpsCheckbox
            // 
            this.UseHttpsCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UseHttpsCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.UseHttpsCheckbox.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.UseHttpsCheckbox.Location = new System.Drawing.Point(275, 3);
            this.UseHttpsCheckbox.Name = "UseHttpsCheckbox";
            this.UseHttpsCheckbox.Size = new System.Drawing.Size(91, 23);
            this.UseHttpsCheckbox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.UseHttpsCheckbox.TabIndex = 1;
            this.UseHttpsCheckbox.Text = "Https";
            // 
            // AdminLoginGroupBox
            // 
            this.AdminLoginGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.AdminLoginGroupBox.CanvasColor = System.Drawing.SystemColors.Control;
            this.AdminLoginGroupBox.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.AdminLoginGroupBox.Controls.Add(this.lblTestCredsResult);
            this.AdminLoginGroupBox.Controls.Add(this.btnTestCreds);
            this.AdminLoginGroupBox.Controls.Add(this.AdminPasswordTextbox);
            this.AdminLoginGroupBox.Controls.Add(this.AdminPasswordLabel);
            this.AdminLoginGroupBox.Controls.Add(this.AdminUserTextbox);
            this.AdminLoginGroupBox.Controls.Add(this.AdminUserLabel);
            this.AdminLoginGroupBox.DisabledBackColor = System.Drawing.Color.Empty;
            this.AdminLoginGroupBox.DrawTitleBox = false;
            this.AdminLoginGroupBox.Location = new System.Drawing.Point(9, 90);
            this.AdminLoginGroupBox.Name = "AdminLoginGroupBox";
            this.AdminLoginGroupBox.Size = new System.Drawing.Size(357, 207);
            this.AdminLoginGroupBox.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.AdminLoginGroupBox.Style.BackColorGradientAngle = 90;
            this.AdminLoginGroupBox.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.AdminLoginGroupBox.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.AdminLoginGroupBox.Style.BorderBottomWidth = 1;
            this.AdminLoginGroupBox.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.AdminLoginGroupBox.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.AdminLoginGroupBox.Style.BorderLeftWidth = 1;
            this.AdminLoginGroupBox.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.AdminLoginGroupBox.Style.BorderRightWidth = 1;
            this.AdminLoginGroupBox.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.AdminLoginGroupBox.Style.BorderTopWidth = 1;
            this.AdminLoginGroupBox.Style.CornerDiameter = 4;
            this.AdminLoginGroupBox.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.AdminLoginGroupBox.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.AdminLoginGroupBox.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.AdminLoginGroupBox.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.AdminLoginGroupBox.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.AdminLoginGroupBox.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.AdminLoginGroupBox.TabIndex = 5;
            this.AdminLoginGroupBox.Text = "Admin Authentication";
            // 
            // lblTestCredsResult
            // 
            this.lblTestCredsResult.BackColor = System.Drawing.Color.Transparent;
            this.lblTestCredsResult.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTestCredsResult.BackgroundStyle.WordWrap = true;
            this.lblTestCredsResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblTestCredsResult.Font = System.Drawing.SystemFonts.MessageBoxFont;
            this.lblTestCredsResult.Location = new System.Drawing.Point(0, 125);
            this.lblTestCredsResult.Name = "lblTestCredsResult";
            this.lblTestCredsResult.Size = new System.Drawing.Size(351, 61);
            this.lblTestCredsResult.TabIndex = 9;
            this.lblTestCredsResult.Text = "TestResults";
            this.lblTestCredsResult.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.lblTestCredsResult.UseMnemonic = false;
            this.lblTestCredsResult.WordWrap = true;
            // 
            // btnTestCreds
            // 
            this.btnTestCreds.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTestCreds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestCreds.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTestCreds.Location = new System.Drawing.Point(3, 61);
            this.btnTestCreds.Name = "btnTestCreds";
            this.btnTestCreds.Size = new System.Drawing.Size(339, 23);
            this.btnTestCreds.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnTestCreds.TabIndex = 2;
            this.btnTestCreds.Text = "Test credentials";
            this.btnTestCreds.Click += new System.EventHandler(this.OnTestCredentials);
            // 
            // AdminPasswordTextbox
            // 
            this.AdminPasswordTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.AdminPasswordTextbox.Border.Class = "TextBoxBorder";
            this.AdminPasswordTextbox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.AdminPasswordTextbox.Location = new System.Drawing.Point(106, 35);
            this.AdminPasswordTextbox.Name = "AdminPasswordTextbox";
            this.AdminPasswordTextbox.PasswordChar = '*';
            this.AdminPasswordTextbox.Size = new System.Drawing.Size(236, 20);
            this.AdminPasswordTextbox.TabIndex = 1;
            this.AdminPasswordTextbox.UseSystemPasswordChar = true;
            // 
            // AdminPasswordLabel
            // 
            this.AdminPasswordLabel.BackColor = System.Drawing.Color.Transparent;
            this.AdminPasswordLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.AdminPasswordLabel.Location = new System.Drawing.Point(3, 32);
            this.AdminPasswordLabel.Name = "AdminPasswordLabel";
            this.AdminPasswordLabel.Size = new System.Drawing.Size(87, 23);
            this.AdminPasswordLabel.TabIndex = 7;
            this.AdminPasswordLabel.Text = "Password";
            // 
            // AdminUserTextbox
            // 
            this.AdminUserTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.AdminUserTextbox.Border.Class = "TextBoxBorder";
            this.AdminUserTextbox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.AdminUserTextbox.Location = new System.Drawing.Point(106, 6);
            this.AdminUserTextbox.Name = "AdminUserTextbox";
            this.AdminUserTextbox.Size = new System.Drawing.Size(236, 20);
            this.AdminUserTextbox.TabIndex = 0;
            this.AdminUserTextbox.TextChanged += new System.EventHandler(this.OnTextContentChanged);
            // 
            // AdminUserLabel
            // 
            this.AdminUserLabel.BackColor = System.Drawing.Color.Transparent;
            this.AdminUserLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.AdminUserLabel.Location = new System.Drawing.Point(3, 3);
            this.AdminUserLabel.Name = "AdminUserLabel";
            this.AdminUserLabel.Size = new System.Drawing.Size(87, 23);
            this.AdminUserLabel.TabIndex = 5;
            this.AdminUserLabel.Text = "User";
            // 
            // NotificationPortLabel
            // 
            this.NotificationPortLabel.BackColor = System.Drawing.Color.Transparent;
            this.NotificationPortLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.NotificationPortLabel.Location = new System.Drawing.Point(9, 32);
            this.NotificationPortLabel.Name = "NotificationPortLabel";
            this.NotificationPortLabel.Size = new System.Drawing.Size(93, 23);
            this.NotificationPortLabel.TabIndex = 3;
            this.NotificationPortLabel.Text = "Port";
            // 
            // NotificationPublicUrlTextBox
            // 
            this.NotificationPublicUrlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.NotificationPublicUrlTextBox.Border.Class = "TextBoxBorder";
            this.NotificationPublicUrlTextBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.NotificationPublicUrlTextBox.Location = new System.Drawing.Point(108, 64);
            this.NotificationPublicUrlTextBox.Name = "NotificationPublicUrlTextBox";
            this.NotificationPublicUrlTextBox.PreventEnterBeep = true;
            this.NotificationPublicUrlTextBox.Size = new System.Drawing.Size(258, 20);
            this.NotificationPublicUrlTextBox.TabIndex = 4;
            // 
            // NotificationPublicLabel
            // 
            this.NotificationPublicLabel.BackColor = System.Drawing.Color.Transparent;
            this.NotificationPublicLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.NotificationPublicLabel.Location = new System.Drawing.Point(9, 61);
            this.NotificationPublicLabel.Name = "NotificationPublicLabel";
            this.NotificationPublicLabel.Size = new System.Drawing.Size(93, 23);
            this.NotificationPublicLabel.TabIndex = 6;
            this.NotificationPublicLabel.Text = "Url";
            // 
            // NotificationPortInput
            // 
            this.NotificationPortInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.NotificationPortInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.NotificationPortInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.NotificationPortInput.BackgroundStyle.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.NotificationPortInput.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.NotificationPortInput.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Left;
            this.NotificationPortInput.Location = new System.Drawing.Point(108, 35);
            this.NotificationPortInput.MaxValue = 65534;
            this.NotificationPortInput.MinValue = 1;
            this.NotificationPortInput.Name = "NotificationPortInput";
            this.NotificationPortInput.Size = new System.Drawing.Size(160, 20);
            this.NotificationPortInput.TabIndex = 2;
            this.NotificationPortInput.Value = 80;
            // 
            // UseHttpsForNotifCheckbox
            // 
            this.UseHttpsForNotifCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UseHttpsForNotifCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.UseHttpsForNotifCheckbox.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.UseHttpsForNotifCheckbox.Location = new System.Drawing.Point(274, 32);
            this.UseHttpsForNotifCheckbox.Name = "UseHttpsForNotifCheckbox";
            this.UseHttpsForNotifCheckbox.Size = new System.Drawing.Size(91, 23);
            this.UseHttpsForNotifCheckbox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.UseHttpsForNotifCheckbox.TabIndex = 3;
            this.UseHttpsForNotifCheckbox.Text = "Https";
            this.UseHttpsForNotifCheckbox.Visible = false;
            this.UseHttpsForNotifCheckbox.CheckedChanged += new System.EventHandler(this.OnNotificationHttpsCheckedChanged);
            // 
            // IcsSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.UseHttpsForNotifCheckbox);
            this.Controls.Add(this.NotificationPortInput);
            this.Controls.Add(this.NotificationPublicUrlTextBox);
            this.Controls.Add(this.NotificationPublicLabel);
            this.Controls.Add(this.NotificationPortLabel);
            this.Controls.Add(this.AdminLoginGroupBox);
            this.Controls.Add(this.UseHttpsCheckbox);
            this.Controls.Add(this.HostnameTextbox);
            this.Controls.Add(this.HostnameLabel);
            this.Name = "IcsSettingsView";
            this.Size = new System.Drawing.Size(375, 305);
            this.AdminLoginGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NotificationPortInput)).EndInit();
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.LabelX HostnameLabel;
        private DevComponents.DotNetBar.Controls.TextBoxX HostnameTextbox;
        private DevComponents.DotNetBar.Controls.CheckBoxX UseHttpsCheckbox;
        private DevComponents.DotNetBar.Controls.GroupPanel AdminLoginGroupBox;
        private DevComponents.DotNetBar.LabelX lblTestCredsResult;
        private DevComponents.DotNetBar.ButtonX btnTestCreds;
        private DevComponents.DotNetBar.Controls.TextBoxX AdminPasswordTextbox;
        private DevComponents.DotNetBar.LabelX AdminPasswordLabel;
        private DevComponents.DotNetBar.Controls.TextBoxX AdminUserTextbox;
        private DevComponents.DotNetBar.LabelX AdminUserLabel;
        private DevComponents.DotNetBar.LabelX NotificationPortLabel;
        private DevComponents.DotNetBar.Controls.TextBoxX NotificationPublicUrlTextBox;
        private DevComponents.DotNetBar.LabelX NotificationPublicLabel;
        private DevComponents.Editors.IntegerInput NotificationPortInput;
        private DevComponents.DotNetBar.Controls.CheckBoxX UseHttpsForNotifCheckbox;
    }
}
