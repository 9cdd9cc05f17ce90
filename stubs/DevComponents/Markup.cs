// Stand-in for DevComponents DotNetBar: the text markup subset of labels (<b>, <strong>, <i>, <u>, <br/>,
// <a href="...">, entities) laid out word by word with GDI+, and its link-click event.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public delegate void MarkupLinkClickEventHandler(object sender, MarkupLinkClickEventArgs e);

    public class MarkupLinkClickEventArgs : EventArgs
    {
        internal MarkupLinkClickEventArgs(string href) { HRef = href; }
        public string HRef { get; }
    }

    /// <summary>Parsed markup text; Layout places its words, Draw paints them, LinkAt hit-tests links.</summary>
    internal sealed class Markup
    {
        sealed class Word
        {
            public string Text; public FontStyle Style; public string Href; public bool Break, Space; public Rectangle Bounds;
        }

        static readonly Regex Tag = new Regex(@"<\s*(/?)\s*(b|strong|i|em|u|br|a|p|div|span|font)\b([^>]*)>", RegexOptions.IgnoreCase);
        static readonly Regex HrefAttr = new Regex("href\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", RegexOptions.IgnoreCase);
        readonly List<Word> _words = new List<Word>();
        Point _origin;

        internal static bool IsMarkup(string s) => !string.IsNullOrEmpty(s) && s.IndexOf('<') >= 0 && Tag.IsMatch(s);

        internal Markup(string s)
        {
            int bold = 0, italic = 0, under = 0, pos = 0;
            string href = null;
            foreach (Match m in Tag.Matches(s))
            {
                AddText(s.Substring(pos, m.Index - pos), bold, italic, under, href);
                pos = m.Index + m.Length;
                bool close = m.Groups[1].Length > 0;
                int d = close ? -1 : 1;
                switch (m.Groups[2].Value.ToLowerInvariant())
                {
                    case "b": case "strong": bold = Math.Max(0, bold + d); break;
                    case "i": case "em": italic = Math.Max(0, italic + d); break;
                    case "u": under = Math.Max(0, under + d); break;
                    case "br": _words.Add(new Word { Break = true }); break;
                    case "p": case "div": if (close) _words.Add(new Word { Break = true }); break;
                    case "a":
                        if (close) href = null;
                        else { var h = HrefAttr.Match(m.Groups[3].Value); href = h.Success ? h.Groups[1].Value + h.Groups[2].Value + h.Groups[3].Value : ""; }
                        break;
                }
            }
            AddText(s.Substring(pos), bold, italic, under, href);
        }

        void AddText(string text, int bold, int italic, int under, string href)
        {
            text = text.Replace("&nbsp;", "\u00a0").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&amp;", "&");
            var style = (bold > 0 ? FontStyle.Bold : 0) | (italic > 0 ? FontStyle.Italic : 0) | (under > 0 || href != null ? FontStyle.Underline : 0);
            bool space = false;
            int i = 0;
            while (i < text.Length)
            {
                if (char.IsWhiteSpace(text[i]) && text[i] != '\u00a0') { space = true; i++; continue; }
                int start = i;
                while (i < text.Length && (!char.IsWhiteSpace(text[i]) || text[i] == '\u00a0')) i++;
                _words.Add(new Word { Text = text.Substring(start, i - start), Style = style, Href = href, Space = space });
                space = false;
            }
            if (space) _words.Add(new Word { Text = "", Space = true, Style = style });
        }

        const TextFormatFlags Flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;

        /// <summary>Places the words in lines no wider than width (when wrap); returns the size used.</summary>
        internal Size Layout(Graphics g, Font font, int width, bool wrap, StringAlignment align)
        {
            var fonts = new Dictionary<FontStyle, Font>();
            int x = 0, y = 0, lineH = font.Height, maxW = 0, lineStart = 0;
            int space = TextRenderer.MeasureText(g, " ", font, Size.Empty, Flags).Width;
            for (int i = 0; i < _words.Count; i++)
            {
                var w = _words[i];
                if (w.Break) { Align(lineStart, i, x, width, align); maxW = Math.Max(maxW, x); x = 0; y += lineH; lineStart = i + 1; continue; }
                var f = FontFor(fonts, font, w.Style);
                var sz = w.Text.Length == 0 ? Size.Empty : TextRenderer.MeasureText(g, w.Text, f, Size.Empty, Flags);
                int gap = w.Space && x > 0 ? space : 0;
                if (wrap && x > 0 && x + gap + sz.Width > width)
                {
                    Align(lineStart, i, x, width, align); maxW = Math.Max(maxW, x); x = 0; y += lineH; lineStart = i; gap = 0;
                }
                w.Bounds = new Rectangle(x + gap, y, sz.Width, lineH);
                x += gap + sz.Width;
            }
            Align(lineStart, _words.Count, x, width, align);
            foreach (var f in fonts.Values) if (f != font) f.Dispose();
            return new Size(Math.Max(maxW, x), y + lineH);
        }

        void Align(int from, int to, int lineWidth, int width, StringAlignment align)
        {
            int dx = align == StringAlignment.Center ? (width - lineWidth) / 2 : align == StringAlignment.Far ? width - lineWidth : 0;
            if (dx <= 0) return;
            for (int i = from; i < to; i++) _words[i].Bounds.Offset(dx, 0);
        }

        internal void Draw(Graphics g, Font font, Point origin, Color fore)
        {
            _origin = origin;
            var fonts = new Dictionary<FontStyle, Font>();
            foreach (var w in _words)
                if (!w.Break && w.Text.Length > 0)
                {
                    var r = w.Bounds; r.Offset(origin);
                    TextRenderer.DrawText(g, w.Text, FontFor(fonts, font, w.Style), r, w.Href != null ? Color.Blue : fore, Flags);
                }
            foreach (var f in fonts.Values) if (f != font) f.Dispose();
        }

        /// <summary>The link under point p (control coordinates) of the last Draw, or null.</summary>
        internal string LinkAt(Point p)
        {
            p.Offset(-_origin.X, -_origin.Y);
            foreach (var w in _words)
                if (w.Href != null && w.Bounds.Contains(p)) return w.Href;
            return null;
        }

        static Font FontFor(Dictionary<FontStyle, Font> fonts, Font font, FontStyle style)
        {
            style |= font.Style;
            if (style == font.Style) return font;
            if (!fonts.TryGetValue(style, out var f)) fonts[style] = f = new Font(font, style);
            return f;
        }

        /// <summary>Draws text, as markup when it holds tags, aligned in r; returns the markup object (null for plain text).</summary>
        internal static Markup DrawText(Graphics g, string text, Font font, Rectangle r, Color fore, StringAlignment h, StringAlignment v,
            bool wrap, bool enableMarkup, ref Markup cache, ref string cachedText, TextFormatFlags extra = 0)
        {
            if (!enableMarkup || !IsMarkup(text))
            {
                cache = null;
                TextRenderer.DrawText(g, text, font, r, fore, Gfx.Align(h, v, wrap) | extra);
                return null;
            }
            if (cache == null || cachedText != text) { cache = new Markup(text); cachedText = text; }
            var size = cache.Layout(g, font, r.Width, wrap, h);
            int y = v == StringAlignment.Center ? r.Y + (r.Height - size.Height) / 2 : v == StringAlignment.Far ? r.Bottom - size.Height : r.Y;
            var clip = g.Clip;
            g.SetClip(r);
            cache.Draw(g, font, new Point(r.X, Math.Max(r.Y, y)), fore);
            g.Clip = clip;
            return cache;
        }

        internal static Size Measure(Graphics g, string text, Font font, int width, bool wrap)
        {
            if (!IsMarkup(text))
                return TextRenderer.MeasureText(g, text ?? "", font, new Size(width, 0), wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
            return new Markup(text).Layout(g, font, width, wrap, StringAlignment.Near);
        }
    }
}
