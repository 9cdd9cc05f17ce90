using System;

namespace EldaNix.Windows.Forms.PAM
{
	/// <summary>
	/// This class is used to display simple information
	/// in a listbox.
	/// 
	/// You can also attach an object to this class that
	/// doesn't actually display in the ListBox.
	/// </summary>
	public class ListInfoBase : IComparable<ListInfoBase>
	{
		protected string _text;
		protected object _tag;

		public ListInfoBase() : this("", null)
		{
		}

		public ListInfoBase(string text, object tag)
		{
			_text = text;
			_tag = tag;
		}

		/// <summary>
		/// Gets/Sets the Text attached to this object/displayed
		/// within a listbox.
		/// </summary>
		public string Text
		{
			get => _text;
		    set => _text = value;
		}

		/// <summary>
		/// Gets/Sets the object attached to this object.
		/// </summary>
		public object Tag
		{
			get => _tag;
		    set =>_tag = value;
		}

		/// <summary>
		/// Orders by text with culture-sensitive comparison. Throws if this instance's text is null
		/// or other is null.
		/// </summary>
		public virtual int CompareTo(ListInfoBase other)
		{
			return _text.CompareTo(other._text);
		}
	}
}
