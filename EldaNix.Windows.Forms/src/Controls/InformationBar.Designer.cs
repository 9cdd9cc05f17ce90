using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace EldaNix.Windows.Forms.Controls
{
	public partial class InformationBar : UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Fields

		private DevComponents.DotNetBar.PanelEx panelContainer;
		private DevComponents.DotNetBar.PanelEx panelRtfBackground;
		private ButtonX btnDeleteInfo;
		private ButtonX btnEditInfo;
		private RtfTextBox rtfInformation;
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
			panelContainer = new DevComponents.DotNetBar.PanelEx();
			panelRtfBackground = new DevComponents.DotNetBar.PanelEx();
			btnDeleteInfo = new DevComponents.DotNetBar.ButtonX();
			btnEditInfo = new DevComponents.DotNetBar.ButtonX();
			rtfInformation = new EldaNix.Windows.Forms.Controls.RtfTextBox();
			panelContainer.SuspendLayout();
			SuspendLayout();
			// 
			// panelRtfBackground
			// 
			panelRtfBackground.CanvasColor = System.Drawing.SystemColors.Control;
			panelRtfBackground.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			panelRtfBackground.Controls.Add(rtfInformation);
			panelRtfBackground.Location = new System.Drawing.Point(3, 3);
			panelRtfBackground.Name = "panelRtfBackground";

			panelRtfBackground.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			panelRtfBackground.Size = new System.Drawing.Size(663, 32);
			panelRtfBackground.Style.Alignment = System.Drawing.StringAlignment.Center;
			panelRtfBackground.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			panelRtfBackground.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			panelRtfBackground.Style.Border = DevComponents.DotNetBar.eBorderType.Etched;
			panelRtfBackground.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			panelRtfBackground.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			panelRtfBackground.Style.GradientAngle = 90;
			panelRtfBackground.TabIndex = 4;
			panelRtfBackground.Text = "";
			panelRtfBackground.Padding = new System.Windows.Forms.Padding(2);
			panelRtfBackground.BorderStyle = BorderStyle.None;
			// 
			// panelContainer
			// 
			panelContainer.CanvasColor = System.Drawing.SystemColors.Control;
			panelContainer.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			panelContainer.Controls.Add(btnDeleteInfo);
			panelContainer.Controls.Add(btnEditInfo);
			panelContainer.Controls.Add(panelRtfBackground);
			panelContainer.Dock = DockStyle.Fill;
			panelContainer.Location = new System.Drawing.Point(0, 0);
			panelContainer.Name = "panelContainer";
			panelContainer.Size = new System.Drawing.Size(663, 37);
			panelContainer.Style.Alignment = System.Drawing.StringAlignment.Center;
			panelContainer.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			panelContainer.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			panelContainer.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			panelContainer.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			panelContainer.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			panelContainer.Style.GradientAngle = 90;
			panelContainer.TabIndex = 4;
			panelContainer.Text = "";
			// 
			// btnDeleteInfo
			// 
			btnDeleteInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btnDeleteInfo.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			btnDeleteInfo.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btnDeleteInfo.Location = new Point(630, 5);
			btnDeleteInfo.Name = "btnDeleteInfo";
			btnDeleteInfo.Size = new Size(20, 20);
			btnDeleteInfo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			btnDeleteInfo.TabIndex = 2;
			btnDeleteInfo.Text = "";
			btnDeleteInfo.Image = CallControls.edit_remove_small;
			btnDeleteInfo.ImagePosition = eImagePosition.Left;
			btnDeleteInfo.Click += OnDeleteClicked;
			// 
			// btnEditInfo
			// 
			btnEditInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btnEditInfo.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			btnEditInfo.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btnEditInfo.Location = new Point(608, 5);
			btnEditInfo.Name = "btnEditInfo";
			btnEditInfo.Size = new Size(20, 20);
			btnEditInfo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			btnEditInfo.TabIndex = 1;
			btnEditInfo.Text = "";
			btnEditInfo.Image = CallControls.edit;
			btnEditInfo.ImagePosition = eImagePosition.Left;
			btnEditInfo.Click += OnEditClicked;
			// 
			// rtfInformation
			// 
			rtfInformation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			rtfInformation.Location = new Point(0, 0);
			rtfInformation.Name = "rtfInformation";
			rtfInformation.ReadOnly = false;
			rtfInformation.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
			rtfInformation.Dock = DockStyle.Fill;
			rtfInformation.Size = new Size(0, 0);
			rtfInformation.TabIndex = 0;
			rtfInformation.TabStop = false;
			rtfInformation.Text = "";
			rtfInformation.Margin = new Padding(0);
			rtfInformation.Padding = new Padding(0);
			rtfInformation.ShowSelectionMargin = true;
			rtfInformation.BorderStyle = BorderStyle.Fixed3D;
			rtfInformation.ReadOnly = true;
			rtfInformation.ContentsResized += OnContentsResized;
			rtfInformation.LinkClicked += OnLinkClicked;
			// 
			// InformationBar
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;

			BackColor = SystemColors.Window;

			Controls.Add(panelContainer);
			Name = "InformationBar";
			Size = new Size(663, 30);
			panelContainer.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
