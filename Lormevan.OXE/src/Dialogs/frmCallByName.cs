/*
 * Lists directory entries and returns the extension of the one chosen. SetupDialog clears and
 * refills the list; selecting a row copies that entry's extension into Extension, and OK, Enter or
 * a double-click closes with OK. A 40-second timer, started on activation and restartable through
 * ResetTimeout, closes the dialog with Cancel when it runs out.
 */
using static Lormevan.OXE.Abca.Abca;
using Lormevan.OXE.Properties;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace Lormevan.OXE.Dialogs
{
	public class frmCallByName : Form
	{
		private const int TimeoutInterval = 40000;

		private IContainer components = null;

		private ListViewEx listResults;

		private ButtonX btnOK;

		private ButtonX btnCancel;

		private ImageList imageList;

		private string extension;

		private OXELib caller;

		private readonly Timer timeoutTimer;

		private PanelEx panelEx1;

		public string Extension
		{
			get
			{
				return extension;
			}
		}

		public frmCallByName(OXELib caller)
		{
			this.caller = caller;
			extension = string.Empty;
			timeoutTimer = new Timer(40000.0);
			// Raises Elapsed on the form's UI thread, so the handler can set DialogResult and call
			// Close directly.
			timeoutTimer.SynchronizingObject = this;
			timeoutTimer.Elapsed += timeoutTimer_Elapsed;
			InitializeComponent();
		}

		public void ResetTimeout()
		{
			if (timeoutTimer.Enabled)
			{
				timeoutTimer.Stop();
			}
			timeoutTimer.Start();
		}

		/// <summary>
		/// Extension is cleared first so a value from an earlier search does not carry over;
		/// abcaDir must not be null.
		/// </summary>
		public void SetupDialog(TABCA_DIRECTORY abcaDir)
		{
			string empty = string.Empty;
			extension = empty;
			if (listResults.Items.Count > 0)
			{
				listResults.Items.Clear();
			}
			FillList(abcaDir);
		}

		/// <summary>
		/// The image list is built once and reused. OK is enabled only when there is at least one
		/// entry, and selecting the first row runs the selection handler for it.
		/// </summary>
		private void FillList(TABCA_DIRECTORY directory)
		{
			if (imageList == null)
			{
				imageList = new ImageList();
				imageList.Images.Add(Resources.Contact);
				listResults.SmallImageList = imageList;
			}
			if (directory.Directory != null && directory.Directory.Count > 0)
			{
				btnOK.Enabled = true;
				foreach (TABCA_DIRECTORY.DirInfo item in directory.Directory)
				{
					ListViewItem listViewItem = new ListViewItem();
					listViewItem.Text = item.ToString();
					listViewItem.Tag = item;
					listViewItem.ImageIndex = 0;
					listResults.Items.Add(listViewItem);
				}
				listResults.Focus();
				listResults.Items[0].Selected = true;
			}
		}

		/// <summary>
		/// When the selection becomes empty, SelectedItems[0] throws and the catch clears
		/// Extension; an entry with an empty extension keeps the previous value.
		/// </summary>
		private void listResults_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				ListViewItem listViewItem = listResults.SelectedItems[0];
				if (listViewItem != null && listViewItem.Tag != null)
				{
					TABCA_DIRECTORY.DirInfo dirInfo = (TABCA_DIRECTORY.DirInfo)listViewItem.Tag;
					if (dirInfo != null && !string.IsNullOrEmpty(dirInfo.Extension))
					{
						extension = dirInfo.Extension;
					}
				}
			}
			catch
			{
				extension = string.Empty;
			}
		}

		private void listResults_DoubleClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void frmCallByName_Activated(object sender, EventArgs e)
		{
			if (!timeoutTimer.Enabled)
			{
				timeoutTimer.Start();
			}
		}

		private void timeoutTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// The timer repeats by default, so stopping it here keeps Elapsed from firing after the
		/// dialog has closed.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			timeoutTimer.Stop();
			base.OnFormClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			if (disposing)
			{
				timeoutTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.listResults = new ListViewEx();
			this.btnOK = new ButtonX();
			this.btnCancel = new ButtonX();
			this.panelEx1 = new PanelEx();
			this.panelEx1.SuspendLayout();
			this.SuspendLayout();
			this.listResults.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.listResults.Border.Class = "ListViewBorder";
			this.listResults.Location = new Point(3, 3);
			this.listResults.Name = "listResults";
			this.listResults.Size = new Size(456, 165);
			this.listResults.TabIndex = 0;
			this.listResults.UseCompatibleStateImageBehavior = false;
			this.listResults.View = View.List;
			this.listResults.SelectedIndexChanged += listResults_SelectedIndexChanged;
			this.listResults.DoubleClick += listResults_DoubleClick;
			this.btnOK.AccessibleRole = AccessibleRole.PushButton;
			this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new Point(371, 174);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(86, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
			this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(279, 174);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(86, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.panelEx1.CanvasColor = SystemColors.Control;
			this.panelEx1.Controls.Add(this.listResults);
			this.panelEx1.Controls.Add(this.btnCancel);
			this.panelEx1.Controls.Add(this.btnOK);
			this.panelEx1.Dock = DockStyle.Fill;
			this.panelEx1.Location = new Point(0, 0);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new Size(462, 207);
			this.panelEx1.Style.Alignment = StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = (eColorSchemePart)0;
			this.panelEx1.Style.BackColor2.ColorSchemePart = (eColorSchemePart)1;
			this.panelEx1.Style.Border = eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = (eColorSchemePart)53;
			this.panelEx1.Style.ForeColor.ColorSchemePart = (eColorSchemePart)54;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 3;
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(462, 207);
			this.Controls.Add(this.panelEx1);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "frmCallByName";
			this.Text = "Directory search";
			this.Activated += frmCallByName_Activated;
			this.panelEx1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
