namespace EldaNix.Operator.UnifiedDirectory.LDAP.Controls
{
    partial class LdapUserSettingsControl
    {
        #region Component Designer generated code
 
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxNormalizeAccentedChars = new System.Windows.Forms.CheckBox();
            this.checkBoxSearchEnabled = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxNormalizeAccentedChars
            // 
            this.checkBoxNormalizeAccentedChars.AutoSize = true;
            this.checkBoxNormalizeAccentedChars.Location = new System.Drawing.Point(3, 3);
            this.checkBoxNormalizeAccentedChars.Name = "checkBoxNormalizeAccentedChars";
            this.checkBoxNormalizeAccentedChars.Size = new System.Drawing.Size(173, 17);
            this.checkBoxNormalizeAccentedChars.TabIndex = 72;
            this.checkBoxNormalizeAccentedChars.Text = "Normalize accented characters";
            this.checkBoxNormalizeAccentedChars.UseVisualStyleBackColor = true;
            this.checkBoxNormalizeAccentedChars.CheckedChanged += new System.EventHandler(this.checkBoxNormalizeAccentedChars_CheckedChanged);
            // 
            // checkBoxSearchEnabled
            // 
            this.checkBoxSearchEnabled.AutoSize = true;
            this.checkBoxSearchEnabled.Location = new System.Drawing.Point(3, 26);
            this.checkBoxSearchEnabled.Name = "checkBoxSearchEnabled";
            this.checkBoxSearchEnabled.Size = new System.Drawing.Size(107, 17);
            this.checkBoxSearchEnabled.TabIndex = 73;
            this.checkBoxSearchEnabled.Text = "Include in search";
            this.checkBoxSearchEnabled.UseVisualStyleBackColor = true;
            this.checkBoxSearchEnabled.CheckedChanged += new System.EventHandler(this.checkBoxSearchEnabled_CheckedChanged);
            // 
            // LdapUserSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxSearchEnabled);
            this.Controls.Add(this.checkBoxNormalizeAccentedChars);
            this.Name = "LdapUserSettingsControl";
            this.Size = new System.Drawing.Size(332, 139);
            this.ResumeLayout(false);
            this.PerformLayout();
 
        }
 
        #endregion
    }
}
