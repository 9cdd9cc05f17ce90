using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevComponents.DotNetBar.Rendering;
using System.Runtime.CompilerServices;

namespace EldaNix.Windows.Forms
{
	/// <summary>
	/// One clickable action of an alert. Text and Image push through to the attached button item
	/// when there is one; Callback is only stored here.
	/// </summary>
	public class PopupAlertAction
	{
		string _text;
		Image _image;
		EventHandler _callback;

		private object tag;
		
		/// <summary>
		/// The alert to which this action is attached.
		/// </summary>
		public PopupAlert Owner;
		
		/// <summary>
		/// Empty text with no image and no callback.
		/// </summary>
		public PopupAlertAction () : this ("", null, null)
		{} // PopupAlertAction()
		public PopupAlertAction (Image image, EventHandler callback) : this ("", image, callback)
		{} // PopupAlertAction()

		/// <summary>
		/// Stays null until a button item is attached. Until then, Text and Image changes live only
		/// in the fields.
		/// </summary>
		internal DevComponents.DotNetBar.ButtonItem Item = null;

		
		/// <summary>
		/// Initializes a new instance of the PopupAlertAction class using specified text, image and callback method.
		/// </summary>
		public PopupAlertAction (string text, Image image, EventHandler callback)
		{
			this._text = text;
			this._image = image;
			this._callback = callback;
		} // PopupAlertAction()
		

		/// <summary>
		/// Gets the action text.
		/// </summary>
		public string Text
		{
			get { return this._text; }
			set
			{
				this._text = value;
				// Skipped while no item is attached, so setting the property before display is
				// allowed.
				if (this.Item != null)
					this.Item.Text = value;								
			} // set				
		} // Text
		
		
		/// <summary>
		/// Gets the action image.
		/// </summary>
		public Image Image
		{
			get { return this._image; }
			set 
			{ 
				this._image = value; 
				if (this.Item != null)
					this.Item.Image = value;				
			} // set
		} // Image
		
		
		/// <summary>
		/// Gets the callback method that is invoked after action is perfromed.
		/// </summary>
		public EventHandler Callback
		{
			get { return this._callback; } 
			// Unlike Text and Image, nothing is pushed to Item here.
			set { this._callback = value; }
		} // Callback


        public object Tag
        {
            get {
                return this.tag;
            }
            set {
                this.tag = value;
            }
        } // Tag

	} // PopupAlertAction

} // namespace EldaNix.Windows.Forms
