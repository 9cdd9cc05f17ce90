/*
 * Model objects for captioned values shown in DotNetBar items. KeyValueLabel keeps a key text,
 * value text, icon, tag and click callback in fields, and copies text changes onto its two
 * LabelItem references once they are set. KeyValueLabelControl adds a Windows Forms control and
 * always has an empty value. KeyValueButton pairs a text with any object and pushes Text onto its
 * ButtonItem, which Keywords assigns when the button is added; buttons sort by their text.
 */
using System;
using System.Drawing;
using DevComponents.DotNetBar;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
	public class KeyValueLabel
	{
		private string text;
		private string value;
		internal EventHandler LinkClicked = null;
		private object tag;
		private Image img = null;

		public KeyValueLabel() : this("", "", null, null) { }

		public KeyValueLabel(string text, string value, object tag) : this(text, value, tag, null) { }

		public KeyValueLabel(string text, string value, object tag, EventHandler linkClickedCallback)
		{
			this.Text = text;
			this.Tag = tag;
			this.Value = value;
			this.LinkClicked = linkClickedCallback;
		}

		// internal UI References
		internal LabelItem Label;
		/// <summary>
		/// Both stay null until assigned from outside this class, and assigning them copies
		/// nothing, so stored values reach the UI only on the next Text or Value set.
		/// </summary>
		internal LabelItem ValueLabel;

		/// <summary>
		/// Called when either the Text or Value properties are changed
		/// </summary>
		protected virtual void OnTextChanged()
		{
			// If we have been created, then apply new values to the UI too
			if ( Label != null )
				Label.Text = this.text;
			
			if ( ValueLabel != null )
				ValueLabel.Text = this.value;
		}

		/// <summary>
		/// Only ValueLabel shows the image; Label never gets it.
		/// </summary>
		public Image Icon
		{
			get { return img; }
			set
			{
				img = value;
				if ( ValueLabel != null )
					ValueLabel.Image = value;
			}
		}

		public string Text
		{
			get { return text; }
			set { text = value; OnTextChanged(); }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public string Value
		{
			get { return this.value; }
			set { this.value = value; OnTextChanged(); }
		}

		/// <summary>
		/// Not kept in a field: with no Label, a set value is lost and the getter returns an empty
		/// string.
		/// </summary>
		public string ToolTip
		{
			get { return ((Label != null) ? Label.Tooltip : ""); }
			set { if ( Label != null ) Label.Tooltip = value; }
		}
	}

	public class KeyValueLabelControl : KeyValueLabel
	{
		public System.Windows.Forms.Control Control;

		public KeyValueLabelControl()
		 : this(null, "", null)
		{ }

		public KeyValueLabelControl(System.Windows.Forms.Control ctrl, string label, object tag)
			: base (label, "", tag, null)
		{
			this.Control = ctrl;
		}
	}

	public class KeyValueButton : IComparable<KeyValueButton>
	{
		private string text;
		private object value;
		internal ButtonItem Label = null;

		public KeyValueButton() : this("", null) { }

		public KeyValueButton(string text) : this(text, null) { }

		public KeyValueButton(string text, object value)
		{
			this.text = text;
			this.value = value;
		}


		/// <summary>
		/// Called when the Text property is changed
		/// </summary>
		protected virtual void OnTextChanged()
		{
			// If we have been created, then apply new values to the UI too
			if ( Label != null )
				Label.Text = this.text;
		}

		public string Text
		{
			get { return text; }
			set { text = value; OnTextChanged(); }
		}

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}


		/// <summary>
		/// Culture-sensitive comparison of the two texts; a null text on this side or a null other
		/// throws NullReferenceException.
		/// </summary>
		public int CompareTo (KeyValueButton other)
		{
			return this.text.CompareTo(other.text);
		}
	}
}
