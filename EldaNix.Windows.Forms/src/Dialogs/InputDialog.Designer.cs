using System;
namespace EldaNix.Windows.Forms.Dialogs
{
	public partial class InputDialog : System.Windows.Forms.Form
	{
		private DevComponents.DotNetBar.LabelX lblTitle;
		private DevComponents.DotNetBar.Controls.TextBoxX txtText;
		private DevComponents.DotNetBar.Controls.ReflectionImage imgIcon;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkBox;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private void InitializeComponent()
		{
			this.lblTitle = new DevComponents.DotNetBar.LabelX();
			this.txtText = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.imgIcon = new DevComponents.DotNetBar.Controls.ReflectionImage();
			this.chkBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.lblTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblTitle.Location = new System.Drawing.Point(92, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(328, 34);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Enter a message for the user...";
			this.lblTitle.TextLineAlignment = System.Drawing.StringAlignment.Far;
			// 
			// txtText
			// 
			this.txtText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.txtText.Border.Class = "TextBoxBorder";
			this.txtText.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtText.Location = new System.Drawing.Point(92, 52);
			this.txtText.Name = "txtText";
			this.txtText.Size = new System.Drawing.Size(328, 23);
			this.txtText.TabIndex = 0;
			// 
			// imgIcon
			// 
			this.imgIcon.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.imgIcon.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.imgIcon.Image = CallControls.Operator_object_icon_64_white;
			this.imgIcon.Location = new System.Drawing.Point(9, -1);
			this.imgIcon.Name = "imgIcon";
			this.imgIcon.ReflectionEnabled = false;
			this.imgIcon.Size = new System.Drawing.Size(64, 124);
			this.imgIcon.TabIndex = 2;
			// 
			// chkBox
			// 
			this.chkBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.chkBox.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.chkBox.Location = new System.Drawing.Point(92, 25);
			this.chkBox.Name = "chkBox";
			this.chkBox.Size = new System.Drawing.Size(328, 23);
			this.chkBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.chkBox.TabIndex = 4;
			this.chkBox.Text = "Option...";
			this.chkBox.Visible = false;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(333, 89);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(87, 27);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.OnActionButtonClicked);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(240, 89);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(87, 27);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.OnActionButtonClicked);
			// 
			// InputDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(432, 128);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.imgIcon);
			this.Controls.Add(this.txtText);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.chkBox);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputDialog";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Input Dialog";
			this.ResumeLayout(false);
		}
	}
}
