// Stand-in for DevComponents DotNetBar: the global renderer and its Office 2007 colour table; ButtonX and
// ButtonItem paint from ButtonItemColors, so changes made by the code take effect.
using System.Collections.Generic;
using System.Drawing;
using DevComponents.DotNetBar.Schedule;

namespace DevComponents.DotNetBar.Rendering
{
    public static class GlobalManager
    {
        internal static readonly Office2007Renderer Office = new Office2007Renderer();
        public static BaseRenderer Renderer => Office;
    }

    public class BaseRenderer { }

    public class Office2007Renderer : BaseRenderer
    {
        public Office2007ColorTable ColorTable { get; } = new Office2007ColorTable();
    }

    public class Office2007ColorTable
    {
        public ButtonColorTableCollection ButtonItemColors { get; } = new ButtonColorTableCollection();
        public CalendarViewColorTable CalendarView { get; } = new CalendarViewColorTable();
    }

    /// <summary>Button colours by eButtonColor name; a name not yet asked for gets its preset.</summary>
    public class ButtonColorTableCollection
    {
        readonly Dictionary<string, ButtonColorTable> _tables = new Dictionary<string, ButtonColorTable>();
        public ButtonColorTable this[string name]
        {
            get
            {
                if (!_tables.TryGetValue(name ?? "", out var t)) _tables[name ?? ""] = t = ButtonColorTable.Preset(name);
                return t;
            }
        }
    }

    public class ButtonColorTable
    {
        public ButtonStateColorTable Default { get; private set; }
        public ButtonStateColorTable MouseOver { get; private set; }
        public ButtonStateColorTable Pressed { get; private set; }

        static readonly Color Outer = Color.FromArgb(101, 147, 207), HotOuter = Color.FromArgb(194, 169, 118);

        internal static ButtonColorTable Preset(string name)
        {
            var blue = S(Color.FromArgb(245, 249, 255), Color.FromArgb(217, 231, 249), Color.FromArgb(200, 220, 245), Color.FromArgb(227, 239, 255), Outer);
            var hot = S(Color.FromArgb(255, 245, 204), Color.FromArgb(255, 232, 166), Color.FromArgb(255, 215, 103), Color.FromArgb(255, 230, 159), HotOuter);
            var pressed = S(Color.FromArgb(248, 181, 106), Color.FromArgb(251, 140, 60), Color.FromArgb(253, 173, 17), Color.FromArgb(254, 220, 104), Color.FromArgb(142, 129, 101));
            var none = S(Color.Empty, Color.Empty, Color.Empty, Color.Empty, Color.Empty);
            switch (name)
            {
                case "Flat":
                case "Orange":
                    return new ButtonColorTable { Default = none, MouseOver = hot, Pressed = pressed };
                case "OrangeWithBackground":
                    return new ButtonColorTable { Default = S(Color.FromArgb(255, 239, 190), Color.FromArgb(255, 222, 140), Color.FromArgb(255, 205, 90), Color.FromArgb(255, 225, 150), HotOuter), MouseOver = hot, Pressed = pressed };
                case "BlueWithBackground":
                case "BlueOrb":
                    return new ButtonColorTable
                    {
                        Default = S(Color.FromArgb(221, 236, 254), Color.FromArgb(189, 215, 248), Color.FromArgb(160, 196, 242), Color.FromArgb(196, 221, 252), Outer),
                        MouseOver = S(Color.FromArgb(235, 244, 255), Color.FromArgb(208, 228, 252), Color.FromArgb(181, 211, 250), Color.FromArgb(214, 233, 255), Outer),
                        Pressed = S(Color.FromArgb(160, 196, 242), Color.FromArgb(135, 176, 232), Color.FromArgb(110, 158, 224), Color.FromArgb(150, 190, 240), Outer)
                    };
                case "MagentaWithBackground":
                    return new ButtonColorTable
                    {
                        Default = S(Color.FromArgb(250, 226, 250), Color.FromArgb(236, 190, 236), Color.FromArgb(220, 160, 220), Color.FromArgb(240, 205, 240), Color.FromArgb(160, 90, 160)),
                        MouseOver = hot, Pressed = pressed
                    };
                default:
                    return new ButtonColorTable { Default = blue, MouseOver = hot, Pressed = pressed };
            }
        }

        static ButtonStateColorTable S(Color t1, Color t2, Color b1, Color b2, Color outer) => new ButtonStateColorTable
        {
            TopBackground = { Start = t1, End = t2 }, BottomBackground = { Start = b1, End = b2 },
            InnerBorder = { Start = t1.IsEmpty ? t1 : Color.FromArgb(120, Color.White), End = t1.IsEmpty ? t1 : Color.FromArgb(120, Color.White) },
            OuterBorder = outer, OuterBorderWidth = outer.IsEmpty ? 0 : 1
        };
    }

    public class ButtonStateColorTable
    {
        public GradientColorPair TopBackground { get; } = new GradientColorPair();
        public GradientColorPair BottomBackground { get; } = new GradientColorPair();
        public GradientColorPair InnerBorder { get; } = new GradientColorPair();
        internal Color OuterBorder;
        public int OuterBorderWidth { get; set; }
    }

    public class GradientColorPair
    {
        public Color Start { get; set; }
        public Color End { get; set; }
    }
}
