using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace EldaNix.Windows.Forms.Dialogs
{
	public partial class InputDialog : Form
	{
		private bool _showCheckBox = false;

		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public InputDialog() : this("","","",null)
		{}
		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="defValue"></param>
		public InputDialog(string message, string defValue) : this("",message,defValue,null)
		{}
		#endregion

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="title"></param>
		/// <param name="message"></param>
		/// <param name="defValue"></param>
		/// <param name="icon"></param>
		public InputDialog(string title, string message, string defValue, Image icon) : base()
		{
			InitializeComponent();

			// A null title throws here. An empty title keeps the caption set in the designer.
			if (title.Length > 0)
			{
				this.Text = title;
			}
			lblTitle.Text = message;
			txtText.Text = defValue;

			ApplyColorProfile(icon);
		}

		private void ApplyColorProfile(Image icon)
		{
			ColorProfile cp = ColorProfile.ActiveProfile;
			// ApplyProfile takes the profile by ref and may replace it, so the colors below are
			// read from cp after the call.
			ColorProfile.ApplyProfile(this,ref cp);
			this.BackColor = cp.DialogBackColor;
			this.ForeColor = cp.DialogForeColor;

			if (icon == null)
			{
				// This runs only when no icon is passed. Dark, Light and HighContrast profiles get
				// the light information icon, and every other profile gets the default one.
				switch (cp.Name)
				{
					case "Dark":
					case "Light":
					case "HighContrast":
						icon = CallControls.Information_Light_64;
						break;
					default:
						icon = CallControls.Information_64;
						break;
				}
			}
			imgIcon.Image = icon;
		}

		/// <summary>
		/// Overridden function. Returns the value stored in the TextBox.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Returns the text whatever button closed the dialog, so callers should check
			// DialogResult first.
			return txtText.Text;
		}

		/// <summary>
		/// Function to return the result to be used with if statements.
		/// </summary>
		/// <returns></returns>
		public bool ToBool()
		{
			return chkBox.Checked;
		}

		/// <summary>
		/// Event handler for Button's Click event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActionButtonClicked(object sender, System.EventArgs e)
		{
			Button b = (Button)sender;
			// A null sender casts to null and returns here without closing.
			if (b == null) return;

			if (b == btnOK)
				DialogResult = DialogResult.OK;
			else if (b == btnCancel)
				DialogResult = DialogResult.Cancel;
			Close();
		}

		#region Properties
		/// <summary>
		/// Sets whether to show a checkbox instead of the standard message.
		/// </summary>
		public bool ShowCheckBox
		{
			get
			{
				return _showCheckBox;
			}
			set
			{
				_showCheckBox = value;

				// Only true has an effect. Setting false does not bring back the label and text
				// box.
				if (_showCheckBox)
				{
					lblTitle.Visible = false;
					txtText.Visible = false;
					chkBox.Visible = true;
					// The check box copies the message as it is now, so set Message first. Later
					// Message changes only reach the hidden label.
					chkBox.Text = lblTitle.Text;
					// The check box takes over the text box's tab slot, which is 0.
					chkBox.TabIndex = txtText.TabIndex;
					chkBox.Checked = false;
					chkBox.BringToFront();
				}
			}
		}

		/// <summary>
		/// Gets whether the checkbox is checked or not.
		/// </summary>
		/// <remarks>
		/// 'ShowCheckBox' property must be se to 'true' for this property to work correctly.
		/// </remarks>
		public bool CheckBoxValue
		{
			get
			{
				return chkBox.Checked;
			}
			set
			{
				// Only the setter needs ShowCheckBox; the getter just reads the check box state.
				if (!_showCheckBox)
					throw new System.InvalidOperationException("'ShowCheckBox' property must be enabled before setting it's state");
				chkBox.Checked = value;
			}
		}

		/// <summary>
		/// Gets/sets the message that is displayed to the user.
		/// </summary>
		public string Message
		{
			get
			{
				return lblTitle.Text;
			}
			set
			{
				lblTitle.Text = value;
			}
		}

		/// <summary>
		/// Gets/sets the default value shown in the TextBox.
		/// </summary>
		public string DefaultValue
		{
			get
			{
				return txtText.Text;
			}
			set
			{
				txtText.Text = value;
			}
		}

		/// <summary>
		/// Gets/sets the image on the left of the message.
		/// </summary>
		public Image InfoIcon
		{
			get
			{
				return imgIcon.Image;
			}
			set
			{
				imgIcon.Image = value;
			}
		}

		/// <summary>
		/// Gets / sets the text of the OK button.
		/// </summary>
		public string OKButtonText
		{
			get
			{
				return btnOK.Text;
			}
			set
			{
				btnOK.Text = value;
			}
		}

		/// <summary>
		/// Gets / sets the text of the cancel button.
		/// </summary>
		public string CancelButtonText
		{
			get
			{
				return btnCancel.Text;
			}
			set
			{
				btnCancel.Text = value;
			}
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
