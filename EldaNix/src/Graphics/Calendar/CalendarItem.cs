/*
 * Describes one calendar entry: the days it recurs on as DaysSelected flags, a start minute within
 * the day, a duration in minutes, plus colours, text and an optional hatch overlay. CalendarImage
 * fills Rects with pixel rectangles when the item is added and reads the drawing options when
 * painting.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using EldaNix.Types.Enums;

namespace EldaNix.Graphics.Calendar
{
	#region CalendarItem
	[Serializable]
	public class CalendarItem
	{
		private HatchBrush patternOverlay;
		private DaysSelected days;
		private int start;
		private int duration;
		private Color bgColor;
		private string itemUri;
		private string itemText;
		private bool drawText;
		private List<RectangleF> itemRects = new List<RectangleF>();
		private object tag = new object();
		private Color frameColor = Color.Chocolate;
		private float frameThickness = 2;
		private bool roundCorners;

		public HatchBrush PatternOverlay
		{
			get { return patternOverlay; }
			set { patternOverlay = value; }
		}

		public List<RectangleF> Rects
		{
			get { return itemRects; }
			set { itemRects = value; }
		}

		public DaysSelected Days
		{
			get { return days; }
			set { days = value; }
		}

		public int Start
		{
			get { return start; }
			set
			{
				// Start is capped at 1439, the last minute of a day; negative values pass through
				// unchanged.
				if (value < 1440)
					start = value;
				else
					start = 1439;
			}
		}

		public int Duration
		{
			get { return duration; }
			set { duration = value; }
		}

		public Color BackgroundColor
		{
			get { return bgColor; }
			set { bgColor = value; }
		}

		public string Url
		{
			get { return itemUri; }
			set { itemUri = value; }
		}

		public string Text
		{
			get { return itemText; }
			set { itemText = value; }
		}

		public bool DrawText
		{
			get { return drawText; }
			set { drawText = value; }
		}

		public Color FrameColor
		{
			get { return frameColor; }
			set { frameColor = value; }
		}

		public float FrameThickness
		{
			get { return frameThickness; }
			set { frameThickness = value; }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public bool RoundCorners
		{
			get { return roundCorners; }
			set { roundCorners = value; }
		}

		public CalendarItem(DaysSelected days, int start, int duration, Color itemColor) 
            : this(days, start, duration, itemColor, "", "")
		{ }

		public CalendarItem(DaysSelected days, int start, int duration, Color itemColor, string url, string text)
		{
			this.days = days;
			// Assigned through the properties so the cap on Start applies.
			this.Start = start;
			this.Duration = duration;
			bgColor = itemColor;
			itemUri = url;
			itemText = text;
			// These override the field initialisers, so by default there is no text, no border and
			// a black frame colour.
			drawText = false;
			frameThickness = 0;
			frameColor = Color.Black;
		}
	}
	#endregion
}
