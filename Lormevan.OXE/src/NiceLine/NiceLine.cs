using System.Drawing;
using System.Windows.Forms;

namespace NiceLine
{
	/// <summary>
	/// A separator line with an optional caption (the control's Text) set into it.
	/// </summary>
	public class NiceLine : Control
	{
		private CaptionOrizontalAlign captionAlign = CaptionOrizontalAlign.Left;
		private LineVerticalAlign lineAlign = LineVerticalAlign.Middle;

		public NiceLine()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
			TabStop = false;
		}

		public CaptionOrizontalAlign CaptionOrizontalAlign
		{
			get { return captionAlign; }
			set { captionAlign = value; Invalidate(); }
		}

		public LineVerticalAlign LineVerticalAlign
		{
			get { return lineAlign; }
			set { lineAlign = value; Invalidate(); }
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int y = lineAlign == LineVerticalAlign.Top ? 0 : lineAlign == LineVerticalAlign.Bottom ? Height - 2 : Height / 2;
			Size caption = string.IsNullOrEmpty(Text) ? Size.Empty : TextRenderer.MeasureText(e.Graphics, Text, Font);
			int x = captionAlign == CaptionOrizontalAlign.Left ? 0 : captionAlign == CaptionOrizontalAlign.Right ? Width - caption.Width : (Width - caption.Width) / 2;
			// The line is etched (dark over light) and broken where the caption stands.
			int gap = caption.Width > 0 ? 2 : 0;
			foreach (var segment in new[] { new[] { 0, x - gap }, new[] { x + caption.Width + gap, Width } })
			{
				if (segment[1] <= segment[0]) continue;
				e.Graphics.DrawLine(SystemPens.ControlDark, segment[0], y, segment[1], y);
				e.Graphics.DrawLine(SystemPens.ControlLightLight, segment[0], y + 1, segment[1], y + 1);
			}
			if (caption.Width > 0)
				TextRenderer.DrawText(e.Graphics, Text, Font, new Point(x, y - caption.Height / 2), ForeColor);
		}
	}
}
