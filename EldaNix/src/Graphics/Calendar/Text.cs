/*
 * Holds a label's string, position, colour and font; CalendarImage stores these from AddText and
 * draws each one at Location with its own colour and font.
 */
using System;
using System.Drawing;

namespace EldaNix.Graphics.Calendar
{
	[Serializable]
	public class Text
	{
		private string textObj;
		private PointF textLocation;
		private Color textColor;
		private Font textFont;

		public string text
		{
			get { return textObj; }
			set { textObj = value; }
		}
		public PointF Location
		{
			get { return textLocation; }
			set { textLocation = value; }
		}
		public Color color
		{
			get { return textColor; }
			set { textColor = value; }
		}
		public Font font
		{
			get { return textFont; }
			set { textFont = value; }
		}

		public Text(string text, PointF location, Color textColor, Font textFont)
		{
			textObj = text;
			textLocation = location;
			this.textColor = textColor;
			this.textFont = textFont;
		}
	}
}
