namespace EldaNix.Windows.Forms.PAM.Specific
{
    partial class DetailsContainer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnUserFullName = new DevComponents.DotNetBar.ButtonX();
            this.btnTitle = new DevComponents.DotNetBar.ButtonX();
            this.btnManager = new DevComponents.DotNetBar.ButtonX();
            this.btnReplacer = new DevComponents.DotNetBar.ButtonX();
            this.ipQuickContactLinks = new DevComponents.DotNetBar.ItemPanel();
            this.btnFonetics = new DevComponents.DotNetBar.ButtonX();
            this.btnCompany = new DoubleExpandButton();
            this.btnLocation = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // btnUserFullName
            // 
            this.btnUserFullName.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnUserFullName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUserFullName.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnUserFullName.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont, System.Drawing.FontStyle.Bold);
            this.btnUserFullName.Location = new System.Drawing.Point(3, 3);
            this.btnUserFullName.Name = "btnUserFullName";
            this.btnUserFullName.Size = new System.Drawing.Size(290, 23);
            this.btnUserFullName.TabIndex = 3;
            this.btnUserFullName.Text = "Alex Sample";
            this.btnUserFullName.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            // 
            // btnTitle
            // 
            this.btnTitle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTitle.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTitle.Location = new System.Drawing.Point(3, 32);
            this.btnTitle.Name = "btnTitle";
            this.btnTitle.Size = new System.Drawing.Size(329, 23);
            this.btnTitle.TabIndex = 4;
            this.btnTitle.Text = "Title";
            this.btnTitle.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            // 
            // btnManager
            // 
            this.btnManager.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnManager.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnManager.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnManager.Location = new System.Drawing.Point(3, 119);
            this.btnManager.Name = "btnManager";
            this.btnManager.Size = new System.Drawing.Size(329, 23);
            this.btnManager.TabIndex = 6;
            this.btnManager.Text = "Manager";
            this.btnManager.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            // 
            // btnReplacer
            // 
            this.btnReplacer.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnReplacer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReplacer.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnReplacer.Location = new System.Drawing.Point(3, 148);
            this.btnReplacer.Name = "btnReplacer";
            this.btnReplacer.Size = new System.Drawing.Size(329, 23);
            this.btnReplacer.TabIndex = 6;
            this.btnReplacer.Text = "Colleague";
            this.btnReplacer.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            // 
            // ipQuickContactLinks
            // 
            this.ipQuickContactLinks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ipQuickContactLinks.AutoScroll = true;
            this.ipQuickContactLinks.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.ipQuickContactLinks.BackgroundStyle.BorderBottomWidth = 1;
            this.ipQuickContactLinks.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.ipQuickContactLinks.BackgroundStyle.BorderLeftWidth = 1;
            this.ipQuickContactLinks.BackgroundStyle.BorderRightWidth = 1;
            this.ipQuickContactLinks.BackgroundStyle.BorderTopWidth = 1;
            this.ipQuickContactLinks.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ipQuickContactLinks.BackgroundStyle.PaddingBottom = 1;
            this.ipQuickContactLinks.BackgroundStyle.PaddingLeft = 1;
            this.ipQuickContactLinks.BackgroundStyle.PaddingRight = 1;
            this.ipQuickContactLinks.BackgroundStyle.PaddingTop = 1;
            this.ipQuickContactLinks.ContainerControlProcessDialogKey = true;
            this.ipQuickContactLinks.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ipQuickContactLinks.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.ipQuickContactLinks.Location = new System.Drawing.Point(3, 177);
            this.ipQuickContactLinks.Name = "ipQuickContactLinks";
            this.ipQuickContactLinks.Size = new System.Drawing.Size(329, 217);
            this.ipQuickContactLinks.TabIndex = 7;
            this.ipQuickContactLinks.Text = "itemPanel1";
            // 
            // btnFonetics
            // 
            this.btnFonetics.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnFonetics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFonetics.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnFonetics.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont, System.Drawing.FontStyle.Bold);
            this.btnFonetics.Location = new System.Drawing.Point(299, 3);
            this.btnFonetics.Name = "btnFonetics";
            this.btnFonetics.Size = new System.Drawing.Size(30, 23);
            this.btnFonetics.TabIndex = 8;
            this.btnFonetics.Text = "...";
            // 
            // btnCompany
            // 
            this.btnCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCompany.ExpandButtonTag = null;
            this.btnCompany.ExpandButtonText = "...";
            this.btnCompany.LeftButtonTag = null;
            this.btnCompany.LeftButtonText = "Company";
            this.btnCompany.Location = new System.Drawing.Point(3, 61);
            this.btnCompany.Name = "btnCompany";
            this.btnCompany.RightButtonTag = null;
            this.btnCompany.RightButtonText = "Org";
            this.btnCompany.ShowExpandButton = true;
            this.btnCompany.Size = new System.Drawing.Size(329, 23);
            this.btnCompany.TabIndex = 5;
            this.btnCompany.Text = "doubleExpandButton1";
            // 
            // btnLocation
            // 
            this.btnLocation.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLocation.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnLocation.Location = new System.Drawing.Point(3, 90);
            this.btnLocation.Name = "btnLocation";
            this.btnLocation.Size = new System.Drawing.Size(329, 23);
            this.btnLocation.TabIndex = 9;
            this.btnLocation.Text = "Location";
            this.btnLocation.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            // 
            // DetailsContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnLocation);
            this.Controls.Add(this.btnFonetics);
            this.Controls.Add(this.ipQuickContactLinks);
            this.Controls.Add(this.btnReplacer);
            this.Controls.Add(this.btnManager);
            this.Controls.Add(this.btnCompany);
            this.Controls.Add(this.btnTitle);
            this.Controls.Add(this.btnUserFullName);
            this.Name = "DetailsContainer";
            this.Size = new System.Drawing.Size(335, 397);
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.ButtonX btnUserFullName;
        private DevComponents.DotNetBar.ButtonX btnTitle;
        private DoubleExpandButton btnCompany;
        private DevComponents.DotNetBar.ButtonX btnManager;
        private DevComponents.DotNetBar.ButtonX btnReplacer;
        private DevComponents.DotNetBar.ItemPanel ipQuickContactLinks;
        private DevComponents.DotNetBar.ButtonX btnFonetics;
        private DevComponents.DotNetBar.ButtonX btnLocation;
    }
}
