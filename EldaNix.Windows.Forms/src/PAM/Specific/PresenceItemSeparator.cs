/*
 * Stores an image and a visibility flag for a separator that may be tied to a ButtonX. Setting
 * Image or Visible also copies the value onto Button once Button is set. InvokeClickEvent raises
 * OnClicked.
 */
using System;
using System.Drawing;

using DevComponents.DotNetBar;

namespace EldaNix.Windows.Forms.PAM.Specific {
	public class PresenceItemSeparator {

		private Image image;
		private bool visible;

		public event EventHandler OnClicked;

		public PresenceItemSeparator() : this(null, true, null) {
		}

		public PresenceItemSeparator(Image img, bool visible) : this(img, visible, null) {
		}

		internal ButtonX Button = null;

		public PresenceItemSeparator(Image img, bool visible, EventHandler clickHandler) {
			this.image = img;
			this.visible = visible;
			// Adding a null handler subscribes nothing, so the two shorter constructors leave
			// OnClicked empty.
			this.OnClicked += clickHandler;
		}

		public Image Image {
			get {
				return image;
			}
			set {
				this.image = value;
				if (Button != null)
					Button.Image = value;
			}
		}

		public bool Visible {
			get {
				return visible;
			}
			set {
				visible = value;
				if (Button != null)
					Button.Visible = value;
			}
		}

		internal void InvokeClickEvent() {
			if (this.OnClicked != null)
				this.OnClicked(this, EventArgs.Empty);
		}

	}

}
