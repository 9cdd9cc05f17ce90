/*
 * Paints a beige-to-gray gradient on the GraphicsBase bitmap. Each time GetImage is called, it
 * writes the Text property in blue message-box font at (10, 10) and returns the shared bitmap.
 */
using System.Drawing;

namespace EldaNix.Graphics.Buttons
{
	public class Buttons : GraphicsBase
	{
		private string text;
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public Buttons(int width, int height)
			: base(width, height)
		{ }

		public void DrawText(string text)
		{
			Font font = SystemFonts.MessageBoxFont;
			Color fontColor = Color.Blue;
			PointF point = new PointF(10, 10);
			using (SolidBrush stringBrush = new SolidBrush(fontColor))
			{
				workGraph.DrawString(text, font, stringBrush, point);
			}
		}

		private void DrawView()
		{
			DrawGradientRectangle(new[] { Color.Beige, Color.Gray }, false);
			DrawText(text);
		}

		public override Image GetImage()
		{
			DrawView();
			return workBitmap;
		}
	}
}
