/*
 * A ListItem that sorts by its display text, for example through List.Sort.
 */
using System;

namespace EldaNix.Windows.Forms
{
    public class DropDownItem : ListItem, IComparable<DropDownItem>
    {
        public DropDownItem() : base("", null) { }
        public DropDownItem(string text) : base(text, null) { }
        public DropDownItem(string text, Object value) : base(text, value) { }

        public int CompareTo(DropDownItem other)
        {
            // Uses culture-sensitive string comparison; a null other item or a null Text throws.
            return this.Text.CompareTo(other.Text);
        }
    }
}
