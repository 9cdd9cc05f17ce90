/*
 * Plain holder of a color, a text and an integer weight, all freely settable; omitted constructor
 * arguments become Color.Empty, an empty string and weight 5.
 */
using System.Drawing;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    public class SchemaItemInfoItem
    {
		private Color color;
		private string text;
		private int weight;

		public SchemaItemInfoItem ()
			: this (Color.Empty, "", 5)
		{ }

		public SchemaItemInfoItem  (Color theColor, string theText)
		   : this (theColor, theText, 5)
		 { }

		public SchemaItemInfoItem  (Color theColor, string theText, int theWeight)
		{
			this.color = theColor;
			this.text = theText;
			this.weight = theWeight;
		}

		public Color Color
		{
			get { return this.color; }
			set { this.color = value; }
		}

		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		/// <summary>
		/// No range is checked; any int, including a negative one, is stored as given.
		/// </summary>
		public int Weight
		{
			get { return this.weight; }
			set { this.weight = value; }
		}
	}
}
