/*
 * A text/value pair for list controls: the text is what is shown, and Value carries any associated
 * object, which is null unless one is given.
 */
using System;

namespace EldaNix.Windows.Forms
{
    public class ListItem
    {
        protected string text;
        protected object value;

        public ListItem() : this("", null) { }
        public ListItem(string text) : this(text, null) { }
        public ListItem(string text, Object value)
        {
            this.text = text;
            this.value = value;
        }

        /// <summary>
        /// List controls such as ComboBox display an item's ToString result, so this makes them
        /// show Text.
        /// </summary>
        public override string ToString()
        {
            return text;
        }

        public virtual string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public virtual Object Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }
    }
}
