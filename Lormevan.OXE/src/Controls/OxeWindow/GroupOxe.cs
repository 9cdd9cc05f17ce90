/*
 * A GroupBox that keeps a list of alternative captions and shows one of them, picked by index,
 * through SetGroupText.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Lormevan.OXE.Controls.OxeWindow
{
	public class GroupOxe : GroupBox
	{
		private System.ComponentModel.IContainer components = null;

		private List<string> texts;

		public List<string> Texts
		{
			get
			{
				return texts;
			}
			set
			{
				texts = value;
			}
		}

		public GroupOxe()
		{
			InitializeComponent();
		}

		/// <summary>
		/// texts stays null until Texts is assigned, so assign it before calling this; with two
		/// entries, index 1 shows the second and index 2 changes nothing.
		/// </summary>
		public void SetGroupText(int textIndex)
		{
			if (textIndex < texts.Count)
			{
				this.Text = texts[textIndex];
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
			components = new System.ComponentModel.Container();
		}
	}
}
