/*
 * A Button that holds a list of alternative captions and shows one of them, picked by index,
 * through SetButtonText; the list starts empty and can be replaced as a whole through Texts.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Lormevan.OXE.Controls.OxeWindow
{
	public class ButtonOxe : Button
	{
		private List<string> texts;

		private IContainer components = null;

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

		public ButtonOxe()
		{
			InitializeComponent();
			texts = new List<string>();
		}

		/// <summary>
		/// Only the upper bound is checked: with two texts, index 1 shows the second and index 2
		/// leaves Text unchanged.
		/// </summary>
		public void SetButtonText(int textIndex)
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
