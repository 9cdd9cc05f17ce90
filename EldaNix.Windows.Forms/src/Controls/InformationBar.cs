using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace EldaNix.Windows.Forms.Controls
{
	public partial class InformationBar : UserControl
	{
		private readonly int MIN_HEIGHT = 30;
		
		public event EventHandler OnEdit;
		public event EventHandler OnDelete;

		public event LinkClickedEventHandler OnRtfLinkClicked;

		/// <summary>
		/// Constructor
		/// </summary>
		public InformationBar()
		{
			InitializeComponent();
			// The readonly field can still be set in the constructor. It must come after
			// InitializeComponent so it takes the designed height, and the bar then never shrinks
			// below that.
			MIN_HEIGHT = Height;
		}

		private Font GetDefaultFont()
		{
			if (Parent != null)
				return Parent.Font;
			else
				return Font;
		}

		private bool ValidateRTF(string text)
		{
			if (String.IsNullOrEmpty(text))
				return false;
			else
				return text.StartsWith(@"{\rtf") ? true : false;
		}

		private void OnEditClicked(object sender, EventArgs e)
		{
			// Handlers run only when the button holds focus at click time.
			if (btnEditInfo.Focused && OnEdit != null)
				OnEdit(this, e);
		}

		private void OnDeleteClicked(object sender, EventArgs e)
		{
			if (btnDeleteInfo.Focused && OnDelete != null)
				OnDelete(this, e);
		}

		#region Properties
		/// <summary>
		/// Sets the text used by the tooltip
		/// </summary>
		public string EditButtonText
		{
			get
			{
				return btnEditInfo.Tooltip;
			}
			set
			{
				btnEditInfo.Tooltip = value;
			}
		}

		/// <summary>
		/// Enables/disables the edit information button
		/// </summary>
		public bool EditButtonEnabled
		{
			get
			{
				return btnEditInfo.Enabled;
			}
			set
			{
				btnEditInfo.Enabled = value;
			}
		}

		/// <summary>
		/// Sets the text used by the tooltip
		/// </summary>
		public string DeleteButtonText
		{
			get
			{
				return btnDeleteInfo.Tooltip;
			}
			set
			{
				btnDeleteInfo.Tooltip = value;
			}
		}

		/// <summary>
		/// Enables/disables the delete information button
		/// </summary>
		public bool DeleteButtonEnabled
		{
			get
			{
				return btnDeleteInfo.Enabled;
			}
			set
			{
				btnDeleteInfo.Enabled = value;
			}
		}

		/// <summary>
		/// Text used by the "Information" label.
		/// </summary>
		/// <remarks>
		/// Text starting with an RTF header is loaded as RTF, any other text is loaded as plain text.
		/// </remarks>
		public string RtfText
		{
			get
			{
				// This returns RTF even after plain text was set, so the value read back differs
				// from the value assigned.
				return rtfInformation.Rtf;
			}
			set
			{
				// The box is cleared and the font reset first. A null or empty value leaves it
				// empty, and RTF that fails to load is ignored, which also leaves it empty.
				rtfInformation.ResetText();
				rtfInformation.Font = GetDefaultFont();

				string text = value;
				if (!String.IsNullOrEmpty(text))
				{
					if (ValidateRTF(text))
					{
						try
						{
							rtfInformation.Rtf = text;
						}
						catch
						{ }
					}
					else
					{
						rtfInformation.Text = text;
					}
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets the first color used to draw the background of the textbox
		/// </summary>
		public Color TextboxBackColor1
		{
			get
			{
				return panelRtfBackground.Style.BackColor1.Color;
			}
			set
			{
				panelRtfBackground.Style.BackColor1.Color = value;
			}
		}

		/// <summary>
		/// Gets/Sets the second color used to draw the background of the textbox
		/// </summary>
		public Color TextboxBackColor2
		{
			get
			{
				return panelRtfBackground.Style.BackColor2.Color;
			}
			set
			{
				panelRtfBackground.Style.BackColor2.Color = value;
			}
		}

		/// <summary>
		/// Angle ordinal to be used when applying linear gradient fill to the background of the textbox; Clockwise
		/// </summary>
		public int GradientAngle
		{
			get
			{
				return panelRtfBackground.Style.GradientAngle;
			}
			set
			{
				panelRtfBackground.Style.GradientAngle = value;
			}
		}
		#endregion

		private void OnLinkClicked(object sender, LinkClickedEventArgs e)
		{
			if (OnRtfLinkClicked != null)
			{
				OnRtfLinkClicked(this, e);
			}
		}

		private void OnContentsResized(object sender, ContentsResizedEventArgs e)
		{
			// With the default margin of 3 on each side, Margin.Vertical is 6. So 40 pixels of
			// content give 40 + 12 = 52.
			int iNewHeight = e.NewRectangle.Height + (Margin.Vertical * 2);
			if (iNewHeight > MIN_HEIGHT)
			{
				Control parent = Parent;
				if (parent != null)
				{
					int maxHeight = parent.Size.Height / 2;
					Trace.WriteLine($"OnContentsResized()::NewHeight:{iNewHeight}, MaxHeight:{maxHeight}, Container:{parent}");
					// The bar is capped at half the parent only when that half exceeds MIN_HEIGHT.
					// A parent 80 high caps 52 to 40, but a parent 50 high gives a half of 25, so
					// no cap applies and the height is 52.
					if (maxHeight > MIN_HEIGHT)
					{
						if (iNewHeight > maxHeight)
							iNewHeight = maxHeight;
					}
					Height = iNewHeight;
				}
				else
					Height = MIN_HEIGHT;
			}
			else
				Height = MIN_HEIGHT;
		}
	}
}
