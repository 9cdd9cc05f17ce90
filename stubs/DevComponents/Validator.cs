// Stand-in for DevComponents DotNetBar (DevComponents.DotNetBar.Validator): Highlighter, which draws a
// coloured frame around chosen controls, or around them while they have the focus.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Validator
{
    public class Highlighter : Component
    {
        /// <summary>
        /// Every value but Custom gives Color.Empty in this stub, so no frame is drawn, unlike
        /// DotNetBar, which draws its named highlight colours.
        /// </summary>
        readonly Dictionary<Control, eHighlightColor> _colors = new Dictionary<Control, eHighlightColor>();
        readonly HashSet<Control> _onFocus = new HashSet<Control>();
        readonly HashSet<Control> _parents = new HashSet<Control>();

        public Control ContainerControl { get; set; }
        public Color[] CustomHighlightColors { get; set; }
        public eHighlightColor FocusHighlightColor { get; set; } = eHighlightColor.Custom;
        public string LicenseKey { get; set; }

        public void SetHighlightColor(Control control, eHighlightColor color)
        {
            if (color == eHighlightColor.None) _colors.Remove(control); else _colors[control] = color;
            Track(control);
            Redraw(control);
        }

        public void SetHighlightOnFocus(Control control, bool highlight)
        {
            if (!highlight) { _onFocus.Remove(control); control.GotFocus -= Focused; control.LostFocus -= Focused; }
            else if (_onFocus.Add(control)) { control.GotFocus += Focused; control.LostFocus += Focused; }
            Track(control);
        }

        /// <summary>Redraws all frames.</summary>
        public void UpdateHighlights()
        {
            foreach (var p in _parents) p.Invalidate();
        }

        void Focused(object sender, System.EventArgs e) => Redraw((Control)sender);

        void Track(Control c)
        {
            var p = c.Parent;
            if (p != null && _parents.Add(p)) p.Paint += PaintFrames;
            c.ParentChanged -= Reparented;
            c.ParentChanged += Reparented;
        }

        void Reparented(object sender, System.EventArgs e) => Track((Control)sender);

        static void Redraw(Control c) => c.Parent?.Invalidate(Rectangle.Inflate(c.Bounds, 3, 3));

        Color ColorOf(eHighlightColor c) =>
            c == eHighlightColor.Custom ? (CustomHighlightColors != null && CustomHighlightColors.Length > 0 ? CustomHighlightColors[0] : Color.Orange) : Color.Empty;

        void PaintFrames(object sender, PaintEventArgs e)
        {
            var parent = (Control)sender;
            foreach (Control c in parent.Controls)
            {
                if (!c.Visible) continue;
                var color = _onFocus.Contains(c) && c.ContainsFocus ? ColorOf(FocusHighlightColor)
                    : _colors.TryGetValue(c, out var hc) ? ColorOf(hc) : Color.Empty;
                if (color.IsEmpty) continue;
                using (var p = new Pen(color, 2))
                {
                    var r = Rectangle.Inflate(c.Bounds, 2, 2);
                    e.Graphics.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
                }
            }
        }
    }
}
