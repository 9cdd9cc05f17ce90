/*
 * Supplies tool strip colors from three values given to the constructor, overriding the gradient
 * begin, middle and end colors of ProfessionalColorTable. The border reuses the begin color.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lormevan.OXE.Rendering
{
  public class OxeColorTable : ProfessionalColorTable
  {
    public Color ColorGradientBegin { get; set; }
    public Color ColorGradientMiddle { get; set; }
    public Color ColorGradientEnd { get; set; }

    public OxeColorTable(Color gradientBegin, Color gradientMiddle, Color gradientEnd)
    {
      ColorGradientBegin = gradientBegin;
      ColorGradientMiddle = gradientMiddle;
      ColorGradientEnd = gradientEnd;
    }

    public override Color ToolStripGradientBegin
    {
      get
      {
        return ColorGradientBegin;
      }
    }

    public override Color ToolStripGradientMiddle
    {
      get
      {
        return ColorGradientMiddle;
      }
    }

    public override Color ToolStripGradientEnd
    {
      get
      {
        return ColorGradientEnd;
      }
    }

    /// <summary>
    /// Because this returns ColorGradientBegin, changing that property recolors both the gradient
    /// start and the border.
    /// </summary>
    public override Color ToolStripBorder
    {
      get
      {
        return ColorGradientBegin;
      }
    }
  }
}
