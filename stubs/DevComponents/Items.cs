// Stand-in for DevComponents DotNetBar: the item model (BaseItem and its kinds) that ItemPanel, Bar and
// ItemContainer lay out, paint and click.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace DevComponents.DotNetBar
{
    /// <summary>An item shown and clicked inside an item host (ItemPanel, Bar, ItemContainer); not a Control.</summary>
    public class BaseItem : Component
    {
        internal Rectangle Bounds;
        internal bool Hot, Pressed;
        internal BaseItem ParentItem;
        internal ItemHost OwnerHost;
        ItemCollection _subItems;

        public string Name { get; set; }
        public string Text { get; set; } = "";
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public Cursor Cursor { get; set; }
        public bool Stretch { get; set; }
        public bool CanCustomize { get; set; } = true;
        public bool AutoExpand { get; set; }
        public bool ShowSubItems { get; set; } = true;
        public string Tooltip { get; set; }
        public eItemAlignment ItemAlignment { get; set; }
        public ItemCollection SubItems => _subItems ?? (_subItems = new ItemCollection(this, null));
        public event EventHandler Click;

        internal ItemHost Host => OwnerHost ?? ParentItem?.Host;

        /// <summary>Repaints the item.</summary>
        public void Refresh() => Host?.Control.Invalidate();

        /// <summary>Lays the item and its host out again.</summary>
        public void RecalcSize() => Host?.Relayout();

        /// <summary>A copy with the same appearance and sub items, but no event handlers and no host.</summary>
        public virtual object Clone()
        {
            var c = (BaseItem)MemberwiseClone();
            c.Site = null;
            c.Click = null;
            c.OwnerHost = null;
            c.ParentItem = null;
            c.Hot = c.Pressed = false;
            c._subItems = null;
            if (_subItems != null)
                foreach (var s in _subItems) c.SubItems.Add((BaseItem)s.Clone());
            c.CloneEvents();
            return c;
        }

        internal virtual void CloneEvents() { }

        internal virtual Size Measure(Graphics g, Font font, int width) => Size.Empty;
        internal virtual void Arrange(Graphics g, Font font) { }
        internal virtual void Draw(Graphics g, Font font, Color fore) { }
        internal virtual Control HostedControl => null;

        /// <summary>User click: item-specific action, then Click with the item as sender.</summary>
        internal virtual void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The visible leaf item at p, or this item.</summary>
        internal virtual BaseItem HitTest(Point p)
        {
            if (_subItems != null && this is ItemContainer)
                foreach (var s in _subItems)
                    if (s.Visible && s.Bounds.Contains(p)) return s.HitTest(p);
            return this;
        }

        internal static void DrawImage(Graphics g, Image img, Rectangle r, bool enabled)
        {
            if (enabled) g.DrawImage(img, r);
            else using (var b = new Bitmap(img, r.Size)) ControlPaint.DrawImageDisabled(g, b, r.X, r.Y, Color.Transparent);
        }
    }

    /// <summary>Items of a host or of a parent item; changes lay the host out again.</summary>
    public class ItemCollection : Collection<BaseItem>
    {
        readonly BaseItem _owner;
        readonly ItemHost _host;
        internal ItemCollection(BaseItem owner, ItemHost host) { _owner = owner; _host = host; }

        public void Add(BaseItem item, int index) => Insert(Math.Max(0, Math.Min(index, Count)), item);
        public void AddRange(BaseItem[] items) { foreach (var i in items) Add(i); }
        public void RemoveRange(BaseItem[] items) { foreach (var i in items) Remove(i); }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            item.ParentItem = _owner;
            item.OwnerHost = _host;
            Changed();
        }

        protected override void SetItem(int index, BaseItem item)
        {
            Detach(this[index]);
            base.SetItem(index, item);
            item.ParentItem = _owner;
            item.OwnerHost = _host;
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            var old = this[index];
            base.RemoveItem(index);
            Detach(old);
            Changed();
        }

        protected override void ClearItems()
        {
            var old = new List<BaseItem>(this);
            base.ClearItems();
            foreach (var i in old) Detach(i);
            Changed();
        }

        void Detach(BaseItem item)
        {
            var host = item.Host;
            item.ParentItem = null;
            item.OwnerHost = null;
            host?.Forget(item);
        }

        void Changed() => (_host ?? _owner?.Host)?.Relayout();
    }

    /// <summary>An item with text (markup allowed), image, padding, border and colours.</summary>
    public class LabelItem : BaseItem
    {
        Markup _markup;
        string _markupText;
        Size _size;
        public event MarkupLinkClickEventHandler MarkupLinkClick;

        public bool AutoCollapseOnClick { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public eBorderSide BorderSide { get; set; }
        public eBorderType BorderType { get; set; }
        public Color SingleLineColor { get; set; }
        public Image Image { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingBottom { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Center;
        public bool WordWrap { get; set; }
        public int Width { get => _size.Width; set => _size.Width = value; }
        public int Height { get => _size.Height; set => _size.Height = value; }
        public Size Size { get => _size; set => _size = value; }

        internal override void CloneEvents() { MarkupLinkClick = null; _markup = null; }

        internal override Size Measure(Graphics g, Font font, int width)
        {
            font = Font ?? font;
            int padW = PaddingLeft + PaddingRight + (Image?.Width + 2 ?? 0), padH = PaddingTop + PaddingBottom;
            Size s;
            if (string.IsNullOrEmpty(Text))
                s = new Size(Math.Max(_size.Width, padW), Math.Max(_size.Height, padH + (Image?.Height ?? 0)));
            else
            {
                var t = Markup.Measure(g, Text, font, Math.Max(1, width - padW), WordWrap);
                s = new Size(t.Width + padW + 1, Math.Max(t.Height, Image?.Height ?? 0) + padH + 2);
            }
            if (Stretch) s.Width = Math.Max(s.Width, width);
            return s;
        }

        internal override void Draw(Graphics g, Font font, Color fore)
        {
            font = Font ?? font;
            var r = Bounds;
            if (!BackColor.IsEmpty) using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, r);
            if (BorderType == eBorderType.SingleLine)
            {
                var p = new Pen(SingleLineColor.IsEmpty ? SystemColors.ControlDark : SingleLineColor);
                if ((BorderSide & eBorderSide.Left) != 0) g.DrawLine(p, r.Left, r.Top, r.Left, r.Bottom - 1);
                if ((BorderSide & eBorderSide.Right) != 0) g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                if ((BorderSide & (eBorderSide)4) != 0) g.DrawLine(p, r.Left, r.Top, r.Right - 1, r.Top);
                if ((BorderSide & eBorderSide.Bottom) != 0) g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                p.Dispose();
            }
            else if (BorderType != eBorderType.None) Gfx.Border3D(g, r, BorderType, BorderSide);
            r = Rectangle.FromLTRB(r.Left + PaddingLeft, r.Top + PaddingTop, r.Right - PaddingRight, r.Bottom - PaddingBottom);
            if (Image != null)
            {
                int x = ImagePosition == eImagePosition.Right ? r.Right - Image.Width : r.Left;
                DrawImage(g, Image, new Rectangle(x, r.Top + (r.Height - Image.Height) / 2, Image.Width, Image.Height), Enabled);
                r = ImagePosition == eImagePosition.Right ? Rectangle.FromLTRB(r.Left, r.Top, r.Right - Image.Width - 2, r.Bottom)
                    : Rectangle.FromLTRB(r.Left + Image.Width + 2, r.Top, r.Right, r.Bottom);
            }
            var c = !Enabled ? SystemColors.GrayText : !ForeColor.IsEmpty ? ForeColor : fore;
            Markup.DrawText(g, Text, font, r, c, TextAlignment, TextLineAlignment, WordWrap, true, ref _markup, ref _markupText);
        }

        internal override void PerformClick()
        {
            var link = _markup?.LinkAt(Host?.MousePoint ?? Point.Empty);
            if (link != null) MarkupLinkClick?.Invoke(this, new MarkupLinkClickEventArgs(link));
            base.PerformClick();
        }
    }

    /// <summary>A clickable item with image and/or text; may open a container pop-up.</summary>
    public class ButtonItem : BaseItem
    {
        ToolStripDropDown _dropDown;
        public ButtonItem() { }
        public ButtonItem(string name, string text) { Name = name; Text = text; }

        public string AccessibleName { get; set; }
        public AccessibleRole AccessibleRole { get; set; }
        public eButtonStyle ButtonStyle { get; set; }
        public eButtonColor ColorTable { get; set; }
        public Color ForeColor { get; set; }
        public Color HotForeColor { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public Image Image { get; set; }
        public Size ImageFixedSize { get; set; }
        public int ImagePaddingHorizontal { get; set; } = 8;
        public eDotNetBarStyle Style { get; set; }
        /// <summary>
        /// PopupSide and PopupAnimation are stored but never read in this stub. The pop-up always
        /// opens below the item's left edge and without animation, unlike DotNetBar, which places
        /// and animates it by these values.
        /// </summary>
        public ePopupAnimation PopupAnimation { get; set; }
        public ePopupSide PopupSide { get; set; }
        public ePopupType PopupType { get; set; }
        /// <summary>The panel of the open pop-up (filled by PopupContainerLoad handlers), else null.</summary>
        public PopupContainerControl PopupContainerControl { get; private set; }
        public event EventHandler PopupContainerLoad;
        public event EventHandler PopupContainerUnload;

        /// <summary>Makes this item the hot item of its host.</summary>
        public void Focus()
        {
            var h = Host;
            if (h == null) return;
            h.Control.Focus();
            h.SetHot(this);
        }

        internal override void CloneEvents() { PopupContainerLoad = PopupContainerUnload = null; PopupContainerControl = null; _dropDown = null; }

        Size ImageSize => Image == null ? Size.Empty : ImageFixedSize.IsEmpty ? Image.Size : ImageFixedSize;
        bool ShowsText => ButtonStyle != eButtonStyle.Default || Image == null;
        bool ShowsImage => Image != null && ButtonStyle != eButtonStyle.TextOnlyAlways;

        internal override Size Measure(Graphics g, Font font, int width)
        {
            int w = 4, h = 0;
            if (ShowsImage) { w += ImageSize.Width + ImagePaddingHorizontal; h = ImageSize.Height; }
            if (ShowsText && !string.IsNullOrEmpty(Text))
            {
                var t = TextRenderer.MeasureText(g, Text, font);
                w += t.Width + 4;
                h = Math.Max(h, t.Height);
            }
            var s = new Size(w, h + 6);
            if (Stretch) s.Width = Math.Max(s.Width, width);
            return s;
        }

        internal override void Draw(Graphics g, Font font, Color fore)
        {
            var r = Bounds;
            if (Enabled && (Hot || Pressed) || _dropDown != null)
                ButtonPainter.Background(g, r, ColorTable, Pressed || _dropDown != null, true, 3);
            int x = r.X + 2;
            if (ShowsImage)
            {
                var s = ImageSize;
                x += ImagePaddingHorizontal / 2;
                DrawImage(g, Image, new Rectangle(x, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height), Enabled);
                x += s.Width + ImagePaddingHorizontal / 2;
            }
            if (ShowsText && !string.IsNullOrEmpty(Text))
            {
                var c = !Enabled ? SystemColors.GrayText : Hot && !HotForeColor.IsEmpty ? HotForeColor : !ForeColor.IsEmpty ? ForeColor : fore;
                TextRenderer.DrawText(g, Text, font, Rectangle.FromLTRB(x, r.Y, r.Right - 2, r.Bottom), c,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine);
            }
        }

        internal override void PerformClick()
        {
            base.PerformClick();
            if (PopupType == ePopupType.Container && Host != null) ShowPopup(Host.Control);
        }

        void ShowPopup(Control owner)
        {
            var panel = PopupContainerControl = new PopupContainerControl();
            PopupContainerLoad?.Invoke(this, EventArgs.Empty);
            var holder = new ToolStripControlHost(panel) { AutoSize = false, Size = panel.Size, Margin = Padding.Empty, Padding = Padding.Empty };
            var dd = _dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoSize = true };
            dd.Items.Add(holder);
            dd.Closed += (s, e) =>
            {
                PopupContainerUnload?.Invoke(this, EventArgs.Empty);
                PopupContainerControl = null;
                _dropDown = null;
                dd.Dispose();
                owner.Invalidate();
            };
            dd.Show(owner, new Point(Bounds.Left, Bounds.Bottom));
        }
    }

    /// <summary>Panel of a ButtonItem container pop-up.</summary>
    public class PopupContainerControl : Panel
    {
        /// <summary>Sizes the panel to hold its controls.</summary>
        public void RecalcSize()
        {
            var s = Size.Empty;
            foreach (Control c in Controls)
            {
                var p = c.Dock == DockStyle.Fill ? Size.Add(c.Size, new Size(c.Left, c.Top)) : new Size(c.Right, c.Bottom);
                var pref = c.GetPreferredSize(Size.Empty);
                s = new Size(Math.Max(s.Width, Math.Max(p.Width, pref.Width)), Math.Max(s.Height, Math.Max(p.Height, pref.Height)));
            }
            if (!s.IsEmpty) Size = s;
            if (Parent is ToolStripDropDown dd && dd.Items.Count > 0) dd.Items[0].Size = Size;
        }
    }

    /// <summary>A check box or radio button item.</summary>
    public class CheckBoxItem : BaseItem
    {
        CheckState _state;
        public CheckBoxItem() { }
        public CheckBoxItem(string name, string text) { Name = name; Text = text; }

        public bool BeginGroup { get; set; }
        /// <summary>
        /// CheckBoxPosition and Orientation are never read in this stub, so the glyph is always
        /// drawn left of the text. DotNetBar places the check box by CheckBoxPosition.
        /// </summary>
        public eCheckBoxPosition CheckBoxPosition { get; set; }
        public eCheckBoxStyle CheckBoxStyle { get; set; }
        public eOrientation Orientation { get; set; }
        public Color TextColor { get; set; }
        public bool Checked { get => _state != CheckState.Unchecked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public CheckState CheckState { get => _state; set { _state = value; Refresh(); } }

        internal override Size Measure(Graphics g, Font font, int width)
        {
            var t = TextRenderer.MeasureText(g, Text ?? "", font);
            var s = new Size(t.Width + 22, Math.Max(t.Height, 16) + 4);
            if (Stretch) s.Width = Math.Max(s.Width, width);
            return s;
        }

        internal override void Draw(Graphics g, Font font, Color fore)
        {
            var r = Bounds;
            if (BeginGroup) using (var p = new Pen(SystemColors.ControlDark)) g.DrawLine(p, r.Left, r.Top, r.Right - 1, r.Top);
            var glyph = new Point(r.X + 2, r.Y + (r.Height - 13) / 2);
            if (CheckBoxStyle == eCheckBoxStyle.RadioButton)
                RadioButtonRenderer.DrawRadioButton(g, glyph, Checked ? RadioButtonState.CheckedNormal : RadioButtonState.UncheckedNormal);
            else
                CheckBoxRenderer.DrawCheckBox(g, glyph, _state == CheckState.Checked ? CheckBoxState.CheckedNormal
                    : _state == CheckState.Indeterminate ? CheckBoxState.MixedNormal : CheckBoxState.UncheckedNormal);
            var c = !Enabled ? SystemColors.GrayText : !TextColor.IsEmpty ? TextColor : fore;
            TextRenderer.DrawText(g, Text, font, Rectangle.FromLTRB(r.X + 20, r.Y, r.Right, r.Bottom), c,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine);
        }

        internal override void PerformClick()
        {
            if (CheckBoxStyle == eCheckBoxStyle.RadioButton)
            {
                var siblings = ParentItem?.SubItems ?? Host?.Items;
                if (siblings != null)
                    foreach (var s in siblings) if (s is CheckBoxItem cb && cb != this && cb.CheckBoxStyle == eCheckBoxStyle.RadioButton) cb.Checked = false;
                Checked = true;
            }
            else Checked = !Checked;
            base.PerformClick();
        }
    }

    /// <summary>An item that lays out its sub items in a row or column.</summary>
    public class ItemContainer : BaseItem
    {
        Size _size;
        /// <summary>
        /// HorizontalItemAlignment and VerticalItemAlignment are never read in this stub, so the
        /// container does not align its sub items by them, unlike DotNetBar.
        /// </summary>
        public eHorizontalItemsAlignment HorizontalItemAlignment { get; set; }
        public eVerticalItemsAlignment VerticalItemAlignment { get; set; }
        public int ItemSpacing { get; set; }
        public eOrientation LayoutOrientation { get; set; }
        public eOrientation Orientation { get; set; }
        public bool MultiLine { get; set; }
        public eDotNetBarStyle Style { get; set; }
        /// <summary>Minimum size of the container.</summary>
        public Size Size { get => _size; set => _size = value; }

        internal override Size Measure(Graphics g, Font font, int width)
        {
            var inner = ItemHost.Layout(SubItems, g, font, new Rectangle(0, 0, width, 0), LayoutOrientation, MultiLine, ItemSpacing, false, false);
            var s = new Size(Math.Max(inner.Width, _size.Width), Math.Max(inner.Height, _size.Height));
            if (Stretch) s.Width = Math.Max(s.Width, width);
            return s;
        }

        internal override void Arrange(Graphics g, Font font) =>
            ItemHost.Layout(SubItems, g, font, Bounds, LayoutOrientation, MultiLine, ItemSpacing, true, false);

        internal override void Draw(Graphics g, Font font, Color fore)
        {
            foreach (var s in SubItems) if (s.Visible) s.Draw(g, font, fore);
        }
    }

    /// <summary>An item that shows a WinForms control in its place.</summary>
    public class ControlContainerItem : BaseItem
    {
        public Control Control { get; set; }
        public bool Expanded { get; set; }
        internal override Control HostedControl => Control;

        internal override Size Measure(Graphics g, Font font, int width)
        {
            if (Control == null) return Size.Empty;
            return new Size(Stretch ? Math.Max(width, Control.Width) : Control.Width, Control.Height);
        }
    }

    /// <summary>An item holding a drop-down list.</summary>
    public class ComboBoxItem : BaseItem
    {
        internal readonly ComboBox Combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        public ComboBoxItem()
        {
            Items = new ComboItemCollection(Combo);
            Combo.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
        }

        public ComboItemCollection Items { get; }
        public int DropDownHeight { get => Combo.DropDownHeight; set => Combo.DropDownHeight = value; }
        public int ItemHeight { get => Combo.ItemHeight; set => Combo.ItemHeight = value; }
        public int SelectedIndex { get => Combo.SelectedIndex; set => Combo.SelectedIndex = value; }
        public object SelectedItem { get => Combo.SelectedItem; set => Combo.SelectedItem = value; }
        public event EventHandler SelectedIndexChanged;
        internal override Control HostedControl => Combo;

        internal override Size Measure(Graphics g, Font font, int width) =>
            new Size(Stretch ? Math.Max(width, 60) : Combo.Width, Combo.Height);
    }

    /// <summary>The list of a ComboBoxItem, kept in step with its drop-down.</summary>
    public class ComboItemCollection : Collection<object>
    {
        readonly ComboBox _combo;
        internal ComboItemCollection(ComboBox combo) { _combo = combo; }
        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); _combo.Items.Insert(index, item); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); _combo.Items[index] = item; }
        protected override void RemoveItem(int index) { base.RemoveItem(index); _combo.Items.RemoveAt(index); }
        protected override void ClearItems() { base.ClearItems(); _combo.Items.Clear(); }
    }

    /// <summary>Lays out, paints and clicks the items of a host control (ItemPanel, Bar).</summary>
    internal sealed class ItemHost
    {
        internal readonly Control Control;
        internal readonly ItemCollection Items;
        internal Point MousePoint;
        readonly HashSet<Control> _hosted = new HashSet<Control>();
        readonly ToolTip _tip = new ToolTip();
        BaseItem _hot, _pressed;
        [ThreadStatic] static Graphics _measure;
        // Held with the graphics: a collected image would free the pixels it still draws on.
        [ThreadStatic] static Bitmap _measureImage;
        /// <summary>A graphics object for measuring text outside painting (one per thread).</summary>
        internal static Graphics MeasureGraphics => _measure ?? (_measure = Graphics.FromImage(_measureImage = new Bitmap(1, 1)));
        internal event EventHandler ItemClick;
        internal bool ShowToolTips = true;

        internal ItemHost(Control control)
        {
            Control = control;
            Items = new ItemCollection(null, this);
            control.MouseMove += (s, e) => { MousePoint = e.Location; SetHot(Hit(e.Location)); };
            control.MouseLeave += (s, e) => SetHot(null);
            control.MouseDown += (s, e) =>
            {
                if (e.Button != MouseButtons.Left) return;
                _pressed = Hit(e.Location);
                if (_pressed != null) { _pressed.Pressed = true; control.Invalidate(); }
            };
            control.MouseUp += (s, e) =>
            {
                var p = _pressed;
                _pressed = null;
                if (p == null) return;
                p.Pressed = false;
                control.Invalidate();
                MousePoint = e.Location;
                if (p.Enabled && Hit(e.Location) == p)
                {
                    p.PerformClick();
                    ItemClick?.Invoke(p, EventArgs.Empty);
                }
            };
        }

        BaseItem Hit(Point p)
        {
            foreach (var i in Items)
                if (i.Visible && i.Bounds.Contains(p)) return i.HitTest(p);
            return null;
        }

        internal void SetHot(BaseItem item)
        {
            if (item == _hot) return;
            if (_hot != null) _hot.Hot = false;
            _hot = item;
            if (item != null) item.Hot = true;
            Control.Cursor = item?.Cursor ?? Cursors.Default;
            if (ShowToolTips) _tip.SetToolTip(Control, item?.Tooltip);
            Control.Invalidate();
        }

        internal void Relayout()
        {
            Control.PerformLayout();
            Control.Invalidate();
        }

        internal void Forget(BaseItem item)
        {
            if (_hot == item) _hot = null;
            if (_pressed == item) _pressed = null;
            Relayout();
        }

        /// <summary>Lays the items out in area; places hosted controls; returns the size used.</summary>
        internal Size Arrange(Font font, Rectangle area, eOrientation o, bool multiLine, int spacing, bool stretch, bool center)
        {
            var size = Layout(Items, MeasureGraphics, font, area, o, multiLine, spacing, true, stretch, center);
            var now = new HashSet<Control>();
            PlaceControls(Items, now);
            foreach (var c in _hosted)
                if (!now.Contains(c) && c.Parent == Control) Control.Controls.Remove(c);
            _hosted.Clear();
            _hosted.UnionWith(now);
            return size;
        }

        void PlaceControls(IEnumerable<BaseItem> items, HashSet<Control> now)
        {
            foreach (var i in items)
            {
                var c = i.HostedControl;
                if (c != null)
                {
                    c.Visible = i.Visible;
                    if (i.Visible)
                    {
                        now.Add(c);
                        if (c.Parent != Control) Control.Controls.Add(c);
                        if (c.Bounds != i.Bounds) c.Bounds = i.Bounds;
                    }
                }
                if (i is ItemContainer) PlaceControls(i.SubItems, now);
            }
        }

        internal void Draw(Graphics g, Font font, Color fore)
        {
            foreach (var i in Items) if (i.Visible) i.Draw(g, font, fore);
        }

        /// <summary>Flows the visible items in area (rows or a column); with arrange set, gives each its Bounds.</summary>
        internal static Size Layout(IList<BaseItem> items, Graphics g, Font font, Rectangle area, eOrientation o, bool multiLine,
            int spacing, bool arrange, bool stretch, bool center = false)
        {
            var visible = new List<BaseItem>();
            foreach (var i in items) if (i.Visible) visible.Add(i);
            var sizes = new List<Size>();
            foreach (var i in visible) sizes.Add(i.Measure(g, font, area.Width));
            int usedW = 0, usedH = 0;
            if (o == eOrientation.Vertical)
            {
                int y = area.Y;
                for (int k = 0; k < visible.Count; k++)
                {
                    var s = sizes[k];
                    int w = stretch || visible[k].Stretch ? Math.Max(s.Width, area.Width) : s.Width;
                    if (arrange) Place(visible[k], g, font, new Rectangle(area.X, y, w, s.Height));
                    y += s.Height + spacing;
                    usedW = Math.Max(usedW, w);
                }
                usedH = Math.Max(0, y - area.Y - (visible.Count > 0 ? spacing : 0));
                return new Size(usedW, usedH);
            }
            int rowStart = 0, top = area.Y;
            while (rowStart < visible.Count)
            {
                int end = rowStart, x = 0, rowH = 0;
                while (end < visible.Count)
                {
                    int add = (end > rowStart ? spacing : 0) + sizes[end].Width;
                    if (multiLine && end > rowStart && x + add > area.Width) break;
                    x += add;
                    rowH = Math.Max(rowH, sizes[end].Height);
                    end++;
                }
                int extra = Math.Max(0, area.Width - x), stretchCount = 0, farW = 0;
                for (int k = rowStart; k < end; k++)
                {
                    if (visible[k].Stretch && sizes[k].Width < area.Width) stretchCount++;
                    if (visible[k].ItemAlignment == eItemAlignment.Far) farW += sizes[k].Width + spacing;
                }
                if (arrange)
                {
                    int left = area.X, right = area.X + Math.Max(area.Width, x);
                    int rowTop = center ? top + Math.Max(0, (area.Height - rowH) / 2) : top;
                    for (int k = rowStart; k < end; k++)
                    {
                        var s = sizes[k];
                        if (visible[k].Stretch && stretchCount > 0 && !multiLine && s.Width < area.Width) s.Width += extra / stretchCount;
                        var h = visible[k] is ItemContainer || visible[k].Stretch ? rowH : s.Height;
                        if (visible[k].ItemAlignment == eItemAlignment.Far && stretchCount == 0 && extra > 0)
                        {
                            Place(visible[k], g, font, new Rectangle(right - farW, rowTop + (rowH - h) / 2, s.Width, h));
                            farW -= s.Width + spacing;
                        }
                        else
                        {
                            Place(visible[k], g, font, new Rectangle(left, rowTop + (rowH - h) / 2, s.Width, h));
                            left += s.Width + spacing;
                        }
                    }
                }
                usedW = Math.Max(usedW, x);
                top += rowH + spacing;
                rowStart = end;
            }
            usedH = Math.Max(0, top - area.Y - (visible.Count > 0 ? spacing : 0));
            return new Size(usedW, usedH);
        }

        static void Place(BaseItem item, Graphics g, Font font, Rectangle r)
        {
            item.Bounds = r;
            item.Arrange(g, font);
        }
    }

    /// <summary>Paints button backgrounds from the global Office 2007 colour table.</summary>
    internal static class ButtonPainter
    {
        internal static void Background(Graphics g, Rectangle r, eButtonColor color, bool pressed, bool hot, int radius)
        {
            var table = Rendering.GlobalManager.Office.ColorTable.ButtonItemColors[color.ToString()];
            var st = pressed ? table.Pressed : hot ? table.MouseOver : table.Default;
            if (r.Width <= 1 || r.Height <= 1) return;
            var mode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var top = new Rectangle(r.X, r.Y, r.Width, r.Height / 2);
            var bottom = Rectangle.FromLTRB(r.X, top.Bottom, r.Right, r.Bottom);
            using (var clip = Gfx.RoundRect(new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1), radius * 2))
            {
                var old = g.Clip;
                g.SetClip(clip, CombineMode.Intersect);
                Gfx.Fill(g, top, st.TopBackground.Start, st.TopBackground.End, 90, 0);
                Gfx.Fill(g, bottom, st.BottomBackground.Start, st.BottomBackground.End, 90, 0);
                g.Clip = old;
                if (st.OuterBorderWidth > 0 && !st.OuterBorder.IsEmpty)
                    using (var p = new Pen(st.OuterBorder, st.OuterBorderWidth)) g.DrawPath(p, clip);
            }
            if (!st.InnerBorder.Start.IsEmpty)
                using (var inner = Gfx.RoundRect(new Rectangle(r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3), radius * 2))
                using (var p = new Pen(st.InnerBorder.Start)) g.DrawPath(p, inner);
            g.SmoothingMode = mode;
        }
    }
}
