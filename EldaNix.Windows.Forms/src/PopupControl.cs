/*
 * Shows a balloon-style alert with a bold title label along its top edge, colored from the shared
 * color profile. The constructor builds the controls and then applies ColorProfile.ActiveProfile.
 * Later profile switches arrive through ColorProfileChanged and take the same path.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Windows.Forms
{
	public class PopupControl : Balloon, IColorProfile
	{
		private LabelX lblTitle;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public PopupControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent so the profile is applied to a control whose title
			// label already exists and is in Controls.
			ApplyColorProfile(ColorProfile.ActiveProfile);
		}
		
		
		private void ApplyColorProfile (ColorProfile newProfile)
		{
			ColorProfile t = newProfile;
			// ApplyProfile takes its argument by ref, so a local copy is passed and the caller's
			// variable can't be replaced by it.
			ColorProfile.ApplyProfile(this, ref t);
		} // ApplyColorProfile()
		
		
		public virtual string Title
		{ 
			get { return this.lblTitle.Text; }
			set 
			{ 
				this.lblTitle.Text = value;
			}
		} // Title

		#region ColorProfile Changes
		public void ColorProfileChanged(ColorProfile newProfile)
		{
			ApplyColorProfile (newProfile);
		} // ColorProfileChanged()

		public bool IgnoreProfileChanges
		{
			get { return false; }
		} // IgnoreProfileChanges
		#endregion

		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		} // Dispose()
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new DevComponents.DotNetBar.LabelX();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.BackgroundStyle.Class = "";
			this.lblTitle.BackgroundStyle.TextTrimming = DevComponents.DotNetBar.eStyleTextTrimming.EllipsisPath;
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Location = new System.Drawing.Point(3, 3);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(238, 23);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Popup Control";
			this.lblTitle.Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold);
			this.lblTitle.PaddingLeft = 4;
			this.lblTitle.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
			// 
			// PopupControl
			// 
			this.AlertAnimation = DevComponents.DotNetBar.eAlertAnimation.TopToBottom;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor2 = System.Drawing.Color.FromArgb(175, 210, 255);
			this.BorderColor = System.Drawing.Color.FromArgb(101, 147, 207);
			this.ClientSize = new System.Drawing.Size(269, 237);
			this.Controls.Add(this.lblTitle);
			this.ForeColor = Color.FromArgb(8, 55, 114);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "PopupControl";
			this.Style = DevComponents.DotNetBar.eBallonStyle.Office2007Alert;
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion
	} // PopupControl
} // namespace EldaNix.Windows.Forms
