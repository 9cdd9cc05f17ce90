namespace EldaNix.Operator.ContactCard.Views
{
    partial class UserImageView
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
            this.mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panelPresenceIndicator = new System.Windows.Forms.Panel();
            this.pictureUserImage = new System.Windows.Forms.PictureBox();
            this.mainLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureUserImage)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayoutPanel
            // 
            this.mainLayoutPanel.ColumnCount = 2;
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 90F));
            this.mainLayoutPanel.Controls.Add(this.panelPresenceIndicator, 0, 0);
            this.mainLayoutPanel.Controls.Add(this.pictureUserImage, 1, 0);
            this.mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainLayoutPanel.Name = "mainLayoutPanel";
            this.mainLayoutPanel.RowCount = 1;
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.Size = new System.Drawing.Size(175, 173);
            this.mainLayoutPanel.TabIndex = 0;
            // 
            // panelPresenceIndicator
            // 
            this.panelPresenceIndicator.BackColor = System.Drawing.SystemColors.Window;
            this.panelPresenceIndicator.Location = new System.Drawing.Point(0, 0);
            this.panelPresenceIndicator.Margin = new System.Windows.Forms.Padding(0);
            this.panelPresenceIndicator.Name = "panelPresenceIndicator";
            this.panelPresenceIndicator.Size = new System.Drawing.Size(17, 173);
            this.panelPresenceIndicator.TabIndex = 0;
            // 
            // pictureUserImage
            // 
            this.pictureUserImage.BackColor = System.Drawing.SystemColors.Window;
            this.pictureUserImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureUserImage.Location = new System.Drawing.Point(17, 0);
            this.pictureUserImage.Margin = new System.Windows.Forms.Padding(0);
            this.pictureUserImage.Name = "pictureUserImage";
            this.pictureUserImage.Size = new System.Drawing.Size(158, 173);
            this.pictureUserImage.TabIndex = 1;
            this.pictureUserImage.TabStop = false;
            // 
            // UserImageView
            // 
            this.AccessibleDescription = "UserImagePane";
            this.AccessibleName = "UserImagePane";
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UserImageView";
            this.Size = new System.Drawing.Size(175, 173);
            this.mainLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureUserImage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainLayoutPanel;
        private System.Windows.Forms.PictureBox pictureUserImage;
        private System.Windows.Forms.Panel panelPresenceIndicator;
    }
}
