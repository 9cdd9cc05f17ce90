/*
 * Renders a calendar grid onto the GraphicsBase bitmap, either as a day view or as a seven-column
 * week view with one row per hour. The constructor fixes the layout once: a whiteSpace margin at
 * the left and top, plus pixel scales for hours, days and minutes. AddCalendarItem computes an
 * item's rectangles at once from that layout, while free texts, the title and the time mark are
 * only stored. GetImage then paints everything onto the shared bitmap in a fixed order and returns
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EldaNix.Types.Enums;

namespace EldaNix.Graphics.Calendar
{
	#region CalendarImage
	[Serializable]
	public class CalendarImage : GraphicsBase
	{
		#region Enums
		public enum CalendarView
		{
			Day, WeekStartAtSunday, WeekStartAtMonday
		}
		#endregion

		#region Private Variables
		/// <summary>
		/// Labels added by AddText; they are drawn after the items and title, so they sit on top of
		/// them.
		/// </summary>
		private List<Text> textObjects = new List<Text>();
		private List<CalendarItem> calendarItems = new List<CalendarItem>();
		/// <summary>
		/// One entry per header column; the list order is the left-to-right column order used by
		/// DrawHeaders.
		/// </summary>
		private List<DaysSelectedTexts> dayTexts = new List<DaysSelectedTexts>();
		private Color fontColor = Color.Black;
		private Color backgroundColor1 = Color.FromArgb(255, 255, 180);
		private Color backgroundColor2 = Color.FromArgb(255, 255, 224);
		private Color vGridColor = Color.FromArgb(127, Color.DarkKhaki);
		private float vGridThickness = 1F;
		private Color hGridColor = Color.FromArgb(127, Color.LightGray);
		private float hGridThickness = 1F;
		private Color frameColor = Color.Chocolate;
		private float frameThickness = 2;
		/// <summary>
		/// Calendar area inside the margins: it starts at (whiteSpace.Width, whiteSpace.Height) and
		/// takes bitmapSize minus the margin as its size, e.g. 736x1495 with the default 36x55
		/// margin gives 700x1440.
		/// </summary>
		private readonly RectangleF calendarRect;
		private readonly float hourSpacing;
		/// <summary>
		/// Pixels per minute along the time axis: calendar height / 1440 in week views, calendar
		/// width / 480 (eight hours) in the day view; a 1440-pixel-high week area gives exactly 1.
		/// </summary>
		private readonly float minuteValue;
		/// <summary>
		/// Width of one day column, calendar width / 7; it stays 0 in the day view.
		/// </summary>
		private readonly float daySpacing;
		private Size whiteSpace;
		private readonly CalendarView calView;
		/// <summary>
		/// Hour labels run from startTime to endTime inclusive, so 0..24 draws 25 labels; neither
		/// field has a setter.
		/// </summary>
		private int endTime = 24;
		private int startTime;
		private string title = string.Empty;
		private Font titleFont;
		private Color titleColor = Color.DarkGray;
		private Font textFont;
		/// <summary>
		/// DateTime.MinValue means no mark: no time bar is drawn and every day header keeps the
		/// regular font.
		/// </summary>
		private DateTime timeMark = DateTime.MinValue;
		private Color timeMarkColor = Color.Coral;
		private float timeMarkHeight = 50;

		/// <summary>
		/// The setter appends instead of replacing: each item goes through AddCalendarItem, which
		/// recomputes its rectangles, and items already in the list stay.
		/// </summary>
		public List<CalendarItem> CalenderItems
		{
			get { return calendarItems; }
			set
			{
				foreach (CalendarItem item in value)
				{
					AddCalendarItem(item);
				}
			}
		}

		/// <summary>
		/// DrawHeaders reads only Day and Text of each entry, so replacing this list changes the
		/// header columns.
		/// </summary>
		public List<DaysSelectedTexts> DayTexts
		{
			get { return dayTexts; }
			set { dayTexts = value; }
		}

		public CalendarView View
		{
			get { return calView; }
		}

		public Color FontColor
		{
			get { return fontColor; }
			set { fontColor = value; }
		}

		public Font TextFont
		{
			get { return textFont; }
			set { textFont = value; }
		}

		public Color BackgroundColor1
		{
			get { return backgroundColor1; }
			set { backgroundColor1 = value; }
		}

		public Color BackgroundColor2
		{
			get { return backgroundColor2; }
			set { backgroundColor2 = value; }
		}

		public Color VerticalGridColor
		{
			get { return vGridColor; }
			set { vGridColor = value; }
		}

		public float VerticalGridThickness
		{
			get { return vGridThickness; }
			set { vGridThickness = value; }
		}

		public Color HorizontalGridColor
		{
			get { return hGridColor; }
			set { hGridColor = value; }
		}

		public float HorizontalGridThickness
		{
			get { return hGridThickness; }
			set { hGridThickness = value; }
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

		public int StartTime
		{
			get { return startTime; }
		}

		public int EndTime
		{
			get { return endTime; }
		}

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public Font TitleFont
		{
			get { return titleFont; }
			set { titleFont = value; }
		}

		public Color TitleColor
		{
			get { return titleColor; }
			set { titleColor = value; }
		}

		public DateTime TimeMark
		{
			get { return timeMark; }
			set { timeMark = value; }
		}

		public Color TimeMarkColor
		{
			get { return timeMarkColor; }
			set { timeMarkColor = value; }
		}

		public float TimeMarkHeight
		{
			get { return timeMarkHeight; }
			set { timeMarkHeight = value; }
		}

		#endregion

		#region Constructors
		/// <summary>
		/// The overloads all lead to the last constructor; when no bitmap is passed, one is created
		/// at the given size, and the default margin is 36 pixels left and 55 pixels top.
		/// </summary>
		public CalendarImage(CalendarView view, int width, int height) : this(view, new Bitmap(width, height))
		{ }

		public CalendarImage(CalendarView view, int width, int height, Size whiteSpace)
            : this(view, new Bitmap(width, height), whiteSpace)
		{ }

		public CalendarImage(CalendarView view, Bitmap bmp)
            : this(view, bmp, new Size(36, 55))
		{ }

		public CalendarImage(CalendarView view, Bitmap bmp, Size whiteSpace) : base(bmp)
		{
			calView = view;
			this.whiteSpace = whiteSpace;
			calendarRect = new RectangleF(this.whiteSpace.Width, this.whiteSpace.Height,
			                              bitmapSize.Width - this.whiteSpace.Width,
			                              bitmapSize.Height - this.whiteSpace.Height);

			RectangleF drawAreaRect = calendarRect;

			// Day view: the width spans eight hours, so hourSpacing is one eighth of it and
			// minuteValue divides it by 480 minutes. Week views: 24 hour rows down the height and
			// 7 day columns across.
			if (calView == CalendarView.Day)
			{
				hourSpacing = drawAreaRect.Width / 8;
				minuteValue = calendarRect.Width / 480;
			}
			else
			{
				hourSpacing = drawAreaRect.Height / 24;
				daySpacing = drawAreaRect.Width / 7;
				minuteValue = calendarRect.Height / 1440;
				// Only week views get default header texts; in the day view dayTexts stays empty.
				SetDefaultDayTexts();
			}

			textFont = new Font("Verdana", 8, FontStyle.Regular);
			titleFont = new Font("Verdana", 16, FontStyle.Bold);
		}
		#endregion

		/// <summary>
		/// Sets Day and Text on seven array elements in the column order for the chosen week start,
		/// then appends them to dayTexts rather than replacing its contents.
		/// </summary>
		private void SetDefaultDayTexts()
		{
			DaysSelectedTexts[] texts = new DaysSelectedTexts[7];

			if (calView == CalendarView.WeekStartAtSunday)
			{
				texts[0].Day = DaysSelected.Sunday;
				texts[0].Text = "Sunday";
				texts[1].Day = DaysSelected.Monday;
				texts[1].Text = "Monday";
				texts[2].Day = DaysSelected.Tuesday;
				texts[2].Text = "Tuesday";
				texts[3].Day = DaysSelected.Wednesday;
				texts[3].Text = "Wednesday";
				texts[4].Day = DaysSelected.Thursday;
				texts[4].Text = "Thursday";
				texts[5].Day = DaysSelected.Friday;
				texts[5].Text = "Friday";
				texts[6].Day = DaysSelected.Saturday;
				texts[6].Text = "Saturday";
			}
			else if (calView == CalendarView.WeekStartAtMonday)
			{
				texts[0].Day = DaysSelected.Monday;
				texts[0].Text = "Monday";
				texts[1].Day = DaysSelected.Tuesday;
				texts[1].Text = "Tuesday";
				texts[2].Day = DaysSelected.Wednesday;
				texts[2].Text = "Wednesday";
				texts[3].Day = DaysSelected.Thursday;
				texts[3].Text = "Thursday";
				texts[4].Day = DaysSelected.Friday;
				texts[4].Text = "Friday";
				texts[5].Day = DaysSelected.Saturday;
				texts[5].Text = "Saturday";
				texts[6].Day = DaysSelected.Sunday;
				texts[6].Text = "Sunday";
			}
			dayTexts.AddRange(texts);
		}

		/// <summary>
		/// Draws the day names centred over their columns just above the calendar area, then one
		/// hour label per row in the left margin.
		/// </summary>
		private void DrawHeaders()
		{
			Font timeFont = textFont;
			PointF textPoint = new PointF();
			// The day names sit one and a quarter text heights above the calendar top. Font.Height
			// is an int, so the quarter uses integer division: height 13 with margin 55 gives 55 -
			// 13 - 3 = 39.
			textPoint.Y = whiteSpace.Height - textFont.Height - (textFont.Height / 4);
			int count = 0;

			foreach (DaysSelectedTexts day in dayTexts)
			{
				// With a time mark set, the header whose day matches the mark's weekday becomes
				// bold and the rest regular.
				if (timeMark != DateTime.MinValue)
				{
					int dayValue = Convert.ToInt32(day.Day);
					// DayOfWeek counts Sunday as 0, so the shift turns it into a single bit to
					// compare with the column's DaysSelected value: Sunday 1, Monday 2, Wednesday
					// 8.
					int markValue = (1 << Convert.ToInt32(timeMark.DayOfWeek));

					if (dayValue == markValue)
						timeFont = new Font(textFont, FontStyle.Bold);
					else
						timeFont = new Font(textFont, FontStyle.Regular);
				}

				SizeF tSize = workGraph.MeasureString(day.Text, timeFont);

				// Column centre minus half the text width, e.g. margin 36, daySpacing 100, third
				// column (count 2), text 50 wide: 36 + 200 + 50 - 25 = 261.
				textPoint.X = (whiteSpace.Width + (daySpacing * count++) + daySpacing / 2) - (tSize.Width / 2);
				using (SolidBrush stringBrush = new SolidBrush(fontColor))
				{
					workGraph.DrawString(day.Text, timeFont, stringBrush, textPoint);
				}
			}

			// Smaller font for the "00" suffix, about three quarters of the text size.
			Font secFont = new Font(textFont.Name, textFont.SizeInPoints / 1.33F);
			SizeF iSize = workGraph.MeasureString("W", textFont);
			SizeF sSize = workGraph.MeasureString("00", secFont);
			// Centres the combined width of the hour (taken as one "W") and the "00" suffix inside
			// the left margin.
			float xPos = (whiteSpace.Width / 2) - ((iSize.Width + sSize.Width) / 2);

			for (int time = startTime; time <= endTime; time++)
			{
				textPoint.X = xPos;
				// Rows are placed by absolute hour, so label 24 lands hourSpacing * 24 below the
				// calendar top, at the bottom edge of the calendar area.
				textPoint.Y = whiteSpace.Height + (hourSpacing * time);

				// Two-digit hour, e.g. 7 becomes "07".
				string str = time < 10 ? "0" + time : time.ToString();
				using (SolidBrush stringBrush = new SolidBrush(fontColor))
				{
					workGraph.DrawString(str, textFont, stringBrush, textPoint);
				}

				// The suffix starts one "W" width to the right and one pixel lower, in the smaller
				// font.
				textPoint.X = textPoint.X + iSize.Width;
				textPoint.Y = textPoint.Y + 1;

				using (SolidBrush stringBrush = new SolidBrush(fontColor))
				{
					workGraph.DrawString("00", secFont, stringBrush, textPoint);
				}
			}
		}

		/// <summary>
		/// Only the week branch draws items, headers, title, texts and the time mark; the day
		/// branch paints background, grid and frame.
		/// </summary>
		private void DrawView()
		{
			if (calView == CalendarView.Day)
			{
				DrawDayBackground();
			}
			else
			{
				DrawWeekBackground();
			}
		}

		private void DrawTexts()
		{
			for (int indx = 0; indx < textObjects.Count; indx++)
			{
				using (SolidBrush fontBrush = new SolidBrush(textObjects[indx].color))
				{
					workGraph.DrawString(textObjects[indx].text, textObjects[indx].font, fontBrush, textObjects[indx].Location);
				}
			}
		}

		/// <summary>
		/// For each rectangle of each item, paints the fill, an optional border, one line of text,
		/// then the hatch overlay.
		/// </summary>
		private void DrawCalendarItems()
		{
			// Height of one text line, used to limit item text to a single line.
			Size isize = TextRenderer.MeasureText("W", textFont);

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Near;
			format.Trimming = StringTrimming.EllipsisCharacter;

			for (int indx = 0; indx < calendarItems.Count; indx++)
			{
				for (int pos = 0; pos < calendarItems[indx].Rects.Count; pos++)
				{
					this.DrawRectangle(calendarItems[indx].BackgroundColor, calendarItems[indx].Rects[pos], calendarItems[indx].RoundCorners);

					// Borders are drawn only for square-cornered items with positive thickness;
					// CalendarItem's constructor sets the thickness to 0, so items have no border
					// by default.
					if (calendarItems[indx].FrameThickness > 0 && !calendarItems[indx].RoundCorners)
					{
						this.DrawBorder(calendarItems[indx].FrameColor, calendarItems[indx].Rects[pos], calendarItems[indx].FrameThickness);
					}

					if (calendarItems[indx].DrawText && calendarItems[indx].Text.Length > 0)
					{
						// The text box spans the rectangle's width and at most one line's height;
						// the format trims overflow with an ellipsis.
						RectangleF text = new RectangleF(calendarItems[indx].Rects[pos].Left, calendarItems[indx].Rects[pos].Top, calendarItems[indx].Rects[pos].Width, Math.Min(calendarItems[indx].Rects[pos].Height, isize.Height));

						using (SolidBrush fontBrush = new SolidBrush(fontColor))
						{
							workGraph.DrawString(calendarItems[indx].Text, textFont, fontBrush, text, format);
						}
					}

					// The overlay is drawn last, so the hatch also covers the item text.
					if (calendarItems[indx].PatternOverlay != null)
						workGraph.FillRectangle(calendarItems[indx].PatternOverlay, calendarItems[indx].Rects[pos]);
				}
			}
			format.Dispose();
			format = null;
		}

		private void DrawDayBackground()
		{
			DrawDayBackground(true);
		}

		/// <summary>
		/// Day background: a vertical gradient over the bitmap and 7 vertical grid lines over the
		/// calendar area, which hourSpacing divides into 8 hour columns.
		/// </summary>
		private void DrawDayBackground(bool frame)
		{
			DrawGradientRectangle(new[] { Color.WhiteSmoke, Color.White, Color.WhiteSmoke }, Direction.Vertical, false);
			DrawLines(7, Direction.Vertical, vGridColor, vGridThickness, calendarRect, false);

			if (frame)
				DrawCalendarFrames();
		}

		private void DrawWeekBackground()
		{
			DrawWeekBackground(true);
		}

		/// <summary>
		/// Order matters because later drawing covers earlier drawing. Backgrounds come first, then
		/// the time mark, headers, items, title and free texts; the grid lines follow so they cross
		/// the item blocks, and the frame comes last.
		/// </summary>
		private void DrawWeekBackground(bool frame)
		{
			DrawGradientRectangle(new[] { Color.WhiteSmoke, Color.White, Color.WhiteSmoke }, false);

			Color[] clrs = new[] { backgroundColor1, backgroundColor2, backgroundColor1 };

			DrawGradientRectangle(clrs, calendarRect, false);

			DrawTimeMark();
			DrawHeaders();
			DrawCalendarItems();
			DrawTitle();
			DrawTexts();
			// 23 horizontal and 6 vertical lines go with the 24 hour rows and 7 day columns.
			DrawLines(23, Direction.Horizontal, hGridColor, hGridThickness, calendarRect, false);
			DrawLines(6, Direction.Vertical, vGridColor, vGridThickness, calendarRect, false);

			if (frame)
				DrawCalendarFrames();
		}

		/// <summary>
		/// Draws a bar in the left margin, from the calendar top down to the mark's time of day,
		/// fading from transparent to timeMarkColor.
		/// </summary>
		private void DrawTimeMark()
		{
			if (timeMark != DateTime.MinValue)
			{
				// Despite the name, this is the bar's height: minutes since midnight times
				// minuteValue, e.g. 06:30 is 390 minutes, which is 390 pixels when minuteValue is
				// 1.
				float xPos = ((timeMark.Hour * 60) + timeMark.Minute) * minuteValue;

				// At midnight the height is 0 and nothing is drawn.
				if (xPos == 0)
					return;

				RectangleF rect = new RectangleF
						  {
							  X = 0,
							  Y = whiteSpace.Height,
							  Width = whiteSpace.Width,
							  Height = xPos
						  };
				DrawGradientRectangle(new[] { Color.Transparent, timeMarkColor }, rect, false);
			}
		}

		/// <summary>
		/// Centres the title horizontally over the whole bitmap, a quarter of its text height from
		/// the top; an empty title is skipped.
		/// </summary>
		private void DrawTitle()
		{
			if (title != string.Empty)
			{
				SizeF stringSize = workGraph.MeasureString(title, titleFont);
				PointF point = new PointF(workBitmap.Width / 2 - stringSize.Width / 2,
				                          stringSize.Height / 4);

				using (SolidBrush br = new SolidBrush(titleColor))
				{
					workGraph.DrawString(title, titleFont, br, point);
				}
			}
		}

		/// <summary>
		/// Outlines both the bitmap bounds and the calendar area with the same pen.
		/// </summary>
		private void DrawCalendarFrames()
		{
			Pen p = new Pen(frameColor, frameThickness);
			workGraph.DrawRectangle(p, bitmapSize);
			workGraph.DrawRectangle(p, calendarRect.X, calendarRect.Y, calendarRect.Width,
			                        calendarRect.Height);
		}

		/// <summary>
		/// Splits an item into one rectangle per day column it touches; offset is the starting
		/// column, while start and duration are minutes. A span that reaches midnight (1440) is cut
		/// there, and the rest continues from minute 0 in the next column until the time is used up
		/// or column 7 is reached, where the remainder is dropped. Example: start 1380 and duration
		/// 120 in column 2 give (2, 1380, 60) and (3, 0, 60); in column 6 only the first is kept.
		/// </summary>
		private List<RectangleF> GetDayRect(int offset, int start, int duration)
		{
			// Returns null when both start and duration are zero or less, or when offset is above
			// 7.
			if ((start <= 0 && duration <= 0) || offset > 7)
				return null;

			List<RectangleF> range = new List<RectangleF>();

			while (offset < 7)
			{
				if (duration > 0)
				{
					// A one-minute item is stretched to two minutes.
					if (duration == 1)
						duration++;

					if ((start + duration) >= 1440)
					{
						int timeUsed = 1440 - start;
						range.Add(this.GetRect(offset++, start, timeUsed));
						start = 0;
						duration = duration - timeUsed;

						// Leftover minutes carry into the next column; an item ending exactly at
						// midnight stops here.
						if (duration > 0)
							continue;
						
						break;
					}
					else
					{
						range.Add(this.GetRect(offset, start, duration));
						// Setting offset to 7 ends the loop after the single rectangle.
						offset = 7;
					}
				}
				else
				{
					// A duration of zero or less with a positive start yields an empty list.
					break;
				}
			}
			return range;
		}

		/// <summary>
		/// Maps a column and minutes to pixels, e.g. daySpacing 100, minuteValue 0.5, margin 36x55:
		/// column 2, start 540, duration 60 gives X 236, Y 325, width 100, height 30.
		/// </summary>
		private RectangleF GetRect(int offset, int start, int duration)
		{
			RectangleF rect = new RectangleF
			                  	{
			                  		X = (offset * daySpacing) + whiteSpace.Width,
			                  		Width = daySpacing,
			                  		Y = (start * minuteValue) + whiteSpace.Height,
			                  		Height = (duration * minuteValue)
			                  	};
			return rect;
		}

		/// <summary>
		/// Adds rectangles for each selected day flag, checked Sunday through Saturday.
		/// Sunday-start views put Sunday..Saturday in columns 0..6; Monday-start views put
		/// Monday..Sunday in columns 0..6.
		/// </summary>
		private void CalcRects(CalendarItem calItem)
		{
			if ((calItem.Days & DaysSelected.Sunday) == DaysSelected.Sunday)
			{
				if (calView == CalendarView.WeekStartAtSunday)
				{
					calItem.Rects.AddRange(this.GetDayRect(0, calItem.Start, calItem.Duration));
				}
				else
				{
					calItem.Rects.AddRange(this.GetDayRect(6, calItem.Start, calItem.Duration));
				}
			}

			if ((calItem.Days & DaysSelected.Monday) == DaysSelected.Monday)
			{
				if (calView == CalendarView.WeekStartAtSunday)
				{
					calItem.Rects.AddRange(this.GetDayRect(1, calItem.Start, calItem.Duration));
				}
				else
				{
					calItem.Rects.AddRange(this.GetDayRect(0, calItem.Start, calItem.Duration));
				}
			}

			if ((calItem.Days & DaysSelected.Tuesday) == DaysSelected.Tuesday)
			{
				if (calView == CalendarView.WeekStartAtSunday)
				{
					calItem.Rects.AddRange(this.GetDayRect(2, calItem.Start, calItem.Duration));
				}
				else
				{
					calItem.Rects.AddRange(this.GetDayRect(1, calItem.Start, calItem.Duration));
				}
			}

			if ((calItem.Days & DaysSelected.Wednesday) == DaysSelected.Wednesday)
			{
				if (calView == CalendarView.WeekStartAtSunday)
				{
					calItem.Rects.AddRange(this.GetDayRect(3, calItem.Start, calItem.Duration));
				}
				else
				{
					calItem.Rects.AddRange(this.GetDayRect(2, calItem.Start, calItem.Duration));
				}
			}

			if ((calItem.Days & DaysSelected.Thursday) == DaysSelected.Thursday)
			{
				if (calView == CalendarView.WeekStartAtSunday)
				{
					calItem.Rects.AddRange(this.GetDayRect(4, calItem.Start, calItem.Duration));
				}
				else
				{
					calItem.Rects.AddRange(this.GetDayRect(3, calItem.Start, calItem.Duration));
				}
			}

			if ((calItem.Days & DaysSelected.Friday) == DaysSelected.Friday)
			{
				if (calView == CalendarView.WeekStartAtSunday)
				{
					calItem.Rects.AddRange(this.GetDayRect(5, calItem.Start, calItem.Duration));
				}
				else
				{
					calItem.Rects.AddRange(this.GetDayRect(4, calItem.Start, calItem.Duration));
				}
			}

			if ((calItem.Days & DaysSelected.Saturday) == DaysSelected.Saturday)
			{
				if (calView == CalendarView.WeekStartAtSunday)
				{
					calItem.Rects.AddRange(this.GetDayRect(6, calItem.Start, calItem.Duration));
				}
				else
				{
					calItem.Rects.AddRange(this.GetDayRect(5, calItem.Start, calItem.Duration));
				}
			}
		}

		/// <summary>
		/// Only week views compute rectangles; in the day view an item keeps an empty Rects list,
		/// so nothing of it is drawn.
		/// </summary>
		private void AddCalendarItemRects(CalendarItem calItem)
		{
			if (calView == CalendarView.WeekStartAtSunday || calView == CalendarView.WeekStartAtMonday)
			{
				this.CalcRects(calItem);
			}
		}

		#region Public Methods
		public RectangleF[] AddCalendarItem(DaysSelected days, int start, int duration, Color itemColor)
		{
			return this.AddCalendarItem(new CalendarItem(days, start, duration, itemColor));
		}

		/// <summary>
		/// Clearing first lets an item be re-added without doubling its rectangles, though the item
		/// itself is appended to the list again. The returned array is a copy of the computed
		/// rectangles.
		/// </summary>
		public RectangleF[] AddCalendarItem(CalendarItem calItem)
		{
			calItem.Rects.Clear();
			this.AddCalendarItemRects(calItem);
			calendarItems.Add(calItem);
			return calItem.Rects.ToArray();
		}

		/// <summary>
		/// The shorter overloads fill in the fontColor and textFont values current at call time.
		/// </summary>
		public void AddText(string text, PointF location)
		{
			AddText(text, location, fontColor);
		}

		public void AddText(string text, PointF location, Color textColor)
		{
			AddText(text, location, textColor, textFont);
		}

		public void AddText(string text, PointF location, Color textColor, Font textFont)
		{
			Text t = new Text(text, location, textColor, textFont);
			AddText(t);
		}

		public void AddText(Text text)
		{
			textObjects.Add(text);
		}

		/// <summary>
		/// Paints onto the shared workBitmap and returns that same object; each call draws again
		/// over the previous result.
		/// </summary>
		public override Image GetImage()
		{
			DrawView();
			return workBitmap;
		}

		/// <summary>
		/// Overloads keep the current title font and colour where none is given.
		/// </summary>
		public void SetTitle(string text)
		{
			SetTitle(text, titleFont);
		}

		public void SetTitle(string text, Font titleFont)
		{
			SetTitle(text, titleFont, titleColor);
		}

		public void SetTitle(string text, Font titleFont, Color titleColor)
		{
			title = text;
			this.titleFont = titleFont;
			this.titleColor = titleColor;
		}
		#endregion
	}
	#endregion
}
