using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;

namespace EldaNix.Graphics
{
  /// <summary>
  /// Wraps one bitmap and a Graphics bound to it; every Draw method paints onto that bitmap, and
  /// anti-aliasing and ClearType text hints are set once in the constructor.
  /// </summary>
  public class GraphicsBase
  {
    #region - Draw Clases -

    public enum Direction { Horizontal, Vertical }


    #endregion

    protected Bitmap workBitmap;
    protected System.Drawing.Graphics workGraph;
    protected Rectangle bitmapSize;

    public GraphicsBase(int width, int height) : this(new Bitmap(width, height)) { }
    public GraphicsBase(Bitmap bmp)
    {
      workBitmap = bmp;
      // Cached full-bitmap bounds used by the overloads that take no rectangle.
      bitmapSize = new Rectangle(new Point(0, 0), workBitmap.Size);
      workGraph = System.Drawing.Graphics.FromImage(workBitmap);
      workGraph.SmoothingMode = SmoothingMode.AntiAlias;
      workGraph.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
    }
    #region - Draw Function -
    public void DrawBorder(Color fillColor, Rectangle rect)
    {
      DrawBorder(fillColor, rect, 1.0f);
    }
    public void DrawBorder(Color fillColor, Rectangle rect, float width)
    {
      RectangleF rectF = rect; 
      DrawBorder(fillColor, rectF, width);
    }
    public void DrawBorder(Color fillColor, RectangleF rect)
    {
      DrawBorder(fillColor, rect, 1.0f);
    }
    public void DrawBorder(Color fillColor, RectangleF rect, float width)
    {
      using (SolidBrush b = new SolidBrush(fillColor))
      {
        using (Pen p = new Pen(b, width))
        {
          workGraph.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height);
        }
      }
    }
    public void DrawRectangle(Color fillColor, bool roundCorners)
    {
      DrawRectangle(fillColor, bitmapSize, roundCorners);
    }
    public void DrawRectangle(Color fillColor, Rectangle rect, bool roundCorners)
    {
      DrawRectangle(fillColor, rect, Direction.Horizontal, roundCorners);
    }
    public void DrawRectangle(Color fillColor, RectangleF rect, bool roundCorners)
    {
      DrawRectangle(fillColor, rect, Direction.Horizontal, roundCorners);
    }
    public void DrawRectangle(Color fillColor, Rectangle rect, Direction direction, bool roundCorners)
    {
      RectangleF rectF = rect;
      DrawRectangle(fillColor, rectF, direction, roundCorners);
    }
    public void DrawRectangle(Color fillColor, RectangleF rect, Direction direction, bool roundCorners)
    {
      DrawGradientRectangle(new Color[] { fillColor }, rect, direction, roundCorners);
    }
    public void DrawGradientRectangle(Color[] fillColors, bool roundCorners)
    {
      DrawGradientRectangle(fillColors, bitmapSize, roundCorners);
    }
    public void DrawGradientRectangle(Color[] fillColors, Direction direction, bool roundCorners)
    {
      DrawGradientRectangle(fillColors, bitmapSize, direction, roundCorners);
    }
    public void DrawGradientRectangle(Color[] fillColors, Rectangle rect, bool roundCorners)
    {
      DrawGradientRectangle(fillColors, rect, Direction.Horizontal, roundCorners);
    }
    public void DrawGradientRectangle(Color[] fillColors, RectangleF rect, bool roundCorners)
    {
      RectangleF rectF = rect;
      DrawGradientRectangle(fillColors, rectF, Direction.Horizontal, roundCorners);
    }
    public void DrawGradientRectangle(Color[] fillColors, Rectangle rect, Direction direction, bool roundCorners)
    {
      RectangleF rectF = rect;
      DrawGradientRectangle(fillColors, rectF, direction, roundCorners);
    }
    public void DrawGradientRectangle(Color[] fillColors, RectangleF rect, Direction direction, bool roundCorners)
    {
      // Horizontal bands run top to bottom, so the gradient angle is 90 degrees (downward);
      // vertical bands run left to right at 0 degrees.
      float linearAngle = direction == Direction.Horizontal ? 90.0f : 0.0f;

      // An empty array falls through to the ArgumentException; a null array throws on reading
      // Length.
      if (fillColors.Length == 1)
      {

        using (var b = new SolidBrush(fillColors[0]))
        {
          if (!roundCorners)
            workGraph.FillRectangle(b, rect);
          else
          {
            // Rounded corners apply only when a single colour is given; the multi-colour path
            // always fills square bands.
            CreateRoundRect(ref workGraph, rect, 6.0f, null, b);
          }
        }
      }
      else if (fillColors.Length > 1)
      {
        LinearGradientBrush b = null;
        // N colours make N-1 bands sharing the span, each band blending one colour into the next.
        // Example: 3 colours over a height of 100 gives two bands of 50, the first from colour 0
        // to 1, the second from 1 to 2.
        float lineSpace = direction == Direction.Horizontal ?
                          rect.Height / ((float)fillColors.Length - 1) : rect.Width / ((float)fillColors.Length - 1);

        RectangleF rectTemp = new RectangleF();
        for (int i = 0; i < fillColors.Length - 1; i++)
        {
          if (direction == Direction.Horizontal)
          {
            rectTemp.Y = rect.Y + (lineSpace * i);
            rectTemp.Height = lineSpace;
            rectTemp.X = rect.Left;
            rectTemp.Width = rect.Width;
          }
          else
          {
            rectTemp.X = rect.X + (lineSpace * i);
            rectTemp.Width = lineSpace;
            rectTemp.Y = rect.Top;
            rectTemp.Height = rect.Height;

          }
          // Each pass creates a new brush, and only the brush from the last band is disposed after
          // the loop.
          b = new LinearGradientBrush(rectTemp, fillColors[i], fillColors[i + 1], linearAngle);
          workGraph.FillRectangle(b, rectTemp);
        }
        // The loop runs at least once here because the array has two or more colours, so b is
        // never null at this point.
        b.Dispose();
      }
      else
        throw new ArgumentException("The Color array must be set", "Color fillColors");

    }
    public float DrawLines(int lines, Direction direction, Color lineColor, float thickness, Rectangle rect, bool drawEdges)
    {
      RectangleF rectF = rect;
      return DrawLines(lines, direction, lineColor, thickness, rectF, drawEdges);
    }
    public float DrawLines(int lines, Direction direction, Color lineColor, float thickness, RectangleF rectF, bool drawEdges)
    {
      // This pen is not disposed when the method returns.
      Pen p = new Pen(lineColor, thickness);
      PointF[] pts = new PointF[2];
      // Horizontal lines are spaced across the height, vertical lines across the width.
      float drawHeight = (int)direction == (int)Direction.Horizontal ? rectF.Height : rectF.Width;
      // The lines split the span into lines + 1 equal gaps, so none sits on an edge. Example: 3
      // lines over a height of 100 gives a spacer of 25, with lines at 25, 50 and 75 from the top.
      float spacer = lines > 0 ? drawHeight / (lines + 1.0f) : 0.0f;
      //draw edges
      if (drawEdges)
      {
        switch (direction)
        {
          case Direction.Horizontal:
            pts = new PointF[] { new PointF(rectF.Left, rectF.Top), new PointF(rectF.Right, rectF.Top) };
            workGraph.DrawLine(p, pts[0], pts[1]);
            // The far edge is pulled in by the pen thickness so the line stays inside the
            // rectangle rather than straddling its bottom edge.
            pts = new PointF[] { new PointF(rectF.Left, rectF.Bottom - thickness), new PointF(rectF.Right, rectF.Bottom - thickness) };
            workGraph.DrawLine(p, pts[0], pts[1]);
            break;

          case Direction.Vertical:
            pts = new PointF[] { new PointF(rectF.Left, rectF.Top), new PointF(rectF.Left, rectF.Bottom) };
            workGraph.DrawLine(p, pts[0], pts[1]);
            // As with the bottom edge, the right edge is pulled in by the thickness to keep the
            // line inside the rectangle.
            pts = new PointF[] { new PointF(rectF.Right - thickness, rectF.Top), new PointF(rectF.Right - thickness, rectF.Bottom) };
            workGraph.DrawLine(p, pts[0], pts[1]);
            break;
        }
      }
      //draw lines
      if (spacer != 0)
      {
        for (int i = 0; i < lines; i++)
        {
          float loc = spacer + spacer * i;
          //draw
          switch (direction)
          {
            case Direction.Horizontal:
              loc = loc + rectF.Top;
              pts = new PointF[] { new PointF(rectF.Left, loc), new PointF(rectF.Right, loc) };
              break;
            case Direction.Vertical:
              loc = loc + rectF.Left;
              pts = new PointF[] { new PointF(loc, rectF.Top), new PointF(loc, rectF.Bottom) };
              break;
          }
          workGraph.DrawLine(p, pts[0], pts[1]);
        }
      }
      // The returned spacer lets callers place content between the guide lines; it is 0 when no
      // lines were drawn.
      return spacer;
    }
    #endregion
    #region - Get Image -
    /// <summary>
    /// Returns the live bitmap the instance draws into, not a copy, so later drawing calls change
    /// the image already returned.
    /// </summary>
    public virtual Image GetImage()
    {
      return workBitmap;
    }
    #endregion
    #region - Resize an Image -
    public Image ResizeImage(int newWidth, int newHeight)
    {
      return ResizeImage(workBitmap, newWidth, newHeight);
    }
    /// <summary>
    /// Resize an Image and preserve the aspect ratio using the Image class with White for the background.
    /// </summary>
    /// <param name="sourceImage">The image byte array you want to resize.</param>
    /// <param name="newWidth">The new width of the image.</param>
    /// <param name="newHeight">The new height of the image.</param>
    /// <returns>Returns a resized image.</returns>
    public static Image ResizeImage(byte[] sourceImage, int newWidth, int newHeight)
    {
      return ResizeImage(sourceImage, newWidth, newHeight, Color.White);
    }
    /// <summary>
    /// Resize an Image and preserve the specifing the Color of the background.
    /// </summary>
    /// <param name="sourceImage">The image byte array you want to resize.</param>
    /// <param name="newWidth">The new width of the image.</param>
    /// <param name="newHeight">The new height of the image.</param>
    /// <param name="backgroundColor">The color for the background.</param>
    /// <returns>Returns a resized image.</returns>
    public static Image ResizeImage(byte[] sourceImage, int newWidth, int newHeight, Color backgroundColor)
    {
      return ResizeImage(sourceImage, newWidth, newHeight, backgroundColor, false);
    }
    /// <summary>
    /// Resize an Image specifing the Color of the background.
    /// </summary>
    /// <param name="sourceImage">The image byte array you want to resize.</param>
    /// <param name="newWidth">The new width of the image.</param>
    /// <param name="newHeight">The new height of the image.</param>
    /// <param name="backgroundColor">The color for the background.</param>
    /// <param name="shrinkOnly">Shrink the image to fit the canvas but do not grow the image pass the bounds of the canvas.</param>
    /// <returns>Returns a resized image.</returns>
    public static Image ResizeImage(byte[] sourceImage, int newWidth, int newHeight, Color backgroundColor, bool shrinkOnly)
    {
      //rgbBuffer to Stream and then Convert to Image
      Image img;
      // The stream is closed in finally after resizing, because the resized bitmap is a new image
      // drawn from the decoded one.
      MemoryStream ms = null;
      try
      {
        ms = new MemoryStream(sourceImage);
        img = Image.FromStream(ms);
        Image result = ResizeImage(img, newWidth, newHeight, backgroundColor, shrinkOnly);
        if (result == img)
          result = new Bitmap(img);
        return result;

      }
      catch { return null; }
      finally
      {
        if (ms != null)
          ms.Close();

      }
    }
    /// <summary>
    /// Resize an Image and preserve the aspect ratio using the Image class with White for the background.
    /// </summary>
    /// <param name="sourceImage">The image source you want to resize.</param>
    /// <param name="newWidth">The new width of the image.</param>
    /// <param name="newHeight">The new height of the image.</param>
    /// <returns>Returns a resized image.</returns>
    public static Image ResizeImage(Image sourceImage, int newWidth, int newHeight)
    {
      return ResizeImage(sourceImage, newWidth, newHeight, Color.White);
    }
    /// <summary>
    /// Resize an Image and preserve the specifing the Color of the background.
    /// </summary>
    /// <param name="sourceImage">The image source you want to resize.</param>
    /// <param name="newWidth">The new width of the image.</param>
    /// <param name="newHeight">The new height of the image.</param>
    /// <param name="backgroundColor">The color for the background.</param>
    /// <returns>Returns a resized image.</returns>
    public static Image ResizeImage(Image sourceImage, int newWidth, int newHeight, Color backgroundColor)
    {
      return ResizeImage(sourceImage, newWidth, newHeight, backgroundColor, false);
    }
    /// <summary>
    /// Resize an Image specifing the Color of the background.
    /// </summary>
    /// <param name="sourceImage">The image source you want to resize.</param>
    /// <param name="newWidth">The new width of the image.</param>
    /// <param name="newHeight">The new height of the image.</param>
    /// <param name="backgroundColor">The color for the background.</param>
    /// <param name="shrinkOnly">Shrink the image to fit the canvas but do not grow the image pass the bounds of the canvas.</param>
    /// <returns>Returns a resized image.</returns>
    public static Image ResizeImage(Image sourceImage, int newWidth, int newHeight, Color backgroundColor, bool shrinkOnly)
    {
      //store the original dimensions of the image so we don't loose them
      int originalImageWidth = sourceImage.Width;
      int originalImageHeight = sourceImage.Height;

      //calculate the dimensions and scale to draw the source image into the new bitmap
      int sourceX = 0, sourceY = 0;
      int destX = 0, destY = 0;
      float nScaleW = 0, nScaleH = 0;
      float nScale = 0;
      if (shrinkOnly)
      {
        // With shrinkOnly, if both target sides exceed the source, the source itself is returned
        // unscaled, not a copy.
        if (newHeight > originalImageHeight && newWidth > originalImageWidth)
          return sourceImage;
      }
      try
      {
        //get the scale for resizing
        nScaleW = ((float)newWidth / (float)originalImageWidth);
        nScaleH = ((float)newHeight / (float)originalImageHeight);

        // The smaller of the two ratios is used so the whole image fits, and the leftover space on
        // the other axis is split evenly to centre it. Example: 200x100 into 100x100 gives scales
        // 0.5 and 1.0, so the scale is 0.5, the drawn size is 100x50, and destY is 25.
        if (nScaleH < nScaleW)
        {
          nScale = nScaleH;
          // Convert.ToInt16 rounds to the nearest whole number and throws on offsets beyond its
          // range; any such exception is caught below and null is returned.
          destX = System.Convert.ToInt16((newWidth - (originalImageWidth * nScale)) / 2);
        }
        else
        {
          nScale = nScaleW;
          destY = System.Convert.ToInt16((newHeight - (originalImageHeight * nScale)) / 2);
        }
        int destWidth = (int)(originalImageWidth * nScale);
        int destHeight = (int)(originalImageHeight * nScale);
        //new output size
        //create a new image
        Bitmap bmPhoto = new Bitmap(newWidth, newHeight,
                                    PixelFormat.Format32bppArgb);
        // Copying the source DPI keeps the printed or displayed physical size consistent with the
        // pixel scaling.
        bmPhoto.SetResolution(sourceImage.HorizontalResolution,
                         sourceImage.VerticalResolution);

        //create the Graphics for drawing
        var grPhoto = System.Drawing.Graphics.FromImage(bmPhoto);
        // The background is cleared first so the margins left by letterboxing show this colour.
        grPhoto.Clear(backgroundColor);
        grPhoto.InterpolationMode = InterpolationMode.HighQualityBilinear;
        grPhoto.CompositingQuality = CompositingQuality.HighSpeed;
        grPhoto.SmoothingMode = SmoothingMode.HighSpeed;
        grPhoto.PixelOffsetMode = PixelOffsetMode.HighSpeed;

        grPhoto.DrawImage(sourceImage,
          new Rectangle(destX, destY, destWidth, destHeight),
          new Rectangle(sourceX, sourceY, originalImageWidth, originalImageHeight),
          GraphicsUnit.Pixel);

        grPhoto.Dispose();

        return bmPhoto;

      }
      catch { return null; }
    }

