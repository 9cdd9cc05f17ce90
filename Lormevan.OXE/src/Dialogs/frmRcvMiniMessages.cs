/*
 * A form whose constructor applies restoredSize only when HasRestoredSize returns true; since that
 * method returns false, the form keeps the 275 by 120 client size set in InitializeComponent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lormevan.OXE.Dialogs
{
	public class frmRcvMiniMessages : Form
	{
		private IContainer components = null;

		private Size restoredSize;

		public frmRcvMiniMessages(ref Dictionary<string, string> oxeTexts)
		{
			InitializeComponent();
			if (HasRestoredSize())
			{
				this.Size = restoredSize;
			}
		}

		private bool HasRestoredSize()
		{
			return false;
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
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(275, 120);
			this.Name = "frmRcvMiniMessages";
			this.Text = "frmRcvMiniMessages";
			this.ResumeLayout(false);
		}
	}
}
