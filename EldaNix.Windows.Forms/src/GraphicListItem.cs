/*
 * A list item that also holds an image and raises an internal PropertyChanged event whenever its
 * text or image is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms {
	public class GraphicListItem : ListItem	{
		#region " Variables "
		protected Image image;
		#endregion

		#region " Property Events "
		/// <summary>
		/// Raised after every assignment to Text or Image, even when the new value equals the old
		/// one.
		/// </summary>
		internal event EventHandler PropertyChanged = null;
		#endregion

		#region " Constructors "
		/// <summary>
		/// All constructors chain to the three-argument one; omitted text becomes an empty string,
		/// and an omitted image or value becomes null.
		/// </summary>
		public GraphicListItem() : this("", null, null) { }
		public GraphicListItem(string text, Image image) : this(text, image, null) { }
		public GraphicListItem(Image image, object value) : this("", image, value) { }
		public GraphicListItem(string text, Image image, object value) : base(text, value) {
			Image = image;
		}
		private void FireProperyChangedEvent() {
			if (PropertyChanged != null) PropertyChanged(this, EventArgs.Empty);
		}
		#endregion

		#region " Properties "
		public override string Text {
			get { return base.Text; }		
			set {
				base.Text = value;
				FireProperyChangedEvent();
			}
		}
		public Image Image {
			set {
				image = value;
				FireProperyChangedEvent();
			}
			get { return image; }
		}
		#endregion
	}
}
