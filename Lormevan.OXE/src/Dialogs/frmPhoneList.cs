/*
 * An edit dialog for one phone-list entry: the constructor fills name and number from the given
 * item, or leaves both empty for null, and takes label and caption text from the given resource
 * manager. SavedName and SavedNumber return whatever the boxes hold when they are read.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Lists;

namespace Lormevan.OXE.Dialogs
{
	public class frmPhoneList : Form
	{
		private IContainer components = null;

		private PanelEx panelBackGround;

		private ButtonX btnOK;

		private TextBoxX txtName;

		private TextBoxX txtNumber;

		private LabelX lblNumber;

		private LabelX lblName;

		public string SavedNumber
		{
			get
			{
				return this.txtNumber.Text;
			}
		}

		public string SavedName
		{
			get
			{
				return this.txtName.Text;
			}
		}

		public frmPhoneList(PhoneListItem pItem, ref ComponentResourceManager generalResource)
		{
			InitializeComponent();
			this.txtNumber.Text = ((pItem != null) ? pItem.Number : string.Empty);
			this.txtName.Text = ((pItem != null) ? pItem.Name : string.Empty);
			this.lblName.Text = generalResource.GetString("PhoneListDialog.Name");
			this.lblNumber.Text = generalResource.GetString("PhoneListDialog.Number");
			this.Text = generalResource.GetString("PhoneListDialog.Caption");
		}

		/// <summary>
		/// A name already present is selected so typing replaces it; with no name, focus goes to
		/// the number box.
		/// </summary>
		private void frmPhoneList_Load(object sender, EventArgs e)
		{
			if (this.txtName.TextLength > 0)
			{
				this.txtName.SelectAll();
			}
			else
			{
				this.txtNumber.Focus();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panelBackGround = new PanelEx();
			this.txtName = new TextBoxX();
			this.txtNumber = new TextBoxX();
			this.btnOK = new ButtonX();
			this.lblName = new LabelX();
			this.lblNumber = new LabelX();
			this.panelBackGround.SuspendLayout();
			this.SuspendLayout();
			this.panelBackGround.CanvasColor = SystemColors.Control;
			this.panelBackGround.Controls.Add(this.lblNumber);
			this.panelBackGround.Controls.Add(this.lblName);
			this.panelBackGround.Controls.Add(this.txtName);
			this.panelBackGround.Controls.Add(this.txtNumber);
			this.panelBackGround.Controls.Add(this.btnOK);
			this.panelBackGround.Dock = DockStyle.Fill;
			this.panelBackGround.Location = new Point(0, 0);
			this.panelBackGround.Name = "panelBackGround";
			this.panelBackGround.Size = new Size(470, 70);
			this.panelBackGround.Style.Alignment = StringAlignment.Center;
			this.panelBackGround.Style.BackColor1.Color = Color.FromArgb(223, 237, 254);
			this.panelBackGround.Style.BackColor2.Color = Color.FromArgb(142, 179, 231);
			this.panelBackGround.Style.Border = eBorderType.SingleLine;
			this.panelBackGround.Style.BorderColor.ColorSchemePart = (eColorSchemePart)53;
			this.panelBackGround.Style.ForeColor.ColorSchemePart = (eColorSchemePart)54;
			this.panelBackGround.Style.GradientAngle = 90;
			this.panelBackGround.TabIndex = 0;
			this.txtName.Border.Class = "TextBoxBorder";
			this.txtName.Location = new Point(104, 14);
			this.txtName.Name = "txtName";
			this.txtName.Size = new Size(244, 20);
			this.txtName.TabIndex = 0;
			this.txtNumber.Border.Class = "TextBoxBorder";
			this.txtNumber.Location = new Point(104, 41);
			this.txtNumber.Name = "txtNumber";
			this.txtNumber.Size = new Size(244, 20);
			this.txtNumber.TabIndex = 1;
			this.btnOK.AccessibleRole = AccessibleRole.PushButton;
			this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(358, 41);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(106, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.lblName.Location = new Point(12, 11);
			this.lblName.Name = "lblName";
			this.lblName.Size = new Size(86, 23);
			this.lblName.TabIndex = 3;
			this.lblName.Text = "Name";
			this.lblNumber.Location = new Point(12, 38);
			this.lblNumber.Name = "lblNumber";
			this.lblNumber.Size = new Size(86, 23);
			this.lblNumber.TabIndex = 4;
			this.lblNumber.Text = "Number";
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(470, 70);
			this.Controls.Add(this.panelBackGround);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "frmPhoneList";
			this.StartPosition = FormStartPosition.Manual;
			this.Load += new EventHandler(frmPhoneList_Load);
			this.panelBackGround.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
