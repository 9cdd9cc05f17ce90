using System;
using System.Drawing;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.Controls
{
	public partial class DateNavigator : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		#region Fields
		private Button buttonPrevious;
		private Button buttonNext;
		private Label labelSelectedDate;
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonPrevious = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.labelSelectedDate = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonPrevious
			// 
			this.buttonPrevious.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrevious.Image = CallControls.Date_Navigator_Left;
			this.buttonPrevious.Location = new System.Drawing.Point(3, 3);
			this.buttonPrevious.Name = "buttonPrevious";
			this.buttonPrevious.Size = new System.Drawing.Size(22, 23);
			this.buttonPrevious.TabIndex = 0;
			this.buttonPrevious.TabStop = false;
			this.buttonPrevious.UseVisualStyleBackColor = true;
			this.buttonPrevious.Click += new System.EventHandler(this.OnPreviousClicked);
			// 
			// buttonNext
			// 
			this.buttonNext.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonNext.Image = CallControls.Date_Navigator_Right;
			this.buttonNext.Location = new System.Drawing.Point(27, 3);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(22, 23);
			this.buttonNext.TabIndex = 1;
			this.buttonNext.TabStop = false;
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.OnNextClicked);
			// 
			// labelSelectedDate
			// 
			this.labelSelectedDate.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.labelSelectedDate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSelectedDate.BackColor = System.Drawing.Color.Transparent;
			this.labelSelectedDate.Font = System.Drawing.SystemFonts.MessageBoxFont;
			this.labelSelectedDate.Location = new System.Drawing.Point(52, 3);
			this.labelSelectedDate.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.labelSelectedDate.Name = "labelSelectedDate";
			this.labelSelectedDate.Size = new System.Drawing.Size(261, 23);
			this.labelSelectedDate.TabIndex = 2;
			this.labelSelectedDate.Text = "September 9, 1968";
			this.labelSelectedDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DateNavigator
			// 
			this.AccessibleDescription = "Date navigator";
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelSelectedDate);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonPrevious);
			this.Name = "DateNavigator";
			this.Size = new System.Drawing.Size(316, 29);
			this.ResumeLayout(false);
		}
	}
}