    #endregion

    #region - Utilities -
    /// <summary>
    /// Builds a closed outline from four straight edges and four quarter arcs of the given radius,
    /// then fills and/or outlines it. A null pen or brush skips that step, and an empty pen colour
    /// skips the outline.
    /// </summary>
    private void CreateRoundRect(ref System.Drawing.Graphics g, RectangleF rc, float radius, Pen p, Brush brush)
    {
      GraphicsPath graphPath = new GraphicsPath();
      // The top edge stops at Width - 2*radius rather than Width - radius; the following arc is
      // joined to it by GraphicsPath, which connects consecutive figures with straight segments.
      graphPath.AddLine(rc.X + radius, rc.Y, rc.X + rc.Width - (radius * 2), rc.Y);
      graphPath.AddArc(rc.X + rc.Width - (radius * 2), rc.Y, radius * 2, radius * 2, 270, 90);
      graphPath.AddLine(rc.X + rc.Width, rc.Y + radius, rc.X + rc.Width,
          rc.Y + rc.Height - (radius * 2));
      graphPath.AddArc(rc.X + rc.Width - (radius * 2), rc.Y + rc.Height - (radius * 2), (radius * 2),
          radius * 2, 0, 90);
      graphPath.AddLine(rc.X + rc.Width - (radius * 2), rc.Y + rc.Height, rc.X + radius, rc.Y + rc.Height);
      graphPath.AddArc(rc.X, rc.Y + rc.Height - (radius * 2), radius * 2, radius * 2, 90, 90);
      graphPath.AddLine(rc.X, rc.Y + rc.Height - (radius * 2), rc.X, rc.Y + radius);
      graphPath.AddArc(rc.X, rc.Y, radius * 2, radius * 2, 180, 90);
      graphPath.CloseFigure();
      // The region is created and disposed without being used for drawing.
      Region rg = new Region(graphPath);
      if (brush != null)
        g.FillPath(brush, graphPath);
      if (p != null)
        if (!p.Color.IsEmpty)
          g.DrawPath(p, graphPath);
      graphPath.Dispose();
      rg.Dispose();
    }
    #endregion
  }
}
