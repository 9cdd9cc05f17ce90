namespace EldaNix.Windows.Forms.PAM.Specific
{
    partial class PhotoDetails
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhotoDetails));
            this.ipAddresses = new DevComponents.DotNetBar.ItemPanel();
            this.imgUserImage = new System.Windows.Forms.PictureBox();
            this.imgUserImage2 = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.speechBubble = new EldaNix.Windows.Forms.SpeechBubble();
            ((System.ComponentModel.ISupportInitialize)(this.imgUserImage)).BeginInit();
            this.SuspendLayout();
            // 
            // ipAddresses
            // 
            this.ipAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ipAddresses.AutoScroll = true;
            // 
            // 
            // 
            this.ipAddresses.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.ipAddresses.BackgroundStyle.BorderBottomWidth = 1;
            this.ipAddresses.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.ipAddresses.BackgroundStyle.BorderLeftWidth = 1;
            this.ipAddresses.BackgroundStyle.BorderRightWidth = 1;
            this.ipAddresses.BackgroundStyle.BorderTopWidth = 1;
            this.ipAddresses.BackgroundStyle.Class = "";
            this.ipAddresses.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ipAddresses.BackgroundStyle.PaddingBottom = 1;
            this.ipAddresses.BackgroundStyle.PaddingLeft = 1;
            this.ipAddresses.BackgroundStyle.PaddingRight = 1;
            this.ipAddresses.BackgroundStyle.PaddingTop = 1;
            this.ipAddresses.ContainerControlProcessDialogKey = true;
            this.ipAddresses.ItemSpacing = 10;
            this.ipAddresses.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ipAddresses.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.ipAddresses.Location = new System.Drawing.Point(10, 209);
            this.ipAddresses.Name = "ipAddresses";
            this.ipAddresses.Size = new System.Drawing.Size(172, 119);
            this.ipAddresses.TabIndex = 1;
            this.ipAddresses.Text = "itemPanel1";
            // 
            // imgUserImage
            // 
            this.imgUserImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imgUserImage.Location = new System.Drawing.Point(0, 0);
            this.imgUserImage.Name = "imgUserImage";
            this.imgUserImage.Size = new System.Drawing.Size(220, 67);
            this.imgUserImage.TabIndex = 0;
            this.imgUserImage.TabStop = false;
            this.imgUserImage.Visible = false;
            // 
            // imgUserImage2
            // 
            this.imgUserImage2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.imgUserImage2.BackgroundStyle.BorderBottomWidth = 5;
            this.imgUserImage2.BackgroundStyle.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.imgUserImage2.BackgroundStyle.BorderLeftWidth = 5;
            this.imgUserImage2.BackgroundStyle.BorderRightWidth = 5;
            this.imgUserImage2.BackgroundStyle.BorderTopWidth = 5;
            this.imgUserImage2.BackgroundStyle.Class = "";
            this.imgUserImage2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.imgUserImage2.Image = ((System.Drawing.Image)(resources.GetObject("imgUserImage2.Image")));
            this.imgUserImage2.Location = new System.Drawing.Point(10, 0);
            this.imgUserImage2.Name = "imgUserImage2";
            this.imgUserImage2.ReflectionEnabled = false;
            this.imgUserImage2.Size = new System.Drawing.Size(172, 143);
            this.imgUserImage2.TabIndex = 3;
            // 
            // speechBubble
            // 
            this.speechBubble.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.speechBubble.BackColor = System.Drawing.Color.White;
            this.speechBubble.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.speechBubble.BorderSize = 2F;
            this.speechBubble.BubblePointSize = 8F;
            this.speechBubble.Location = new System.Drawing.Point(10, 149);
            this.speechBubble.Name = "speechBubble";
            this.speechBubble.Padding = new System.Windows.Forms.Padding(4, 12, 4, 2);
            this.speechBubble.Radius = 12F;
            this.speechBubble.Size = new System.Drawing.Size(172, 54);
            this.speechBubble.TabIndex = 2;
            // 
            // PhotoDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ipAddresses);
            this.Controls.Add(this.speechBubble);
            this.Controls.Add(this.imgUserImage2);
            this.Name = "PhotoDetails";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(192, 345);
            ((System.ComponentModel.ISupportInitialize)(this.imgUserImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox imgUserImage;
        private DevComponents.DotNetBar.ItemPanel ipAddresses;
        private SpeechBubble speechBubble;
        private DevComponents.DotNetBar.Controls.ReflectionImage imgUserImage2;
    }
}
